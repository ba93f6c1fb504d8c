/*
 * Loads a comma-separated word list from the Resources asset Data/ExtraWords into a static
 * dictionary and answers membership queries through CheckExtraWord. The static constructor calls
 * Init the first time the class is used, and Init's null guard makes any later call do nothing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SelbeRix.Word.DB
{
    /// <summary>
    /// 附加词汇表
    /// </summary>
    public static class ExtraWordDB 
    {
        /// <summary>
        /// 附加词汇的字典
        /// </summary>
        private static Dictionary<string, int> ExtraWordDic;

        /// <summary>
        /// Becomes true only when Init stored at least one word, so an empty list leaves it false.
        /// </summary>
        public static bool IsLoad = false;

        static ExtraWordDB()
        {
            Init();
        }


        /// <summary>
        /// 初始化单词数据
        /// </summary>
        public static void Init()
        {
            if (ExtraWordDic == null)
            {
                ExtraWordDic = new Dictionary<string, int>();
                TextAsset words = Resources.Load<TextAsset>("Data/ExtraWords");
                //分行读取单词.csv表格数据
                string[] wordContent = words.text.Split(new char[] { '\n', '\r' }, System.StringSplitOptions.RemoveEmptyEntries);

                // Starts at 1 to skip the header row. Column 0 is the word and column 1 is parsed
                // as its integer value.
                for (int i = 1; i < wordContent.Length; i++)
                {
                    string[] wordInfo = wordContent[i].Split(new char[] { ',' });
                    // When a word appears more than once, the first row wins and later rows are
                    // ignored.
                    if (!ExtraWordDic.ContainsKey(wordInfo[0]))
                    {
                        ExtraWordDic.Add(wordInfo[0], int.Parse(wordInfo[1]));
                    }
                }
                if (ExtraWordDic != null && ExtraWordDic.Count > 0)
                {
                    IsLoad = true;
                    Debug.Log("成功读取额外闯关词汇, count=" + ExtraWordDic.Count);
                }
                else
                {
                    Debug.Log("没有找到额外闯关词汇");
                }
            }
        }

        /// <summary>
        /// 词汇检测
        /// </summary>
        /// <param name="word">要检测的词汇</param>
        /// <returns></returns>
        public static bool CheckExtraWord(string word)
        {
            // The query is trimmed and upper-cased before lookup, so " cat " is looked up as
            // "CAT". A null or empty word, or a dictionary that was never built, gives false.
            if ((!string.IsNullOrEmpty(word)) && ExtraWordDic != null && ExtraWordDic.ContainsKey(word.Trim().ToUpper()))
            {
                return true;
            }
            return false;
        }
    }
}
