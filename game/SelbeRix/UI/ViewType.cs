namespace SelbeRix.UI
{
    /// <summary>
    /// What a view template makes; each kind lives on the LayerName of the same name.
    /// </summary>
    public enum ViewType
    {
        Screen,
        Hud,
        Popup,
        Message
    }
}
