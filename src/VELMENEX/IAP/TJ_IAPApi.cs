/*
 * Handles in-app purchases through the native tj.IAP.ExApi class. Param2Json registers the
 * callbacks with CallbackManager and sends the product together with the order. The order date is
 * sent as a string of DateTime ticks. QueryAll converts the native JSON result back into Param
 * objects before it reaches the caller. Off Android, Purchase only fires Reward; QueryAll and
 * Consume do nothing.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace VELMENEX.IAP
{
    public class Param
    {
        public CallbackInfo cbi = new CallbackInfo();
        public Product product = new Product();
        public Order order = new Order();
    }

    public class Product
    {
        public string id;
        public string name;
        public string description;
        /// <summary>
        /// float, so native prices are carried as single-precision values.
        /// </summary>
        public float price;
        public bool restore;
        public bool subs;
    }

    public class Order
    {
        public string id;
        public DateTime date;
    }


    public class Api
    {
        private class Args_Order
        {
            public string id;
            public string date;
        }

        private class Args
        {
            public string cbi;
            public Product product;
            public Args_Order order = new Args_Order();
        }

        static string Param2Json(Param param)
        {
            Args args = new Args();
            args.cbi = CallbackManager.Set(param.cbi);
            args.product = param.product;
            args.order.id = param.order.id;
            // Sent as a decimal string of ticks. An unset date gives "0", which QueryAll parses
            // back to DateTime.MinValue.
            args.order.date = "" + param.order.date.Ticks;

            return JsonConvert.SerializeObject(args);
        }

        public static void Purchase(Param param)
        {
            Debug.Log("IAP.Purchase");

            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    {
                        new AndroidJavaClass("tj.IAP.ExApi").CallStatic("Purchase", Param2Json(param));
                    }
                    break;

                default:
                    {
                        // Fires Reward at once, simulating a successful purchase; no order data is
                        // filled in.
                        param.cbi.Run(EventType.Reward);
                    }
                    break;
            }

        }

        public static void QueryAll(Param param)
        {
            Debug.Log("IAP.QueryAll");

            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    {
                        var cs = new AndroidJavaClass("tj.IAP.ExApi");

                        // The clone is taken before Complete is replaced, and it is the clone's
                        // Complete that receives the converted list. This also means the caller's
                        // param.cbi is changed by this call.
                        var cbi = param.cbi.Clone();
                        param.cbi.Set<string>(EventType.Complete, (json) =>
                        {
                            var list = new List<Param>();
                            // Each native entry has the Args shape. The date is rebuilt with
                            // long.Parse, so a missing or non-numeric date string throws inside
                            // this handler.
                            foreach (var item in JsonConvert.DeserializeObject<List<Args>>(json))
                            {
                                var p = new Param();
                                p.product = item.product;
                                p.order.id = item.order.id;
                                p.order.date = new DateTime(long.Parse(item.order.date));
                                list.Add(p);
                            }
                            cbi.Run(EventType.Complete, list);
                        });

                        // Param2Json registers param.cbi after its Complete handler has been
                        // replaced, so native code calls the wrapper, not the caller's handler.
                        cs.CallStatic("QueryAll", Param2Json(param));
                    }
                    break;
            }
        }

        /// <summary>
        /// On Android, sends the product and order with a newly registered callback key; elsewhere
        /// it does nothing.
        /// </summary>
        public static void Consume(Param param)
        {
            Debug.Log("IAP.Consume");

            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    {
                        new AndroidJavaClass("tj.IAP.ExApi").CallStatic("Consume", Param2Json(param));
                    }
                    break;
            }

        }


        public static bool exist
        {
            get
            {
                switch (Application.platform)
                {
                    case RuntimePlatform.Android:
                        return new AndroidJavaClass("tj.IAP.ExApi").CallStatic<bool>("Exist");

                    default:
                        return UnityEngine.Random.Range(0, 2) > 0;
                }

            }
        }
    }
}
