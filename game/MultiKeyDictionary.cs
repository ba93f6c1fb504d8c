/*
 * Extends a two-level dictionary so the outer indexer creates a missing inner dictionary on first
 * access, and adds a pair-key presence check.
 */
using System.Collections.Generic;

public class MultiKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>>
{
    public Dictionary<T2, T3> this[T1 key]
    {
        get
        {
            // Reading an absent key adds an empty inner dictionary, so lookups grow Count.
            if (!ContainsKey(key))
            {
                Add(key, new Dictionary<T2, T3>());
            }
            Dictionary<T2, T3> dic;
            TryGetValue(key, out dic);
            return dic;
        }
    }

    public bool ContainsKey(T1 key1, T2 key2)
    {
        Dictionary<T2, T3> dic;
        TryGetValue(key1, out dic);
        if (dic == null)
            return false;
        return dic.ContainsKey(key2);
    }
}
