/*
 * Forwards analytics events to the native tj.GSA.ExApi class. Every public method logs its own
 * name and serializes the whole Param with Newtonsoft.Json. On Android it passes that JSON to the
 * native static method with the same name. On other platforms it only logs the JSON. Nothing is
 * kept between calls, and each call creates a fresh AndroidJavaClass.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace VELMENEX.GSA
{
    /// <summary>
    /// Every field is always serialized, even at its default. For example, a Param with only id =
    /// "x" sends cash 0, coin 0, amount 0, price 0, source 0 and an empty dic object.
    /// </summary>
    public class Param
    {
        public string id;
        public float cash;
        public float coin;
        public int amount;
        public float price;
        public int source;
        /// <summary>
        /// Serialized as a nested JSON object of string pairs. Starts empty rather than null, so
        /// callers can add entries directly.
        /// </summary>
        public Dictionary<string, string> dic = new Dictionary<string, string>();

    }

    public class Api
    {
        /// <summary>
        /// JSON keys follow the field names as written. A null param serializes as the literal
        /// "null", and that string is still sent.
        /// </summary>
        static string Param2Json(Param param)
        {
            return JsonConvert.SerializeObject(param);
        }

        /// <summary>
        /// Android passes the JSON to native Event. Elsewhere only the log lines are written.
        /// </summary>
        public static void Event(Param param)
        {
            Debug.Log("GSA.Event");

            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    {
                        new AndroidJavaClass("tj.GSA.ExApi").CallStatic("Event", Param2Json(param));
                    }
                    break;

                default:
                    Debug.Log(Param2Json(param));
                    break;
            }
        }
        /// <summary>
        /// Nothing here matches this call with EventEnd. Any pairing is left to the native side,
        /// which receives both calls separately.
        /// </summary>
        public static void EventBegin(Param param)
        {
            Debug.Log("GSA.EventBegin");

            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    {
                        new AndroidJavaClass("tj.GSA.ExApi").CallStatic("EventBegin", Param2Json(param));
                    }
                    break;

                default:
                    Debug.Log(Param2Json(param));
                    break;
            }
        }
        /// <summary>
        /// Sends the JSON to native EventEnd in the same way.
        /// </summary>
        public static void EventEnd(Param param)
        {
            Debug.Log("GSA.EventEnd");

            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    {
                        new AndroidJavaClass("tj.GSA.ExApi").CallStatic("EventEnd", Param2Json(param));
                    }
                    break;

                default:
                    Debug.Log(Param2Json(param));
                    break;
            }
        }

        /// <summary>
        /// Like EventBegin, this keeps no record of open pages. PageEnd is a separate, independent
        /// call.
        /// </summary>
        public static void PageBegin(Param param)
        {
            Debug.Log("GSA.PageBegin");

            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    {
                        new AndroidJavaClass("tj.GSA.ExApi").CallStatic("PageBegin", Param2Json(param));
                    }
                    break;

                default:
                    Debug.Log(Param2Json(param));
                    break;
            }
        }
        public static void PageEnd(Param param)
        {
            Debug.Log("GSA.PageEnd");

            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    {
                        new AndroidJavaClass("tj.GSA.ExApi").CallStatic("PageEnd", Param2Json(param));
                    }
                    break;

                default:
                    Debug.Log(Param2Json(param));
                    break;
            }
        }

        /// <summary>
        /// LevelStart, LevelFinish and LevelFail each go to their own native method. Which one a
        /// caller uses decides the native method name; the payload has the same shape for all
        /// three.
        /// </summary>
        public static void LevelStart(Param param)
        {
            Debug.Log("GSA.LevelStart");

            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    {
                        new AndroidJavaClass("tj.GSA.ExApi").CallStatic("LevelStart", Param2Json(param));
                    }
                    break;

                default:
                    Debug.Log(Param2Json(param));
                    break;
            }
        }
        public static void LevelFinish(Param param)
        {
            Debug.Log("GSA.LevelFinish");

            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    {
                        new AndroidJavaClass("tj.GSA.ExApi").CallStatic("LevelFinish", Param2Json(param));
                    }
                    break;

                default:
                    Debug.Log(Param2Json(param));
                    break;
            }
        }
        /// <summary>
        /// Sends the JSON to native LevelFail.
        /// </summary>
        public static void LevelFail(Param param)
        {
            Debug.Log("GSA.LevelFail");

            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    {
                        new AndroidJavaClass("tj.GSA.ExApi").CallStatic("LevelFail", Param2Json(param));
                    }
                    break;

                default:
                    Debug.Log(Param2Json(param));
                    break;
            }


        }

        /// <summary>
        /// Pay, Buy, Use and Bonus share the same Param shape. They differ only in the native
        /// method name they call.
        /// </summary>
        public static void Pay(Param param)
        {
            Debug.Log("GSA.Pay");

            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    {
                        new AndroidJavaClass("tj.GSA.ExApi").CallStatic("Pay", Param2Json(param));
                    }
                    break;

                default:
                    Debug.Log(Param2Json(param));
                    break;
            }
        }

        /// <summary>
        /// Sends the JSON to native Buy.
        /// </summary>
        public static void Buy(Param param)
        {
            Debug.Log("GSA.Buy");

            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    {
                        new AndroidJavaClass("tj.GSA.ExApi").CallStatic("Buy", Param2Json(param));
                    }
                    break;

                default:
                    Debug.Log(Param2Json(param));
                    break;
            }
        }
        /// <summary>
        /// Sends the JSON to native Use.
        /// </summary>
        public static void Use(Param param)
        {
            Debug.Log("GSA.Use");

            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    {
                        new AndroidJavaClass("tj.GSA.ExApi").CallStatic("Use", Param2Json(param));
                    }
                    break;

                default:
                    Debug.Log(Param2Json(param));
                    break;
            }
        }
        /// <summary>
        /// Sends the JSON to native Bonus.
        /// </summary>
        public static void Bonus(Param param)
        {
            Debug.Log("GSA.Bonus");

            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    {
                        new AndroidJavaClass("tj.GSA.ExApi").CallStatic("Bonus", Param2Json(param));
                    }
                    break;

                default:
                    Debug.Log(Param2Json(param));
                    break;
            }
        }

    }
}
