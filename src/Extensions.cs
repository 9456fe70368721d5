/*
 * Extension methods the scripts call: GetOrAddComponent, FindRecursivelyLike (the first descendant,
 * depth first, whose name contains the text) and a one-argument Dictionary.TryGetValue that returns
 * the value or the default.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Extensions
{
    public static T GetOrAddComponent<T>(this GameObject go) where T : Component
    {
        T component = go.GetComponent<T>();
        if (component == null)
        {
            component = go.AddComponent<T>();
        }
        return component;
    }

    public static Transform FindRecursivelyLike(this Transform parent, string text)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (child.name.Contains(text))
            {
                return child;
            }
            Transform found = child.FindRecursivelyLike(text);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    public static TValue TryGetValue<TKey, TValue>(this Dictionary<TKey, TValue> dict, TKey key)
    {
        TValue value;
        dict.TryGetValue(key, out value);
        return value;
    }
}
