/*
 * Pins this HUD view to its parent's top-right corner, inset ten units left and down, once loaded.
 */
using SelbeRix.UI;
using UnityEngine;

public class CoinHud : HudView
{
    public override void OnLoad(object args = null)
    {
        base.OnLoad(args);
        rectTransform.pivot = Vector2.one;
        rectTransform.anchorMin = Vector2.one;
        rectTransform.anchorMax = Vector2.one;
        rectTransform.anchoredPosition = new Vector2(-10, -10);
    }
}
