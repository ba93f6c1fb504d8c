/// <summary>
/// Blocks input on the current screen while the game works on its own, such as a shuffle being
/// rebuilt. The caller lifts the block with GameViewMgr.Instance.CurrentScreen.RemoveFocusBlock.
/// </summary>
public class FoceBlockerMgr : Singleton<FoceBlockerMgr>
{
    public void AddFocusBlock()
    {
        GameViewMgr.Instance.CurrentScreen.AddFocusBlock();
    }
}
