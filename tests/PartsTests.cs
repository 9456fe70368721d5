// The parts that other code calls, each run through its public calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using VELMENEX;
using VELMENEX.SDK.redsystem;
using Xunit;

public class PartsTests
{
    /// <summary>
    /// Base64 image payloads: the PNG is served by the local server for FileCache and fed to
    /// GifImage to reach its error path, and the GIF drives the playback checks.
    /// </summary>
    const string Png = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==";
    const string Gif = "R0lGODlhAQABAIAAAAAAAP///yH/C05FVFNDQVBFMi4wAwECAAAh+QQACgAAACwAAAAAAQABAAACAkQBACH5BAAUAAAALAAAAAABAAEAAAICTAEAOw==";

    /// <summary>
    /// xUnit builds a new instance for each test, so Engine.Start runs before every test here.
    /// </summary>
    public PartsTests() { Engine.Start(); }

    [Fact]
    public void TablesLoadTheShippedFishTable()
    {
        // The table must be loaded before any Tables query; ID 99 has no row, so both Find and
        // GetRow on its FindRow result give null.
        TableLoader.LoadTable<FishDataTable2, FishDataTableAsset2>();
        Assert.Equal(5, Tables.GetRowCount<FishDataTable2>());
        Assert.Equal("starFish", Tables.Find<FishDataTable2>(2).FishType);
        Assert.Equal(0.7f, Tables.GetRow<FishDataTable2>(Tables.FindRow<FishDataTable2>(4)).Length);
        Assert.Null(Tables.Find<FishDataTable2>(99));
        Assert.Null(Tables.GetRow<FishDataTable2>(Tables.FindRow<FishDataTable2>(99)));
    }

    [Fact]
    public void DictionaryExKeepsInsertionOrder()
    {
        var dict = new DictionaryEx<string, int>();
        dict["c"] = 1;
        dict.Add("a", 2);
        dict["b"] = 3;
        // Assigning "c" again changes its value but not its place in mList, which stays in
        // first-insertion order.
        dict["c"] = 4;
        Assert.Equal(new[] { "c", "a", "b" }, dict.mList);
        Assert.Equal(4, dict["c"]);
        // Remove takes the key out of both the lookup and mList.
        dict.Remove("a");
        Assert.Equal(new[] { "c", "b" }, dict.mList);
        Assert.False(dict.ContainsKey("a"));
        dict.Clear();
        Assert.Empty(dict.mList);
    }

    [Fact]
    public void NativeCallbacksReachTheirHandlers()
    {
        var cbi = new CallbackInfo();
        string reward = null;
        bool closed = false;
        cbi.Add<string>(VELMENEX.DevKit.EventType.发放奖励, p => reward = p);
        cbi.Add(VELMENEX.EventType.Close, () => closed = true);
        // Set returns an id; messages to the CallbackManager object are "id|event|param" strings,
        // so id + "|Reward|42" hands "42" to the string handler, and "|Close|" with an empty
        // parameter calls the parameterless one.
        string id = CallbackManager.Set(cbi);
        var receiver = GameObject.Find("CallbackManager");
        receiver.SendMessage("ExternCallback", id + "|Reward|42");
        receiver.SendMessage("ExternCallback", id + "|Close|");
        Assert.Equal("42", reward);
        Assert.True(closed);
        // An id that was never registered is only logged with its three parts.
        var log = Engine.Log(() => receiver.SendMessage("ExternCallback", "unknown|Reward|1"));
        Assert.Contains("ExternCallback = unknown - Reward - 1", log);
    }

    [Fact]
    public void AdsWrapperShowsAdsRewardsAndLoopsTheBanner()
    {
        bool rewarded = false, incent = false;
        // Removing any existing showDownBanner timer first means the ShowBanner lines counted
        // below come only from this block.
        TimerManager.Destroy("showDownBanner");
        var log = Engine.Log(() =>
        {
            Ads.ins.ShowReward(() => rewarded = true);
            TJADHelp.ShowIncent(ok => incent = ok);
            Ads.ins.ShowNormal();
            Ads.Event("adEvent", "k", "v");
            Ads.ins.RateGame();
            Ads.ins.ShowBanner();
            // Engine.Frames(61) after ShowBanner lets the banner show a second time; after
            // CloseBanner another 61 must add no more, leaving exactly two ShowBanner lines.
            Engine.Frames(61);
            Ads.ins.CloseBanner();
            Engine.Frames(61);
        });
        Assert.True(rewarded);
        Assert.True(incent);
        Assert.Contains("ADS.ShowNormal", log);
        Assert.Contains("\"id\":\"adEvent\"", log);
        Assert.Contains("\"dic\":{\"k\":\"v\"}", log);
        Assert.Contains("RateGame:test", log);
        Assert.Equal(2, log.Split('\n').Count(l => l == "ADS.ShowBanner"));
        Assert.Contains("ADS.RemoveBanner", log);
    }

    [Fact]
    public void AnalyticsLogTheEventJson()
    {
        var log = Engine.Log(() =>
        {
            TGAnalyzeEventHelp.AnalyzeEvent("shop", new Dictionary<string, string> { { "skin", "2" } });
            TGAnalyzeEventHelp.AnalyzeLevelFinish("level1");
            TJGsa.Pay(new TJGsa.Param { id = "pay", cash = 6 });
        });
        Assert.Contains("GSA.Event", log);
        // Fields not set by AnalyzeEvent still appear in the JSON at their defaults, followed by
        // the dic entries.
        Assert.Contains("{\"id\":\"shop\",\"cash\":0.0,\"coin\":0.0,\"amount\":0,\"price\":0.0,\"source\":0,\"dic\":{\"skin\":\"2\"}}", log);
        Assert.Contains("GSA.LevelFinish", log);
        Assert.Contains("\"id\":\"level1\"", log);
        Assert.Contains("\"id\":\"pay\",\"cash\":6.0", log);
    }

    [Fact]
    public void ReYunPostsEventJsonToTheCollector()
    {
        using (var server = new LocalServer(System.Text.Encoding.UTF8.GetBytes("ok")))
        {
            // The collector URL is pointed at the local server, which answers "ok" to every
            // request.
            TJReYunAPI.Url = server.Url + "receive/rest/";
            var log = Engine.Log(() =>
            {
                TJReYunAPI.Install("app", "dev", "chan");
                TJReYunAPI.Payment("app", "dev", "chan", "me", "6.00", "CNY", "1", "gem", "ali", "t1", "60");
                TJReYunAPI.Event("app", "dev", "chan", "me", "{\"k\":1}");
                // Frames(0.2f) gives the posts time to complete before the log is closed.
                Engine.Frames(0.2f);
            });
            Assert.Equal(3, server.Requests.Count);
            // Requests are keyed by path, so ToDictionary needs the three calls to reach three
            // different paths.
            var byPath = server.Requests.ToDictionary(r => r.Key, r => r.Value);
            Assert.Equal("{\"appid\":\"app\",\"context\":{\"deviceid\":\"dev\",\"channelid\":\"chan\"}}", byPath["/receive/rest/install"]);
            Assert.Equal("{\"appid\":\"app\",\"context\":{\"deviceid\":\"dev\",\"channelid\":\"chan\",\"currencyAmount\":\"6.00\",\"currencytype\":\"CNY\","
                + "\"iapamount\":\"1\",\"iapname\":\"gem\",\"paymenttype\":\"ali\",\"transactionid\":\"t1\",\"virtualcoinamount\":\"60\"},\"who\":\"me\"}",
                byPath["/receive/rest/payment"]);
            // The JSON passed to Event is sent as an escaped string under "what", not as a nested
            // object.
            Assert.Equal("{\"appid\":\"app\",\"context\":{\"deviceid\":\"dev\",\"channelid\":\"chan\"},\"who\":\"me\",\"what\":\"{\\\"k\\\":1}\"}", byPath["/receive/rest/event"]);
            // The server's "ok" reply appears on its own line in the log.
            Assert.Contains("\nok\n", log);
        }
    }

    [Fact]
    public void FileCacheDownloadsOnceAndServesFromDisk()
    {
        Engine.FreshPrefs();
        using (var server = new LocalServer(Convert.FromBase64String(Png)))
        {
            Texture2D texture = null;
            Sprite sprite = null;
            // The texture arrives only after frames pass; the sprite Get right after must be
            // answered with no new request, as Assert.Single on Requests shows the file was
            // fetched once.
            FileCache.Get(server.Url + "icon.png", (Texture2D t) => texture = t);
            Engine.Frames(0.2f);
            Assert.Equal(1, texture.width);
            FileCache.Get(server.Url + "icon.png", (Sprite s) => sprite = s);
            Assert.NotNull(sprite);
            Assert.Single(server.Requests);
            string path = null;
            // Port 1 on loopback gives a failed download; the callback still receives a path, and
            // the file there is empty.
            FileCache.Get("http://127.0.0.1:1/missing", (string p) => path = p);
            Engine.Frames(0.2f);
            Assert.Equal(0, new FileInfo(path).Length);
        }
    }

    [Fact]
    public void GifImagePlaysFramesWithDelaysAndLoops()
    {
        var gif = new GameObject("Gif", typeof(RectTransform)).AddComponent<GifImage>();
        gif.SetGifFromBytes(Convert.FromBase64String(Gif));
        // After 0.05 playback has begun; the texture changes after 0.15 and is the first one again
        // after another 0.15, so the animation loops.
        Engine.Frames(0.05f);
        Assert.Equal(GifImage.State.Playing, gif.nowState);
        var first = gif.texture;
        Engine.Frames(0.15f);
        Assert.NotSame(first, gif.texture);
        Engine.Frames(0.15f);
        Assert.Same(first, gif.texture);
        gif.Pause();
        Engine.Frames(1);
        Assert.Equal(GifImage.State.Pause, gif.nowState);
        // Resume after Pause leaves the state Ready after Engine.Frames(1), and Stop right after
        // Play also returns Ready.
        gif.Resume();
        Engine.Frames(1);
        Assert.Equal(GifImage.State.Ready, gif.nowState);
        gif.Play();
        gif.Stop();
        Assert.Equal(GifImage.State.Ready, gif.nowState);
        // Loading PNG bytes as a GIF logs the error and resets the state to None.
        var log = Engine.Log(() => { gif.SetGifFromBytes(Convert.FromBase64String(Png)); Engine.Frames(0.1f); });
        Assert.Contains("Gif texture get error.", log);
        Assert.Equal(GifImage.State.None, gif.nowState);
    }

    /// <summary>
    /// Components are added while the object is inactive so that label and promoItem are set before
    /// it wakes; the caller compares the result with == null, which Unity's overloaded equality
    /// treats as true for a destroyed component.
    /// </summary>
    static ChannelPromo1 Promo(string name)
    {
        var go = Engine.Inactive(name);
        var item = go.AddComponent<ChannelPromoItem>();
        item.label = go.AddComponent<Text>();
        go.AddComponent<ChannelPromo1>().promoItem = item;
        go.SetActive(true);
        Engine.Frames(0.1f);
        return go.GetComponent<ChannelPromo1>();
    }

    [Fact]
    public void CrossPromotionRotatesEntriesByWeight()
    {
        VELMENEX.CFG.Api.shield = false;
        try
        {
            TJCfg.onlineParam = "[]";
            // With an empty online parameter list the promo component must be gone after start-up.
            Assert.True(Promo("EmptyPromo") == null);
            TJCfg.onlineParam = "[{\"key\":\"channelpromo\",\"value\":[{\"id\":\"a\",\"promoPackageName\":\"com.a\",\"promoValue\":\"2\"},"
                + "{\"id\":\"b\",\"promoPackageName\":\"com.b\",\"promoValue\":\"1\"}]}]";
            var promo = Promo("Promo");
            // Weights 2 and 1 spread over six texts, the first plus five clicks, must give com.a
            // four times and com.b twice.
            var shown = new List<string> { promo.GetComponent<Text>().text };
            string log = Engine.Log(() =>
            {
                for (int i = 0; i < 5; i++)
                {
                    Host.Execute("click Promo");
                    shown.Add(promo.GetComponent<Text>().text);
                }
            });
            Assert.Equal(4, shown.Count(s => s == "com.a"));
            Assert.Equal(2, shown.Count(s => s == "com.b"));
            Assert.Contains("\"id\":\"CP1-Click\"", log);
            Assert.Contains("RateGame:", log);
        }
        finally
        {
            // Both statics are put back in finally so a failed assertion cannot leave them changed
            // for later tests.
            VELMENEX.CFG.Api.shield = true;
            TJCfg.onlineParam = null;
        }
    }

    [Fact]
    public void SoundControlPlaysStopsAndClearsSources()
    {
        var sound = SoundControl.Instance;
        // Counting sources before and after shows that each sound adds an AudioSource and stopping
        // removes it.
        int before = sound.GetComponents<AudioSource>().Length;
        sound.PlaySound("eatfish");
        var effect = sound.GetComponents<AudioSource>().Last();
        Assert.True(effect.isPlaying);
        Assert.Equal("eatfish", effect.clip.name);
        sound.PlaySoundBG("loop", 1f);
        var bg = sound.GetComponents<AudioSource>().Last();
        sound.SetBGPitch(1.5f);
        Assert.True(bg.loop && bg.isPlaying);
        Assert.Equal(1.5f, bg.pitch);
        sound.PlaySound("win");
        sound.StopSound("win");
        Engine.Frames(1);
        // After StopSound("win") and a frame, only one source more than at the start may remain:
        // the background one.
        Assert.Equal(before + 1, sound.GetComponents<AudioSource>().Length);
        sound.StopBG();
        Engine.Frames(0.1f);
        // StopBG removes the background source within 0.1.
        Assert.Equal(before, sound.GetComponents<AudioSource>().Length);
        sound.SoundOpen = false;
        sound.PlaySound("eatfish");
        // With SoundOpen false PlaySound must add no source; SoundOpen is set back to true for
        // later tests.
        Assert.Equal(before, sound.GetComponents<AudioSource>().Length);
        sound.SoundOpen = true;
    }

    [Fact]
    public void ConfigurationWaitsParsesAndKeepsModuleStates()
    {
        VELMENEX.CFG.Api.synced = false;
        bool ran = false;
        TJCfg.WaitForData(() => ran = true);
        Assert.False(ran);
        // WaitForData queues its callback while synced is false; setting synced and then calling
        // _WaitSync runs the queue.
        VELMENEX.CFG.Api.synced = true;
        VELMENEX.CFG.Api._WaitSync(null);
        Assert.True(ran);
        int runs = 0;
        // A WaitForData call made inside a callback once synced runs at once, so runs ends at
        // exactly 1.
        TJCfg.WaitForData(() => TJCfg.WaitForData(() => runs++));
        Assert.Equal(1, runs);
        // Each key/value pair fills the field of that name on a new FishDataTable2, e.g. ID gets 7
        // and FishType "carp".
        TJCfg.onlineParam = "[{\"key\":\"ID\",\"value\":7},{\"key\":\"FishType\",\"value\":\"carp\"}]";
        var row = TJCfg.GetOnlineParam<FishDataTable2>();
        Assert.Equal(7, row.ID);
        Assert.Equal("carp", row.FishType);
        TJCfg.onlineParam = "not json";
        // Unparsable text logs an exception and yields a row whose ID is 0.
        Assert.Contains("Exception", Engine.Log(() => Assert.Equal(0, TJCfg.GetOnlineParam<FishDataTable2>().ID)));
        TJCfg.onlineParam = null;
        Assert.True(TJCfg.GetModuleState(TJCfg.ModuleType.gdt));
        TJCfg.SetModuleState("gdt", "off");
        Assert.False(TJCfg.GetModuleState(TJCfg.ModuleType.gdt));
        // The gdt state is set back on so other tests see it enabled.
        TJCfg.SetModuleState("gdt", "on");
    }

    [Fact]
    public void InAppPurchaseRewardsOffAndroidAndAppliesTestPrice()
    {
        var param = new TJIap.Param();
        bool rewarded = false;
        param.cbi.Add(VELMENEX.DevKit.EventType.发放奖励, () => rewarded = true);
        // testPrice must override the product price, here to 0.01; it is reset to 0 after the
        // block.
        TJCfg.testPrice = 0.01f;
        var log = Engine.Log(() =>
        {
            TJIap.Purchase(param);
            TJIap.QueryAll(param);
            TJIap.Consume(param);
        });
        TJCfg.testPrice = 0;
        Assert.True(rewarded);
        Assert.Equal(0.01f, param.product.price);
        Assert.Contains("IAP.QueryAll", log);
        Assert.Contains("IAP.Consume", log);
    }

    [Fact]
    public void RateAppRatesByChannel()
    {
        var log = Engine.Log(() =>
        {
            RateApp.RateGame();
            // RateGameAndroid logs the channel name passed as its first argument.
            RateApp.RateGameAndroid("OPPO", "com.oppo.market", "http://x");
        });
        Assert.Contains("RateGame:test", log);
        Assert.Contains("RateGame:OPPO", log);
    }

    [Fact]
    public void ViewManagerSwitchesViewsAndGoalPanelStartsTheGame()
    {
        // The root stays inactive while the views are attached and wired, so ViewManager starts
        // with every field set.
        var root = Engine.Inactive("Views");
        var manager = root.AddComponent<ViewManager>();
        // Each view is a RectTransform child of the root with a CanvasGroup, which lets the alpha
        // of the Alpha-animated gold view be checked.
        ViewBase View(string name)
        {
            var go = new GameObject(name, typeof(RectTransform));
            go.transform.SetParent(root.transform, false);
            go.AddComponent<CanvasGroup>();
            return go.AddComponent<ViewBase>();
        }
        manager.startView = View("Start");
        manager.levelView = View("Level");
        manager.pauseView = View("Pause");
        manager.endView = View("End");
        manager.settingView = View("Setting");
        manager.skinView = View("Skin");
        manager.taskView = View("Task");
        manager.goldView = View("Gold");
        manager.goldView.aniType = ViewAniType.Alpha;
        manager.changeSkinView = View("ChangeSkin");
        var game = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("UI/GameView"), root.transform);
        manager.gameView = game.AddComponent<ViewBase>();
        root.SetActive(true);
        Engine.Frames(0.1f);

        manager.SwitchView(ViewType.Start);
        manager.SwitchView(ViewType.Level);
        Assert.False(manager.startView.gameObject.activeSelf);
        // BackView returns to the view shown before the last switch and hides the current one.
        manager.BackView();
        Assert.True(manager.startView.gameObject.activeSelf);
        Assert.False(manager.levelView.gameObject.activeSelf);
        manager.ShowPopView(ViewType.Gold);
        Engine.Frames(0.2f);
        // 0.2 after ShowPopView the gold view is fully visible; 0.4 after HideView it is inactive.
        Assert.Equal(1f, manager.goldView.GetComponent<CanvasGroup>().alpha);
        manager.HideView();
        Engine.Frames(0.4f);
        Assert.False(manager.goldView.gameObject.activeSelf);
        // Show, Hide and Show in one frame must leave the view active, so the last call wins over
        // the pending hide.
        manager.ShowPopView(ViewType.Gold);
        manager.HideView();
        manager.ShowPopView(ViewType.Gold);
        Engine.Frames(0.4f);
        Assert.True(manager.goldView.gameObject.activeSelf);

        var goal = Engine.Inactive("Goal").AddComponent<GoalPanel>();
        goal.levelText = goal.gameObject.AddComponent<Text>();
        goal.bestTimeText = new GameObject("Best").AddComponent<Text>();
        goal.goalTimeTexts = Enumerable.Range(0, 3).Select(i => new GameObject("T" + i).AddComponent<Text>()).ToArray();
        goal.stars = Enumerable.Range(0, 3).Select(i => new GameObject("S" + i).transform).ToArray();
        // Level index 0 is shown as level 1; the best time of 160 prints as 2:40.00 and goal time
        // 180 as 3:00.00, and 160 misses the 150 goal but meets 180 and 300, matching the false,
        // true, true star pattern.
        goal.SetGoalData(new GoalData { levelIndex = 0, weight = 1.5f, goalTimes = new float[] { 150, 180, 300 } }, 160);
        Assert.Equal("第 1 关", goal.levelText.text);
        Assert.Equal("最高记录: 2:40.00", goal.bestTimeText.text);
        Assert.Equal("3:00.00", goal.goalTimeTexts[1].text);
        Assert.Equal(new[] { false, true, true }, goal.stars.Select(s => s.gameObject.activeSelf));
        // StartBtnClick must start the game, show GameView, hide Start and spawn Level1 under
        // LevelParent; GameOver then removes the level within 0.1.
        goal.StartBtnClick();
        Assert.True(GameManager.Instance.isStart);
        Assert.True(game.activeSelf);
        Assert.False(manager.startView.gameObject.activeSelf);
        Assert.NotNull(GameObject.Find("LevelParent/Level1(Clone)"));
        GameManager.Instance.GameOver();
        Engine.Frames(0.1f);
        Assert.Null(GameObject.Find("LevelParent/Level1(Clone)"));
    }

    [Fact]
    public void SmallBehavioursDoWhatTheySay()
    {
        var bullet = new GameObject("Bullet").AddComponent<Bullet>();
        bullet.lifeTime = 0.5f;
        var projectile = new GameObject("Projectile");
        projectile.AddComponent<Projectile>();
        // Gravity is off, so the projectile stays at the origin beside Wall; it must be destroyed
        // within 0.1.
        projectile.AddComponent<Rigidbody2D>().gravityScale = 0;
        projectile.AddComponent<BoxCollider2D>();
        var wall = new GameObject("Wall");
        wall.transform.position = new Vector3(0.5f, 0, 0);
        wall.AddComponent<BoxCollider2D>();
        var swimmer = new GameObject("Swimmer").AddComponent<FishMovea>();
        var follower = new GameObject("Follower").AddComponent<CameraFollow2>();
        follower.target = new GameObject("Target").transform;
        follower.target.position = new Vector3(10, 5, 0);
        follower.transform.position = new Vector3(0, 1, 0);
        var visible = new GameObject("Visible");
        visible.AddComponent<SpriteRenderer>();
        visible.transform.position = Camera.main.transform.position + new Vector3(0, 0, 5);
        var seen = visible.AddComponent<VisibleOrInvisible>();
        var pointer = new GameObject("Pointer").AddComponent<IPointer>();
        bool clicked = false;
        pointer.onClick = () => clicked = true;
        pointer.transform.position = new Vector3(100, 100, 0);
        new GameObject("PosCheck").AddComponent<BoxCollider2D>().gameObject.AddComponent<JoyStickPosCheck>();
        var speed = new GameObject("Speed").AddComponent<SpeedUp>();
        var creater = new GameObject("Creater").AddComponent<FishCreater>();
        new GameObject("Holder").transform.SetParent(creater.transform);
        new GameObject("carpSpot").transform.SetParent(creater.transform.GetChild(0));

        Engine.Frames(0.1f);
        Assert.True(projectile == null);
        Assert.False(bullet == null);
        // Bullet's lifeTime of 0.5 keeps it alive at 0.1 and gone after 0.6 in total.
        Engine.Frames(0.5f);
        Assert.True(bullet == null);
        Assert.NotEqual(Vector3.zero, swimmer.transform.position);
        // The follower moves toward the target's x while its y stays at 1.
        Assert.True(follower.transform.position.x > 1 && follower.transform.position.y == 1);
        Assert.True(seen.isVisible);
        Assert.Equal(Camera.main.transform.position, seen.camaraPos);
        Host.Execute("click Pointer 150 80");
        Assert.True(clicked);
        // Clicking at (150, 80) with the pointer at (100, 100) stores the offset (50, -20).
        Assert.Equal(new Vector2(50, -20), pointer.position);
        // The click point is logged as a vector, e.g. (12.00, 34.00, 0.00).
        Assert.Contains("(12.00, 34.00, 0.00)", Engine.Log(() => Host.Execute("click PosCheck 12 34")));
        speed.SpeedPointDown();
        Assert.False(speed.isSpeedUp);
        // Pointer down is ignored until the start game event arrives.
        speed.GameEvent(E_GameState.start);
        speed.SpeedPointDown();
        Assert.True(speed.isSpeedUp);
        speed.SpeedPointUp();
        Assert.False(speed.isSpeedUp);
        creater.CreateFishItem(FishType.carp, 3);
        // CreateFishItem registers the carpSpot grandchild under the key "carp" in root.
        Assert.Equal("carpSpot", creater.root["carp"].name);
    }
}
