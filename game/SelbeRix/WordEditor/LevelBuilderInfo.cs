/*
 * Turns one row of level-builder settings, already split into string columns, into public fields:
 * map size, ratios, word count and length ranges, and word lists.
 */
using UnityEngine;

namespace SelbeRix.WordEditor
{
    public class LevelBuilderInfo
    {
        public int  Id;
        public int ThemeId;
        public string ThemeName;
        public int MapX;
        public int MapY;
        public int ReverseRatio;
        public int StalemateRatio; ///<死锁比例
        public int WordCountMin; ///<单词数量最小值
        public int WordCountMax; ///<单词数量最大值
        public int WordLengthMin; ///<单个单词随机长度最小值
        public int WordLengthMax; ///<单个单词随机长度最大值
        public int TermFrequencySort;
        public string DefinitionWord;//指定必出单词


        /// <summary>
        /// 当前盘指定使用单词
        /// </summary>
        public string LevelAllWords;
        


        public LevelBuilderInfo(string[] info)
        {
            // A null or empty row leaves every field at its default. A non-empty row needs at
            // least 13 columns, or the indexing throws. int.Parse throws on any non-numeric value
            // in columns 0 and 2 to 10.
            if(info!=null&& info.Length>0)
            {
                
                this.Id = int.Parse(info[0]);
                // Column 1 is the theme name; ThemeId is never set from the row and stays 0.
                this.ThemeName = info[1];
                this.MapX= int.Parse(info[2]);
                this.MapY= int.Parse(info[3]);
                this.ReverseRatio= int.Parse(info[4]);
                this.StalemateRatio= int.Parse(info[5]);
                // Min and max pairs are stored as given; nothing here checks that a min does not
                // exceed its max.
                this.WordCountMin= int.Parse(info[6]);
                this.WordCountMax = int.Parse(info[7]);
                this.WordLengthMin = int.Parse(info[8]);
                this.WordLengthMax = int.Parse(info[9]);
                this.TermFrequencySort = int.Parse(info[10]);
                this.DefinitionWord = info[11];
                this.LevelAllWords = info[12];
            }
        }
    }
}
