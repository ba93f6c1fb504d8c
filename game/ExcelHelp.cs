/*
 * Turns level-building parameters into level data. Words are chosen from a theme lexicon for each
 * level (SelectWord and SetLevelBuilderInfo, through SelectWords and WordWithOrder) and stored as
 * a '|'-joined string in LevelAllWords. That string is then turned into unit id arrays, laid out
 * and shuffled by LevelInfo, and copied into LevelInfoJson records (CreateLevel,
 * SaveLevelInfoListToTxt), which can be written out as JSON or CSV. Word selection has to run
 * before level creation, since an empty LevelAllWords yields empty map and key fields. The shared
 * static state is one Random and the LengthOutLineKey list of rejected words.
 */
using System;
using UnityEngine;
using SelbeRix.Word;
using SelbeRix.Word.DB;
using System.Text;
using SelbeRix.WordEditor;
using System.Collections.Generic;

public class ExcelHelp
{
    /// <summary>
    /// 收集长度超界的单词
    /// </summary>
    public static List<string> LengthOutLineKey = new List<string>();
    /// <summary>
    /// Shared by SelectWords, WordWithOrder and GetRandomIndex, so every call advances the same
    /// sequence.
    /// </summary>
    public static System.Random random = new System.Random();

    /// <summary>
    /// Writes the title row from ExcelInfoRow.CSVLevelBuilderTitle, then one formatted row per
    /// builder in list order, separated by \r\n with none after the last row. A null list gives an
    /// empty string; an empty list gives just the title and a line break.
    /// </summary>
    public static string LevelBuilderConvertToCSV(List<LevelBuilderInfo> levelBuilderInfoList)
    {
        if (levelBuilderInfoList == null)
        {
            Debug.Log("关卡编辑基本素材信息为空");
            return string.Empty;
        }
        else
        {
            int count = levelBuilderInfoList.Count;
            StringBuilder tempResult = new StringBuilder();
            tempResult.Append(ExcelInfoRow.CSVLevelBuilderTitle());
            tempResult.Append("\r\n");
            for (int i = 0; i < count; i++)
            {
                tempResult.Append(string.Format(ExcelInfoRow.CSVLevelBuilder(),
                    levelBuilderInfoList[i].Id,
                    levelBuilderInfoList[i].ThemeName,
                    levelBuilderInfoList[i].MapX,
                    levelBuilderInfoList[i].MapY,
                    levelBuilderInfoList[i].ReverseRatio,
                    levelBuilderInfoList[i].StalemateRatio,
                    levelBuilderInfoList[i].WordCountMin,
                    levelBuilderInfoList[i].WordCountMax,
                    levelBuilderInfoList[i].WordLengthMin,
                    levelBuilderInfoList[i].WordLengthMax,
                    levelBuilderInfoList[i].TermFrequencySort,
                    levelBuilderInfoList[i].DefinitionWord,
                    levelBuilderInfoList[i].LevelAllWords
                    ));

                if (i != count - 1)
                {
                    tempResult.Append("\r\n");
                }
            }
            return tempResult.ToString();
        }
    }

    /// <summary>
    /// 通过编号范围获取关卡素材单词内容
    /// </summary>
    /// <param name="minId"></param>
    /// <param name="maxId"></param>
    /// <param name="themeLexiconInfoList">词库字典</param>
    /// <param name="levelBuilderInfoList">关卡生成参数</param>
    /// <returns></returns>
    public static int SelectWord(int minId, int maxId, List<ThemeInfo> themeLexiconInfoList, List<LevelBuilderInfo> levelBuilderInfoList)
    {
        // Themes are matched by the builder's Id, not its ThemeId, and the first match wins.
        // Builders whose Id lies in the inclusive range [minId, maxId] get new LevelAllWords, and
        // the count also includes cases where SelectWordToString returned null.
        int result = 0;
        if (levelBuilderInfoList == null)
        {
            Debug.Log("关卡编辑基本素材信息为空");
            return result;
        }
        else
        {
            for (int i = 0; i < levelBuilderInfoList.Count; i++)
            {
                if (levelBuilderInfoList[i].Id >= minId && levelBuilderInfoList[i].Id <= maxId)
                {
                    ThemeInfo themeInfo = null;
                    for (int j = 0; j < themeLexiconInfoList.Count; j++)
                    {
                        if (themeLexiconInfoList[j].Id == levelBuilderInfoList[i].Id)
                        {
                            themeInfo = themeLexiconInfoList[j];
                            break;
                        }
                    }

                    if (themeInfo != null)
                    {
                        levelBuilderInfoList[i].LevelAllWords = SelectWordToString(themeInfo, levelBuilderInfoList[i]);
                        result++;
                    }
                }
                else
                {
                    continue;
                }
            }

            return result;
        }
    }

    /// <summary>
    /// 1.排序关卡数据
    /// 2.验证关卡数据的合法性
    /// 3.验证地图是否可以合理的安置
    /// </summary>
    /// <param name="minId">范围最小值</param>
    /// <param name="maxId">范围最大值</param>
    /// <param name="levelInfoList">已生成的关卡数据信息</param>
    /// <param name="levelBuilderInfoList">读表生成出来的关卡数据集合</param>
    /// <param name="excelPath">保存目标路径</param>
    /// <returns>返回操作条数</returns>
    public static int SaveLevelInfoListToTxt(string excelPath, int minId, int maxId, List<LevelInfoJson> levelInfoList, List<LevelBuilderInfo> levelBuilderInfoList)
    {
        int result = 0;
        if (string.IsNullOrEmpty(excelPath) || levelBuilderInfoList == null)
        {
            Debug.Log("关卡编辑基本素材信息为空");
            return result;
        }
        else
        {
            // Visits every id in the inclusive range, so minId 3 and maxId 5 visits 3, 4 and 5.
            // Existing records are refreshed in place. Missing ones are created and appended to
            // levelInfoList even when no builder exists for that id, in which case only defaults
            // are stored. result counts only the copies that produced level data.
            for (int i = minId; i <= maxId; i++)
            {
                LevelInfoJson currentLevelInfo = GetLevelInfo(i, levelInfoList);
                if (currentLevelInfo != null)
                {
                    LevelBuilderInfo levelBuilder = GetLevelBuilderInfo(currentLevelInfo.Id, levelBuilderInfoList);
                    if (CopyLevelBuilderInfoToLevelInfoJson(currentLevelInfo, levelBuilder))
                    {
                        result++;
                    }
                }
                else//创建新的关卡
                {
                    currentLevelInfo = new LevelInfoJson();
                    LevelBuilderInfo levelBuilder = GetLevelBuilderInfo(i, levelBuilderInfoList);
                    if (CopyLevelBuilderInfoToLevelInfoJson(currentLevelInfo, levelBuilder))
                    {
                        result++;
                    }
                    levelInfoList.Add(currentLevelInfo);
                }
            }
            // The whole levelInfoList is serialized, not only the range, together with a message
            // recording the range.
            string levelList = JsonUtility.ToJson(new LevelList() { levelList = levelInfoList, UpdateMessage = string.Format("从{0}点表关卡数据刷新至{1}点表关卡数据", minId, maxId) });

            //检查是否存在原始文件，存在则覆盖
            if (System.IO.File.Exists(Application.dataPath + @"/HiWord/AssetBundle/Pachages/" + excelPath + ".txt"))
            {//存在此文件
                // The file is deleted and rewritten even when the loop changed nothing, for
                // example when minId is greater than maxId.
                System.IO.File.Delete(Application.dataPath + @"/HiWord/AssetBundle/Pachages/" + excelPath + ".txt");
            }
            System.IO.File.WriteAllText(Application.dataPath + @"/HiWord/AssetBundle/Pachages/" + excelPath + ".txt", levelList);
            return result;
        }
    }

    /// <summary>
    /// Wraps the list in a LevelList with no UpdateMessage and serializes it with JsonUtility.
    /// </summary>
    public static string LevelDBConvertToJson(List<LevelInfoJson> levelInfoList)
    {
        return JsonUtility.ToJson(new LevelList() { levelList = levelInfoList });
    }

    /// <summary>
    /// 将读表关卡数据转换为CSV字符串
    /// </summary>
    /// <param name="levelInfoList"></param>
    /// <returns></returns>
    public static string LevelDBConvertToCsv(List<LevelInfoJson> levelInfoList)
    {
        StringBuilder resultStr = new StringBuilder();
        for (int i = 0; i < levelInfoList.Count; i++)
        {
            // Commas inside the map, key-id and reverse-index fields become '-' so they do not
            // split CSV columns. No title row is written, and rows are joined by \r\n with none
            // after the last.
            resultStr.Append(string.Format(ExcelInfoRow.CSVLevelRowFormat(), 
                levelInfoList[i].Id,
                levelInfoList[i].ThemeId,
                levelInfoList[i].ThemeName,
                levelInfoList[i].MapX,
                levelInfoList[i].MapY,
                levelInfoList[i].LevelMapContents.Replace(",", "-"),
                levelInfoList[i].LevelKeyContentIds.Replace(",", "-"),
                levelInfoList[i].ReverseKeyIndex.Replace(",", "-")
                ));
            if (i != levelInfoList.Count - 1)
            {
                resultStr.Append("\r\n");
            }
        }

        return resultStr.ToString();
    }

    /// <summary>
    /// 通过ID获取关卡数据
    /// </summary>
    /// <param name="levelId"></param>
    /// <param name="levelInfoItems"></param>
    /// <returns></returns>
    private static LevelInfoJson GetLevelInfo(int levelId, List<LevelInfoJson> levelInfoItems)
    {
        // Linear search returning the first record with that Id, or null.
        for (int i = 0; i < levelInfoItems.Count; i++)
        {
            if (levelId == levelInfoItems[i].Id)
            {
                return levelInfoItems[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 通过Id获取关卡数据制作
    /// </summary>
    /// <param name="levelId"></param>
    /// <param name="levelBuilderInfoItems"></param>
    /// <returns></returns>
    private static LevelBuilderInfo GetLevelBuilderInfo(int levelId, List<LevelBuilderInfo> levelBuilderInfoItems)
    {
        // Linear search for the first builder with that Id; a missing id is logged and gives null.
        for (int i = 0; i < levelBuilderInfoItems.Count; i++)
        {
            if (levelId == levelBuilderInfoItems[i].Id)
            {
                return levelBuilderInfoItems[i];
            }
        }
        Debug.Log(string.Format("id为{0}的数据不存在", levelId));
        return null;
    }

    /// <summary>
    /// 复制关卡制作数据至读表数据
    /// </summary>
    /// <param name="levelInfo"></param>
    /// <param name="levelBuilderInfo"></param>
    /// <returns></returns>
    private static bool CopyLevelBuilderInfoToLevelInfoJson(LevelInfoJson levelInfo, LevelBuilderInfo levelBuilderInfo)
    {
        if (levelBuilderInfo != null)
        {
            //赋值原始数据
            levelInfo.Id = levelBuilderInfo.Id;
            levelInfo.MapX = levelBuilderInfo.MapX;
            levelInfo.MapY = levelBuilderInfo.MapY;
            // ThemeId is filled from the builder's Id rather than its ThemeId, the same pairing
            // SelectWord uses to find a theme.
            levelInfo.ThemeId = levelBuilderInfo.Id;
            levelInfo.ThemeName = levelBuilderInfo.ThemeName;

            string levelDataString = ChangeLevelBuilderInfoToLevelInfoDataString(levelBuilderInfo);
            if (!string.IsNullOrEmpty(levelDataString))
            {
                // Following the '#'-separated format described on
                // ChangeLevelBuilderInfoToLevelInfoDataString, part 1 is the map and part 2 the
                // '|'-separated key ids. contentCount is therefore the number of placed words;
                // "a|b|c" gives 3.
                string[] levelDataArray = levelDataString.Split('#');
                levelInfo.LevelMapContents = levelDataArray[1];
                levelInfo.LevelKeyContentIds = levelDataArray[2];
                int contentCount = levelInfo.LevelKeyContentIds.Split('|').Length;

                levelInfo.ReverseKeyIndex = GetReverseKeyIndex(levelBuilderInfo, contentCount);
                //以上数据生成完整,可以生成打乱数据
                return true;
            }
            else
            {
                // On failure the map and key fields are cleared, but ReverseKeyIndex keeps
                // whatever it held and the base fields above stay updated.
                levelInfo.LevelMapContents = "";
                levelInfo.LevelKeyContentIds = "";
                return false;
            }
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Same steps as CopyLevelBuilderInfoToLevelInfoJson on a fresh record, but the record is
    /// returned even when no level data could be built; only a null builder gives null.
    /// </summary>
    public static LevelInfoJson CreateLevel(LevelBuilderInfo levelBuilderInfo)
    {
        if (levelBuilderInfo != null)
        {
            LevelInfoJson levelInfo = new LevelInfoJson();
            //赋值原始数据
            levelInfo.Id = levelBuilderInfo.Id;
            levelInfo.MapX = levelBuilderInfo.MapX;
            levelInfo.MapY = levelBuilderInfo.MapY;
            levelInfo.ThemeId = levelBuilderInfo.Id;
            levelInfo.ThemeName = levelBuilderInfo.ThemeName;

            string levelDataString = ChangeLevelBuilderInfoToLevelInfoDataString(levelBuilderInfo);
            if (!string.IsNullOrEmpty(levelDataString))
            {
                string[] levelDataArray = levelDataString.Split('#');
                levelInfo.LevelMapContents = levelDataArray[1];
                levelInfo.LevelKeyContentIds = levelDataArray[2];
                int contentCount = levelInfo.LevelKeyContentIds.Split('|').Length;

                levelInfo.ReverseKeyIndex = GetReverseKeyIndex(levelBuilderInfo, contentCount);
                //以上数据生成完整,可以生成打乱数据
                return levelInfo;
            }
            else
            {
                levelInfo.LevelMapContents = "";
                levelInfo.LevelKeyContentIds = "";
                return levelInfo;
            }
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// 获取关卡中合理的进入逆向状态的单词索引
    /// </summary>
    /// <param name="levelBuilderInfo"></param>
    /// <param name="wordCount"></param>
    /// <returns></returns>
    private static string GetReverseKeyIndex(LevelBuilderInfo levelBuilderInfo, int wordCount)
    {
        // Ratio 50 with wordCount 5 gives floor(2.5) = 2 distinct indices, written as something
        // like "3_0". A ratio that yields no indices gives an empty string.
        var list = GetRandomIndex(levelBuilderInfo.ReverseRatio, wordCount);
        StringBuilder stringBuilder = new StringBuilder();
        for (int i = 0; i < list.Count; i++)
        {
            stringBuilder.Append(list[i].ToString().Trim());
            if (i != list.Count - 1)
            {
                stringBuilder.Append('_');
            }
        }
        return stringBuilder.ToString().Trim();
    }
    /// <summary>
    /// 获取关卡数据字符串,格式"MapX_MapY_Id_Id_ThemeName#MapDateString#KeysDataString"
    /// </summary>
    /// <param name="levelBuilderInfo"></param>
    /// <returns></returns>
    private static string ChangeLevelBuilderInfoToLevelInfoDataString(LevelBuilderInfo levelBuilderInfo)
    {
        // Without chosen words there is nothing to lay out, so null is returned and the callers
        // clear the map fields.
        if (!string.IsNullOrEmpty(levelBuilderInfo.LevelAllWords))
        {
            var keys = ConvertLevelWordStringToItemList(levelBuilderInfo);

            LevelInfo tempLevelInfo = new LevelInfo();
            tempLevelInfo.Init(levelBuilderInfo.MapX, levelBuilderInfo.MapY, levelBuilderInfo.Id, levelBuilderInfo.ThemeId, levelBuilderInfo.ThemeName, keys, null, tempLevelInfo.ReverseIndex);
            // StalemateRatio is a percentage; dividing by 100f turns 30 into 0.3 before it reaches
            // Shuffle.
            tempLevelInfo.Shuffle(0, levelBuilderInfo.StalemateRatio / 100f, 100);
            return tempLevelInfo.GetDataString();
        }
        else
        {
            return null;
        }
    }

    private static List<int[]> ConvertLevelWordStringToItemList(LevelBuilderInfo levelBuilderInfo)
    {
        string levelAllWordStr = levelBuilderInfo.LevelAllWords;
        // Words are capped at the longer map side: a 6x8 map allows 8 letters, so a 9-letter word
        // is rejected.
        int maxSideLenght = levelBuilderInfo.MapX > levelBuilderInfo.MapY ? levelBuilderInfo.MapX : levelBuilderInfo.MapY;
        if (!string.IsNullOrEmpty(levelAllWordStr))
        {
            var result = new List<int[]>();
            string[] itemWordStringArray = levelAllWordStr.Split('|');
            for (int i = 0; i < itemWordStringArray.Length; i++)
            {
                // Rejected words, whether too long or failing WordHelper.CheckHaveSpecialSingle,
                // are appended to the static LengthOutLineKey, which this class only ever adds to.
                if (itemWordStringArray[i].Trim().Length <= maxSideLenght)
                {
                    if (WordHelper.CheckHaveSpecialSingle(itemWordStringArray[i].Trim()))
                    {
                        result.Add(WordHelper.GetUnitIdArray(itemWordStringArray[i].Trim()));
                    }
                    else//单词内有特殊符号的不纳入计算
                    {
                        LengthOutLineKey.Add(itemWordStringArray[i].Trim());
                        continue;
                    }
                }
                else
                {
                    LengthOutLineKey.Add(itemWordStringArray[i].Trim());
                    continue;
                }
            }
            return result;
        }
        return null;
    }

    /// <summary>
    /// 获取随机的单词位置
    /// </summary>
    /// <param name="ratio">逆向单词占比</param>
    /// <param name="WordCount">参与随机数的上限</param>
    /// <returns>返回单词的索引,单词的第一个字母位置的索引为0</returns>
    private static List<int> GetRandomIndex(int ratio, int WordCount)
    {
        List<int> result = new List<int>();
        // Count is floored: ratio 30 with 7 words gives 2.1, so 2. Indices are kept distinct by
        // redrawing, so ratio must stay within 100. Above that, count exceeds the WordCount
        // available indices and the redraw loop can never find an unused one.
        int count = Mathf.FloorToInt(ratio / 100f * WordCount);
        for (int i = 0; i < count; i++)
        {
            int index = random.Next(WordCount);
            while (result.Contains(index))
            {
                index = random.Next(WordCount);
            }
            result.Add(index);
        }
        return result;
    }
    private static string ChangeStringWithOrder(string str)
    {
        // Copies the characters in reverse order, so "CAT" becomes "TAC".
        char[] c = new char[str.ToCharArray().Length];//获取总长度
        int j = 0;    //作用为统计数组元素下标
        for (int i = str.ToCharArray().Length - 1; i >= 0; i--)  //这里需要注意：是i--不是i++  i为减去，因为是倒序就-1
        {
            c[j] = str.ToCharArray()[i];  //倒序赋值给数组
            j++;
        }
        return new string(c);  //将c数组转化为字符串返回
    }

    public static void SetLevelBuilderInfo(List<ThemeInfo> themeLexiconInfoList, ref List<LevelBuilderInfo> levelBuilderInfoList)
    {
        // Unlike SelectWord there is no id range: every builder with a theme of the same Id gets
        // new LevelAllWords. A failed selection stores an empty string rather than null, through
        // ListConverToString. Builders without a matching theme keep their old words.
        if (themeLexiconInfoList != null && themeLexiconInfoList.Count > 0)
        {
            if (levelBuilderInfoList != null && levelBuilderInfoList.Count > 0)
            {
                for (int i = 0; i < levelBuilderInfoList.Count; i++)
                {
                    ThemeInfo themeLexiconInfo = null;
                    for (int j = 0; j < themeLexiconInfoList.Count; j++)
                    {
                        if (themeLexiconInfoList[j].Id == levelBuilderInfoList[i].Id)
                        {
                            themeLexiconInfo = themeLexiconInfoList[j];
                            break;
                        }
                    }
                    if (themeLexiconInfo != null)
                    {
                        List<string> resultWords = SelectWords(themeLexiconInfo, levelBuilderInfoList[i]);
                        levelBuilderInfoList[i].LevelAllWords = ListConverToString(resultWords);
                    }
                }
            }
        }
    }
    public static string ListConverToString(List<string> list)
    {
        // A null or empty list gives an empty string; otherwise items are joined with '|', so [a,
        // b] becomes "a|b".
        StringBuilder result = new StringBuilder();
        if (list != null && list.Count > 0)
        {
            for (int i = 0; i < list.Count; i++)
            {
                result.Append(list[i]);
                if (i != list.Count - 1)
                {
                    result.Append("|");
                }
            }
        }
        return result.ToString();
    }

    public static List<string> SelectWords(ThemeInfo themeLexiconInfo, LevelBuilderInfo levelBuilder)
    {
        // Returns null when the theme has no words, or when too few candidates remain to leave
        // WordCountMin below the clamped maximum.
        if (themeLexiconInfo.Words == null || themeLexiconInfo.Words.Count <= 0)
        {
            return null;
        }

        int TermFrequencySort = levelBuilder.TermFrequencySort;
        int WordCountMin = levelBuilder.WordCountMin;
        int WordCountMax = levelBuilder.WordCountMax;
        int WordLengthMin = levelBuilder.WordLengthMin;
        int WordLengthMax = levelBuilder.WordLengthMax;
        string DefinitionWord = levelBuilder.DefinitionWord;
        int MaxLength = levelBuilder.MapX > levelBuilder.MapY ? levelBuilder.MapX : levelBuilder.MapY;

        List<LexiconInfo> lexiconList = new List<LexiconInfo>();
        for (int i = 0; i < themeLexiconInfo.Words.Count; i++)
        {
            // Candidates must fit both the length range and the longer map side: with
            // WordLengthMin 3, WordLengthMax 7 and a 6x5 map, only lengths 3 to 6 pass.
            if (themeLexiconInfo.Words[i].length >= WordLengthMin && themeLexiconInfo.Words[i].length <= WordLengthMax && themeLexiconInfo.Words[i].length <= MaxLength)
            {
                lexiconList.Add(themeLexiconInfo.Words[i]);
            }
        }

        // Forced DefinitionWord entries come first and are not filtered by length or checked
        // against the candidate list.
        List<string> resultWords = ConvertStringToStringList(DefinitionWord);

        // If the maximum is 8 but only 5 candidates exist, the maximum becomes 5, and a
        // WordCountMin of 5 or more then gives up.
        if (WordCountMax > lexiconList.Count)
        {
            WordCountMax = lexiconList.Count;
            if (WordCountMin >= WordCountMax)
            {
                return null;
            }
        }

        // random.Next excludes its upper bound, so min 4 and max 8 give a target of 4 to 7 words;
        // it throws if min exceeds an unclamped max. When the forced words already meet the target
        // they are returned alone, possibly more of them than the target.
        int count = random.Next(WordCountMin, WordCountMax);
        if (count > resultWords.Count)
        {
            int subCount = count - resultWords.Count;
            WordWithOrder(ref resultWords, lexiconList, subCount, TermFrequencySort);
        }

        return resultWords;
    }
    /// <summary>
    /// 根据相应的排序规则获取单词
    /// </summary>
    /// <param name="resultWords">结果</param>
    /// <param name="lexiconList"></param>
    /// <param name="count"></param>
    /// <param name="termFrequencySort">排序规则0.随机、1.偏难、2.偏简单</param>
    private static void WordWithOrder(ref List<string> resultWords, List<LexiconInfo> lexiconList, int count, int termFrequencySort)
    {
        // Adds up to count more words. Mode 0 picks at random, mode 1 walks the list sorted by
        // ascending cocaInAll, mode 2 walks it sorted by descending cocaInAll, and any other value
        // adds nothing. Sorting reorders the caller's candidate list.
        int index = 0;
        switch (termFrequencySort)
        {
            case 0:
                if (count > 0)
                {
                    for (int i = 0; i < count; i++)
                    {
                        index = random.Next(lexiconList.Count);
                        bool canAdd = true;
                        int redraws = 0;
                        // The check runs before each redraw, so a slot is skipped once the first
                        // draw and 11 redraws all land on words already chosen. Fewer than count
                        // words can result.
                        while (resultWords.Contains(lexiconList[index].word))//单词已经在列表中则让循环持续
                        {
                            if (redraws > 10)
                            {
                                canAdd = false;
                                break;
                            }
                            index = random.Next(lexiconList.Count);
                            redraws++;
                        }
                        //最多进行10次查找，否则放弃添加
                        if (canAdd) resultWords.Add(lexiconList[index].word);
                    }
                }
                break;
            case 1:
                lexiconList.Sort((LexiconInfo fromLexiconInfo, LexiconInfo toLexiconInfo) => { return fromLexiconInfo.cocaInAll.CompareTo(toLexiconInfo.cocaInAll); });
                index = 0;
                // index is not reset between slots. After a word is added, the next slot sees it
                // as taken and steps on, and once the last candidate is reached every remaining
                // slot is skipped.
                for (int i = 0; i < count; i++)
                {
                    bool canAdd = true;
                    while (resultWords.Contains(lexiconList[index].word))//单词已经在列表中则让循环持续
                    {
                        if (index >= lexiconList.Count - 1)//超界了
                        {
                            canAdd = false;
                            break;
                        }
                        index++;
                    }
                    if (canAdd) resultWords.Add(lexiconList[index].word);
                }
                break;
            case 2:
                // Negating the comparison reverses the order, putting the highest cocaInAll first;
                // the walk below works as in mode 1.
                lexiconList.Sort((LexiconInfo fromLexiconInfo, LexiconInfo toLexiconInfo) => { return -fromLexiconInfo.cocaInAll.CompareTo(toLexiconInfo.cocaInAll); });
                index = 0;
                for (int i = 0; i < count; i++)
                {
                    bool canAdd = true;
                    while (resultWords.Contains(lexiconList[index].word))//单词已经在列表中则让循环持续
                    {
                        if (index >= lexiconList.Count - 1)//超界了
                        {
                            canAdd = false;
                            break;
                        }
                        index++;
                    }
                    if (canAdd) resultWords.Add(lexiconList[index].word);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 将关卡制作基础信息装换为单词字符串"|"分割
    /// </summary>
    /// <param name="themeLexiconInfo">制作信息</param>
    /// <param name="levelBuilder">更改内容</param>
    /// <returns>单词字符串</returns>
    public static string SelectWordToString(ThemeInfo themeLexiconInfo, LevelBuilderInfo levelBuilder)
    {
        // Same '|' joining as ListConverToString, but a null or empty selection gives null instead
        // of an empty string.
        List<string> resultWords = SelectWords(themeLexiconInfo, levelBuilder);
        if (resultWords != null && resultWords.Count > 0)
        {
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < resultWords.Count; i++)
            {
                result.Append(resultWords[i]);
                if (i != resultWords.Count - 1)
                {
                    result.Append("|");
                }
            }
            return result.ToString();
        }
        return null;
    }

    /// <summary>
    /// 根据强制添加的记录生成对应单词的范型列表
    /// </summary>
    /// <param name="definitionWord">强制添加的记录</param>
    /// <returns>单词的范性列表</returns>
    private static List<string> ConvertStringToStringList(string definitionWord)
    {
        List<string> resultWords = new List<string>();
        // Entries are kept as written: they are not trimmed, and "a||b" yields an empty middle
        // entry.
        if (!string.IsNullOrEmpty(definitionWord))
        {
            if (definitionWord.Contains("|"))
            {
                string[] subwords = definitionWord.Split('|');
                for (int i = 0; i < subwords.Length; i++)
                {
                    resultWords.Add(subwords[i]);
                }
            }
            else
            {
                resultWords.Add(definitionWord);
            }
        }

        return resultWords;
    }
}
