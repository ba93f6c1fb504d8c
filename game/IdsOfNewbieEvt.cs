/// <summary>
/// One-off event keys (EventDataMgr.TriggerEvent) that mark a newbie's progress; PackInfoBehaviour
/// triggers "pack{N}_played" when a pack's unlock effect has played.
/// </summary>
public static class IdsOfNewbieEvt
{
    public const string PACK2_PLAYED = "pack2_played";
}
