using UnityEngine;

/// <summary>
/// Loads the play screen's background art, named by each pack's bg, from Resources "Sprites/GameBg/".
/// </summary>
public class SpriteMgr
{
    public const string GameBgFolder = "Sprites/GameBg/";

    public Sprite loadGameBgSprite(string bgName)
    {
        return Resources.Load<Sprite>(GameBgFolder + bgName);
    }
}
