/*
 * Routes text messages from native code to handlers the game registered. Game code fills a
 * CallbackInfo, stores it with CallbackManager.Set and hands the returned identifier to native
 * code. Native code later sends "identifier|event name|parameter" to the persistent
 * CallbackManager object. ExternCallback then looks up that CallbackInfo and runs the handlers
 * stored under the parsed EventType value. CallbackInfo keeps one table per handler arity and
 * invokes each handler separately, so one failure cannot stop the rest.
 */
using System;
using System.Collections;
using UnityEngine;

namespace VELMENEX
{
    public class CallbackManager : MonoBehaviour
    {
        private static CallbackManager ins;
        /// <summary>
        /// Runs once at startup before any scene loads, so the receiver exists before identifiers
        /// are handed out; the null check prevents a duplicate object.
        /// </summary>
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        static void Init()
        {
            if (ins == null)
            {
                ins = new GameObject("CallbackManager").AddComponent<CallbackManager>();
                // Keeps the receiver, and with it the static table, alive across scene changes.
                DontDestroyOnLoad(ins);
            }
        }

        /// <summary>
        /// Private and not called here, so it is reached by name through Unity's message system on
        /// the object created in Init. The message must split into at least three fields, and only
        /// the first three are read, so a parameter containing '|' is cut. For example,
        /// "&lt;id&gt;|&lt;name&gt;|" runs the no-argument handlers, while
        /// "&lt;id&gt;|&lt;name&gt;|42" runs Action&lt;string&gt; handlers with "42".
        /// </summary>
        void ExternCallback(string msg)
        {
            string[] arr = msg.Split('|');
            string guid = arr[0];
            string eventType = arr[1];
            string param = arr[2];
            Debug.Log("ExternCallback = " + guid + " - " + eventType + " - " + param);

            // Enum.Parse is case-sensitive and throws for unknown names. Handlers must be keyed by
            // the enum value itself, since a boxed int never equals a boxed enum in a Hashtable.
            // With a parameter, the string argument makes this call Run<string>.
            if (string.IsNullOrEmpty(param))
                Get(guid).Run(Enum.Parse(typeof(EventType), eventType));
            else
                Get(guid).Run(Enum.Parse(typeof(EventType), eventType), param);
        }

        static Hashtable callbacks = new Hashtable();

        /// <summary>
        /// Each call draws a new identifier, so storing one CallbackInfo twice gives two keys to
        /// the same object.
        /// </summary>
        public static string Set(CallbackInfo cbi)
        {
            string guid = Guid.New();
            callbacks[guid] = cbi;
            return guid;
        }
    
        /// <summary>
        /// An unknown identifier yields a fresh, unstored empty CallbackInfo, so the caller's Run
        /// finds no handlers and does nothing.
        /// </summary>
        public static CallbackInfo Get(string guid)
        {
            CallbackInfo nfo = callbacks[guid] as CallbackInfo;
            if (nfo == null)
                nfo = new CallbackInfo();
            return nfo;
        }
    }

    /// <summary>
    /// 回调参数持有对象
    /// </summary>
    public class CallbackInfo
    {
        /// <summary>
        /// 克隆
        /// </summary>
        public CallbackInfo Clone()
        {
            // Hashtable.Clone copies only the table, but delegates are immutable and Add stores a
            // new combined delegate, so later additions to the clone or the original never affect
            // the other.
            return new CallbackInfo()
            {
                callbacks = this.callbacks.Clone() as Hashtable,
                callbacks1 = this.callbacks1.Clone() as Hashtable,
                callbacks2 = this.callbacks2.Clone() as Hashtable,
                callbacks3 = this.callbacks3.Clone() as Hashtable,
                callbacks4 = this.callbacks4.Clone() as Hashtable
            };
        }
        #region event(0)
        /// <summary>
        /// One table per arity; within a table a key holds one delegate, so Action&lt;int&gt; and
        /// Action&lt;string&gt; under the same key collide.
        /// </summary>
        Hashtable callbacks = new Hashtable();
        public Action Get(object key)
        {
            // Hashtable rejects null keys, so a null read looks up the entry stored under
            // string.Empty.
            if (key == null)
                key = string.Empty;
            return callbacks[key] as Action;
        }

        public void Set(object key, Action value)
        {
            callbacks[key] = value;
        }

        public void Add(object key, Action value)
        {
            // Delegate addition treats null as empty, so the first Add just stores value and later
            // ones append in the order Run will use.
            this.Set(key, Get(key) + value);
        }

        public void Run(object key)
        {
            Action action = Get(key);
            if (action != null)
            {
                // The invocation list is a snapshot, so handlers added during Run wait for the
                // next call; each target runs in its own try block, and an exception is logged
                // while the rest still run.
                Delegate[] list = action.GetInvocationList();
                for (int i = 0; i < list.Length; i++)
                {
                    try { (list[i] as Action)(); }
                    catch (Exception ex) { Debug.LogException(ex); }
                }
            }
        }
        #endregion

        #region event(1)
        Hashtable callbacks1 = new Hashtable();
        public Action<T1> Get<T1>(object key)
        {
            if (key == null)
                key = string.Empty;
            return callbacks1[key] as Action<T1>;
        }

        public void Set<T1>(object key, Action<T1> value)
        {
            callbacks1[key] = value;
        }

        public void Add<T1>(object key, Action<T1> value)
        {
            // If the key holds an Action of another argument type, Get reads null and this
            // replaces that handler with value alone.
            this.Set(key, this.Get<T1>(key) + value);
        }

        public void Run<T1>(object key, T1 t1)
        {
            Action<T1> action = this.Get<T1>(key);
            if (action != null)
            {
                Delegate[] list = action.GetInvocationList();
                for (int i = 0; i < list.Length; i++)
                {
                    try { (list[i] as Action<T1>)(t1); }
                    catch (Exception ex) { Debug.LogException(ex); }
                }
            }
        }
        #endregion

        #region event(2)
        /// <summary>
        /// Same get, combine and isolated-run rules as the one-argument table, for two arguments.
        /// </summary>
        Hashtable callbacks2 = new Hashtable();
        public Action<T1, T2> Get<T1, T2>(object key)
        {
            if (key == null)
                key = string.Empty;
            return callbacks2[key] as Action<T1, T2>;
        }

        public void Set<T1, T2>(object key, Action<T1, T2> value)
        {
            callbacks2[key] = value;
        }

        public void Add<T1, T2>(object key, Action<T1, T2> value)
        {
            this.Set(key, this.Get<T1, T2>(key) + value);
        }

        public void Run<T1, T2>(object key, T1 t1, T2 t2)
        {
            Action<T1, T2> action = this.Get<T1, T2>(key);
            if (action != null)
            {
                Delegate[] list = action.GetInvocationList();
                for (int i = 0; i < list.Length; i++)
                {
                    try { (list[i] as Action<T1, T2>)(t1, t2); }
                    catch (Exception ex) { Debug.LogException(ex); }
                }
            }
        }
        #endregion

        #region event(3)
        /// <summary>
        /// Same rules as the other tables, for three arguments.
        /// </summary>
        Hashtable callbacks3 = new Hashtable();
        public Action<T1, T2, T3> Get<T1, T2, T3>(object key)
        {
            if (key == null)
                key = string.Empty;
            return callbacks3[key] as Action<T1, T2, T3>;
        }

        public void Set<T1, T2, T3>(object key, Action<T1, T2, T3> value)
        {
            callbacks3[key] = value;
        }

        public void Add<T1, T2, T3>(object key, Action<T1, T2, T3> value)
        {
            this.Set(key, this.Get<T1, T2, T3>(key) + value);
        }

        public void Run<T1, T2, T3>(object key, T1 t1, T2 t2, T3 t3)
        {
            Action<T1, T2, T3> action = this.Get<T1, T2, T3>(key);
            if (action != null)
            {
                Delegate[] list = action.GetInvocationList();
                for (int i = 0; i < list.Length; i++)
                {
                    try { (list[i] as Action<T1, T2, T3>)(t1, t2, t3); }
                    catch (Exception ex) { Debug.LogException(ex); }
                }
            }
        }
        #endregion

        #region event(4)
        /// <summary>
        /// Same rules as the other tables, for four arguments.
        /// </summary>
        Hashtable callbacks4 = new Hashtable();
        public Action<T1, T2, T3, T4> Get<T1, T2, T3, T4>(object key)
        {
            if (key == null)
                key = string.Empty;
            return callbacks4[key] as Action<T1, T2, T3, T4>;
        }

        public void Set<T1, T2, T3, T4>(object key, Action<T1, T2, T3, T4> value)
        {
            callbacks4[key] = value;
        }

        public void Add<T1, T2, T3, T4>(object key, Action<T1, T2, T3, T4> value)
        {
            this.Set(key, this.Get<T1, T2, T3, T4>(key) + value);
        }

        public void Run<T1, T2, T3, T4>(object key, T1 t1, T2 t2, T3 t3, T4 t4)
        {
            Action<T1, T2, T3, T4> action = this.Get<T1, T2, T3, T4>(key);
            if (action != null)
            {
                Delegate[] list = action.GetInvocationList();
                for (int i = 0; i < list.Length; i++)
                {
                    try { (list[i] as Action<T1, T2, T3, T4>)(t1, t2, t3, t4); }
                    catch (Exception ex) { Debug.LogException(ex); }
                }
            }
        }
        #endregion
    }
}
