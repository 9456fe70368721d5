/*
 * Reads the distribution channel and quits through the native tj.APP.ExApi class on Android.
 */
using UnityEngine;

namespace VELMENEX.APP
{
    public class Api
    {
        public static void Quit()
        {
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    new AndroidJavaClass("tj.APP.ExApi").CallStatic("Quit");
                    break;

                default:
                    Application.Quit();
                    break;
            }
        }

        public static string channel
        {
            get
            {
                switch (Application.platform)
                {
                    case RuntimePlatform.Android:
                        return new AndroidJavaClass("tj.APP.ExApi").CallStatic<string>("Channel");

                    default:
                        // Off Android the channel is always the fixed string "test".
                        return "test";
                }

            }
        }
    }
}
