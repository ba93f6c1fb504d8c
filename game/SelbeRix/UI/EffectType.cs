namespace SelbeRix.UI
{
    /// <summary>
    /// The effects EffectHelper.Play picks by lower-case name: a move "from" or "to" a side, a
    /// zoom in or out, each with an optional fade, or a plain fade.
    /// </summary>
    public enum EffectType
    {
        FromLeft,
        FromRight,
        FromTop,
        FromBottom,
        FromLeftFadeIn,
        FromRightFadeIn,
        FromTopFadeIn,
        FromBottomFadeIn,
        ToLeft,
        ToRight,
        ToTop,
        ToBottom,
        ToLeftFadeOut,
        ToRightFadeOut,
        ToTopFadeOut,
        ToBottomFadeOut,
        ZoomIn,
        ZoomOut,
        ZoomInFadeIn,
        ZoomOutFadeOut,
        FadeIn,
        FadeOut
    }
}
