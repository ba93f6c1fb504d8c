using System;

namespace SelbeRix.Word
{
    /// <summary>
    /// 单词工具: letters as unit ids ('A' is 1 ... 'Z' is 26) and the saved "id#map#unusedKeys"
    /// level text.
    /// </summary>
    public static class WordHelper
    {
        /// <summary>The letter of a unit id; '-' for anything else (an empty cell).</summary>
        public static char GetCharByUnitId(int unitId)
        {
            return unitId >= 1 && unitId <= 26 ? (char)('A' + unitId - 1) : '-';
        }

        public static string GetStringByContentArray(int[] unitIds)
        {
            return new string(Array.ConvertAll(unitIds, GetCharByUnitId));
        }

        public static int[] GetUnitIdArray(string word)
        {
            return Array.ConvertAll(word.ToUpperInvariant().ToCharArray(), letter => letter - 'A' + 1);
        }

        /// <summary>The level id of a saved level text; -1 when there is none (e.g. "{}").</summary>
        public static int GetLeveIDByContent(string levelContent)
        {
            int levelId;
            if (!string.IsNullOrEmpty(levelContent) && int.TryParse(levelContent.Split('#')[0], out levelId))
            {
                return levelId;
            }
            return -1;
        }

        /// <summary>True when the saved level text holds no board (none saved, or a cleared board).</summary>
        public static bool CheckLevelContentEmpty(string levelContent)
        {
            if (string.IsNullOrEmpty(levelContent))
            {
                return true;
            }
            string[] items = levelContent.Split('#');
            return items.Length < 3 || items[1].Length == 0;
        }

        /// <summary>True when the word is made of the letters A-Z only (either case).</summary>
        public static bool CheckHaveSpecialSingle(string word)
        {
            if (string.IsNullOrEmpty(word))
            {
                return false;
            }
            foreach (char letter in word.ToUpperInvariant())
            {
                if (letter < 'A' || letter > 'Z')
                {
                    return false;
                }
            }
            return true;
        }
    }
}
