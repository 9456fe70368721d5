/*
 * Wraps the TJ ad calls behind a lazily created singleton component. Once config data arrives, it
 * works out whether ads are available. It forwards analytics events, shows interstitial and
 * rewarded ads, and keeps a bottom-centre banner re-shown every 60 seconds on a coroutine until
 * CloseBanner stops it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using VELMENEX.DevKit;
using UnityEngine;
using UnityEngine.UI;

public class Ads : MonoBehaviour {
	private static Ads Ins;
	public static Ads ins {
		get {
			if (Ins == null) {
				// AddComponent runs Awake at once, which sets Ins to this new component.
				Ins = new GameObject("Ads").AddComponent<Ads>();
			}

			return Ins;
		}
	}

	[HideInInspector]
	public static bool HasAds;

	static bool HasChannelAD() {
		return TJAds.tags.Contains(TJAds.Tag.channel);
	}

	static bool HasSelfAD() {
		return TJAds.tags.Contains(TJAds.Tag.gdt) || TJAds.tags.Contains(TJAds.Tag.ttad);
	}

	void Awake() {
		if (Ins == null || Ins != this) {
			Ins = this;
		}
		TJCfg.WaitForData(() => {
			// HasAds stays false until the config data callback runs.
			HasAds = (HasSelfAD() && TJCfg.adOpen) || HasChannelAD();
		});
	}

	public static void Event(string id, string dic = "", string value = "") {
		TJGsa.Param e = new TJGsa.Param();
		e.id = id;
		// An empty key sends the event with no parameters.
		if (dic != "") {
			e.dic[dic] = value;
		}

		TJGsa.Event(e);
	}

	public void ShowNormal() {
		TJAds.Param p = new TJAds.Param();
		TJAds.ShowNormal(p);
	}

	public void ShowReward(Action reward) {
		TJAds.Param b = new TJAds.Param();
		// Registers two callbacks: one event type runs the reward action, the other shows a toast.
		b.cbi.Add(VELMENEX.DevKit.EventType.发放奖励, () => {
			reward.Invoke();
		});
		b.cbi.Add(VELMENEX.DevKit.EventType.没有广告, () => {
			TJApp.ShowToast("暂无广告");
		});
		TJAds.ShowReward(b);
	}

	float BannerInterval = 60;
	Coroutine bannerCoroutine;

	public void ShowBanner() {
		bannerCoroutine = StartCoroutine(BannerLoop());
	}

	public void CloseBanner() {
		if (bannerCoroutine != null)
			StopCoroutine(bannerCoroutine);
		TJAds.RemoveBanner();
	}

	void Banner() {
		TJAds.Param e = new TJAds.Param();
		e.place = TJAds.Place.CenterBot;
		TJAds.ShowBanner(e);
	}

	IEnumerator BannerLoop() {
		Banner();
		while (true) {
			// Each interval shows the banner again; the loop ends only through StopCoroutine.
			yield return new WaitForSeconds(BannerInterval);
			Banner();
		}
	}

	public void RateGame() {
		RateApp.RateGame();
	}
}
