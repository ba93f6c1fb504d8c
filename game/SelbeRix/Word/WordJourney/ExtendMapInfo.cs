using System.Collections.Generic;

namespace SelbeRix.Word.WordJourney
{
    /// <summary>
    /// 地图扩展方法. A key can be used where a straight run of cells in one row or column, read in
    /// one of the four directions, spells it; a hint is such a run, its cells in reading order.
    /// </summary>
    public static class ExtendMapInfo
    {
        private static readonly int[,] Steps = new int[,] { { 1, 0 }, { -1, 0 }, { 0, -1 }, { 0, 1 } };

        /// <summary>
        /// 提示: every run on the board that spells an unused key.
        /// </summary>
        public static List<ContentInfo[]> Hint(MapInfo mapInfo)
        {
            List<ContentInfo[]> result = new List<ContentInfo[]>();
            List<int[]> searched = new List<int[]>();
            foreach (int[] key in mapInfo.UnusedKeyList)
            {
                if (!searched.Exists(done => WordJourneyTools.SameKey(done, key)))
                {
                    searched.Add(key);
                    result.AddRange(FindKey(mapInfo, key));
                }
            }
            return result;
        }

        /// <summary>
        /// 指定单词提示: the runs that spell the word, when it is an unused key.
        /// </summary>
        public static List<ContentInfo[]> Hint(MapInfo mapInfo, string word)
        {
            int[] key = WordHelper.GetUnitIdArray(word);
            if (FindUnusedKeys(mapInfo, key).Count == 0)
            {
                return new List<ContentInfo[]>();
            }
            return FindKey(mapInfo, key);
        }

        /// <summary>
        /// 按路径提示: for each key path (keys in the order they are used), one run of its first
        /// key; a key first in several paths is given once.
        /// </summary>
        public static List<ContentInfo[]> Hint(MapInfo mapInfo, List<List<int[]>> keyPathList)
        {
            List<ContentInfo[]> result = new List<ContentInfo[]>();
            foreach (List<int[]> keyPath in keyPathList)
            {
                if (keyPath.Count > 0 && !result.Exists(run => WordJourneyTools.SameKey(WordJourneyTools.GetUnitIdArray(run), keyPath[0])))
                {
                    List<ContentInfo[]> runs = FindKey(mapInfo, keyPath[0]);
                    if (runs.Count > 0)
                    {
                        result.Add(runs[0]);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The unit ids at the tiles, in their order; 0 for a missing tile or an empty cell.
        /// </summary>
        public static int[] GetUnitIdArray(MapInfo mapInfo, TileInfo[] tiles)
        {
            int[] unitIds = new int[tiles.Length];
            for (int i = 0; i < tiles.Length; i++)
            {
                ContentInfo content = tiles[i] == null ? null : GetContent(mapInfo, tiles[i].X, tiles[i].Y);
                unitIds[i] = content == null ? 0 : content.UnitId;
            }
            return unitIds;
        }

        public static void MapTrim(MapInfo mapInfo)
        {
            mapInfo.Trim();
        }

        /// <summary>
        /// Puts the cell on the tile and the board.
        /// </summary>
        public static void AddContentToTileInfo(MapInfo mapInfo, TileInfo tile, ContentInfo contentInfo)
        {
            contentInfo.X = tile.X;
            contentInfo.Y = tile.Y;
            mapInfo.CurrentMapContentList.Add(contentInfo);
        }

        /// <summary>
        /// The unused keys (the list's own arrays) that the cells' letters spell.
        /// </summary>
        public static List<int[]> GetKeyInUnusedKeys(MapInfo mapInfo, ContentInfo[] contentInfos)
        {
            return FindUnusedKeys(mapInfo, WordJourneyTools.GetUnitIdArray(contentInfos));
        }

        internal static List<int[]> FindUnusedKeys(MapInfo mapInfo, int[] unitIds)
        {
            return mapInfo.UnusedKeyList.FindAll(key => WordJourneyTools.SameKey(key, unitIds));
        }

        internal static ContentInfo GetContent(MapInfo mapInfo, int x, int y)
        {
            return mapInfo.CurrentMapContentList.Find(content => content.X == x && content.Y == y);
        }

        /// <summary>
        /// Every run that spells the key, from each cell and in each direction.
        /// </summary>
        internal static List<ContentInfo[]> FindKey(MapInfo mapInfo, int[] key)
        {
            List<ContentInfo[]> runs = new List<ContentInfo[]>();
            Dictionary<(int, int), ContentInfo> cells = new Dictionary<(int, int), ContentInfo>();
            foreach (ContentInfo content in mapInfo.CurrentMapContentList)
            {
                cells[(content.X, content.Y)] = content;
            }
            // A one-letter key reads the same in every direction, so it is looked for once.
            int directions = key.Length > 1 ? Steps.GetLength(0) : 1;
            foreach (ContentInfo first in mapInfo.CurrentMapContentList)
            {
                for (int d = 0; d < directions && key.Length > 0 && first.UnitId == key[0]; d++)
                {
                    ContentInfo[] run = new ContentInfo[key.Length];
                    int i = 0;
                    while (i < key.Length && cells.TryGetValue((first.X + Steps[d, 0] * i, first.Y + Steps[d, 1] * i), out run[i]) && run[i].UnitId == key[i])
                    {
                        i++;
                    }
                    if (i == key.Length)
                    {
                        runs.Add(run);
                    }
                }
            }
            return runs;
        }
    }
}
