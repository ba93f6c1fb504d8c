using UnityEngine;

/// <summary>
/// The art that follows the colour theme: button sprites from Resources "Sprites/{theme}/{name}"
/// (for example "Sprites/BgBlue/btn_circle_small_bg"), and one colour per theme.
/// </summary>
public class GameSprites : Singleton<GameSprites>
{
    public const string SpriteFolder = "Sprites/";

    // One colour per ColorThemeType, in the enum's order: None, BgBlue, BgPurple, BgGray, BgDark.
    private static readonly Color[] s_themeColors =
    {
        Color.white,
        new Color(0.26f, 0.56f, 0.93f),
        new Color(0.58f, 0.38f, 0.85f),
        new Color(0.55f, 0.58f, 0.62f),
        new Color(0.22f, 0.24f, 0.32f),
    };

    public Color GetColorThemeColor(ColorThemeType theme)
    {
        return s_themeColors[(int)theme];
    }

    public Sprite GetCharButtonHint(ColorThemeType theme)
    {
        return LoadThemed(theme, "char_button_hint");
    }

    public Sprite GetBtnCircleBg(ColorThemeType theme)
    {
        return LoadThemed(theme, "btn_circle_bg");
    }

    public Sprite GetBtnCircleSmallBg(ColorThemeType theme)
    {
        return LoadThemed(theme, "btn_circle_small_bg");
    }

    public Sprite GetBtnForClue(ColorThemeType theme)
    {
        return LoadThemed(theme, "btn_clue");
    }

    public Sprite GetBtnForExtraWord(ColorThemeType theme)
    {
        return LoadThemed(theme, "btn_extra_word");
    }

    private Sprite LoadThemed(ColorThemeType theme, string spriteName)
    {
        return Resources.Load<Sprite>(SpriteFolder + theme + "/" + spriteName);
    }
}
