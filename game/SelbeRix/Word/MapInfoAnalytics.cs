/*
 * Explores every order in which hinted keys can be applied to a cloned map, and scores the
 * outcome. MapInfoAnalytics clones the target map and seeds one root KeyPathRecoder. Its
 * StartUseKey recursively applies each key from the hint call to its own map copy: the recorder
 * extends its own path for the first key and spawns a new recorder for every other key. All
 * recorders share one list, so once construction ends the list holds one entry per explored
 * branch. GetData then counts the branches flagged as dead ends to produce the path count, the
 * dead-end count and the death rate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelbeRix.Word.WordJourney;

namespace SelbeRix.Word
{
    public class MapAnalyticsData
    {
        public MapInfo MapCloneInfo;//地图数据
        public int NoPathCount;//死路总数
        public int PathCount;//路径总数
        public float DeathRate;//死亡率
        public int HighScore;//最高分
        public List<KeyPathRecoder> UseKeyPathRecoderList;//根据使用key顺序分析结果

        /// <summary>
        /// 按步数获取死路 的 占比
        /// </summary>
        /// <param name="step"></param>
        /// <returns></returns>
        public float GetNoKeyRateByStep(int step)
        {
            int noKeyCount = 0;
            // Dead ends at or before the given step are divided by all recorded paths, not only
            // the paths up to that step. For example, four records with dead ends at steps 2 and 5
            // give 1/4 = 0.25 for step 3.
            if (UseKeyPathRecoderList != null && UseKeyPathRecoderList.Count > 0)
            {
                for (int i = 0; i < UseKeyPathRecoderList.Count; i++)
                {
                    if (UseKeyPathRecoderList[i].step <= step && UseKeyPathRecoderList[i].isNokey)
                    {
                        noKeyCount++;
                    }
                }
                return (float)noKeyCount / (float)UseKeyPathRecoderList.Count;
            }
            else
            {
                return 0;
            }
        }
    }
    /// <summary>
    /// 二维坐标
    /// </summary>
    public class TileInfo
    {
        public int X;
        public int Y;
        public TileInfo() { }
    }
    /// <summary>
    /// 地图分析工具类 会分析出死路 死亡率 等数据 分析后可以用来优化游戏或者用来制作关卡
    /// </summary>
    public class MapInfoAnalytics
    {
        private MapInfo mapCloneInfo;
        public MapInfo MapCloneInfo
        {
            get
            {
                return mapCloneInfo;
            }

            private set
            {
                mapCloneInfo = value;
            }
        }//克隆地图数据

        public List<KeyPathRecoder> UseKeyPathRecoderList;//根据使用key顺序分析结果

        /// <summary>
        /// The whole analysis runs inside the constructor, so the shared list is complete as soon
        /// as the object exists. Everything after the Clone call works on the clone.
        /// </summary>
        public MapInfoAnalytics(MapInfo mapTarget)//构造方法
        {
            UseKeyPathRecoderList = new List<KeyPathRecoder>();//实例化记录对象。通过使用key的不同顺序，递归查找不同路径
            MapCloneInfo = (MapInfo)mapTarget.Clone();//克隆地图数据用以分析
            Do();
        }

        private void Do()
        {
            ExtendMapInfo.Hint(MapCloneInfo);
            // The root recorder starts at step 0 with an empty path and is added to the list
            // before recursion begins. The list therefore holds at least one entry, and the
            // division in GetData has a non-zero count.
            KeyPathRecoder kpc = new KeyPathRecoder(MapCloneInfo, UseKeyPathRecoderList, 0, new List<int[]>());
            UseKeyPathRecoderList.Add(kpc);
            kpc.StartUseKey(MapCloneInfo);
        }

        /// <summary>
        /// 通过使用key顺序分析结果
        /// </summary>
        /// <returns></returns>
        public MapAnalyticsData GetData()
        {
            MapAnalyticsData mapAnalyticsData = new MapAnalyticsData();
            mapAnalyticsData.MapCloneInfo = MapCloneInfo;
            // HighScore is a fixed 100 and is not derived from the paths.
            mapAnalyticsData.HighScore = 100;

            int NoKeyCount = 0;
            foreach (var item in UseKeyPathRecoderList)
            {
                if (item.isNokey)
                {
                    NoKeyCount++;
                }
            }

            mapAnalyticsData.NoPathCount = NoKeyCount;
            mapAnalyticsData.PathCount = UseKeyPathRecoderList.Count;
            // For example, 2 dead ends among 8 recorded paths gives a rate of 0.25.
            mapAnalyticsData.DeathRate = (float)NoKeyCount / (float)(UseKeyPathRecoderList.Count);
            mapAnalyticsData.UseKeyPathRecoderList = UseKeyPathRecoderList;
            return mapAnalyticsData;
        }
    }

    /// <summary>
    /// 路径记录器
    /// </summary>
    public class KeyPathRecoder
    {
        private MapInfo MapInfo;
        public bool isNokey;//是否死路
        public int step;//当前用的第几个key
        public List<int[]> keyPathList = null;//路径列表
        public List<KeyPathRecoder> UseKeyPathRecoderList;//所有路径节点共用的记录列表

        public KeyPathRecoder(MapInfo mapInfo, List<KeyPathRecoder> useKeyPathRecoderList, int step, List<int[]> keyPath)
        {
            UseKeyPathRecoderList = new List<KeyPathRecoder>();
            keyPathList = keyPath;
            this.step = step;
            MapInfo = mapInfo;
            UseKeyPathRecoderList = useKeyPathRecoderList;
        }

        /// <summary>
        /// 开始试用一个提示用的key  递归
        /// </summary>
        /// <param name="currentMap"></param>
        public void StartUseKey(MapInfo currentMap)
        {
            var HintKeys = ExtendMapInfo.Hint(currentMap);//通过提示获得当前安全key
            if (HintKeys != null && HintKeys.Count > 0)//获得所有安全key
            {
                //将存储的路径拷贝赋值
                //做个备份。之前的路走不通 需要重新开辟新路
                List<int[]> clonePath = keyPathList.ToList();

                // The path and step are copied before the loop because the first hint's recursion
                // keeps growing this recorder's keyPathList and step. Later branches must start
                // from the state at this split. For example, at step 2 with three hints, this
                // recorder continues at step 3, and two new recorders also start at step 3, each
                // with the pre-split path plus its own key.
                int CacheStep = step;//用来判断是不是原来的路线。原来路线不变，新路线需要将步数+1
                for (int i = 0; i < HintKeys.Count; i++)//获取安全key个数
                {
                    MapInfo cloneMap = (MapInfo)currentMap.Clone();
                    if (i == 0)//第一条路不用新开辟节点。直接赋值
                    {
                        UseKeyInMapInfo(cloneMap, HintKeys[i]);//根据提示KEY 更新地图
                        keyPathList.Add(WordJourneyTools.GetUnitIdArray(HintKeys[i]));
                        step = step + 1;//每次提示后会多用一个key
                        // This recursion runs to its end before the next hint is tried, so the
                        // branches are explored depth first.
                        StartUseKey(cloneMap);//递归下一次
                    }
                    else//开辟新路节点
                    {
                        UseKeyInMapInfo(cloneMap, HintKeys[i]);//根据提示KEY 更新地图
                        int nextStep = CacheStep + 1;
                        List<int[]> path = clonePath.ToList();//拷贝之前的路线
                        path.Add(WordJourneyTools.GetUnitIdArray(HintKeys[i]));//将新key 添加到新路线
                        var newRecoder = new KeyPathRecoder(cloneMap, UseKeyPathRecoderList, nextStep, path);//开辟新节点
                        // Each new recorder is added to the shared list before its own recursion,
                        // so the list order follows the order in which branches open.
                        UseKeyPathRecoderList.Add(newRecoder);
                        newRecoder.StartUseKey(cloneMap);//递归下一次
                    }
                }
            }
            else//没有安全key ，这里是死路
            {
                // When no hints are left, a map that still has content counts as a dead end. An
                // empty content list means the branch finished, so isNokey stays false.
                if (currentMap.CurrentMapContentList != null && currentMap.CurrentMapContentList.Count > 0)//还有需要消除的东西
                {
                    isNokey = true;
                }
            }
        }

        /// <summary>
        /// 根据提示更新地图
        /// </summary>
        /// <param name="mapInfo"></param>
        /// <param name="keyContents"></param>
        private void UseKeyInMapInfo(MapInfo mapInfo, ContentInfo[] keyContents)
        {
            // The first matching unused key for the hinted contents is taken. The hinted cells are
            // then removed from the map content, that key moves from the unused list to the used
            // list, and Trim runs last.
            int[] usedKey = ExtendMapInfo.GetKeyInUnusedKeys(mapInfo, keyContents)[0];
            RemoveKeysInMapInfo(mapInfo, keyContents);
            mapInfo.UsedKeyList.Add(usedKey);
            mapInfo.UnusedKeyList.Remove(usedKey);
            mapInfo.Trim();
        }

        /// <summary>
        /// 根据使用后的key更新地图
        /// </summary>
        private void RemoveKeysInMapInfo(MapInfo mapInfo, ContentInfo[] keyContents)
        {
            for (int i = 0; i < keyContents.Length; i++)
            {
                // A content item is removed when its X and Y equal those of a key content;
                // matching is by position only.
                for (int j = 0; j < mapInfo.CurrentMapContentList.Count; j++)
                {
                    if (keyContents[i].X == mapInfo.CurrentMapContentList[j].X && keyContents[i].Y == mapInfo.CurrentMapContentList[j].Y)
                    {
                        mapInfo.CurrentMapContentList.Remove(mapInfo.CurrentMapContentList[j]);
                    }
                }

            }
        }
    }
}
