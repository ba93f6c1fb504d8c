/*
 * Shuffles lists in place and joins list elements into delimited strings; the nested form joins
 * each inner list first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public static class ListUtils
{
    public static System.Random list_utils_ran = new System.Random();
    /// <summary>
    /// Swaps each position with a random index drawn from the whole list, using one System.Random
    /// shared by all calls.
    /// </summary>
    public static void ShuffleList<T>(ref List<T> l)
    {

        int rep = 0;
        for (int i = 0; i < l.Count; ++i)
        {
            rep = list_utils_ran.Next(0, l.Count);
            T t = l[i];
            l[i] = l[rep];
            l[rep] = t;
        }
    }

    public static string ListToString<T>(List<T> list, string separator = ",")
    {
        if (list == null || list.Count == 0) return string.Empty;

        string result = list[0].ToString();
        for (int i = 1; i < list.Count; ++i)
        {
            result = result + separator + list[i].ToString();
        }

        return result;
    }

    /// <summary>
    /// For [[1,2],[3]] with the default separators the result is "1-2|3"; an empty inner list gives
    /// an empty segment.
    /// </summary>
    public static string ListToString<T>(List<List<T>> list, string separator1 = "-", string separator2 = "|")
    {
        if (list == null || list.Count == 0) return string.Empty;
        string[] strs = new string[list.Count];
        for (int i = 0; i < list.Count; i++)
        {
            strs[i] = ListToString(list[i], separator1);
        }

        return string.Join(separator2, strs);
    }
}
