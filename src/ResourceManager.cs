/*
 * Loads a resource by path and hands it to the callback as args[0] (null when nothing is there).
 */
using System;
using UnityEngine;

public static class ResourceManager
{
    public static void LoadRes(string path, Action<object[]> callback)
    {
        UnityEngine.Object res = Resources.Load(path);
        callback(new object[] { res });
    }
}
