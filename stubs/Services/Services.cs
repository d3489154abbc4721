// Stand-ins for the ad, analytics and billing services, which are not rebuilt: each call is recorded.
// Billing always answers unpaid: nothing is ever granted.
using System.Collections.Generic;
using UnityEngine;

public class AdmobAd
{
	static AdmobAd instance;
	public readonly List<string> Calls = new List<string>();
	public static AdmobAd Instance() { return instance ?? (instance = new AdmobAd()); }
	public void Init(string interstitialUnitId) { Calls.Add("Init " + interstitialUnitId); }
	public void LoadInterstitialAd() { Calls.Add("LoadInterstitialAd"); }
	static AdmobAd() { Player.Restarted += () => instance = null; }
}

public static class AppsFlyer
{
	public static readonly List<string> Events = new List<string>();
	public static void trackEvent(string eventName, string eventValue) { Events.Add(eventName + " " + eventValue); }
	static AppsFlyer() { Player.Restarted += Events.Clear; }
}

public class Analytics
{
	public static Analytics gua = new Analytics();
	public readonly List<string> Hits = new List<string>();
	public void sendEventHit(string eventCategory, string eventAction, string eventLabel, int eventValue) { Hits.Add(eventCategory + " " + eventAction); }
	static Analytics() { Player.Restarted += () => gua = new Analytics(); }
}

public static class Unibiller
{
	/// <summary>Every purchase asked for; none is ever paid.</summary>
	public static readonly List<string> Asked = new List<string>();
	public static void initiatePurchase(string purchasableId, string developerPayload) { Asked.Add(purchasableId); }
	static Unibiller() { Player.Restarted += Asked.Clear; }
}
