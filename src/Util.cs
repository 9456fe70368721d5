/*
 * Formats seconds as whole minutes and two-digit seconds with hundredths; for example, 125.5 gives
 * "2:05.50".
 */
using UnityEngine;

public static class Util {
    //显示时间展示样式
    public static string formatTimeFull(float time){
        time = Mathf.RoundToInt(time * 100) / 100f;
        int minute = (int)(time / 60);
        float second = time - 60 * minute;
        return minute + ":" + second.ToString("00.00");
    }
}
