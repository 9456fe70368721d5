/*
 * Named repeating timers. Each one calls back every interval seconds (real time) until Destroy
 * removes it; adding a name again replaces its timer. They tick on the player loop through a
 * hidden host object made on first use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TimerManager : MonoBehaviour
{
    class Timer
    {
        public float interval;
        public float elapsed;
        public Action<object[]> callback;
    }

    static TimerManager host;
    static Dictionary<string, Timer> timers = new Dictionary<string, Timer>();

    public static void AddTimerRepeat(string name, float interval, Action<object[]> callback)
    {
        if (host == null)
        {
            host = new GameObject("TimerManager").AddComponent<TimerManager>();
            DontDestroyOnLoad(host);
        }
        timers[name] = new Timer { interval = interval, callback = callback };
    }

    public static bool IsHaveTimer(string name)
    {
        return timers.ContainsKey(name);
    }

    public static void Destroy(string name)
    {
        timers.Remove(name);
    }

    void Update()
    {
        foreach (var pair in new List<KeyValuePair<string, Timer>>(timers))
        {
            Timer timer = pair.Value;
            timer.elapsed += Time.unscaledDeltaTime;
            if (timer.elapsed >= timer.interval && timers.TryGetValue(pair.Key, out var current) && current == timer)
            {
                timer.elapsed -= timer.interval;
                timer.callback(new object[0]);
            }
        }
    }
}
