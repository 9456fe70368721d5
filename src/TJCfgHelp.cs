/*
 * Decides from the platform, the TJAds tags and TJCfg.adOpen whether ad features are shown, and
 * from the channel whether payment is shown.
 */
using UnityEngine;
using System;

public class TJCfgHelp : MonoBehaviour
{
    public static bool TJCfgCanShowAD()
    {
        Debug.Log("TJCfg" + TJCfg.adOpen);
        Debug.Log("TJAds.tags count" + TJAds.tags.Count);
        // Outside Android and iOS, including the editor, ads always count as allowed.
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
            case RuntimePlatform.IPhonePlayer:
                // On a device, a channel tag allows ads outright, any other tags defer to
                // TJCfg.adOpen, and no tags at all disables ads.
                if (TJAds.tags.Contains(TJAds.Tag.channel))
                {
                    Debug.Log("-----------------Tag.channel----------------------");
                    return true;
                }
                else if (TJAds.tags.Count >= 1 && !TJAds.tags.Contains(TJAds.Tag.channel))
                {
                    Debug.Log("------Tag.no.channel-tags.Count >= 1---------------");
                    if (TJCfg.adOpen)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (TJAds.tags.Count <= 0)
                {
                    Debug.Log("------------------tags.Count<=0-------------------");
                    return false;
                }
                return false;
            default:
                return true;
        }
    }
    // Use this for initialization
    void Start()
    {

    }
    public static bool TJCfgCanShowPay()
    {
        // Only the huawei channel returns true.
        if (TJApp.channel.Equals("huawei")){
            return true;
        }
        return false;
    }
    // Update is called once per frame
    void Update()
    {

    }
}
