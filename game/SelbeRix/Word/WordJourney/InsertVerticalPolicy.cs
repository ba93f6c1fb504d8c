/*
 * Inserts a word as a vertical run of letters in one column, starting at firstTile and growing in
 * Y. Before each letter is stored, content in that column is shifted Up one step. Unlike
 * CutVerticalPolicy, it never moves content sideways.
 */
namespace SelbeRix.Word.WordJourney
{
    /// <summary>
    /// 纵向插入词语的格式
    /// </summary>
    public class InsertVerticalPolicy : IAddContentPolicy
    {
        public void AddContent(MapInfo mapInfo, int[] unitIds, TileInfo firstTile, int wordIndex, bool isReverse)
        {
            for (int j = 0; j < unitIds.Length; j++)
            {
                TileInfo tileInfo = new TileInfo() { X = firstTile.X, Y = firstTile.Y + j };


                ContentInfo contentInfo = new ContentInfo();
                contentInfo.X = tileInfo.X;
                contentInfo.Y = tileInfo.Y;
                // As in CutVerticalPolicy, isReverse true keeps unitIds in order and false
                // reverses it. For example, [a,b,c] that are not reversed put c at firstTile.Y and
                // a at firstTile.Y+2.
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

        private void AddContent(MapInfo mapInfo, TileInfo tile, ContentInfo contentInfo)
        {
            if (mapInfo.CurrentMapContentList != null && mapInfo.CurrentMapContentList.Count > 0)
            {

                for (int i = 0; i < mapInfo.CurrentMapContentList.Count; i++)
                {
                    // Letters already placed earlier in this call have a smaller Y, so this test
                    // skips them.
                    if (tile.X == mapInfo.CurrentMapContentList[i].X
                        && tile.Y <= mapInfo.CurrentMapContentList[i].Y)
                    {
                        mapInfo.MoveContentInfo(mapInfo.CurrentMapContentList[i], Direction.Up, 1);
                    }
                }
            }
            ExtendMapInfo.AddContentToTileInfo(mapInfo, tile, contentInfo);
        }
    }
}
