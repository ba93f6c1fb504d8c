using System;
using System.Collections.Generic;
using UnityEngine;
using SelbeRix.Utils;

/// <summary>
/// English texts from Data/dict_localization, by key. A text may be a string.Format template.
/// </summary>
public static class DictLocalizationMgr
{
    public const string FileName = "dict_localization";

    [Serializable]
    private class DictLocalizationRow
    {
        public string key;
        public string text;
    }

    [Serializable]
    private class DictLocalizationData
    {
        public List<DictLocalizationRow> dataList = new List<DictLocalizationRow>();
    }

    private static Dictionary<string, string> _texts = new Dictionary<string, string>();

    public static void LoadDictData()
    {
        TextAsset text = Resources.Load<TextAsset>(GameConst.ResourcePath_Data + FileName);
        DictLocalizationData data = Utility.JsonToClass<DictLocalizationData>(text.text);
        _texts = new Dictionary<string, string>();
        foreach (DictLocalizationRow row in data.dataList)
        {
            _texts[row.key] = row.text;
        }
    }

    /// <summary>
    /// An unknown key gives an empty text; PackageDialog hides its badge on an empty tag.
    /// </summary>
    public static string GetText(string key)
    {
        string text;
        if (key != null && _texts.TryGetValue(key, out text))
        {
            return text;
        }
        return string.Empty;
    }
}
