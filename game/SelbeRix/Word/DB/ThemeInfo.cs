using System.Collections.Generic;
using System;
using UnityEngine;

namespace SelbeRix.Word.DB {
    /// <summary>
    /// 单词数据，用于保存每个关卡的单词
    /// </summary>
    public class ThemeInfo
    {
        //关卡编号
        public int Id;
        //主题名称
        public string ThemeName;
        //标准容器
        public List<LexiconInfo> Words;
        //非法词汇
        public List<string> InvalidWords;

        /// <summary>
        /// 单词数据构造函数
        /// </summary>
        /// <param name="info"></param>
        public ThemeInfo(string[] info)
        {
            // Throws if info has fewer than two fields or the first field is not an integer;
            // fields from index 2 on are candidate words.
            Words = new List<LexiconInfo>();
            InvalidWords = new List<string>();
            Id = int.Parse(info[0]);
            ThemeName = info[1];
            //添加主题下词汇
            LexiconInfo lexiconInfo;
            for (int i = 2; i < info.Length; i++)
            {
                // Blank or whitespace-only fields are skipped and go in neither list.
                if (!string.IsNullOrEmpty(info[i].Trim()))
                {
                    // The lookup is by trimmed, upper-cased word; a word missing from the base
                    // lexicon is kept unchanged in InvalidWords.
                    lexiconInfo = HiWordBaseDB.GetLexicon(info[i].Trim().ToUpper());
                    if (lexiconInfo != null)
                    {
                        Words.Add(lexiconInfo);
                    }
                    else
                    {
                        InvalidWords.Add(info[i]);
                    }
                }
            }
        }
    }
}
