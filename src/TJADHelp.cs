/*
 * Static helpers for TJAds banners, interstitials and rewarded ads. Rewarded ads register three
 * callbacks: the reward callback invokes the caller's action with true, the no-ad callback invokes
 * it with false, and the close callback only restores time. On the vivo channel, time is frozen
 * while the ad shows, and each callback sets it back to 1.
 */
using UnityEngine;
using System;
using VELMENEX;

public class TJADHelp : MonoBehaviour
{
    public static void ShowUpBanner()
    {
        // Place.上 here versus Place.下 is the only difference between ShowUpBanner and
        // ShowDownBanner.
        TJAds.Param adParam = new TJAds.Param()
        {
            place = TJAds.Place.上
        };
        TJAds.ShowBanner(adParam);
    }
    
    public static void RemoveBanner()
    {
        TJAds.RemoveBanner();
    }
    public static void ShowDownBanner()
    {
        TJAds.Param adParam = new TJAds.Param()
        {
            place = TJAds.Place.下
        };
        TJAds.ShowBanner(adParam);
    }

    public static void ShowNormal(){
        TJAds.Param adParam = new TJAds.Param();
        TJAds.ShowNormal(adParam);
    }

    public static void ShowIncentWithoutShowNormal(System.Action<bool> act = null){
        if ( TJApp.channel.Equals("vivo") ){
            // A timeScale of 0 stops everything driven by scaled time, such as the game clock,
            // until a callback restores it.
            Time.timeScale = 0;
        }
        TJAds.Param adParam = new TJAds.Param() {
            extraAd = false
        };
        // The caller's action may be null; the null-conditional call then skips it.
        adParam.cbi.Add(VELMENEX.DevKit.EventType.发放奖励, () => {
            if ( TJApp.channel.Equals("vivo") ){
                Time.timeScale = 1;
            }
            act?.Invoke(true);
        });
        adParam.cbi.Add(VELMENEX.DevKit.EventType.没有广告, () => {
            if (TJApp.channel.Equals("vivo") ){
                Time.timeScale = 1;
            }
            act?.Invoke(false);
        });
        //双激励用到
        adParam.cbi.Add(VELMENEX.DevKit.EventType.关闭, () => {
            if ( TJApp.channel.Equals("vivo") ){
                Time.timeScale = 1;
            }
        });
        TJAds.ShowReward(adParam);
    }

    public static void ShowIncent(System.Action<bool> act = null){
        if ( TJApp.channel.Equals("vivo") ){
            Time.timeScale = 0;
        }
        TJAds.Param adParam = new TJAds.Param() ;
        // Here extraAd depends on the channel: false for oppo and haoyou, true for all others.
        // ShowIncentWithoutShowNormal always passes false.
        if (TJApp.channel.Equals("oppo")|| TJApp.channel.Equals("haoyou")){
            adParam.extraAd = false;
        }else{
            adParam.extraAd = true;

        }
        adParam.cbi.Add(VELMENEX.DevKit.EventType.发放奖励, () => {
            if ( TJApp.channel.Equals("vivo") ){
                Time.timeScale = 1;
            }
            act?.Invoke(true);
        });
        adParam.cbi.Add(VELMENEX.DevKit.EventType.没有广告, () => {
            if (TJApp.channel.Equals("vivo") ){
                Time.timeScale = 1;
            }
            act?.Invoke(false);
        });
        //双激励用到
        adParam.cbi.Add(VELMENEX.DevKit.EventType.关闭, () => {
            if ( TJApp.channel.Equals("vivo") ){
                Time.timeScale = 1;
            }
        });
        TJAds.ShowReward(adParam);
    }
}
