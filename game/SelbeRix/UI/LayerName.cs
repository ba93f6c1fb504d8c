namespace SelbeRix.UI
{
    /// <summary>
    /// ViewManager's layers, drawn bottom to top in this order.
    /// </summary>
    public enum LayerName
    {
        Screen,
        Hud,
        Popup,
        Message
    }
}
