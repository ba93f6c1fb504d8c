using System;
using System.Collections.Generic;
using UnityEngine;
using SelbeRix.Word.WordJourney;

namespace SelbeRix.Word.DB
{
    /// <summary>
    /// 关卡库: the shipped level list (Resources "Data/LevelList", a LevelList in JSON as
    /// ExcelHelp.LevelDBConvertToJson writes it).
    /// </summary>
    public static class WordDB
    {
        private const string LEVEL_LIST = "Data/LevelList";

        /// <summary>
        /// A fresh level for the id, every key unused, its board as designed; null for an id the
        /// list lacks.
        /// </summary>
        public static LevelInfo GetLevelInfo(int id)
        {
            // Read through Resources each time, which caches the text: a changed Resources root is
            // seen once the engine's state is reset.
            List<LevelInfoJson> levelList = JsonUtility.FromJson<LevelList>(Resources.Load<TextAsset>(LEVEL_LIST).text).levelList;
            LevelInfoJson levelJson = levelList.Find(level => level.Id == id);
            if (levelJson == null)
            {
                return null;
            }
            List<int> reverseIndex = new List<int>();
            foreach (string index in (levelJson.ReverseKeyIndex ?? "").Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries))
            {
                reverseIndex.Add(int.Parse(index));
            }
            LevelInfo levelInfo = new LevelInfo();
            levelInfo.Init(levelJson.MapX, levelJson.MapY, levelJson.Id, levelJson.ThemeId, levelJson.ThemeName,
                WordJourneyTools.GetUnusedKeys(levelJson.LevelKeyContentIds),
                WordJourneyTools.GetMaps(levelJson.LevelMapContents), reverseIndex);
            return levelInfo;
        }
    }
}
