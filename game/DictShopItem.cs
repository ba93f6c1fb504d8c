using System;

/// <summary>
/// One row of the shop table, by store key: the coins a purchase pays and whether it removes ads
/// (noads above 0).
/// </summary>
[Serializable]
public class DictShopItem
{
    public string id;
    public int coin;
    public int noads;
}
