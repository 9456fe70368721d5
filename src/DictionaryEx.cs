/*
 * Dictionary that also records its keys in mList in insertion order, so callers can walk keys in
 * the order they were added. Add, Remove, the indexer, ContainsKey and Clear hide the base members
 * to keep mList in step, and calls made through a Dictionary-typed reference bypass them.
 */
using System.Linq;
using System.Collections.Generic;
using System;

public class DictionaryEx<TKey,TValue>:Dictionary<TKey,TValue>
{

    public List<TKey> mList = new List<TKey>();

    public void Add(TKey tkey, TValue tvalue)
    {
        mList.Add(tkey);
        base.Add(tkey, tvalue);
    }

    public bool Remove(TKey tkey)
    {
        mList.Remove(tkey);
        return base.Remove(tkey);
    }

    public TValue this[TKey tkey]
    {
        set
        {
            if (this.ContainsKey(tkey))
            {
                base[tkey] = value;
            }
            else
            {
                Add(tkey, value);
            }
        }
        get
        {
            return base[tkey];
        }
    }

    public bool ContainsKey(TKey tkey)
    {
        // This is a linear scan of mList, not the base hashed lookup.
        return mList.Contains(tkey);
    }

    public new void Clear()
    {
        mList.Clear();
        base.Clear();
    }

}
