/*
 * Static front for the VELMENEX.ADS API. Each show, remove and ready method builds a default Param
 * when none is given and forwards it, logging a warning for the show and remove calls. Param swaps
 * in this project's CallbackInfo and accepts the local Place enum, which is cast by number to the
 * library's enum. The class also reads ad tags from the Android side and keeps the freeAd flag in
 * PlayerPrefs.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

public static class TJAds
{
    public enum Place
    {
        LEFT = 3,
        RIGHT = 5,
        CENTER = 17,
        TOP = 48,
        BOTTOM = 80,
        /// <summary>
        /// 上 equals 49, while 下 and CenterBot both equal 81, so those two are the same value.
        /// </summary>
        上 = TOP | 1,
        下 = BOTTOM | 1,
        CenterBot = BOTTOM | 1
    }

    public enum Tag
    {
        none,
        channel,
        gdt,
        ttad
    }

    public static List<Tag> tags
    {
        get
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                // Calls the Java static method ADTags and parses its JSON array into Tag values;
                // on other platforms the list is empty.
                var jc = new AndroidJavaClass("tj.ADS.ExApi");
                var json = jc.CallStatic<string>("ADTags");
                Debug.Log("ADTags = " + json);
                return JsonConvert.DeserializeObject<List<Tag>>(json);
            }
            return new List<Tag>();
        }
    }

    public class Param : VELMENEX.ADS.Param
    {
        public new CallbackInfo cbi
        {
            get
            {
                // Any callback object that is not this project's CallbackInfo, including null or a
                // base-class instance, is replaced by a new empty one on first read.
                if (!(base.cbi is CallbackInfo))
                {
                    base.cbi = new CallbackInfo();
                }
                return base.cbi as CallbackInfo;
            }
        }

        public new TJAds.Place place
        {
            set
            {
                base.place = (VELMENEX.ADS.Place)value;
            }
        }
    }

    public static void ShowBanner()
    {
        // BOTTOM | 1 is 81, the same value as 下 and CenterBot.
        ShowBanner(new Param() { place = Place.BOTTOM | (Place)1 });
    }

    public static void ShowBanner(Param param)
    {
        Debug.LogWarning("TJAds.ShowBanner");
        VELMENEX.ADS.Api.ShowBanner(param);
    }

    public static void RemoveBanner()
    {
        RemoveBanner(new Param());
    }

    public static void RemoveBanner(Param param)
    {
        Debug.LogWarning("TJAds.RemoveBanner");
        VELMENEX.ADS.Api.RemoveBanner(param);
    }

    public static bool NormalReady()
    {
        return NormalReady(new Param());
    }

    public static bool NormalReady(Param param)
    {
        return VELMENEX.ADS.Api.NormalReady(param);
    }

    public static void ShowNormal()
    {
        ShowNormal(new Param());
    }

    public static void ShowNormal(Param param)
    {
        Debug.LogWarning("TJAds.ShowNormal");
        VELMENEX.ADS.Api.ShowNormal(param);
    }

    public static bool RewardReady()
    {
        return RewardReady(new Param());
    }

    public static bool RewardReady(Param param)
    {
        return VELMENEX.ADS.Api.RewardReady(param);
    }

    public static void ShowReward()
    {
        ShowReward(new Param());
    }

    public static void ShowReward(Param param)
    {
        Debug.LogWarning("TJAds.ShowReward");
        VELMENEX.ADS.Api.ShowReward(param);
    }

    public static bool freeAd
    {
        get
        {
            // Stored as a string; with no saved value it reads as true.
            return bool.Parse(PlayerPrefs.GetString("TJAds.freeAd", bool.TrueString));
        }
        set
        {
            PlayerPrefs.SetString("TJAds.freeAd", value.ToString());
        }
    }
}
