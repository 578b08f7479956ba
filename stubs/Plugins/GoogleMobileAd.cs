// Stand-in for the ads plugin's GoogleMobileAd static class. No ads: every request is answered on the
// next frame (EngineHost.Frame runs the queued answers): a loaded interstitial becomes ready, a shown
// one opens and closes, a loaded rewarded video reports loaded, a shown one rewards ("reward", 1) and
// closes.
using System;
using UnityEngine;

public static class GoogleMobileAd
{
	public static Action OnInterstitialOpened = delegate { };
	public static Action OnInterstitialClosed = delegate { };
	public static Action OnRewardedVideoLoaded = delegate { };
	public static Action<string, int> OnRewarded = delegate { };
	public static Action OnRewardedVideoAdClosed = delegate { };
	public static Action<int> OnRewardedVideoAdFailedToLoad = delegate { };

	public static bool IsInited { get; private set; }
	public static bool IsInterstitialReady { get; private set; }

	public static void Init() { IsInited = true; }

	public static void LoadInterstitialAd() { Later(() => IsInterstitialReady = true); }
	public static void ShowInterstitialAd()
	{
		if (!IsInterstitialReady) return;
		IsInterstitialReady = false;
		Later(() => { OnInterstitialOpened(); OnInterstitialClosed(); });
	}
	public static void LoadRewardedVideo() { Later(() => OnRewardedVideoLoaded()); }
	public static void ShowRewardedVideo() { Later(() => { OnRewarded("reward", 1); OnRewardedVideoAdClosed(); }); }

	static void Later(Action a) { Engine.pluginQueue.Add(a); }

	// EngineHost.Reset drops the scene without OnDisable, so the handlers subscribed by it go too.
	internal static void ResetState()
	{
		IsInited = IsInterstitialReady = false;
		OnInterstitialOpened = OnInterstitialClosed = OnRewardedVideoLoaded = OnRewardedVideoAdClosed = delegate { };
		OnRewarded = delegate { };
		OnRewardedVideoAdFailedToLoad = delegate { };
	}
}
