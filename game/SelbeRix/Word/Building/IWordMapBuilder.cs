using System.Collections.Generic;
using SelbeRix.Word.WordJourney;

namespace SelbeRix.Word.Building
{
    internal interface IWordMapBuilder
    {
        /// <summary>
        /// Takes the board size, the level's id and theme, its keys, the keys still unused, the
        /// board's cells and the indexes of the words placed reversed.
        /// </summary>
        void PlaceWords(int mapX, int mapY, int levelId, int themeId, string themeName, List<int[]> allKeys, List<int[]> unusedKeys, List<ContentInfo> contents, List<int> reverseIndex);

        void SetPosition(float x, float y, int index);

        List<int[]> WordPlacements { get; }

        List<int[]> BlockedTiles { get; }

        List<int[]> UnusedKeyList { get; }

        MapInfo Map { get; }

        /// <summary>
        /// Checks a placement given as unit ids; the overload below checks one given as tiles.
        /// </summary>
        bool CanPlaceWord(int[] unitIds);

        bool CanPlaceWord(TileInfo[] tiles);

        bool ContainsWord(int[] unitIds);

        bool ContainsWord(TileInfo[] tiles);

        List<ContentInfo[]> GetAllContents();

        List<ContentInfo[]> GetContents(string word);

        List<ContentInfo[]> GetContents();

        int GetWordIndex(string word);

        int GetWordLength(string word);

        void Clear();

        bool IsComplete();

        List<TileInfo> GetTiles();

        void trimMap();

        /// <summary>
        /// The policy decides shape and placement; when none is found, no tiles are added.
        /// </summary>
        void AddContent(TileInfo tile, int[] unitIds, IAddContentPolicy policy, bool isReverse);

        bool IsTileUsed(TileInfo tile);

        MapAnalyticsData GetAnalytics();

        List<List<int[]>> GetTileGroups();

        List<StepInfo> GetSteps();
    }
}
