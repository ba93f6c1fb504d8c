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

        void Shuffle(float minDeadRate, float maxDeadRate, int tries);

        List<int[]> AllKeyList { get; }

        List<int[]> UsedKeyList { get; }

        List<int[]> UnusedKeyList { get; }

        MapInfo Map { get; }

        /// <summary>
        /// Uses a key given as unit ids; the overload below takes one given as tiles.
        /// </summary>
        bool UseKey(int[] unitIds);

        bool UseKey(TileInfo[] tiles);

        bool ContainsWord(int[] unitIds);

        bool ContainsWord(TileInfo[] tiles);

        List<ContentInfo[]> GetAllContents();

        List<ContentInfo[]> GetContents(string word);

        List<ContentInfo[]> GetContents();

        int GetWordIndex(string word);

        int GetWordLength(string word);

        void Clear();

        bool GoBack();

        List<TileInfo> GetTiles();

        void trimMap();

        /// <summary>
        /// The policy decides shape and placement; when none is found, no tiles are added.
        /// </summary>
        void AddContent(TileInfo tile, int[] unitIds, IAddContentPolicy policy, bool isReverse);

        bool CheckTileCanAdd(TileInfo tile);

        MapAnalyticsData GetAnalytics();

        List<List<int[]>> GetClearancePaths();

        List<StepInfo> GetSteps();
    }
}
