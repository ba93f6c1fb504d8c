/*
 * Inserts a word as a horizontal run of letters that starts at firstTile and grows in X. For each
 * letter, it makes room by shifting content in that letter's column Up one step before the letter
 * is stored.
 */
namespace SelbeRix.Word.WordJourney
{
    /// <summary>
    /// 横向插入词语的格式
    /// </summary>
    public class InsertHorizontalPolicy : IAddContentPolicy
    {
        public void AddContent(MapInfo mapInfo, int[] unitIds, TileInfo firstTile, int wordIndex, bool isReverse)
        {
            for (int j = 0; j < unitIds.Length; j++)
            {
                TileInfo tileInfo = new TileInfo() { X = firstTile.X + j, Y = firstTile.Y };


                ContentInfo contentInfo = new ContentInfo();
                contentInfo.X = tileInfo.X;
                contentInfo.Y = tileInfo.Y;
                // When not reversed, the given order is kept: unitIds [a,b,c] placed at (2,0) give
                // a at (2,0), b at (3,0) and c at (4,0). When reversed, c comes first.
                if (!isReverse)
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

        private void AddContent(MapInfo mapInfo, TileInfo tile, ContentInfo contentInfo) {
            if (mapInfo.CurrentMapContentList != null && mapInfo.CurrentMapContentList.Count > 0) {

                for (int i = 0; i < mapInfo.CurrentMapContentList.Count; i++)
                {
                    // Only content in the same column, at or past the letter's row, is moved. Each
                    // column the word covers shifts once, and all other columns stay where they
                    // are.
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
