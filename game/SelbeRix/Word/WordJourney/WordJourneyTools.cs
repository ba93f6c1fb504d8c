using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SelbeRix.Word.WordJourney
{
    /// <summary>
    /// 文本转换工具. The text forms of a level, none holding '#' (the "id#map#unusedKeys" separator):
    /// a board is its cells "id,X,Y,UnitId" joined by '|'; a key list is its keys, unit ids joined
    /// by ',', joined by '|'. The readers also take '-' for ',' (the level CSV's form).
    /// </summary>
    public static class WordJourneyTools
    {
        private static readonly char[] FieldSeparators = new char[] { ',', '-' };

        /// <summary>
        /// The id of the cell made for letter place letterIndex of word wordIndex (its index in
        /// AllKeyList): word 0 gives 100, 101, ...; never 0.
        /// </summary>
        public static int GetContentId(int wordIndex, int letterIndex)
        {
            return (wordIndex + 1) * 100 + letterIndex;
        }

        /// <summary>The index in AllKeyList of the word a cell id was made for.</summary>
        internal static int GetWordIndex(int contentId)
        {
            return contentId / 100 - 1;
        }

        public static int[] GetUnitIdArray(ContentInfo[] contentInfos)
        {
            return Array.ConvertAll(contentInfos, content => content.UnitId);
        }

        internal static bool SameKey(int[] a, int[] b)
        {
            return a.SequenceEqual(b);
        }

        public static List<int[]> GetUnusedKeys(string keysString)
        {
            List<int[]> keys = new List<int[]>();
            foreach (string key in keysString.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
            {
                keys.Add(Array.ConvertAll(key.Split(FieldSeparators, StringSplitOptions.RemoveEmptyEntries), int.Parse));
            }
            return keys;
        }

        public static List<ContentInfo> GetMaps(string mapString)
        {
            List<ContentInfo> maps = new List<ContentInfo>();
            foreach (string cell in mapString.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] fields = cell.Split(FieldSeparators, StringSplitOptions.RemoveEmptyEntries);
                maps.Add(new ContentInfo() { id = int.Parse(fields[0]), X = int.Parse(fields[1]), Y = int.Parse(fields[2]), UnitId = int.Parse(fields[3]) });
            }
            return maps;
        }

        public static string ConvertLevelContentToString(List<ContentInfo> contentInfos)
        {
            StringBuilder sb = new StringBuilder();
            foreach (ContentInfo content in contentInfos)
            {
                if (sb.Length > 0)
                {
                    sb.Append('|');
                }
                sb.Append(content.id).Append(',').Append(content.X).Append(',').Append(content.Y).Append(',').Append(content.UnitId);
            }
            return sb.ToString();
        }

        public static string ConvertLevelKeyToString(List<int[]> keys)
        {
            return string.Join("|", keys.ConvertAll(key => string.Join(",", key)));
        }
    }
}
