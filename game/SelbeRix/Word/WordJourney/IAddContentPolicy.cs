namespace SelbeRix.Word.WordJourney
{
    /// <summary>
    /// Whenever a new map is generated, the added subject, reverse subject, bonus word, or bonus subject
    /// has to be shaped and placed by an algorithm. The goal of an respective algorithm is to find a approvable 
    /// shape and assigns it to tiles in the current map.<para>Implementing classes find a approvable shape 
    /// and assigns it to the tiles.</para>The shape or placement policy has to confirm the economic rules of the
    /// game whereby it does not overle with other existing words and lies within the safe zone. If an approvable shape is 
    /// found, the policy sets the index numbers in the unit container, creates tiles at the respective positions 
    /// for each letter and assigns the tiles to the word. If an approvable shape and placement is not found,
    /// the content is not added.
    /// </summary>
    public interface IAddContentPolicy
    {
        /// <summary>
        /// Adds the word content to the map.
        /// </summary>
        /// <param name="firstTile">The first tile of the new word. As long there are no other tiles in the map, it is called the original tile. 
        /// Every other tile is a bonus tile</param>
        /// <param name="wordIndex">The word index where the created tiles are added</param>
        /// <param name="isReverse">True, if the word is reverse, otherwise false</param>
        void AddContent(MapInfo mapInfo, int[] unitIds, TileInfo firstTile, int wordIndex, bool isReverse);
    }
}
