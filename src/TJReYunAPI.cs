/*
 * Sends game analytics events as JSON POST requests to a REST endpoint (the Url setting). Each public method
 * builds a two-level dictionary: an outer object with appid and, for account events, who, plus a
 * nested context holding the device and channel fields. That dictionary goes to Send, which
 * serializes it with Json.NET and starts the Request coroutine on a hidden singleton component
 * created on first use. Calls are fire-and-forget, and the reply or error is only written to the
 * log.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

/// <summary>
/// Derives from MonoBehaviour only so it can host coroutines. Every public entry point is static
/// and reaches the component through the instance property.
/// </summary>
public class TJReYunAPI : MonoBehaviour
{
    /// <summary>
    /// Base address for all events. Request appends the event name, so the install event posts to
    /// this address followed by "install". A setting, so that a run can point it at another collector.
    /// </summary>
    public static string Url = "http://log.reyun.com/receive/rest/";
    static TJReYunAPI _instance;

    /// <summary>
    /// Posts the UTF-8 bytes of data; giving WWW a body makes the request a POST rather than a GET.
    /// The coroutine yields until the request finishes, then logs either the response text or the
    /// error, with no retry.
    /// </summary>
    static System.Collections.IEnumerator Request(string api, string data)
    {
        Debug.Log(api + " = " + data);

        WWW www = new WWW(Url + api, System.Text.Encoding.UTF8.GetBytes(data));
        yield return www;
        // A null or empty error string means the request completed, and only then is the response
        // body read.
        if (string.IsNullOrEmpty(www.error))
        {
            Debug.Log(www.text);
        }
        else
        {
            Debug.Log(www.error);
        }
    }

    /// <summary>
    /// Must be called from Unity's main thread, because it may create a GameObject and it starts a
    /// coroutine.
    /// </summary>
    static void Send(string api, object data)
    {
        // Dictionaries serialize as JSON objects and nested dictionaries as nested objects. Null
        // arguments become JSON null.
        string jsonStr = JsonConvert.SerializeObject(data);
        instance.StartCoroutine(Request(api, jsonStr));
    }

    /// <summary>
    /// Creates the host object lazily. Unity's bool conversion on _instance is false both before
    /// creation and after the object has been destroyed, so a destroyed host is replaced on the
    /// next Send.
    /// </summary>
    static TJReYunAPI instance
    {
        get
        {
            if (!_instance)
            {
                _instance = new GameObject("TJReYunAPI").AddComponent<TJReYunAPI>();
                // Keeps the host alive across scene loads, so requests still in flight are not cut
                // off when the scene changes.
                DontDestroyOnLoad(_instance);
            }
            return _instance;
        }
    }

    /// <summary>
    /// 安装事件
    /// </summary>
    /// <param name="appid">AppID</param>
    /// <param name="deviceid">激活设备（创建角色）唯一标识</param>
    /// <param name="channelid">下载来源</param>
    public static void Install(string appid, string deviceid, string channelid)
    {
        // For example, Install("a","d","c") sends
        // {"appid":"a","context":{"deviceid":"d","channelid":"c"}}. Like Startup, it has no who
        // field.
        Dictionary<string, object> dataOBJ = new Dictionary<string, object>(); //建立一个完整的json OBJ

        Dictionary<string, object> contextOBJ = new Dictionary<string, object>(); //建立一个完整的json OBJ
        contextOBJ["deviceid"] = deviceid;
        contextOBJ["channelid"] = channelid;

        dataOBJ["appid"] = appid;
        dataOBJ["context"] = contextOBJ;

        Send("install", dataOBJ);
    }

    /// <summary>
    /// 启动日志
    /// </summary>
    /// <param name="appid">AppID</param>
    /// <param name="deviceid">手机(广告)设备ID</param>
    /// <param name="channelid">下载来源</param>
    public static void Startup(string appid, string deviceid, string channelid)
    {
        // Same body as Install; only the endpoint name differs.
        Dictionary<string, object> dataOBJ = new Dictionary<string, object>(); //建立一个完整的json OBJ

        Dictionary<string, object> contextOBJ = new Dictionary<string, object>(); //建立一个完整的json OBJ
        contextOBJ["deviceid"] = deviceid;
        contextOBJ["channelid"] = channelid;

        dataOBJ["appid"] = appid;
        dataOBJ["context"] = contextOBJ;

        Send("startup", dataOBJ);
    }

    /// <summary>
    /// 注册事件
    /// </summary>
    /// <param name="appid">AppID</param>
    /// <param name="deviceid">激活设备（创建角色）唯一标识</param>
    /// <param name="channelid">下载来源</param>
    /// <param name="who">账号ID</param>
    public static void Register(string appid, string deviceid, string channelid, string who)
    {
        Dictionary<string, object> dataOBJ = new Dictionary<string, object>(); //建立一个完整的json OBJ

        Dictionary<string, object> contextOBJ = new Dictionary<string, object>(); //建立一个完整的json OBJ
        contextOBJ["deviceid"] = deviceid;
        contextOBJ["channelid"] = channelid;

        dataOBJ["appid"] = appid;
        dataOBJ["context"] = contextOBJ;
        // who sits at the top level next to appid, not inside context.
        dataOBJ["who"] = who;

        Send("register", dataOBJ);
    }

    /// <summary>
    /// 登录事件
    /// </summary>
    /// <param name="appid">AppID</param>
    /// <param name="deviceid">激活设备（创建角色）唯一标识</param>
    /// <param name="channelid">下载来源</param>
    /// <param name="who">账号ID</param>
    public static void Loggedin(string appid, string deviceid, string channelid, string who)
    {
        Dictionary<string, object> dataOBJ = new Dictionary<string, object>(); //建立一个完整的json OBJ

        Dictionary<string, object> contextOBJ = new Dictionary<string, object>(); //建立一个完整的json OBJ
        contextOBJ["deviceid"] = deviceid;
        contextOBJ["channelid"] = channelid;

        dataOBJ["appid"] = appid;
        dataOBJ["context"] = contextOBJ;
        dataOBJ["who"] = who;

        Send("loggedin", dataOBJ);
    }

    /// <summary>
    /// 支付事件(充值)
    /// </summary>
    /// <param name="appid">AppID</param>
    /// <param name="deviceid">激活设备（创建角色）唯一标识</param>
    /// <param name="channelid">下载来源</param>
    /// <param name="who">账号ID</param>
    /// <param name="currencyAmount">虚拟货币的价值（元为单位，支持4位小数）</param>
    /// <param name="currencytype">货币类型（HKD/CNY/TWD/USD/JPY/KRW）</param>
    /// <param name="iapamount">充值gid渠道ID</param>
    /// <param name="iapname">充值金额</param>
    /// <param name="paymenttype">支付方式</param>
    /// <param name="transactionid">交易码</param>
    /// <param name="virtualcoinamount">虚拟货币数量</param>
    public static void Payment(string appid, string deviceid, string channelid, string who,
        string currencyAmount, string currencytype, string iapamount, string iapname,
        string paymenttype, string transactionid, string virtualcoinamount)
    {
        Dictionary<string, object> dataOBJ = new Dictionary<string, object>(); //建立一个完整的json OBJ

        Dictionary<string, object> contextOBJ = new Dictionary<string, object>(); //建立一个完整的json OBJ
        contextOBJ["deviceid"] = deviceid;
        contextOBJ["channelid"] = channelid;

        dataOBJ["appid"] = appid;
        dataOBJ["context"] = contextOBJ;
        dataOBJ["who"] = who;

        // These fields go into context after context was already stored in dataOBJ. They still
        // reach the output because dataOBJ holds a reference and serialization only happens later,
        // in Send. All values stay strings, so an amount such as "6.00" is sent as the JSON string
        // "6.00", not as a number.
        contextOBJ["currencyAmount"] = currencyAmount;
        contextOBJ["currencytype"] = currencytype;
        contextOBJ["iapamount"] = iapamount;
        contextOBJ["iapname"] = iapname;
        contextOBJ["paymenttype"] = paymenttype;
        contextOBJ["transactionid"] = transactionid;
        contextOBJ["virtualcoinamount"] = virtualcoinamount;

        Send("payment", dataOBJ);
    }

    /// <summary>
    /// 道具操作事件
    /// </summary>
    /// <param name="appid">AppID</param>
    /// <param name="deviceid">激活设备（创建角色）唯一标识</param>
    /// <param name="channelid">下载来源</param>
    /// <param name="who">账号ID</param>
    /// <param name="itemamount">道具数量</param>
    /// <param name="itemname">道具名称</param>
    /// <param name="itemtotalprice">道具合计价格（单价*数量，支持2位小数）</param>
    public static void Economy(string appid, string deviceid, string channelid, string who,
        string itemamount, string itemname, string itemtotalprice)
    {
        Dictionary<string, object> dataOBJ = new Dictionary<string, object>(); //建立一个完整的json OBJ

        Dictionary<string, object> contextOBJ = new Dictionary<string, object>(); //建立一个完整的json OBJ
        contextOBJ["deviceid"] = deviceid;
        contextOBJ["channelid"] = channelid;

        dataOBJ["appid"] = appid;
        dataOBJ["context"] = contextOBJ;
        dataOBJ["who"] = who;

        // Item fields also go into context, and the price is passed through as given, with no
        // check on its format or number of decimal places.
        contextOBJ["itemamount"] = itemamount;
        contextOBJ["itemname"] = itemname;
        contextOBJ["itemtotalprice"] = itemtotalprice;

        Send("economy", dataOBJ);
    }

    /// <summary>
    /// 任务事件
    /// </summary>
    /// <param name="appid">AppID</param>
    /// <param name="deviceid">激活设备（创建角色）唯一标识</param>
    /// <param name="channelid">下载来源</param>
    /// <param name="who">账号ID</param>
    /// <param name="questid">任务ID</param>
    /// <param name="queststatus">任务状态（start/complete/fail）</param>
    /// <param name="questtype">任务类型</param>
    public static void Quest(string appid, string deviceid, string channelid, string who,
        string questid, string queststatus, string questtype)
    {
        Dictionary<string, object> dataOBJ = new Dictionary<string, object>(); //建立一个完整的json OBJ

        Dictionary<string, object> contextOBJ = new Dictionary<string, object>(); //建立一个完整的json OBJ
        contextOBJ["deviceid"] = deviceid;
        contextOBJ["channelid"] = channelid;

        dataOBJ["appid"] = appid;
        dataOBJ["context"] = contextOBJ;
        dataOBJ["who"] = who;

        // queststatus is not checked against any set of values; whatever string is passed is sent.
        contextOBJ["questid"] = questid;
        contextOBJ["queststatus"] = queststatus;
        contextOBJ["questtype"] = questtype;

        Send("quest", dataOBJ);
    }

    /// <summary>
    /// 自定义事件
    /// </summary>
    /// <param name="appid">AppID</param>
    /// <param name="deviceid">激活设备（创建角色）唯一标识</param>
    /// <param name="channelid">下载来源</param>
    /// <param name="who">账号ID</param>
    /// <param name="what">自定义属性（json数据：key-value对）</param>
    public static void Event(string appid, string deviceid, string channelid, string who,
        string what)
    {
        Dictionary<string, object> dataOBJ = new Dictionary<string, object>(); //建立一个完整的json OBJ

        Dictionary<string, object> contextOBJ = new Dictionary<string, object>(); //建立一个完整的json OBJ
        contextOBJ["deviceid"] = deviceid;
        contextOBJ["channelid"] = channelid;

        dataOBJ["appid"] = appid;
        dataOBJ["context"] = contextOBJ;
        dataOBJ["who"] = who;

        // what is a string, so it is sent as a JSON string: passing {"k":1} yields an escaped
        // string value rather than a nested object. Unlike the extra fields of the other events,
        // it is placed at the top level, not in context.
        dataOBJ["what"] = what;

        Send("event", dataOBJ);
    }

    /// <summary>
    /// 活跃数据
    /// </summary>
    /// <param name="appid">AppID</param>
    /// <param name="deviceid">激活设备（创建角色）唯一标识</param>
    /// <param name="channelid">下载来源</param>
    /// <param name="who">账号ID</param>
    public static void Heartbeat(string appid, string deviceid, string channelid, string who)
    {
        // Carries only the shared fields; how often it is sent is left to the caller.
        Dictionary<string, object> dataOBJ = new Dictionary<string, object>(); //建立一个完整的json OBJ

        Dictionary<string, object> contextOBJ = new Dictionary<string, object>(); //建立一个完整的json OBJ
        contextOBJ["deviceid"] = deviceid;
        contextOBJ["channelid"] = channelid;

        dataOBJ["appid"] = appid;
        dataOBJ["context"] = contextOBJ;
        dataOBJ["who"] = who;

        Send("heartbeat", dataOBJ);
    }

}
