/*
 * Passes the toggle state straight through as the mute flag for game music.
 */
using SelbeRix.Utils;
using UnityEngine;

public class PritaNexMusicToggleButton : MonoBehaviour
{
    public void OnChangedClick(bool isOn)
    {
        AudioUtils.SetMusicMute(isOn, "game");
    }
}
