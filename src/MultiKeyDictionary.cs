/*
 * A dictionary of inner dictionaries. Reading the indexer with an unknown outer key first adds an
 * empty inner dictionary, so a read never misses. ContainsKey(key1, key2) checks both levels and
 * adds nothing.
 */
using System.Collections.Generic;


public class MultiKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>>
{
    public new Dictionary<T2, T3> this[T1 key]
    {
        get
        {
            if (!ContainsKey(key))
            {
                Add(key, new Dictionary<T2, T3>());
            }
            Dictionary<T2, T3> _returnDict = null;
            TryGetValue(key, out _returnDict);
            return _returnDict;
        }
    }

    /// <summary>
    /// 引数に指定したキーが含まれているかどうかを判定します
    /// </summary>
    public bool ContainsKey(T1 key1, T2 key2)
    {
        Dictionary<T2, T3> _checkingDict = null;
        TryGetValue(key1, out _checkingDict);
        if (_checkingDict == null)
        {
            return false;
        }
        return _checkingDict.ContainsKey(key2);
    }
}
