using System;
using System.Collections.Generic;
using UnityEngine;
using SelbeRix.Utils;

/// <summary>
/// Items from Data/dict_item, by id; the daily reward and the discount cards name them.
/// </summary>
public static class DictItemMgr
{
    public const string FileName = "dict_item";

    [Serializable]
    private class DictItemData
    {
        public List<DictItem> dataList = new List<DictItem>();
    }

    private static List<DictItem> _items = new List<DictItem>();

    public static void LoadDictData()
    {
        TextAsset text = Resources.Load<TextAsset>(GameConst.ResourcePath_Data + FileName);
        _items = Utility.JsonToClass<DictItemData>(text.text).dataList;
    }

    /// <summary>
    /// Null for an id not in the table.
    /// </summary>
    public static DictItem GetItemByID(int itemId)
    {
        return _items.Find(item => item.id == itemId);
    }
}
