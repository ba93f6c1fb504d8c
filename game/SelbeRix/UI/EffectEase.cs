namespace SelbeRix.UI
{
    /// <summary>
    /// The eases an effect clip can pick: DOTween's Ease names in its order, less its INTERNAL_
    /// ones (EffectHelper matches them by name), and Custom for the clip's own curve.
    /// </summary>
    public enum EffectEase
    {
        Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad,
        InCubic, OutCubic, InOutCubic, InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint,
        InExpo, OutExpo, InOutExpo, InCirc, OutCirc, InOutCirc, InElastic, OutElastic, InOutElastic,
        InBack, OutBack, InOutBack, InBounce, OutBounce, InOutBounce,
        Flash, InFlash, OutFlash, InOutFlash,
        Custom
    }
}
