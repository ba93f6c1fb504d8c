/*
 * Holds one level's data as public fields that the Serializable attribute lets a serializer fill,
 * or that the array constructor fills from an already-split row of strings, each position going to
 * a fixed field.
 */
using System;

namespace SelbeRix.Word
{
    [Serializable]//json要求
    public class LevelInfoJson
    {
        /// <summary>
        /// 关卡ID
        /// </summary>
        public int Id;

        /// <summary>
        /// 地图横纵坐标
        /// </summary>
        public int MapX, MapY;

        /// <summary>
        /// 使用的主题id
        /// </summary>
        public int ThemeId;

        /// <summary>
        /// 使用的主题内容名称
        /// </summary>
        public string ThemeName;

        /// <summary>
        /// 关卡文本
        /// </summary>
        public string LevelMapContents;

        /// <summary>
        /// 关卡初始Key列表
        /// </summary>
        public string LevelKeyContentIds;

        /// <summary>
        /// 关卡初始的key id 顺序
        /// </summary>
        public string ReverseKeyIndex;

        public LevelInfoJson() { }
        public LevelInfoJson(string[] info)
        {
            // A null or empty array leaves every field at its default. A non-empty one needs at
            // least eight entries, and entries 0, 1, 3 and 4 must parse as integers or int.Parse
            // throws.
            if (info != null && info.Length > 0)
            {
                Id = int.Parse(info[0]);
                ThemeId = int.Parse(info[1]);
                ThemeName = info[2];
                MapX = int.Parse(info[3]);
                MapY = int.Parse(info[4]);
                LevelMapContents = info[5].Replace("\"", "");
                LevelKeyContentIds = info[6].Replace("\"", "");
                // Only this last entry is trimmed, so trailing whitespace at the end of the row is
                // dropped before its quotes are removed.
                ReverseKeyIndex = info[7].Trim().Replace("\"", "");
            }
        }

    }

}
