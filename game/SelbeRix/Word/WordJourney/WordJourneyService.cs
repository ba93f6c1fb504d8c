using System;
using System.Collections.Generic;

namespace SelbeRix.Word.WordJourney
{
    /// <summary>
    /// 闯关服务: builds a board key by key and plays it. Using a key removes its cells, the cells
    /// above fall and empty columns close up (MapInfo.Trim); each step is kept in stepInfos so
    /// GoBack can undo it. Nothing here calls the engine, so ShuffleMap may run on a worker thread.
    /// </summary>
    public class WordJourneyService
    {
        private static readonly IAddContentPolicy[] Policies = new IAddContentPolicy[] { new InsertHorizontalPolicy(), new InsertVerticalPolicy(), new CutVerticalPolicy() };

        public MapInfo CurrentMapInfo { get; private set; }

        /// <summary>步骤记录, oldest first</summary>
        public List<StepInfo> stepInfos = new List<StepInfo>();

        public WordJourneyService(MapInfo mapInfo)
        {
            CurrentMapInfo = mapInfo;
        }

        /// <summary>
        /// Empties the board and the history; the key lists stay.
        /// </summary>
        public void Clear()
        {
            CurrentMapInfo.CurrentMapContentList.Clear();
            stepInfos.Clear();
        }

        /// <summary>
        /// True when a word may start on the tile: it is inside the board, no higher than one
        /// above its column's top, and in a column that has cells or is next to one (any column
        /// of an empty board).
        /// </summary>
        public bool CheckTileCanAdd(TileInfo tile)
        {
            return CanAdd(CurrentMapInfo, tile);
        }

        /// <summary>
        /// 添加Key: places the key through the policy. A key not yet in the level's keys joins
        /// them, unused; otherwise its cells are numbered after its place in AllKeyList.
        /// </summary>
        public void AddKey(TileInfo firstTile, int[] unitIds, IAddContentPolicy addContentPolicy, bool isReverse)
        {
            SaveStep(unitIds);
            MapInfo map = CurrentMapInfo;
            int wordIndex = FindFreeIndex(map.AllKeyList, unitIds, index => IsOnBoard(map, index));
            if (wordIndex < 0)
            {
                map.AllKeyList.Add(unitIds);
                map.UnusedKeyList.Add(unitIds);
                wordIndex = map.AllKeyList.Count - 1;
            }
            addContentPolicy.AddContent(map, unitIds, firstTile, wordIndex, isReverse);
        }

        /// <summary>
        /// 使用Key: uses the first run on the board that spells the key.
        /// </summary>
        public bool UseKey(int[] unitIds)
        {
            List<ContentInfo[]> runs = ExtendMapInfo.FindUnusedKeys(CurrentMapInfo, unitIds).Count > 0 ? ExtendMapInfo.FindKey(CurrentMapInfo, unitIds) : null;
            if (runs == null || runs.Count == 0)
            {
                return false;
            }
            return UseKey(Array.ConvertAll(runs[0], content => new TileInfo() { X = content.X, Y = content.Y }));
        }

        /// <summary>
        /// 使用Key: the tiles, in reading order, must be a straight run of cells whose letters spell
        /// an unused key. Their cells go, the key becomes used and the board is trimmed.
        /// </summary>
        public bool UseKey(TileInfo[] tiles)
        {
            MapInfo map = CurrentMapInfo;
            ContentInfo[] cells = Array.ConvertAll(tiles, tile => tile == null ? null : ExtendMapInfo.GetContent(map, tile.X, tile.Y));
            if (cells.Length == 0 || Array.IndexOf(cells, null) >= 0 || !IsStraightRun(cells))
            {
                return false;
            }
            List<int[]> keys = ExtendMapInfo.GetKeyInUnusedKeys(map, cells);
            if (keys.Count == 0)
            {
                return false;
            }
            SaveStep(keys[0]);
            foreach (ContentInfo cell in cells)
            {
                map.CurrentMapContentList.Remove(cell);
            }
            map.UnusedKeyList.Remove(keys[0]);
            map.UsedKeyList.Add(keys[0]);
            map.Trim();
            return true;
        }

        /// <summary>
        /// True when the key is unused and some run on the board spells it; nothing changes.
        /// </summary>
        public bool TryUseKey(int[] unitIds)
        {
            return ExtendMapInfo.FindUnusedKeys(CurrentMapInfo, unitIds).Count > 0 && ExtendMapInfo.FindKey(CurrentMapInfo, unitIds).Count > 0;
        }

        /// <summary>
        /// 回退: undoes the last step; false when there is none.
        /// </summary>
        public bool GoBack()
        {
            if (stepInfos.Count == 0)
            {
                return false;
            }
            CurrentMapInfo = stepInfos[stepInfos.Count - 1].MapBefore;
            stepInfos.RemoveAt(stepInfos.Count - 1);
            return true;
        }

        /// <summary>
        /// 洗牌: rebuilds the unused keys into a new board, up to tries times, and keeps the first
        /// whose dead-end rate (MapInfoAnalytics) lies in [minDeadRate, maxDeadRate], else the one
        /// nearest to it. Each board is built by adding the words one by one, each only where
        /// taking it out again gives back the board before, so using the words in the reverse
        /// order always clears it. Words listed in ReverseIndex are placed reversed. The board is
        /// left as it was when no word order fits.
        /// </summary>
        public void ShuffleMap(float minDeadRate, float maxDeadRate, int tries)
        {
            MapInfo source = CurrentMapInfo;
            List<int> wordIndexes = new List<int>();
            foreach (int[] key in source.UnusedKeyList)
            {
                wordIndexes.Add(FindFreeIndex(source.AllKeyList, key, wordIndexes.Contains));
            }

            Random random = new Random();
            MapInfo best = null;
            float bestDistance = float.MaxValue;
            for (int i = 0; i < tries && bestDistance > 0; i++)
            {
                MapInfo map = BuildMap(source, wordIndexes, random);
                if (map != null)
                {
                    float deathRate = new MapInfoAnalytics(map).GetData().DeathRate;
                    float distance = Math.Max(minDeadRate - deathRate, deathRate - maxDeadRate);
                    if (distance < bestDistance)
                    {
                        best = map;
                        bestDistance = Math.Max(distance, 0);
                    }
                }
            }
            if (best != null)
            {
                SaveStep(null);
                source.CurrentMapContentList = best.CurrentMapContentList;
            }
        }

        /// <summary>
        /// 地图字符串: the board in the level text form (WordJourneyTools).
        /// </summary>
        public string GetCurrentMapString()
        {
            return WordJourneyTools.ConvertLevelContentToString(CurrentMapInfo.CurrentMapContentList);
        }

        public MapAnalyticsData GetMapAnalytics(MapInfo mapInfo)
        {
            return new MapInfoAnalytics(mapInfo).GetData();
        }

        /// <summary>
        /// The first tile of every run that spells an unused key.
        /// </summary>
        public List<TileInfo> GetFirstTile()
        {
            return ExtendMapInfo.Hint(CurrentMapInfo).ConvertAll(run => new TileInfo() { X = run[0].X, Y = run[0].Y });
        }

        /// <summary>
        /// 当前步骤的提示路径: every order of keys that clears the board from here.
        /// </summary>
        public List<List<int[]>> GetMapHintKeysByCurrnetStep()
        {
            List<List<int[]>> result = new List<List<int[]>>();
            foreach (KeyPathRecoder recoder in new MapInfoAnalytics(CurrentMapInfo).GetData().UseKeyPathRecoderList)
            {
                if (!recoder.isNokey && recoder.keyPathList.Count > 0)
                {
                    result.Add(recoder.keyPathList);
                }
            }
            return result;
        }

        private void SaveStep(int[] key)
        {
            stepInfos.Add(new StepInfo() { Key = key, MapBefore = (MapInfo)CurrentMapInfo.Clone() });
        }

        /// <summary>
        /// The index in allKeys of the key (the same array first, else an equal one) that is not
        /// taken; -1 when there is none.
        /// </summary>
        private static int FindFreeIndex(List<int[]> allKeys, int[] key, Predicate<int> taken)
        {
            int index = allKeys.FindIndex(word => word == key);
            if (index >= 0 && !taken(index))
            {
                return index;
            }
            for (int i = 0; i < allKeys.Count; i++)
            {
                if (!taken(i) && WordJourneyTools.SameKey(allKeys[i], key))
                {
                    return i;
                }
            }
            return -1;
        }

        private static bool IsOnBoard(MapInfo map, int wordIndex)
        {
            return map.CurrentMapContentList.Exists(content => WordJourneyTools.GetWordIndex(content.id) == wordIndex);
        }

        private static bool IsStraightRun(ContentInfo[] cells)
        {
            for (int i = 1; i < cells.Length; i++)
            {
                int dx = cells[i].X - cells[i - 1].X;
                int dy = cells[i].Y - cells[i - 1].Y;
                if (Math.Abs(dx) + Math.Abs(dy) != 1 || (i > 1 && (dx != cells[1].X - cells[0].X || dy != cells[1].Y - cells[0].Y)))
                {
                    return false;
                }
            }
            return true;
        }

        private static int ColumnHeight(MapInfo map, int x)
        {
            int height = 0;
            foreach (ContentInfo content in map.CurrentMapContentList)
            {
                if (content.X == x && content.Y > height)
                {
                    height = content.Y;
                }
            }
            return height;
        }

        private static bool CanAdd(MapInfo map, TileInfo tile)
        {
            if (tile.X < 1 || tile.X > map.MapX || tile.Y < 1 || tile.Y > map.MapY || tile.Y > ColumnHeight(map, tile.X) + 1)
            {
                return false;
            }
            return map.CurrentMapContentList.Count == 0 || map.CurrentMapContentList.Exists(content => Math.Abs(content.X - tile.X) <= 1);
        }

        /// <summary>
        /// One new board from the source's sizes and keys: the words in a random order, each at a
        /// random place among those every policy allows; null when a word finds no place.
        /// </summary>
        private static MapInfo BuildMap(MapInfo source, List<int> wordIndexes, Random random)
        {
            MapInfo map = new MapInfo(source.MapX, source.MapY, source.AllKeyList, source.UnusedKeyList, new List<ContentInfo>(), source.ReverseIndex, true);
            List<int> order = new List<int>(wordIndexes);
            for (int i = order.Count - 1; i > 0; i--)
            {
                int j = random.Next(i + 1);
                int swap = order[i];
                order[i] = order[j];
                order[j] = swap;
            }
            foreach (int wordIndex in order)
            {
                int[] key = map.AllKeyList[wordIndex];
                bool isReverse = map.ReverseIndex != null && map.ReverseIndex.Contains(wordIndex);
                List<MapInfo> options = new List<MapInfo>();
                foreach (IAddContentPolicy policy in Policies)
                {
                    for (int x = 1; x <= map.MapX; x++)
                    {
                        for (int y = 1; y <= map.MapY; y++)
                        {
                            TileInfo tile = new TileInfo() { X = x, Y = y };
                            if (CanAdd(map, tile))
                            {
                                MapInfo next = (MapInfo)map.Clone();
                                policy.AddContent(next, key, tile, wordIndex, isReverse);
                                if (CanTakeOut(map, next, key, wordIndex))
                                {
                                    options.Add(next);
                                }
                            }
                        }
                    }
                }
                if (options.Count == 0)
                {
                    return null;
                }
                map = options[random.Next(options.Count)];
            }
            return map;
        }

        /// <summary>
        /// True when the word just added lies inside the board with one cell a tile, the board is
        /// settled (a trim moves nothing), a run spells the key over exactly the word's cells, and
        /// taking them out and trimming gives back the board before.
        /// </summary>
        private static bool CanTakeOut(MapInfo before, MapInfo after, int[] key, int wordIndex)
        {
            HashSet<(int, int)> tiles = new HashSet<(int, int)>();
            foreach (ContentInfo content in after.CurrentMapContentList)
            {
                if (content.X < 1 || content.X > after.MapX || content.Y < 1 || content.Y > after.MapY || !tiles.Add((content.X, content.Y)))
                {
                    return false;
                }
            }
            MapInfo settled = (MapInfo)after.Clone();
            settled.Trim();
            if (!SamePlaces(after, settled))
            {
                return false;
            }
            ContentInfo[] run = ExtendMapInfo.FindKey(after, key).Find(cells => Array.TrueForAll(cells, cell => WordJourneyTools.GetWordIndex(cell.id) == wordIndex));
            if (run == null)
            {
                return false;
            }
            MapInfo takenOut = (MapInfo)after.Clone();
            takenOut.CurrentMapContentList.RemoveAll(content => WordJourneyTools.GetWordIndex(content.id) == wordIndex);
            takenOut.Trim();
            return SamePlaces(before, takenOut);
        }

        private static bool SamePlaces(MapInfo a, MapInfo b)
        {
            return a.CurrentMapContentList.Count == b.CurrentMapContentList.Count
                && a.CurrentMapContentList.TrueForAll(cell => b.CurrentMapContentList.Exists(other => other.id == cell.id && other.X == cell.X && other.Y == cell.Y));
        }
    }
}
