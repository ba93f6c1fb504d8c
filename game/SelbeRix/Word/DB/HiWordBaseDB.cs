/*
 * Loads the base lexicon once, from the static constructor, out of the CSV resource named by
 * DB_File.BASIC_WORDS_DB into a static list of LexiconInfo rows. It then finds words in that list
 * by exact upper-case match, and ThemeInfo relies on a null result to mark a word as invalid.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SelbeRix.Word.DB
{
    /// <summary>
    /// 本地词汇表
    /// </summary>
    public static class HiWordBaseDB 
    {
        /// <summary>
        /// 单词数据
        /// </summary>
        private static List<LexiconInfo> lexiconInfos;

        public static bool IsLoad=false;

        /// <summary>
        /// 构造函数
        /// </summary>
        static HiWordBaseDB() {
            Init();
        }

        /// <summary>
        /// 获取词条规则
        /// </summary>
        /// <param name="word">谜片上的字母</param>
        /// <returns></returns>
        public static LexiconInfo GetLexicon(string word)
        {
            // Scans the list in file order and upper-cases the query on each pass. It returns the
            // first row whose word matches exactly, or null if none does, so each lookup costs
            // time in proportion to the size of the lexicon.
            for (int i = 0; i < lexiconInfos.Count; i++)
            {
                if (lexiconInfos[i].word == word.ToUpper())
                {
                    return lexiconInfos[i];
                }
            }
            return null;
        }

        /// <summary>
        /// 初始化单词数据
        /// </summary>
        public static void Init()
        {
            // The null guard makes the load run only once, and later calls leave the list
            // untouched.
            if (lexiconInfos == null)
            {
                lexiconInfos = new List<LexiconInfo>();
                string[] wordContent = GetContent(DB_File.BASIC_WORDS_DB);
                // The first two rows are skipped as headers. IsLoad is set whenever the file has
                // any line at all, even if those two rows are the only ones.
                if (wordContent.Length > 0)
                {
                    LexiconInfo lexiconInfo;
                    //遍历表格中的数据 
                    for (int i = 2; i < wordContent.Length; i++)
                    {
                        // Empty cells are kept, so every value stays in its column. Split never
                        // returns null, so the check below always passes.
                        string[] wordInfo = wordContent[i].Split(new char[] { ',' });
                        if (wordInfo != null)
                        {
                            lexiconInfo = new LexiconInfo(wordInfo);
                            lexiconInfos.Add(lexiconInfo);
                        }
                    }
                    IsLoad = true;
                    Debug.Log("成功读取本地词汇，count=" + lexiconInfos.Count);
                }
                else
                {
                    Debug.Log("没有找到本地词汇");
                }
            }
        }

        /// <summary>
        /// Splitting on both '\r' and '\n' and removing empty entries means CRLF endings and blank
        /// lines produce no rows.
        /// </summary>
        private static string[] GetContent(string path)
        {
            //分行读取单词.csv表格数据
            return Resources.Load<TextAsset>(path).text.Split(new char[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
