/*
 * Runs an action once after a delay on the host's coroutine, in scaled game time or in real time.
 */
using System;
using System.Collections;
using UnityEngine;

public static class DelayHelper
{
    public static Coroutine DelayToDo(MonoBehaviour host, float delay, Action action, bool useScaledTime)
    {
        return host.StartCoroutine(Delay(delay, action, useScaledTime));
    }

    static IEnumerator Delay(float delay, Action action, bool useScaledTime)
    {
        if (useScaledTime)
        {
            yield return new WaitForSeconds(delay);
        }
        else
        {
            yield return new WaitForSecondsRealtime(delay);
        }
        action();
    }
}
