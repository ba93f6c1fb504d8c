/*
 * Inserts a word as a vertical run of letters that starts at firstTile and grows in Y. Before each
 * letter is stored, existing content is pushed one step sideways, away from the map centre, to
 * make room. The public AddContent builds each ContentInfo and passes it to the private overload,
 * which does the shifting and then stores the letter through ExtendMapInfo.AddContentToTileInfo.
 */
namespace SelbeRix.Word.WordJourney
{
    /// <summary>
    /// 截断插入策略
    /// </summary>
    public class CutVerticalPolicy : IAddContentPolicy
    {
        public void AddContent(MapInfo mapInfo, int[] unitIds, TileInfo firstTile, int wordIndex, bool isReverse)
        {

            for (int j = 0; j < unitIds.Length; j++)
            {

                TileInfo tileInfo = new TileInfo() { X = firstTile.X, Y = firstTile.Y + j };

                ContentInfo contentInfo = new ContentInfo();

                contentInfo.X = tileInfo.X;
                contentInfo.Y = tileInfo.Y;
                // Here isReverse true keeps the given order and false reverses it. For example,
                // unitIds [a,b,c] that are not reversed put c at Y+0, b at Y+1 and a at Y+2.
                if (isReverse)
                {
                    contentInfo.UnitId = unitIds[j];

                }
                else
                {
                    contentInfo.UnitId = unitIds[unitIds.Length - 1 - j];

                }

                contentInfo.id = WordJourneyTools.GetContentId(wordIndex, j);
                AddContent(mapInfo, tileInfo, contentInfo);
            }

        }

        /// <summary>
        /// If the tile's X is at or left of Center (X equal to Center included), every item with X
        /// ≤ tile.X and Y ≥ tile.Y moves one step Left. Otherwise every item with X ≥ tile.X and Y
        /// ≥ tile.Y moves Right. Letters placed earlier in the same call have a smaller Y, so they
        /// are not moved.
        /// </summary>
        private void AddContent(MapInfo mapInfo, TileInfo tile, ContentInfo contentInfo)
        {
            //判断内容放在中心点左右侧
            if (tile.X <= mapInfo.Center)
            {
                //是否有多余内容
                if (mapInfo.CurrentMapContentList != null && mapInfo.CurrentMapContentList.Count > 0)
                {
                    for (int i = 0; i < mapInfo.CurrentMapContentList.Count; i++)
                    {
                        if (mapInfo.CurrentMapContentList[i].X <= tile.X
                            && tile.Y <= mapInfo.CurrentMapContentList[i].Y)
                        {
                            mapInfo.MoveContentInfo(mapInfo.CurrentMapContentList[i], Direction.Left, 1);
                        }
                    }
                }
            }
            else
            {
                if (mapInfo.CurrentMapContentList != null && mapInfo.CurrentMapContentList.Count > 0)
                {

                    for (int i = 0; i < mapInfo.CurrentMapContentList.Count; i++)
                    {
                        if (tile.X <= mapInfo.CurrentMapContentList[i].X
                            && tile.Y <= mapInfo.CurrentMapContentList[i].Y)
                        {
                            mapInfo.MoveContentInfo(mapInfo.CurrentMapContentList[i], Direction.Right, 1);
                        }
                    }
                }
            }
            ExtendMapInfo.AddContentToTileInfo(mapInfo, tile, contentInfo);

        }
    }
}
