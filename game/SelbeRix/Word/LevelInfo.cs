using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using SelbeRix.Word.DB;
using SelbeRix.Word.WordJourney;
using SelbeRix.Word.Building;
using JourneyBridge;

namespace SelbeRix.Word
{
    /// <summary>
    /// 等级信息类
    /// </summary>
    public sealed class LevelInfo
    {
        /// <summary>
        /// 关卡id
        /// </summary>
        public int Id {get; private set;}

        /// <summary>
        /// 主题id
        /// </summary>
        public int ThemeId { get; private set; }
        
        /// <summary>
        /// 主题name
        /// </summary>
        public string ThemeName { get; private set; }

        /// <summary>
        /// 排序id
        /// </summary>
        public int SortId { get; private set; }

        /// <summary>
        /// 地图X
        /// </summary>
        public int MapX { get; private set; }

        /// <summary>
        /// 地图Y
        /// </summary>
        public int MapY { get; private set; }


        /// <summary>
        /// 颠倒单词位置索引
        /// </summary>
        public List<int> ReverseIndex { get; private set; }

        /// <summary>
        /// 颠倒比例
        /// </summary>
        public float ReverseRate
        {
            // Share of placed words that are reversed, e.g. 3 reversed of 12 words gives 0.25; it
            // is 0 when there are no words or no reverse list.
            get
            {
                if (AllKeys!=null && AllKeys.Count>0)
                {
                    if(ReverseIndex!=null)
                    {
                        return (float)ReverseIndex.Count / (float)AllKeys.Count;
                    }
                }
                return 0;
            }
        }

        /// <summary>
        /// 地图结构
        /// </summary>
        public List<ContentInfo> Maps
        {
            get
            {
                return levelCore.Map.CurrentMapContentList;
            }
        }

        /// <summary>
        /// 所有key
        /// </summary>
        public List<int[]> AllKeys
        {
            get
            {
                return levelCore.AllKeyList;
            }
        }

        /// <summary>
        /// 已使用Key
        /// </summary>
        public List<int[]> UsedKeys
        {
            get
            {
                return levelCore.UsedKeyList;
            }
        }


        /// <summary>
        /// 未使用Key
        /// </summary>
        public List<int[]> UnusedKeys
        {
            get
            {
                return levelCore.UnusedKeyList;
            }
        }

        /// <summary>
        /// 等级核心
        /// </summary>
        IWordMapBuilder levelCore;

        public LevelInfo()
        {
            levelCore = new JourneyFacade();
        }

        /// <summary>
        /// 初始化地图
        /// </summary>
        /// <param name="mapX">地图X</param>
        /// <param name="mapY">地图Y</param>
        /// <param name="id">Id</param>
        /// <param name="themeId">主题Id</param>
        /// <param name="themeName">主题名字</param>
        /// <param name="allKeys">Key集合</param>
        /// <param name="reverseWordIndex"></param>
        public void Init(int mapX,int mapY,int id,int themeId,string themeName,List<int[]> allKeys,List<ContentInfo> maps, List<int> reverseWordIndex)
        {
            MapX = mapX;
            MapY = mapY;
            Id = id;
            ThemeId = themeId;
            ThemeName = themeName;
            ReverseIndex = reverseWordIndex;
            // The branch below has no lasting effect: unusedKeys is always rebuilt from allKeys,
            // so on a fresh level every key starts unused.
            List<int[]> unusedKeys=null;
            if (allKeys == null)
            {
                allKeys = new List<int[]>();
                unusedKeys = new List<int[]>();
            }
            // A new list is built so levelCore can change the unused keys without changing
            // allKeys; the int arrays inside are the same objects in both.
            unusedKeys = new List<int[]>(allKeys.ToArray());
            levelCore.PlaceWords(mapX, mapY, id, themeId, themeName, allKeys, unusedKeys,maps, reverseWordIndex);

        }

        /// <summary>
        /// 初始化地图 
        /// </summary>
        /// <param name="mapStr"></param>
        public void Init(string mapStr)
        {
            if(!string.IsNullOrEmpty(mapStr))
            {
                // Expects the "id#map#unusedKeys" layout written by GetDataString; fewer than
                // three parts throws IndexOutOfRangeException.
                string[] mapItems = mapStr.Split('#');
                // Size, theme and the full key list come from the stored level with this id; only
                // the board and the unused keys come from the string. An id with no stored level
                // loads nothing, as an empty string does.
                LevelInfo info = WordDB.GetLevelInfo(int.Parse(mapItems[0]));
                if (info!=null)
                {
                    MapX = info.MapX;
                    MapY = info.MapY;
                    Id = info.Id;
                    ThemeId = info.ThemeId;
                    ThemeName = info.ThemeName;
                    var unsedKeys = WordJourneyTools.GetUnusedKeys(mapItems[2]);
                    var maps = WordJourneyTools.GetMaps(mapItems[1]);
                    levelCore.PlaceWords(MapX, MapY, Id, ThemeId, ThemeName, info.AllKeys, unsedKeys, maps,info.ReverseIndex);
                }
            }
        }

        /// <summary>
        /// 使用key
        /// </summary>
        /// <param name="unitIdList">key的id列表</param>
        /// <returns>使用成功，返回true；其他 返回false</returns>
        public bool UseKey(int[] unitIdList)
        {
            // The result of levelCore.UseKey is passed straight back as the success value.
            return levelCore.UseKey(unitIdList);
        }

         
        /// <summary>
        /// 使用Key
        /// </summary>
        /// <param name="keyContent">Key内容</param>
        /// <returns>使用成功，返回true；其他 返回false</returns>
        public bool UseKey(ContentInfo[] keyContent)
        {
            int[] unitIdList = WordJourneyTools.GetUnitIdArray(keyContent);
            return levelCore.UseKey(unitIdList);
        }


        /// <summary>
        /// 使用Key
        /// </summary>
        /// <param name="tileInfos">Key内容</param>
        /// <returns>使用成功，返回true；其他 返回false</returns>
        public bool UseKey(TileInfo[] tileInfos)
        {
            return levelCore.UseKey(tileInfos);
        }

        /// <summary>
        /// 重新洗牌
        /// </summary>
        /// <param name="shuffleNoKeyRateMin">shuffleRateMin</param>
        /// <param name="shuffleNoKeyRateMax">shuffleRateMax</param>
        /// <param name="shuffleCount">Shuffle刷新计数</param>
        public void Shuffle(float shuffleNoKeyRateMin,float shuffleNoKeyRateMax,int shuffleCount)
        {
            levelCore.Shuffle(shuffleNoKeyRateMin, shuffleNoKeyRateMax, shuffleCount);
        }


        /// <summary>
        /// 返回超级key 提示列表
        /// </summary>
        /// <returns></returns>
        public List<ContentInfo[]> SuperHint()
        {
            return levelCore.GetAllContents();
        }


        /// <summary>
        /// 返回key提示列表
        /// </summary>
        /// <returns>key的id列表列表</returns>
        public List<ContentInfo[]> Hint()
        {
            return levelCore.GetContents();
        }


        /// <summary>
        /// 返回key提示列表
        /// </summary>
        /// <returns>key的id列表列表</returns>
        public List<ContentInfo[]> Hint(string key)
        {
            return levelCore.GetContents(key);
        }

        /// <summary>
        /// 当前棋盘是否有解下滑轨迹
        /// </summary>
        /// <returns></returns>
        public List<List<int[]>> GetAllClearancePath()
        {
            return levelCore.GetClearancePaths();
        }


        /// <summary>
        /// 生成地图步骤
        /// </summary>
        /// <returns></returns>
        public List<StepInfo> GetMapBuildSteps()
        {
            return levelCore.GetSteps();
        }


        /// <summary>
        /// 尝试使用Key
        /// </summary>
        /// <param name="keyTiles">Key</param>
        /// <returns>使用成功，返回true，其他返回false</returns>
        public bool TryUseKey(TileInfo[] keyTiles)
        {
            return levelCore.ContainsWord(keyTiles);
        }

        /// <summary>
        /// 尝试使用Key
        /// </summary>
        /// <param name="keyUnitId">Key</param>
        /// <returns>使用成功，返回true，其他返回false</returns>
        public bool TryUseKey(int[] keyUnitId)
        {
            return levelCore.ContainsWord(keyUnitId);
        }


        /// <summary>
        /// 获取关卡字符串描述
        /// </summary>
        /// <returns></returns>
        public string GetDataString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(Id.ToString());
            sb.Append("#" + WordJourneyTools.ConvertLevelContentToString(levelCore.Map.CurrentMapContentList));
            sb.Append("#" + WordJourneyTools.ConvertLevelKeyToString(levelCore.Map.UnusedKeyList));
            return sb.ToString();
        }

        
        /// <summary>
        /// 可以添加内容
        /// </summary>
        /// <param name="targetTile"></param>
        /// <returns></returns>
        public bool IsCanAddContent(TileInfo targetTile)
        {
            // Always returns false, whatever tile is given.
            return false;
        }

        /// <summary>
        /// 添加Key，ok
        /// </summary>
        /// <param name="targetTile">要放置Key中的第一个图块的目标图块</param>
        /// <param name="keyUnitId">Key中的图块Id数组</param>
        /// <param name="addContentPolicy">内容类型 添加策略</param>
        /// <param name="isReverse">是否颠倒</param>
        public void AddKey(TileInfo targetTile,int[] keyUnitId, IAddContentPolicy addContentPolicy,bool isReverse)
        {
            levelCore.AddContent(targetTile, keyUnitId, addContentPolicy, isReverse);
        }

        /// <summary>
        /// 地图修整
        /// </summary>
        public void MapTrim()
        {

            levelCore.trimMap();

        }


        /// <summary>
        /// 获取地图分析数据
        /// </summary>
        /// <returns></returns>
        public MapAnalyticsData GetMapAnalytics()
        {
            return levelCore.GetAnalytics();
        }

        /// <summary>
        /// 回退
        /// </summary>
        /// <returns></returns>
        public bool GoBack()
        {
            // Returns whatever levelCore.GoBack reports.
            return levelCore.GoBack();
        }


        /// <summary>
        /// 获取可以作为第一次点击的图块
        /// </summary>
        /// <returns></returns>
        public List<TileInfo> GetCanFirstTile()
        {
            return levelCore.GetTiles();
        }

        /// <summary>
        /// 深拷贝对象
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            LevelInfo levelInfo = new LevelInfo();
            levelInfo.Id = this.Id;
            levelInfo.MapX = this.MapX;
            levelInfo.MapY = this.MapY;
            levelInfo.SortId = this.SortId;
            levelInfo.ThemeId = this.ThemeId;
            levelInfo.ThemeName = this.ThemeName;
            // The reverse index list is shared with the copy, not duplicated.
            levelInfo.ReverseIndex = this.ReverseIndex;
            levelInfo.levelCore=new JourneyFacade();
            var allkeys = new List<int[]>(this.AllKeys.ToArray());
            // The copy keeps this level's unused keys, so keys already used here stay used.
            var unUsedKeys = new List<int[]>(this.UnusedKeys.ToArray());
            var maps = new List<ContentInfo>();
            for (int i = 0; i < this.Maps.Count; i++)
            {
                // Board cells are cloned one by one so changes to the copy's board do not reach
                // this level's board.
                maps.Add((ContentInfo)this.Maps[i].Clone());

            }
            levelInfo.levelCore.PlaceWords(levelInfo.MapX, levelInfo.MapY, levelInfo.Id, levelInfo.ThemeId, levelInfo.ThemeName, allkeys, unUsedKeys, maps, levelInfo.ReverseIndex);
            return levelInfo;
        }
    }
}
