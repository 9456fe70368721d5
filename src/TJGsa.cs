/*
 * Static pass-through to VELMENEX.GSA.Api for event, page, level and economy tracking. Each method
 * forwards its Param unchanged, and Event(string) only wraps the id in a new Param. Param adds
 * nothing to the library type.
 */
using UnityEngine;

public static class TJGsa
{
    public class Param : VELMENEX.GSA.Param
    {
    }

    public static void Event(string id)
    {
        Event(new Param { id = id });
    }

    public static void Event(Param param)
    {
        VELMENEX.GSA.Api.Event(param);
    }

    public static void EventBegin(Param param)
    {
        VELMENEX.GSA.Api.EventBegin(param);
    }

    public static void EventEnd(Param param)
    {
        VELMENEX.GSA.Api.EventEnd(param);
    }

    public static void PageBegin(Param param)
    {
        VELMENEX.GSA.Api.PageBegin(param);
    }

    public static void PageEnd(Param param)
    {
        VELMENEX.GSA.Api.PageEnd(param);
    }

    public static void LevelStart(Param param)
    {
        VELMENEX.GSA.Api.LevelStart(param);
    }

    public static void LevelFinish(Param param)
    {
        VELMENEX.GSA.Api.LevelFinish(param);
    }

    public static void LevelFail(Param param)
    {
        VELMENEX.GSA.Api.LevelFail(param);
    }

    public static void Pay(Param param)
    {
        VELMENEX.GSA.Api.Pay(param);
    }

    public static void Buy(Param param)
    {
        VELMENEX.GSA.Api.Buy(param);
    }

    public static void Use(Param param)
    {
        VELMENEX.GSA.Api.Use(param);
    }

    public static void Bonus(Param param)
    {
        VELMENEX.GSA.Api.Bonus(param);
    }
}
