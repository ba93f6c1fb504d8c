/*
 * Holds one lexicon row (word, length, an inBlackWord value, the frequency cocaInAll and a theme)
 * built from a split line of text; LexiconInfo and LexiconItemInfo have the same fields and
 * parsing. Columns are read by position 0 to 3. Extra columns are ignored, missing ones leave
 * defaults, and unparsable numbers become 0.
 */
using System;
using System.Globalization;
using UnityEngine;

public class LexiconInfo
{
    /// <summary>
    /// 单词
    /// </summary>
    public string word;
    /// <summary>
    /// 长度
    /// </summary>
    public int length;
    public int inBlackWord;
    /// <summary>
    /// 词频
    /// </summary>
    public float cocaInAll;
    /// <summary>
    /// 主题
    /// </summary>
    public string theme;

    public LexiconInfo(string[] infoList)
    {
        // Position decides the field: ["cat", "3", "0", "0.5"] sets word "cat", length 3,
        // inBlackWord 0 and cocaInAll 0.5. theme is never read from the row.
        for (int i = 0; i < infoList.Length; i++)
        {
            string item = infoList[i];
            switch (i)
            {
                case 0:
                    word = item;
                    break;
                case 1:
                    length = TryParseInt(item);
                    break;
                case 2:
                    inBlackWord = TryParseInt(item);
                    break;
                case 3:
                    cocaInAll = TryParseFloat(item);
                    break;
            }
        }
    }

    /// <summary>
    /// Copies four fields; theme is not copied and stays null.
    /// </summary>
    public LexiconInfo(LexiconInfo itemInfo)
    {
        this.word = itemInfo.word;
        this.length = itemInfo.length;
        this.inBlackWord = itemInfo.inBlackWord;
        this.cocaInAll = itemInfo.cocaInAll;
    }

    public int TryParseInt(string Value)
    {
        int value = 0;
        // A parse failure, including null or "3.5", returns 0, so a bad length column reads as
        // length 0.
        if (Int32.TryParse(Value, out value))
        {
            return value;
        }
        else
        {
            return 0;
        }
    }

    public float TryParseFloat(string Value)
    {
        float value = 0f;
        // The lexicon writes frequencies with a dot ("0.5"), whatever the machine's locale.
        if (Single.TryParse(Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value))
        {
            return value;
        }
        else
        {
            return 0f;
        }
    }

    /// <summary>
    /// Theme comes first, then word, length, frequency and inBlackWord, for example "animals,  cat,
    /// 3, 0.5, 0".
    /// </summary>
    public override string ToString()
    {
        return string.Format("{0},  {1},  {2}, {3}, {4}", theme, word, length, cocaInAll, inBlackWord);
    }
}

public class LexiconItemInfo
{
    /// <summary>
    /// 单词
    /// </summary>
    public string word;
    /// <summary>
    /// 长度
    /// </summary>
    public int length;
    public int inBlackWord;
    /// <summary>
    /// 词频
    /// </summary>
    public float cocaInAll;
    /// <summary>
    /// 主题
    /// </summary>
    public string theme;

    /// <summary>
    /// Same positional parsing as LexiconInfo: columns 0 to 3 fill word, length, inBlackWord and
    /// cocaInAll.
    /// </summary>
    public LexiconItemInfo(string[] infoList)
    {
        for (int i = 0; i < infoList.Length; i++)
        {
            string item = infoList[i];
            switch (i)
            {
                case 0:
                    word = item;
                    break;
                case 1:
                    length = TryParseInt(item);
                    break;
                case 2:
                    inBlackWord = TryParseInt(item);
                    break;
                case 3:
                    cocaInAll = TryParseFloat(item);
                    break;
            }
        }
    }

    /// <summary>
    /// As in LexiconInfo, the copy leaves theme unset.
    /// </summary>
    public LexiconItemInfo(LexiconItemInfo itemInfo)
    {
        this.word = itemInfo.word;
        this.length = itemInfo.length;
        this.inBlackWord = itemInfo.inBlackWord;
        this.cocaInAll = itemInfo.cocaInAll;
    }

    public int TryParseInt(string Value)
    {
        int value = 0;
        if (Int32.TryParse(Value, out value))
        {
            return value;
        }
        else
        {
            return 0;
        }
    }

    public float TryParseFloat(string Value)
    {
        float value = 0f;
        if (Single.TryParse(Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value))
        {
            return value;
        }
        else
        {
            return 0f;
        }
    }

    public override string ToString()
    {
        return string.Format("{0},  {1},  {2}, {3}, {4}", theme, word, length, cocaInAll, inBlackWord);
    }
}
