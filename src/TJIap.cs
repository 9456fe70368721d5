/*
 * Forwards purchase, query and consume requests to VELMENEX.IAP.Api, logging each call. Param
 * swaps in this project's CallbackInfo the same way TJAds.Param does.
 */
using UnityEngine;

public static class TJIap
{
    public class Param : VELMENEX.IAP.Param
    {
        public new CallbackInfo cbi
        {
            get
            {
                if (!(base.cbi is CallbackInfo))
                {
                    base.cbi = new CallbackInfo();
                }
                return base.cbi as CallbackInfo;
            }
        }
    }

    public static void Purchase(Param param)
    {
        Debug.LogWarning("TJIap.Purchase");
        // A positive TJCfg.testPrice overwrites param.product.price before the purchase is
        // forwarded.
        if (TJCfg.testPrice > 0)
        {
            param.product.price = TJCfg.testPrice;
        }
        VELMENEX.IAP.Api.Purchase(param);
    }

    public static void QueryAll(Param param)
    {
        Debug.LogWarning("TJIap.QueryAll");
        VELMENEX.IAP.Api.QueryAll(param);
    }

    public static void Consume(Param param)
    {
        Debug.LogWarning("TJIap.Consume");
        VELMENEX.IAP.Api.Consume(param);
    }
}
