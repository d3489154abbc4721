/*
 * Checks the ad, offer and link features from the outside. Each case builds its scene with Content
 * inside Player.Scene, loads it and moves time on with Player.Frame or Player.Run. It then reads
 * what the game left in the recorders the host exposes: Player.OpenedURLs, AppsFlyer.Events, the
 * AdmobAd calls, Unibiller.Asked and PlayerPrefs. The banner case also talks to a HouseAdServer
 * made in the case, so it polls with Until where the work does not finish within one frame.
 */
using System;
using System.Threading;
using UnityEngine;
using Xunit;

public class AdsTests : GameTest
{
	/// <summary>
	/// Steps at most 2000 frames with a 5 ms sleep after each, so it gives up after about ten
	/// seconds without throwing. The assertion that follows is what reports a timeout.
	/// </summary>
	static void Until(Func<bool> done)
	{
		for (int i = 0; i < 2000 && !done(); i++) { Player.Frame(); Thread.Sleep(5); }
	}

	[Fact]
	public void TheHouseAdBannerComesFromTheAdServerAndAClickOpensItsLink()
	{
		using HouseAdServer server = new HouseAdServer("market://details?id=advertised.game");
		// Points the http_proxy variable at the server, so requests that honour it reach the
		// server and can be counted in server.Requests.
		Environment.SetEnvironmentVariable("http_proxy", server.Address);
		houseadnew banner = null;
		Player.Scene("ad", () =>
		{
			Transform t = Content.Make("root").transform;
			for (int i = 0; i < 3; i++) t = Content.Make("level" + i, t).transform;
			banner = Content.Make<houseadnew>("banner", t);
			banner.gameObject.AddComponent<UITexture>();
		});
		Player.Load("ad");
		// The texture arrives some frames after the load, so the check waits for it instead of
		// asserting right away.
		Until(() => banner.GetComponent<UITexture>().mainTexture != null);
		Assert.NotNull(GameObject.Find("housead"));
		Assert.Equal(0x89, ((Texture2D)banner.GetComponent<UITexture>().mainTexture).data[0]);
		Assert.Equal(2, server.Requests);
		banner.SendMessage("OnClick");
		Until(() => Player.OpenedURLs.Count > 0);
		Assert.Equal(new[] { "market://details?id=advertised.game" }, Player.OpenedURLs);
		// The count is expected to stay at 3 until 4.9 s after the click and to reach 5 once 5.1 s
		// have passed, so a further pair of requests is due near the five-second mark.
		Player.Run(4.9f);
		Assert.Equal(3, server.Requests);
		Player.Run(0.2f);
		Until(() => server.Requests == 5);
		Assert.Equal(5, server.Requests);
	}

	[Fact]
	public void AnInterstitialIsAskedEveryThirdTimeButNotOnTheFirstStoryLevelNorWithAdsRemoved()
	{
		M.mode = Main.STORY;
		M.nowLevel = 1;
		// Story level 1: the first two calls record nothing and the third brings the AdMob init
		// and load, one AppsFlyer event and one analytics hit.
		M.showads();
		M.showads();
		Assert.Empty(AppsFlyer.Events);
		M.showads();
		Assert.Equal(new[] { "Init YOUR_ADMOB_INTERSTITIAL_UNIT_ID", "LoadInterstitialAd" }, AdmobAd.Instance().Calls);
		Assert.Equal(new[] { "Ad 0.001" }, AppsFlyer.Events);
		Assert.Equal(new[] { "ShowAd 1" }, Analytics.gua.Hits);
		M.nowLevel = 0;
		// On story level 0 three more calls add no event. The single endless call after them is
		// expected to add the second event.
		for (int i = 0; i < 3; i++) M.showads();
		Assert.Single(AppsFlyer.Events);
		M.mode = Main.ENDLESS;
		M.showads();
		Assert.Equal(2, AppsFlyer.Events.Count);
		// With adsremoved set, three calls add nothing, so the flag outweighs mode and count.
		PlayerPrefs.SetInt("adsremoved", 1);
		for (int i = 0; i < 3; i++) M.showads();
		Assert.Equal(2, AppsFlyer.Events.Count);
	}

	[Fact]
	public void TheAdAndLinkButtonsDoAsWritten()
	{
		noads no = null; removeads remove = null; removefb fb = null; rate rate = null; moregames more = null;
		Player.Scene("menu", () =>
		{
			no = Content.Make<noads>("noads");
			(remove = Content.Make<removeads>("removeads")).button = Content.Button("b", remove.transform);
			(fb = Content.Make<removefb>("removefb")).button = Content.Button("b", fb.transform);
			(rate = Content.Make<rate>("rate")).button = Content.Button("b", rate.transform);
			(more = Content.Make<moregames>("moregames")).button = Content.Button("b", more.transform);
		});
		M.mode = Main.STORY;
		M.attack = 5;
		Player.Load("menu");
		Player.Frame();
		// Unity's Object-to-bool conversion is false for destroyed objects. So this expects both
		// noads and removefb to be gone after the first load with attack 5.
		Assert.False(no || fb);
		M.nowLevel = 1;
		M.attack = 6;
		M.money = 0;
		Player.Load("menu");
		Player.Frame();
		Assert.True(no && fb);
		rate.button.Press();
		more.button.Press();
		fb.button.Press();
		// Pressing rate, moregames and the Facebook button opens three links in that order. The
		// Facebook one also grants 1000 coins, starting from the 0 set above.
		Assert.Equal(1000, M.money);
		Assert.StartsWith("market://details?id=", Player.OpenedURLs[0]);
		Assert.StartsWith("market://search?q=", Player.OpenedURLs[1]);
		Assert.StartsWith("https://www.facebook.com/", Player.OpenedURLs[2]);
		remove.button.Press();
		// The shop loads only after a delay, so 0.6 s are run first. Shop.oldscene keeps "menu" as
		// the scene to go back to.
		Player.Run(0.6f);
		Assert.Equal("shop", Application.loadedLevelName);
		Assert.Equal("menu", Shop.oldscene);
		PlayerPrefs.SetInt("adsremoved", 1);
		Player.Load("menu");
		Player.Frame();
		Assert.False(no || fb);
	}

	[Fact]
	public void OffersCountDownAskForTheirPurchaseAndGrantNothing()
	{
		// Sale end times are stored as Unix seconds in PlayerPrefs. Setting it 75 s ahead puts the
		// countdown at 01:14 or 01:15, depending on where the second boundary falls, which is why
		// a string range is asserted.
		int now = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		PlayerPrefs.SetInt("saletime", now + 75);
		PlayerPrefs.SetInt("salecoins", 50000);
		PlayerPrefs.SetString("offerid", "offer");
		sale s = null; saleitem item = null; saleone one = null;
		Func<string, Transform, EasyFontTextMesh> text = (n, p) => Content.Make<EasyFontTextMesh>(n, p);
		Player.Scene("offers", () =>
		{
			Content.Make("housead");
			s = Content.Make<sale>("sale");
			s.cost = text("cost", s.transform); s.costvan = text("van", s.transform); s.time = text("time", s.transform); s.coins = text("coins", s.transform);
			s.button = Content.Button("buy", s.transform);
			item = Content.Make<saleitem>("saleitem");
			item.boxprizes = new[] { 100, 200 };
			item.IapId = "coins";
			item.coins = text("coins", item.transform);
			item.button = Content.Button("buy", item.transform);
			one = Content.Make<saleone>("saleone");
			one.cost = text("cost", one.transform); one.costvan = text("van", one.transform); one.coins = text("coins", one.transform);
			one.button = Content.Button("buy", one.transform);
			one.ButtonClose = Content.Button("close", one.transform);
		});
		M.nowLevel = 1;
		int money = M.money;
		Player.Load("offers");
		Player.Frame();
		Assert.InRange(s.time.Text, "01:14", "01:15");
		// 50000 is shown with a thousands separator. The item shows 200, the second of its
		// boxprizes.
		Assert.Equal("50,000", one.coins.Text);
		Assert.Equal("200", item.coins.Text);
		Assert.Null(GameObject.Find("housead"));
		s.button.Press();
		item.button.Press();
		one.button.Press();
		Player.Frame();
		// Each press asks the purchase of its own id, and the money stays as it was. After the
		// buy, salecoins reads 200 and the one-off offer is destroyed.
		Assert.Equal(new[] { "offer", "coins", "offer" }, Unibiller.Asked);
		Assert.Equal(200, PlayerPrefs.GetInt("salecoins"));
		Assert.Equal(money, M.money);
		Assert.False(one);
		// Once the stored end time lies in the past, the sale object is removed and the saletime
		// key is deleted on the next frame.
		PlayerPrefs.SetInt("saletime", now - 1);
		Player.Frame();
		Assert.False(s);
		Assert.False(PlayerPrefs.HasKey("saletime"));
	}

	[Fact]
	public void TheITweenSamplesShakeTurnAndShowTheirLink()
	{
		MoveSample move = new GameObject("move").AddComponent<MoveSample>();
		RotateSample turn = new GameObject("turn").AddComponent<RotateSample>();
		new GameObject("info").AddComponent<SampleInfo>();
		Player.Run(0.3f);
		Assert.InRange(Math.Abs(move.transform.localPosition.x), 0.01f, 10);
		Assert.Equal(0, move.transform.localPosition.y);
		Player.Run(1.1f);
		// A w near 0.707 is a 90° turn about one axis, and a w near 1 a second later is the
		// starting rotation again. This follows the pingPong loop of the iTween stub.
		Assert.InRange(turn.transform.rotation.w, 0.70f, 0.72f);
		Player.Run(1);
		Assert.InRange(turn.transform.rotation.w, 0.999f, 1);
		Assert.Contains("iTween works with C#, JavaScript and Boo. For full documentation and examples visit:", GUILayout.Shown);
		GUILayout.Press("http://itween.pixelplacement.com");
		Player.Frame();
		Assert.Equal(new[] { "http://itween.pixelplacement.com" }, Player.OpenedURLs);
	}
}
