namespace SelbeRix.Common
{
    /// <summary>The game's state that analytics attaches to its events.</summary>
    public interface IGameTrackData
    {
        int CurLevel { get; }
        int MaxLevel { get; }
        string FacebookId { get; }
        string CurrentScreen { get; }
        string PreviousScreen { get; }
        string ViewFrom { get; }
        string ItemInfo { get; }
        string TokenCoinInfo { get; }
    }
}
