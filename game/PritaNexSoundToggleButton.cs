/*
 * Passes the toggle state straight through as the mute flag for game sound.
 */
using SelbeRix.Utils;
using UnityEngine;

public class PritaNexSoundToggleButton : MonoBehaviour
{
    public void OnChangedClick(bool isOn)
    {
        AudioUtils.SetSoundMute(isOn, "game");
    }
}
