/*
 * One cross-promotion entry. The entries arrive with the configuration data: the online parameter
 * "channelpromo" holds a list of {id, promoPackageName, promoValue}, promoValue being the entry's
 * weight as text. Install reads them once the configuration has synced; GetList hands out a copy,
 * empty when the configuration carries none.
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

        static List<ChannelPromoData> list;
        static bool installed;

        public static void Install()
        {
            if (installed)
            {
                return;
            }
            installed = true;
            TJCfg.WaitForData(() =>
            {
                list = Load();
            });
        }

        static List<ChannelPromoData> Load()
        {
            return TJCfg.GetOnlineParam<Config>().channelpromo ?? new List<ChannelPromoData>();
        }

        public static List<ChannelPromoData> GetList()
        {
            return new List<ChannelPromoData>(list ?? Load());
        }

        public static void Event(string id)
        {
            TJGsa.Event(id);
        }
    }
}
