using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using SelbeRix.Utils;

/// <summary>
/// Game constants from Data/dict_game_const: every value is kept as text and converted to the type
/// asked for.
/// </summary>
public static class DictGameConstMgr
{
    public const string FileName = "dict_game_const";

    [Serializable]
    private class DictGameConstRow
    {
        public string key;
        public string value;
    }

    [Serializable]
    private class DictGameConstData
    {
        public List<DictGameConstRow> dataList = new List<DictGameConstRow>();
    }

    private static Dictionary<string, string> _values = new Dictionary<string, string>();

    public static void LoadDictData()
    {
        TextAsset text = Resources.Load<TextAsset>(GameConst.ResourcePath_Data + FileName);
        DictGameConstData data = Utility.JsonToClass<DictGameConstData>(text.text);
        _values = new Dictionary<string, string>();
        foreach (DictGameConstRow row in data.dataList)
        {
            _values[row.key] = row.value;
        }
    }

    /// <summary>
    /// T is int, float or string; an unknown key is logged and gives default(T).
    /// </summary>
    public static T GetValueByKey<T>(string key)
    {
        string value;
        if (!_values.TryGetValue(key, out value))
        {
            Debugger.LogDError("game const not found: " + key);
            return default(T);
        }
        return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
    }

    public static int GetTotalLevelCount()
    {
        return GetValueByKey<int>("totalLevelCount");
    }

    /// <summary>
    /// Force-teach levels ("forceTeachLevels", a comma list) always start from their designed
    /// board and are never saved.
    /// </summary>
    public static bool CheckForceTeachLevel(int levelId)
    {
        string[] levels = GetValueByKey<string>("forceTeachLevels").Split(',');
        return Array.IndexOf(levels, levelId.ToString()) >= 0;
    }

    //每个奖励格子的金币数
    public static int GetCoinCountPerSubscript()
    {
        return GetValueByKey<int>("coinCountPerSubscript");
    }

    public static int GetHintCost()
    {
        return GetValueByKey<int>("hintCost");
    }

    public static int GetShuffleCost()
    {
        return GetValueByKey<int>("shuffleCost");
    }

    public static int GetClueCost()
    {
        return GetValueByKey<int>("clueCost");
    }
}
