/*
 * Wraps the VELMENEX callback table so every getter, setter, adder and runner first passes its key
 * through E2E. E2E turns a VELMENEX.DevKit.EventType key into its paired VELMENEX.EventType and
 * leaves any other key as it is. A callback can therefore be stored under one enum and looked up
 * or run under the other, because both reach the base table as the same key. The methods hide the
 * base members with new rather than overriding them. The translation therefore happens only when a
 * call goes through this type, not through a reference typed as the base class.
 */
using System;
using System.Collections;

public class CallbackInfo : VELMENEX.CallbackInfo
{
    private Hashtable callbacks1 = new Hashtable();
    private Hashtable callbacks2 = new Hashtable();
    private Hashtable callbacks3 = new Hashtable();
    private Hashtable callbacks4 = new Hashtable();

    public new Action Get(object key)
    {
        return base.Get(E2E(key));
    }

    public new void Set(object key, Action value)
    {
        base.Set(E2E(key), value);
    }

    public new void Add(object key, Action value)
    {
        base.Add(E2E(key), value);
    }

    public new void Run(object key)
    {
        base.Run(E2E(key));
    }

    /// <summary>
    /// Maps each of the twelve DevKit values in the switch to its paired VELMENEX value; for
    /// example 成功 becomes VELMENEX.EventType.Success. A DevKit value with no case, a null key, and
    /// a key of any other type (such as a string) fall through and are returned unchanged.
    /// </summary>
    object E2E(object key)
    {
        if (key is VELMENEX.DevKit.EventType)
        {
            switch ((VELMENEX.DevKit.EventType)key)
            {
                case VELMENEX.DevKit.EventType.点击: return VELMENEX.EventType.Click;
                case VELMENEX.DevKit.EventType.关闭: return VELMENEX.EventType.Close;
                case VELMENEX.DevKit.EventType.曝光: return VELMENEX.EventType.Expose;
                case VELMENEX.DevKit.EventType.没有广告: return VELMENEX.EventType.NoAds;
                case VELMENEX.DevKit.EventType.发放奖励: return VELMENEX.EventType.Reward;
                case VELMENEX.DevKit.EventType.不发奖励: return VELMENEX.EventType.NoReward;
                case VELMENEX.DevKit.EventType.成功: return VELMENEX.EventType.Success;
                case VELMENEX.DevKit.EventType.失败: return VELMENEX.EventType.Failure;
                case VELMENEX.DevKit.EventType.错误: return VELMENEX.EventType.Error;
                case VELMENEX.DevKit.EventType.取消: return VELMENEX.EventType.Cancel;
                case VELMENEX.DevKit.EventType.结束: return VELMENEX.EventType.Complete;
                case VELMENEX.DevKit.EventType.统计: return VELMENEX.EventType.Statistic;
            }
        }
        return key;
    }

    /// <summary>
    /// The generic overloads for one to four arguments follow the same pattern: translate the key,
    /// then call the base member of the same arity.
    /// </summary>
    public new Action<T1> Get<T1>(object key)
    {
        return base.Get<T1>(E2E(key));
    }

    public new void Set<T1>(object key, Action<T1> value)
    {
        base.Set<T1>(E2E(key), value);
    }

    public new void Add<T1>(object key, Action<T1> value)
    {
        base.Add<T1>(E2E(key), value);
    }

    public new void Run<T1>(object key, T1 t1)
    {
        base.Run<T1>(E2E(key), t1);
    }

    public new Action<T1, T2> Get<T1, T2>(object key)
    {
        return base.Get<T1, T2>(E2E(key));
    }

    public new void Set<T1, T2>(object key, Action<T1, T2> value)
    {
        base.Set<T1, T2>(E2E(key), value);
    }

    public new void Add<T1, T2>(object key, Action<T1, T2> value)
    {
        base.Add<T1, T2>(E2E(key), value);
    }

    public new void Run<T1, T2>(object key, T1 t1, T2 t2)
    {
        base.Run<T1, T2>(E2E(key), t1, t2);
    }

    public new Action<T1, T2, T3> Get<T1, T2, T3>(object key)
    {
        return base.Get<T1, T2, T3>(E2E(key));
    }

    public new void Set<T1, T2, T3>(object key, Action<T1, T2, T3> value)
    {
        base.Set<T1, T2, T3>(E2E(key), value);
    }

    public new void Add<T1, T2, T3>(object key, Action<T1, T2, T3> value)
    {
        base.Add<T1, T2, T3>(E2E(key), value);
    }

    public new void Run<T1, T2, T3>(object key, T1 t1, T2 t2, T3 t3)
    {
        base.Run<T1, T2, T3>(E2E(key), t1, t2, t3);
    }

    public new Action<T1, T2, T3, T4> Get<T1, T2, T3, T4>(object key)
    {
        return base.Get<T1, T2, T3, T4>(E2E(key));
    }

    public new void Set<T1, T2, T3, T4>(object key, Action<T1, T2, T3, T4> value)
    {
        base.Set<T1, T2, T3, T4>(E2E(key), value);
    }

    public new void Add<T1, T2, T3, T4>(object key, Action<T1, T2, T3, T4> value)
    {
        base.Add<T1, T2, T3, T4>(E2E(key), value);
    }

    public new void Run<T1, T2, T3, T4>(object key, T1 t1, T2 t2, T3 t3, T4 t4)
    {
        base.Run<T1, T2, T3, T4>(E2E(key), t1, t2, t3, t4);
    }
}
