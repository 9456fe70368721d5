/*
 * Holds app configuration: sync and shield status from VELMENEX.CFG, per-module on/off strings, a
 * test price, and an online parameter string turned into a typed object on demand.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

public static class TJCfg
{
    public enum ModuleType
    {
        hutui = 0,
        wugan = 1,
        lockscreen = 2,
        gdt = 3,
        yixin = 4,
        taokouling = 5
    }

    public static string onlineParam;
    public static float testPrice = 0.0f;

    static Dictionary<string, string> moduleStates = new Dictionary<string, string>();

    public static bool config
    {
        get
        {
            return VELMENEX.CFG.Api.synced;
        }
    }

    public static bool adOpen
    {
        get
        {
            return !VELMENEX.CFG.Api.shield;
        }
    }

    public static bool GetModuleState(ModuleType type)
    {
        return GetModuleState(type.ToString());
    }

    /// <summary>
    /// Unknown modules count as on; only the exact string "off" turns one off, so "OFF" or "0"
    /// leave it on.
    /// </summary>
    public static bool GetModuleState(string type)
    {
        if (!moduleStates.ContainsKey(type))
        {
            return true;
        }
        return moduleStates[type] != "off";
    }

    public static void SetModuleState(string type, string state)
    {
        moduleStates[type] = state;
    }

    public static T GetOnlineParam<T>() where T : new()
    {
        if (!string.IsNullOrEmpty(onlineParam))
        {
            try
            {
                var dict = new Dictionary<object, object>();
                // Expects a JSON array of objects with key and value fields. For example,
                // [{"key":"a","value":1}] is flattened into {"a":1} and then read into T, and a
                // repeated key keeps its last value. On any exception, or when the string is
                // empty, a new default T is returned.
                var list = JsonConvert.DeserializeObject<IList<IDictionary>>(onlineParam);
                foreach (var it in list)
                {
                    dict[it["key"]] = it["value"];
                }
                string the_json = JsonConvert.SerializeObject(dict);
                return JsonConvert.DeserializeObject<T>(the_json);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
        return new T();
    }

    public static void WaitForData(Action action)
    {
        VELMENEX.CFG.Api.WaitSync(action);
    }
}
