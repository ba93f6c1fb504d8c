/*
 * Obscures a string by XOR-ing each character with a repeating key, puts a fixed marker in front
 * and returns the result as UTF-8 bytes. Decrypting checks for that marker and applies the same
 * XOR, because XOR with the same key char undoes itself (0x41 ^ 0x4C = 0x0D, 0x0D ^ 0x4C = 0x41).
 * Text without the marker comes back unchanged.
 */
using System;
using System.Text;
using UnityEngine;

public class EncryptScript
{
    /// <summary>
    /// Marker written before every encrypted payload; GetConvertOringalString uses it to tell
    /// encrypted text from plain text.
    /// </summary>
    private static char[] SPECIALCONTENTHEADTAG = new char[] { 'E', 'N', 'C', 'O', 'D', 'E', '1', '6' };
    public static string DefaultKey = "LEETCODE";

    /// <summary>
    /// 通过指定带密钥加密数据内容
    /// </summary>
    /// <param name="data">明文</param>
    /// <param name="key">密钥字符串,密钥长度要求是128/192/256/512bit的长度</param>
    /// <returns>加密后的数据</returns>
    public static byte[] EncypeDataWithKey(string data, string key)
    {
        //带加密数据长度等于明文长度，目前只支持数据内容为字符串内容加密
        char[] tempResouce = new char[data.Length];
        //明文转换为字符数组
        char[] tempData = data.ToCharArray();
        //密钥转换为字符数组
        char[] tempKeys = key.ToCharArray();

        //对明文的每一个内容进行加密
        for (int i = 0; i < tempData.Length; i++)
        {
            // i & 0xf wraps the key index to 0..15, so index 17 uses key[1]. The key therefore
            // needs at least min(data length, 16) characters, or the lookup throws.
            tempResouce[i] = (char)(tempData[i] ^ tempKeys[i & 0xf]);
        }
        char[] tempResult = new char[SPECIALCONTENTHEADTAG.Length + tempResouce.Length];
        // BlockCopy counts bytes, not elements, hence the sizeof(char) (2) factor; the payload
        // starts 8 chars = 16 bytes in.
        Buffer.BlockCopy(SPECIALCONTENTHEADTAG, 0, tempResult, 0, SPECIALCONTENTHEADTAG.Length * sizeof(char));
        Buffer.BlockCopy(tempResouce, 0, tempResult, SPECIALCONTENTHEADTAG.Length * sizeof(char), tempResouce.Length * sizeof(char));
        //加密后的字符串，转换对应的字节码并返回
        string tempStr = new string(tempResult);
        return Encoding.UTF8.GetBytes(tempStr);
    }

    public static string DecryptByKey(string content, string keyStr)
    {
        char[] keyChars = keyStr.ToCharArray();

        return GetConvertOringalString(content, keyChars);
    }

    private static string GetConvertOringalString(string sourceStr, char[] key)
    {
        char[] chars = sourceStr.ToCharArray();
        // Input shorter than the marker, or differing in any of its first 8 chars, is treated as
        // plain text.
        bool isConvertStr = true;

        if (chars.Length < SPECIALCONTENTHEADTAG.Length)
        {
            isConvertStr = false;
        }
        else
        {
            for (int i = 0; i < SPECIALCONTENTHEADTAG.Length; i++)
            {
                if (chars[i] != SPECIALCONTENTHEADTAG[i])
                {
                    isConvertStr = false;
                    break;
                }
            }
        }

        if (isConvertStr)
        {
            char[] contentChars = new char[chars.Length - SPECIALCONTENTHEADTAG.Length];
            char[] resultChars = new char[contentChars.Length];
            Buffer.BlockCopy(chars, SPECIALCONTENTHEADTAG.Length * sizeof(char), contentChars, 0, contentChars.Length * sizeof(char));
            for (int j = 0; j < contentChars.Length; j++)
            {
                // j restarts at 0 after the marker, matching the i used when encrypting, so each
                // character meets the same key char again.
                resultChars[j] = (char)(contentChars[j] ^ key[j & 0xf]);
            }
            return new string(resultChars);
        }
        else
        {
            return sourceStr;
        }
    }
}
