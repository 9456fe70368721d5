/*
 * Thin static wrapper: channel and Quit forward to VELMENEX.APP.Api, and ShowToast calls the Java
 * AppHelper on Android but only logs the message elsewhere.
 */
using UnityEngine;

public static class TJApp
{
    public static string channel
    {
        get
        {
            return VELMENEX.APP.Api.channel;
        }
    }

    public static void Quit()
    {
        VELMENEX.APP.Api.Quit();
    }

    public static void ShowToast(string msg)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("tj.tools.unity.AppHelper"))
            {
                jc.CallStatic("ShowToast", msg);
            }
        }
        else
        {
            Debug.Log("ShowToast = " + msg);
        }
    }
}
