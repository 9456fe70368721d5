/*
 * Static wrappers that turn an event name and an optional string dictionary into a TJGsa.Param.
 * Each one passes it to the matching TJGsa call: one-off events, timed begin/end pairs, and level
 * start, finish and fail.
 */
using UnityEngine;
using System.Collections.Generic;
public class TGAnalyzeEventHelp : MonoBehaviour
{
    public static void AnalyzeEvent(string name, Dictionary<string, string> dict = null)
    {
        TJGsa.Param param = new TJGsa.Param();
        param.id = name;
        // A null dictionary leaves param.dic at whatever Param sets by default.
        if (dict != null)
        {
            param.dic = dict;
        }
        TJGsa.Event(param);
    }
    public static void AnalyzeEventBegin(string name, Dictionary<string, string> dict = null)
    {
        TJGsa.Param param = new TJGsa.Param();
        param.id = name;
        if (dict != null)
        {
            param.dic = dict;
        }
        TJGsa.EventBegin(param);
    }
    public static void AnalyzeEventEnd(string name, Dictionary<string, string> dict = null)
    {
        TJGsa.Param param = new TJGsa.Param();
        param.id = name;
        if (dict != null)
        {
            param.dic = dict;
        }
        TJGsa.EventEnd(param);
    }
    /// <summary>
    /// The level calls send only the name; they take no dictionary.
    /// </summary>
    public static void AnalyzeLevelStart(string name)
    {
        TJGsa.Param param = new TJGsa.Param();
        param.id = name;
        TJGsa.LevelStart(param);
    }
    public static void AnalyzeLevelFinish(string name)
    {
        TJGsa.Param param = new TJGsa.Param();
        param.id = name;
        TJGsa.LevelFinish(param);
    }
    public static void AnalyzeLevelFail(string name)
    {
        TJGsa.Param param = new TJGsa.Param();
        param.id = name;
        TJGsa.LevelFail(param);
    }
}
