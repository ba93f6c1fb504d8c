using System.Collections.Generic;
using UnityEngine;

namespace SelbeRix.Word
{
    /// <summary>
    /// 等级数据分析类
    /// </summary>
    public class LevelAnalytics
    {
        /// <summary>
        /// 关卡数据
        /// </summary>
        LevelInfo levelInfo;



        /// <summary>
        /// 使用的Key的Path,第一个
        /// </summary>
        public List<List<ContentInfo[]>> UseKeyPath;

        /// <summary>
        /// 死锁Key的Path，第一个
        /// </summary>
        public List<List<ContentInfo[]>> NoCanUseKeyPath;

        /// <summary>
        /// Rebuilds the level from an "id#map#unusedKeys" string through LevelInfo.Init(string).
        /// </summary>
        public LevelAnalytics(string levelData)
        {
            UseKeyPath = new List<List<ContentInfo[]>>();
            NoCanUseKeyPath = new List<List<ContentInfo[]>>();
            levelInfo = new LevelInfo();
            levelInfo.Init(levelData);
        }

        /// <summary>
        /// 统计
        /// </summary>
        public void Count()
        {
            // The hint list returned here is discarded.
            levelInfo.Hint();
            // A null root key starts a new path at the top of the search.
            UsePathKey(null, levelInfo, null);
        }


        /// <summary>
        /// 使用Path Key
        /// </summary>
        /// <param name="rootKey">根key</param>
        /// <param name="levelInfo">等级数据</param>
        /// <param name="currentPath">当前路径</param>
        public void UsePathKey(ContentInfo[] rootKey, LevelInfo levelInfo, List<ContentInfo[]> currentPath)
        {
            LevelInfo nextLevelData = new LevelInfo();
            // The level is rebuilt from its string so using a key here leaves the caller's level
            // unchanged for the sibling branches.
            nextLevelData.Init(levelInfo.GetDataString());
            if (rootKey != null)
            {
                nextLevelData.UseKey(rootKey);
                currentPath.Add(rootKey);
            }
            else
            {
                currentPath = new List<ContentInfo[]>();
                UseKeyPath.Add(currentPath);
            }
            List<ContentInfo[]> keys = nextLevelData.Hint();
            if (keys != null && keys.Count > 0)
            {
                // The keys used to reach this board, before the first hint's branch adds to currentPath.
                List<ContentInfo[]> pathBefore = new List<ContentInfo[]>(currentPath);
                for (int i = 0; i < keys.Count; i++)
                {
                    if (i == 0)
                    {
                        // The first hint continues the last path in UseKeyPath, which is assumed
                        // to be currentPath at this point.
                        UsePathKey(keys[0], nextLevelData, UseKeyPath[UseKeyPath.Count - 1]);
                    }
                    else
                    {
                        //备用路径
                        // Each other hint starts a new path from the keys used so far; the
                        // recursive call adds the hint itself.
                        List<ContentInfo[]> newCurrentPath = new List<ContentInfo[]>(pathBefore);
                        UseKeyPath.Add(newCurrentPath);
                        UsePathKey(keys[i], nextLevelData, newCurrentPath);
                    }
                }
            }
            else
            {
                // No hint left but keys still unused means this order of moves reaches a dead end.
                if (nextLevelData.UnusedKeys != null && nextLevelData.UnusedKeys.Count > 0)
                {
                    NoCanUseKeyPath.Add(currentPath);
                }
            }
        }

    }
}
