/*
 * One cross-promotion entry. The entries arrive with the configuration data: the online parameter
 * "channelpromo" holds a list of {id, promoPackageName, promoValue}, promoValue being the entry's
 * weight as text. Install, once, waits for the configuration; until it has synced GetList has
 * nothing to give, and after that it reads the entries, an empty list when there are none.
 */
using System.Collections.Generic;

namespace VELMENEX.Proto
{
    public class ChannelPromoData
    {
        public string id;
        public string promoPackageName;
        public string promoValue;

        class Config
        {
            public List<ChannelPromoData> channelpromo;
        }

        static bool installed;
        static bool synced;

        public static void Install()
        {
            if (installed)
            {
                return;
            }
            installed = true;
            TJCfg.WaitForData(() =>
            {
                synced = true;
            });
        }

        public static List<ChannelPromoData> GetList()
        {
            if (!synced)
            {
                return new List<ChannelPromoData>();
            }
            return TJCfg.GetOnlineParam<Config>().channelpromo ?? new List<ChannelPromoData>();
        }

        public static void Event(string id)
        {
            TJGsa.Event(id);
        }
    }
}
