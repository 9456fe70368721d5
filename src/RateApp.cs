using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// All members are static, and the class holds no per-instance state.
/// </summary>
public class RateApp
{
	/// <summary>
	/// Keyed by channel string using the default case-sensitive comparer, so "xiaomiGame" and
	/// "xiaomigame" would be different keys. The static constructor is the only writer and RateGame
	/// is the only reader.
	/// </summary>
	static Dictionary<string, MarketInfo> marketMap;

	/// <summary>
	/// Runs once, before the first access to any RateApp member, so the table is complete before
	/// RateGame reads it. Every entry uses Dictionary.Add, which throws ArgumentException on a
	/// repeated key. Adding a channel under a key that already exists would make the type
	/// initializer fail, and every later RateApp call would then throw TypeInitializationException.
	/// </summary>
	static RateApp()
    {
		marketMap = new Dictionary<string, MarketInfo>();
		var m1 = new MarketInfo();
		m1.marketName = "未知";
		m1.marketPackageName = "";
		m1.downloadUrl = "https://com.baidu.com";
		// Record kept under the key "unknown", the only one whose package name is left empty.
		marketMap.Add("unknown", m1);

		var m2 = new MarketInfo();
		m2.marketName = "Google Play商店";
		m2.marketPackageName = "com.android.vending";
		m2.downloadUrl = "https://play.google.com/store/apps";
		marketMap.Add("google", m2);

		var m5 = new MarketInfo();
		m5.marketName = "OPPO软件商店";
		m5.marketPackageName = "com.oppo.market";
		m5.downloadUrl = "http://storedl1.nearme.com.cn/apk/inner/cd4b93724d6e2c34471d9dc844fa0f05.apk?n=com.oppo.market_5.2.1";
		marketMap.Add("oppo", m5);

		var m6 = new MarketInfo();
		m6.marketName = "VIVO应用商店";
		m6.marketPackageName = "com.bbk.appstore";
		m6.downloadUrl = "http://apk.wsdl.vivo.com.cn/appstore/developer/soft/201708/201708011455237413492.apk";
		marketMap.Add("vivo", m6);

		var m7 = new MarketInfo();
		m7.marketName = "华为应用市场";
		m7.marketPackageName = "com.huawei.appmarket";
		m7.downloadUrl = "http://imtt.dd.qq.com/16891/7593393BF9EC08378B91163A2F8F26D7.apk?fsname=com.huawei.appmarket_8.0.3.303_80003303.apk&csr=2097&_track_d99957f7=cdc0db17-faaa-4a94-a9a6-627da1d27059";
		marketMap.Add("huawei", m7);

		var m10 = new MarketInfo();
		m10.marketName = "魅族游戏中心";
		m10.marketPackageName = "com.meizu.flyme.gamecenter";
		m10.downloadUrl = "http://xza.mqego.com/mzgame.apk";
		marketMap.Add("meizu", m10);

		var m11 = new MarketInfo();
		m11.marketName = "金立软件商店";
		m11.marketPackageName = "com.gionee.aora.market";
		m11.downloadUrl = "http://tencent.myaora.net/test/apkfile_new/9f828bb9e2d29424340af447a5588248.apk";
		marketMap.Add("jinli", m11);

		var m12 = new MarketInfo();
		m12.marketName = "联想应用中心";
		m12.marketPackageName = "com.lenovo.leos.appstore";
		m12.downloadUrl = "http://ams.lenovomm.com/ams/3.0/appdownaddress.do?ic=0&dt=1&ty=2&pn=com.lenovo.leos.appstore&cid=17148&tcid=12346";
		marketMap.Add("lenovo", m12);


		var m15 = new MarketInfo();
		m15.marketName = "酷派应用商店";
		m15.marketPackageName = "com.yulong.android.coolmart";
		m15.downloadUrl = "http://appstorecos.coolyun.com/group4/share_upload/7c/7cf12802fb3cab4b4fd3948fcf78c14c.apk";
		marketMap.Add("coolpad", m15); // 酷派


		var m16 = new MarketInfo();
		m16.marketName = "应用宝";
		m16.marketPackageName = "com.tencent.android.qqdownloader";
		m16.downloadUrl = "http://157.0.149.49/download.sj.qq.com/upload/connAssitantDownload/upload/MobileAssistant_1.apk?mkey=5acb6ddc820e7785&f=4cae&c=0&p=.apk";
		marketMap.Add("yyb", m16); //  应用宝

		var m17 = new MarketInfo();
		m17.marketName = "360手机助手";
		m17.marketPackageName = "com.qihoo.appstore";
		m17.downloadUrl = "http://hot.m.shouji.360tpcdn.com/180131/61152b225d5eca823886569b17cba6ad/com.qihoo.appstore_300070176.apk";
		marketMap.Add("qihoo", m17);//360手机助手

		var m18 = new MarketInfo();
		m18.marketName = "小米应用商店";
		m18.marketPackageName = "com.xiaomi.market";
		m18.downloadUrl = "https://www.baidu.com";
		marketMap.Add("xiaomi", m18);//小米应用商店

		var m20 = new MarketInfo();
		m20.marketName = "小米游戏中心";
		m20.marketPackageName = "com.xiaomi.gamecenter";
		m20.downloadUrl = "https://www.baidu.com";
		marketMap.Add("xiaomiGame", m20);//小米游戏中心

		var m23 = new MarketInfo();
		m23.marketName = "4399游戏盒";
		m23.marketPackageName = "com.m4399.gamecenter";
		m23.downloadUrl = "http://sj2.img4399.com/v/3.9.1.37/4399Game_3.9.1.37.a4399.f04f.apk?from=5acb4cfdea187";
		marketMap.Add("4399", m23);//4399游戏盒

		var m24 = new MarketInfo();
		m24.marketName = "九游";
		m24.marketPackageName = "cn.ninegame.gamemanager";
		m24.downloadUrl = "http://downali.game.uc.cn/wm/5/21/ninegame_v5.1.1.2_build_1804031911_release_16540981_2033057051d8.apk";
		marketMap.Add("jiuyou", m24);//九游

		var m25 = new MarketInfo();
		m25.marketName = "百度手机助手";
		m25.downloadUrl = "http://downapp.baidu.com/appsearch/AndroidPhone/1.0.69.109/1/1012271b/20180326145558/appsearch_AndroidPhone_1-0-69-109_1012271b.apk?responseContentDisposition=attachment%3Bfilename%3D%22appsearch_AndroidPhone_1012271b.apk%22&responseContentType=application%2Fvnd.android.package-archive&request_id=1523273006_3155363225&type=static";
		m25.marketPackageName = "com.baidu.appsearch";
		// Both keys point to the same MarketInfo instance, so changing a field through one key
		// also changes what the other key returns.
		marketMap.Add("baidu", m25); //百度手机助手
		marketMap.Add("baidu2", m25); //百度手机助手

		var m26 = new MarketInfo();
		m26.marketName = "努比亚应用中心";
		m26.marketPackageName = "cn.nubia.neostore";
		m26.downloadUrl = "http://ui.nubia.cn/download/download_app/41";
		marketMap.Add("nby", m26);//努比亚应用中心

		var m27 = new MarketInfo();
		m27.marketName = "三星应用商店";
		m27.marketPackageName = "com.sec.android.app.samsungapps";
		m27.downloadUrl = "https://www.baidu.com";
		marketMap.Add("samsung", m27);//三星应用商店

		var m30 = new MarketInfo();
		m30.marketName = "TapTap";
		m30.marketPackageName = "com.taptap"; //market name不同
		m30.downloadUrl = "https://d.taptap.com/latest";
		marketMap.Add("taptap", m30);

		var m31 = new MarketInfo();
		m31.marketName = "好游快爆";
		m31.marketPackageName = "com.xmcy.hykb"; //market name不同
		m31.downloadUrl = "http://d.4399.cn/Ci";
		marketMap.Add("haoyou", m31);

		var m32 = new MarketInfo();
		m32.marketName = "小7手游中心";
		m32.marketPackageName = "com.smwl.x7center";
		m32.downloadUrl = "https://dl.x7sy.com/market/android/3-3-5/x7market_3-3-5_1.apk";
		marketMap.Add("xiaoqi", m32);

		var m33 = new MarketInfo();
		m33.marketName = "优亿市场";
		m33.marketPackageName = "com.eoemobile.netmarket"; //market name不同
		m33.downloadUrl = "http://d2.eoemarket.com/app0/30/30970/apk/1859582.apk?channel_id=426";
		marketMap.Add("youyi", m33);

		var m34 = new MarketInfo();
		m34.marketName = "搜狗手机助手";
		m34.marketPackageName = "com.sogou.androidtool";
		m34.downloadUrl = "http://download.zhushou.sogou.com/zhushou/android/6.4.1.8/57baccf122ae319bd06b2633f3286e8f_zhuzhan_6.4.1.8.apk";
		marketMap.Add("sougou", m34);//搜狗手机助手

		var m35 = new MarketInfo();
		m35.marketName = "安智市场";
		m35.marketPackageName = "cn.goapk.market";
		m35.downloadUrl = "http://wap.apk.anzhi.com/data1/apk/201802/12/8719ceef5de32626c098ba66c2b9cfa0_86207900.apk";
		marketMap.Add("anzhi", m35);//安智市场

		var m37 = new MarketInfo();
		m37.marketName = "PP助手";
		m37.marketPackageName = "com.pp.assistant";
		m37.downloadUrl = "https://www.baidu.com";
		marketMap.Add("ppzs", m37);//PP助手

		var m38 = new MarketInfo();
		m38.marketName = "木蚂蚁市场";
		m38.marketPackageName = "com.mumayi.market.ui"; //market name不同
		m38.downloadUrl = "down.mumayi.com/1";
		marketMap.Add("mmy", m38);//木蚂蚁市场

		var m47 = new MarketInfo();
		m47.marketName = "当乐";
		m47.marketPackageName = "com.diguayouxi";//market name不同
		m47.downloadUrl = "https://res9.d.cn/m/yxzx.apk";
		marketMap.Add("dangle", m47);//当乐

		var m48 = new MarketInfo();
		m48.marketName = "虫虫助手";
		m48.marketPackageName = "com.lion.market";
		m48.downloadUrl = "http://p2.resource.ccplay.cc/media/packages/2018/03/22/1105-43-761/market_ccplay.apk";
		marketMap.Add("cczs", m48);//虫虫助手

		var m49 = new MarketInfo();
		m49.marketName = "果盘游戏";
		m49.marketPackageName = "com.flamingo.gpgame";
		m49.downloadUrl = "http://downapk.guopan.cn/2018-01-19/b16681a6b87c82ff317bdc00875a4aeb.apk";
		marketMap.Add("guopan", m49);//果盘游戏

		var m50 = new MarketInfo();
		m50.marketName = "应用汇";
		m50.marketPackageName = "com.yingyonghui.market";
		m50.downloadUrl = "http://cps.yingyonghui.com/cps/yyh/channel/ac.union.m2/com.yingyonghui.market_1_30062413.apk";
		marketMap.Add("yyh", m50);//应用汇

		var m51 = new MarketInfo();
		m51.marketName = "拇指玩";
		m51.marketPackageName = "com.muzhiwan.market";
		m51.downloadUrl = "http://xiazai.muzhiwan.com/mzw/Market_WEBINDEX.apk";
		marketMap.Add("mzw", m51);//拇指玩

		var m52 = new MarketInfo();
		m52.marketName = "同步推";
		m52.marketPackageName = "com.tongbu.tui";
		m52.downloadUrl = "http://qd.appdown.info/qd/androidtui/qd/tongbutui_v2.1.0_PCgw.apk";
		marketMap.Add("tongbu", m52);//同步推

		var m53 = new MarketInfo();
		m53.marketName = "益玩手游中心";
		m53.marketPackageName = "com.cw.ywsyzx";
		m53.downloadUrl = "http://download.app.123cw.cn/3040/EwanMobileApp_V30401028.apk";
		marketMap.Add("yiwan", m53);//益玩手游中心

		var m26zx = new MarketInfo();
		m26zx.marketName = "中兴应用商店";
		m26zx.marketPackageName = "zte.com.market";
		m26zx.downloadUrl = "http://imtt.dd.qq.com/16891/862879A44AF0CECA5F163B37444770E5.apk";
		marketMap.Add("zhongxing", m26zx);//中兴应用商店
	}

	/// <summary>
	/// Plain data record for one store: a display name, the store app's Android package name and a
	/// download address. The fields are public and mutable, and RateGame reads only
	/// marketPackageName.
	/// </summary>
	public class MarketInfo
	{
		public string marketName;
		public string marketPackageName;
		public string downloadUrl;
	}

	private static long OriginTime
	{
		get { return long.Parse(PlayerPrefs.GetString("OriginTime", "0")); }
		set { PlayerPrefs.SetString("OriginTime", value.ToString()); }
	}

	private static bool HasRate
	{
		get { return Convert.ToBoolean(PlayerPrefs.GetInt("HasRate", 0)); }
		set { PlayerPrefs.SetInt("HasRate", Convert.ToInt32(value)); }
	}

	/// <summary>
	/// Opens this app's store page on Android, choosing the store by the channel string in
	/// TJApp.channel. A channel that is not in marketMap makes the indexer throw
	/// KeyNotFoundException, and nothing here catches it.
	/// </summary>
	public static void RateGame()
	{
		// Branches on the platform the game is actually running on, not on the build target, so
		// the editor always takes the default branch even when Android is selected.
		switch (Application.platform)
		{
		case RuntimePlatform.Android:
			// The using block disposes the Java class reference right after the single static
			// call, so no JNI reference is held between calls.
			using (AndroidJavaClass jo = new AndroidJavaClass("tj.tools.unity.AppHelper"))
			{
				jo.CallStatic("StartUri", string.Format("market://details?id={0}", Application.identifier), marketMap[TJApp.channel].marketPackageName);
			}
			break;
		// The editor and non-Android platforms make no native call and only log the channel.
		default:
			Debug.Log("RateGame:" + TJApp.channel);
			break;
		}
	}

	/// <summary>
	/// Created lazily on the first Android call to RateGameAndroid and reused for every later call.
	/// It is never disposed or reset.
	/// </summary>
	private static AndroidJavaObject jo = null;
    /// <summary>
    /// Passes its three strings unchanged to the Java method rate. It does not consult marketMap,
    /// so the store details come entirely from the arguments.
    /// </summary>
    public static void RateGameAndroid(string marketName, string marketPackageName, string downloadUrl)
    {
        switch (Application.platform)
        {
		    case RuntimePlatform.Android:
                // The Java object is built only when this branch first runs, so non-Android
                // platforms never create it.
                if (jo == null)
				    jo = new AndroidJavaObject("com.tjutil.JumpRate");
                jo.Call("rate", marketName, marketPackageName, downloadUrl);
		    break;
            default:
                Debug.Log("RateGame:" + marketName);
            break;
        }
    }
}
