using System;
using System.Collections.Generic;
using UnityEngine;
using SelbeRix.Utils;

/// <summary>
/// The shop's products from Data/dict_shop_item, by store key.
/// </summary>
public static class DictShopItemMgr
{
    public const string FileName = "dict_shop_item";

    [Serializable]
    private class DictShopItemData
    {
        public List<DictShopItem> dataList = new List<DictShopItem>();
    }

    private static List<DictShopItem> _items = new List<DictShopItem>();

    /// <summary>
    /// Every product in the file's order; the billing service lists these.
    /// </summary>
    public static List<DictShopItem> Items
    {
        get { return _items; }
    }

    public static void LoadDictData()
    {
        TextAsset text = Resources.Load<TextAsset>(GameConst.ResourcePath_Data + FileName);
        _items = Utility.JsonToClass<DictShopItemData>(text.text).dataList;
    }

    /// <summary>
    /// Null for a key not in the table.
    /// </summary>
    public static DictShopItem getShopItemByID(string iapKey)
    {
        return _items.Find(item => item.id == iapKey);
    }
}
