/*
 * Holds game callbacks until remote configuration reports that it has synced. On Android, WaitSync
 * registers the action with CallbackManager as the Complete handler and passes the returned key in
 * JSON to the native WaitSync. Off Android, actions go into waitList, and each _WaitSync call runs
 * and clears the whole list while _synced is true. The synced and shield getters read native
 * static fields on Android. Their setters only write the local fields, which are used only off
 * Android.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace VELMENEX.CFG
{
    public class Api
    {
        /// <summary>
        /// Starts true, so off Android an action passed to WaitSync runs at once unless a caller
        /// first sets synced to false.
        /// </summary>
        public static bool _synced = true;
        public static bool _shield = true;
        
        static List<Action> waitList = new List<Action>();

        /// <summary>
        /// A null action is not queued but still triggers a drain. After synced goes back to true,
        /// a call such as _WaitSync(null) runs the waiting actions, because setting the property
        /// alone runs nothing. An exception in one action is logged and the rest still run.
        /// </summary>
        public static void _WaitSync(Action action)
        {
            if (action != null)
            {
                waitList.Add(action);
            }

            if (_synced)
            {
                // The list is taken before its actions run, so an action that waits again drains
                // only what it queued itself and no action runs twice.
                var actions = waitList;
                waitList = new List<Action>();
                foreach (var item in actions)
                {
                    try
                    {
                        item();
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
        }

        public static void WaitSync(Action action)
        {
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    {
                        var cbi = new CallbackInfo();
                        cbi.Set(EventType.Complete, action);
                        var args = new Args();
                        // Only the string key from CallbackManager crosses to Java; the action
                        // itself stays on the C# side.
                        args.cbi = CallbackManager.Set(cbi);
                        new AndroidJavaClass("tj.CFG.ExApi").CallStatic("WaitSync", JsonUtility.ToJson(args));
                    }
                    break;

                default:
                    _WaitSync(action);
                    break;
            }
        }

        private class Args
        {
            public string cbi;
        }

        public static bool synced
        {
            get
            {
                switch (Application.platform)
                {
                    case RuntimePlatform.Android:
                        return new AndroidJavaClass("tj.CFG.Api").GetStatic<bool>("synced");

                    default:
                        return _synced;
                }

            }

            // On Android the getter ignores this value.
            set
            {
                _synced = value;
            }
        }

        public static bool shield
        {
            get
            {
                switch (Application.platform)
                {
                    case RuntimePlatform.Android:
                        return new AndroidJavaClass("tj.CFG.Api").GetStatic<bool>("shield");

                    default:
                        return _shield;
                }
            }

            set
            {
                _shield = value;
            }
        }

    }
}
