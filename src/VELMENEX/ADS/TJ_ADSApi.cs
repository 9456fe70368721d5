/*
 * Shows ads through the native tj.ADS.ExApi class. Each call turns Param into a flat JSON Args
 * object. As part of that, the CallbackInfo is registered with CallbackManager, and its string key
 * is sent so native code can report ad events back. Off Android, banners do nothing, readiness
 * checks return a random result, and the show methods fire their callbacks at once and
 * synchronously.
 */
using System;
using UnityEngine;
using Newtonsoft.Json;

namespace VELMENEX.ADS
{
    public class Param
    {
        public string id;
        public Place place;
        public CallbackInfo cbi = new CallbackInfo();
        /// <summary>
        /// These three flags default to true and are copied into Args unchanged.
        /// </summary>
        public bool extraAd = true;
        public bool template = true;
        public bool video = true;
    }

    

    public class Api
    {
        private class Args
        {
            public string cbi;
            public string id;
            public int place;
            public bool extraAd = true;
            public bool template = true;
            public bool video = true;
        }

        /// <summary>
        /// Every call registers param.cbi with CallbackManager again, including NormalReady,
        /// RewardReady and RemoveBanner. A Param reused across calls therefore gets a new key each
        /// time.
        /// </summary>
        static string Param2Json(Param param)
        {
            Args args = new Args();
            args.cbi = CallbackManager.Set(param.cbi);
            args.id = param.id;
            // The enum goes over as its integer value, so native code must agree with Place's
            // numbering.
            args.place = (int)param.place;
            args.extraAd = param.extraAd;
            args.template = param.template;
            args.video = param.video;

            return JsonConvert.SerializeObject(args);
        }

        /// <summary>
        /// There is no default branch, so off Android this does nothing and no callback fires.
        /// </summary>
        public static void ShowBanner(Param param)
        {
            Debug.Log("ADS.ShowBanner");

            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    {
                        new AndroidJavaClass("tj.ADS.ExApi").CallStatic("ShowBanner", Param2Json(param));
                    }
                    break;
            }

        }

        public static void RemoveBanner(Param param)
        {
            Debug.Log("ADS.RemoveBanner");

            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    {
                        new AndroidJavaClass("tj.ADS.ExApi").CallStatic("RemoveBanner", Param2Json(param));
                    }
                    break;
            }
        }

        public static bool NormalReady(Param param)
        {
            Debug.Log("ADS.NormalReady");

            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    {
                        return new AndroidJavaClass("tj.ADS.ExApi").CallStatic<bool>("NormalReady", Param2Json(param));
                    }

                default:
                    // Random.Range(0, 2) gives 0 or 1, so the result is true about half the time.
                    return UnityEngine.Random.Range(0, 2) > 0;
            }
        }

        public static void ShowNormal(Param param)
        {
            Debug.Log("ADS.ShowNormal");

            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    {
                        new AndroidJavaClass("tj.ADS.ExApi").CallStatic("ShowNormal", Param2Json(param));
                    }
                    break;

                default:
                    // Runs Close before ShowNormal returns, so callers see the ad as already
                    // closed.
                    param.cbi.Run(EventType.Close);
                    break;
            }
        }

        public static bool RewardReady(Param param)
        {
            Debug.Log("ADS.RewardReady");

            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    {
                        return new AndroidJavaClass("tj.ADS.ExApi").CallStatic<bool>("RewardReady", Param2Json(param));
                    }

                default:
                    return UnityEngine.Random.Range(0, 2) > 0;
            }
        }

        public static void ShowReward(Param param)
        {
            Debug.Log("ADS.ShowReward");

            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    {
                        new AndroidJavaClass("tj.ADS.ExApi").CallStatic("ShowReward", Param2Json(param));
                    }
                    break;

                default:
                    {
                        // Reward runs before Close. Code that grants the reward on Reward and
                        // resumes play on Close sees the same order here.
                        param.cbi.Run(EventType.Reward);
                        param.cbi.Run(EventType.Close);
                    }
                    break;
            }
        }

        /// <summary>
        /// Reads the native Exist flag on Android. Off Android the value is random, so two reads
        /// can differ.
        /// </summary>
        public static bool exist
        {
            get
            {
                switch (Application.platform)
                {
                    case RuntimePlatform.Android:
                        return new AndroidJavaClass("tj.ADS.ExApi").CallStatic<bool>("Exist");

                    default:
                        return UnityEngine.Random.Range(0, 2) > 0;
                }
            }
        }

    }
}
