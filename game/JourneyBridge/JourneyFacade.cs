using System.Collections.Generic;

using SelbeRix.Word;
using SelbeRix.Word.Building;
using SelbeRix.Word.WordJourney;
using UnityEngine;


/// <summary>
/// 脚本主要作用
/// 1.模拟闯关逻辑
/// 1.1. 添加Key(Horizontal，Vertical，CutVertical)
/// 1.2. 使用Key
/// 1.3. 使用Red Hint
/// 1.4. 存储Map
/// 2.转化为数据结构
/// </summary>
namespace JourneyBridge
{
    /// <summary>
    /// Wraps a WordJourneyService. PlaceWords must run first; otherwise every other member
    /// dereferences a null Service.
    /// </summary>
    class JourneyFacade : IWordMapBuilder
    {
        public WordJourneyService Service { get; private set; }
        /// <summary>
        /// 根据MapInfo的参数初始化一个新的地图
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="levelId"></param>
        /// <param name="themeId"></param>
        /// <param name="themeName"></param>
        /// <param name="allKeyList"></param>
        /// <param name="unusedKeyList"></param>
        /// <param name="contentInfos"></param>
        /// <param name="reverseIndex"></param>
        public void PlaceWords(int width, int height, int levelId, int themeId, string themeName,
            List<int[]> allKeyList,
            List<int[]> unusedKeyList,
           List<ContentInfo> contentInfos, List<int> reverseIndex) {

            // Each call replaces the service, which drops any history the previous one held.
            MapInfo mapInfo = new MapInfo(width, height, allKeyList, unusedKeyList, contentInfos, reverseIndex,false);

            this.Service = new WordJourneyService(mapInfo);
        }

        public void Clear() {
            Service.Clear();
        }

        /// <summary>
        /// 红灯，获取当前地图下，多个提示词语列表
        /// </summary>
        /// <returns></returns>
        public List<ContentInfo[]> GetAllContents() {
            List<List<int[]>> keyList = GetClearancePaths();

            //父结点为词语集合，子结点为字母集合
            List<ContentInfo[]> result = new List<ContentInfo[]>();
            // With no hint groups this returns an empty list and does not call Hint.
            if (keyList != null && keyList.Count>0)
            { 
                result= ExtendMapInfo.Hint(Service.CurrentMapInfo, keyList);
            }
            return result;
        }

        /// <summary>
        /// 获取当前地图下的提示词语列表
        /// </summary>
        /// <returns></returns>
        public List<ContentInfo[]> GetContents() {
            return ExtendMapInfo.Hint(Service.CurrentMapInfo);
        }

        /// <summary>
        /// 获取当前地图下指定词语的提示列表
        /// </summary>
        /// <param name="word"></param>
        /// <returns></returns>
        public List<ContentInfo[]> GetContents(string word) {
            return ExtendMapInfo.Hint(Service.CurrentMapInfo, word);
        }

        /// <summary>
        /// 重置方法，带参数，打乱多少游戏字母
        /// </summary>
        /// <param name="minDeadRate"></param>
        /// <param name="maxDeadRate"></param>
        /// <param name="tries"></param>
        public void Shuffle(float minDeadRate,float maxDeadRate,int tries) {
            Service.ShuffleMap(minDeadRate, maxDeadRate, tries);
        }
        /// <summary>
        /// 绿灯： 
        /// 统计当前游戏停留下的ContentInfo对象，转化为UnitId点集[[path]]
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public bool  UseKey( int[] path) {
            // The trim runs after every attempt, whether or not the key was accepted.
            bool bResult = Service.UseKey(path);
            // 获得完整地图上点集
            trimMap();
            return bResult;
        }
        /// <summary>
        /// 绿灯： 
        /// 统计当前游戏停留下的ContentInfo对象，转化为UnitId点集[[path]]
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public bool UseKey(TileInfo[] path)
        {
            bool bResult = Service.UseKey(path);
            // 获得完整地图上点集
            trimMap();
            return bResult;
        }
        public int GetWordIndex(string word)
        {
            return 0;
        }
        public int GetWordLength(string word)
        {
            return 0;
        }
        /// <summary>
        /// Checks the path through TryUseKey without using the key and without trimming the map.
        /// </summary>
        public bool ContainsWord(int[] path)
        {
            return Service.TryUseKey(path);
        }
        public bool ContainsWord(TileInfo[] path)
        {
            // Converts the tiles to unit ids on the current map before the check, so the result
            // depends on where the content sits right now.
            int[] idArray= ExtendMapInfo.GetUnitIdArray(Service.CurrentMapInfo, path);
           return  Service.TryUseKey(idArray);
            
        }


        public List<int[]> AllKeyList
        {
            get { return Service.CurrentMapInfo.AllKeyList; }
        }
        public List<int[]> UsedKeyList
        {
            get { return Service.CurrentMapInfo.UsedKeyList; }
        }
        public List<int[]> UnusedKeyList
        {
            get { return Service.CurrentMapInfo.UnusedKeyList; }
        }
        /// <summary>
        /// 获取TempMap的mapinfo
        /// </summary>
        public MapInfo Map
        {
            get { return Service.CurrentMapInfo; }
        }

        /// <summary>
        /// 获取地图string形式
        /// </summary>
        /// <returns></returns>
        public string GetCurrentMapString()
        {
            return Service.GetCurrentMapString();
        }
        /// <summary>
        /// 回退操作
        /// </summary>
        /// <returns></returns>
        public bool GoBack() {
            return Service.GoBack();
        }

        /// <summary>
        /// 向游戏地图中添加词汇
        /// </summary>
        /// <param name="firstTile">游戏地图中的TileInfo</param>
        /// <param name="unitIds">词汇对应的UnitId数组</param>
        /// <param name="insertPolicy">添加词汇的策略</param>
        /// <param name="isReverse">是否反向</param>
        public void AddContent(TileInfo firstTile,int[] unitIds,IAddContentPolicy insertPolicy,bool isReverse) {
            // An add that fails the CheckTileCanAdd check is skipped without any signal to the
            // caller.
            if (Service.CheckTileCanAdd(firstTile))
            {
                Service.AddKey(firstTile, unitIds, insertPolicy, isReverse);

            }
        }

        /// <summary>
        /// This returns CheckTileCanAdd directly, so true means the tile accepts content.
        /// </summary>
        public bool CheckTileCanAdd(TileInfo firstTile) {
            return Service.CheckTileCanAdd(firstTile);
        }

        /// <summary>
        /// 对地图进行Trim操作
        /// </summary>
        public void trimMap() {
            ExtendMapInfo.MapTrim(Service.CurrentMapInfo);
        }
        /// <summary>
        /// 获取当前地图的统计信息
        /// </summary>
        /// <returns></returns>
        public MapAnalyticsData GetAnalytics() {
            return Service.GetMapAnalytics(Map);
        }
        /// <summary>
        /// 拆词：字母词语的第一个TileInfo集合
        /// </summary>
        /// <returns></returns>
        public List<TileInfo> GetTiles() {
            return Service.GetFirstTile();
        }
        /// <summary>
        /// RedLight 根据当前地图上的词汇，获取红点提示
        /// </summary>
        /// <returns></returns>
        public List<List<int[]>> GetClearancePaths()
        {
            return Service.GetMapHintKeysByCurrnetStep();
        }
        /// <summary>
        /// 获取带步数提示的信息
        /// </summary>
        /// <returns></returns>
        public List<StepInfo> GetSteps() {

            // Returns the service's own list, not a copy, so changes by the caller affect the step
            // history.
            return Service.stepInfos;
        }
    }
}
