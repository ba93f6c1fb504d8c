namespace SelbeRix.Word
{
    /// <summary>
    /// 地图格子: one letter on the board. X counts columns from 1 at the left, Y rows from 1 at
    /// the bottom (Y grows upward). id names the word and letter place the cell was made for
    /// (WordJourneyTools.GetContentId) and stays with the cell as it falls and moves.
    /// </summary>
    public class ContentInfo
    {
        public int id;
        public int TypeId;
        public int X;
        public int Y;
        /// <summary>字母的UnitId (WordHelper.GetCharByUnitId)</summary>
        public int UnitId;

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
