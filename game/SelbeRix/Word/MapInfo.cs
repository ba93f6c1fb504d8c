using System.Collections.Generic;
using SelbeRix.Word.WordJourney;

namespace SelbeRix.Word
{
    /// <summary>
    /// 地图信息: the board of a MapX x MapY grid (cells from (1,1) at the bottom left) and the
    /// level's keys. A key is a word as an array of unit ids; every key is in AllKeyList and in
    /// exactly one of UsedKeyList and UnusedKeyList.
    /// </summary>
    public class MapInfo
    {
        public int MapX { get; private set; }
        public int MapY { get; private set; }

        /// <summary>当前地图上的格子</summary>
        public List<ContentInfo> CurrentMapContentList;

        public List<int[]> AllKeyList;
        public List<int[]> UsedKeyList;
        public List<int[]> UnusedKeyList;

        /// <summary>Indexes in AllKeyList of the words placed reversed when the board is rebuilt.</summary>
        public List<int> ReverseIndex;

        /// <summary>
        /// The middle column. Empty columns close toward it (Trim) and CutVerticalPolicy opens the
        /// board away from it.
        /// </summary>
        public int Center
        {
            get { return (MapX + 1) / 2; }
        }

        /// <summary>
        /// Keeps the lists given (null ones start empty; null unused keys means every key is
        /// unused) unless isClone, which copies them and every cell and key in them. The used keys
        /// are the keys of allKeyList left over once each unused key has been matched by value.
        /// </summary>
        public MapInfo(int mapX, int mapY, List<int[]> allKeyList, List<int[]> unusedKeyList, List<ContentInfo> contentInfos, List<int> reverseIndex, bool isClone)
        {
            MapX = mapX;
            MapY = mapY;
            AllKeyList = allKeyList ?? new List<int[]>();
            UnusedKeyList = unusedKeyList ?? new List<int[]>(AllKeyList);
            CurrentMapContentList = contentInfos ?? new List<ContentInfo>();
            ReverseIndex = reverseIndex;
            if (isClone)
            {
                AllKeyList = AllKeyList.ConvertAll(key => (int[])key.Clone());
                UnusedKeyList = UnusedKeyList.ConvertAll(key => (int[])key.Clone());
                CurrentMapContentList = CurrentMapContentList.ConvertAll(content => (ContentInfo)content.Clone());
                ReverseIndex = ReverseIndex == null ? null : new List<int>(ReverseIndex);
            }

            UsedKeyList = new List<int[]>();
            List<int[]> unmatched = new List<int[]>(UnusedKeyList);
            foreach (int[] key in AllKeyList)
            {
                int index = unmatched.FindIndex(unused => WordJourneyTools.SameKey(unused, key));
                if (index >= 0)
                {
                    unmatched.RemoveAt(index);
                }
                else
                {
                    UsedKeyList.Add(key);
                }
            }
        }

        /// <summary>
        /// 移动格子: moves the cell n places (Up adds to Y, Right adds to X).
        /// </summary>
        public void MoveContentInfo(ContentInfo contentInfo, Direction direction, int n)
        {
            switch (direction)
            {
                case Direction.Up:
                    contentInfo.Y += n;
                    break;
                case Direction.Down:
                    contentInfo.Y -= n;
                    break;
                case Direction.Left:
                    contentInfo.X -= n;
                    break;
                case Direction.Right:
                    contentInfo.X += n;
                    break;
            }
        }

        /// <summary>
        /// 深拷贝: a copy sharing no list, cell or key with this one.
        /// </summary>
        public object Clone()
        {
            MapInfo mapInfo = new MapInfo(MapX, MapY, AllKeyList, UnusedKeyList, CurrentMapContentList, ReverseIndex, true);
            // The used keys are copied as they are, so a board whose keys repeat keeps its count.
            mapInfo.UsedKeyList = UsedKeyList.ConvertAll(key => (int[])key.Clone());
            return mapInfo;
        }

        /// <summary>
        /// 地图整理: the cells of each column fall to the bottom, keeping their order, then every
        /// empty column with cells on both sides closes up: at or left of Center the cells to its
        /// left move right one column, else the cells to its right move left. Empty columns at the
        /// edges stay.
        /// </summary>
        public void Trim()
        {
            List<ContentInfo> cells = new List<ContentInfo>(CurrentMapContentList);
            cells.Sort((a, b) => a.X != b.X ? a.X.CompareTo(b.X) : a.Y.CompareTo(b.Y));
            for (int i = 0; i < cells.Count; i++)
            {
                cells[i].Y = (i > 0 && cells[i - 1].X == cells[i].X) ? cells[i - 1].Y + 1 : 1;
            }

            bool closed = true;
            while (closed && cells.Count > 0)
            {
                closed = false;
                int minX = cells[0].X;
                int maxX = cells[cells.Count - 1].X;
                for (int gap = minX + 1; gap < maxX && !closed; gap++)
                {
                    if (!cells.Exists(cell => cell.X == gap))
                    {
                        foreach (ContentInfo cell in cells)
                        {
                            if (gap <= Center && cell.X < gap)
                            {
                                MoveContentInfo(cell, Direction.Right, 1);
                            }
                            else if (gap > Center && cell.X > gap)
                            {
                                MoveContentInfo(cell, Direction.Left, 1);
                            }
                        }
                        closed = true;
                    }
                }
            }
        }
    }
}
