using System.Linq;
using com.brirevio.ad;
using com.unity3d.player;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class AdTests
{
	/// <summary>
	/// The singleton is shared by every test, so its call log is cleared in the constructor.
	/// </summary>
	private readonly ADManager manager = ADManager.getInstance();
	private readonly object activity = UnityPlayer.currentActivity;

	public AdTests()
	{
		// Destroying every object also drops their pending coroutines and starting behaviours, so
		// getInstance builds a new SuperADSDK object.
		Player.Reset();
		Application.platform = RuntimePlatform.Android;
		manager.calls.Clear();
		Program.coins = 0;
	}

	private static BannerAd AddBanner()
	{
		return new GameObject("Banner").AddComponent<BannerAd>();
	}

	[Fact]
	public void BannerIsRequestedAfter30SecondsShown45AndRequestedAgain77Later()
	{
		BannerAd banner = AddBanner();
		banner.SetCustomSize = true;
		banner.width = 300;
		banner.height = 250;
		// Frames are 20 ms, so the banner is still absent at 29.9 s and present by 30.1 s. The
		// stub's load completes on the next frame, within that 0.2 s step.
		Player.Run(29.9f);
		Assert.Null(banner.bannerView);
		Player.Run(0.2f);
		BannerView first = banner.bannerView;
		Assert.True(first.IsLoaded);
		Assert.Equal(banner.AndroidAdUnitID, first.AdUnitId);
		Assert.Equal((300, 250, AdPosition.Top), (first.Size.Width, first.Size.Height, first.Position));
		// At 73.6 s the banner is still up; by 74.6 s it is destroyed, about 45 s after it loaded.
		Player.Run(43.5f);
		Assert.False(first.IsDestroyed);
		Player.Run(1);
		Assert.True(first.IsDestroyed);
		// At 150.9 s the old view is still kept; a new one has loaded by 151.9 s.
		Player.Run(76.3f);
		Assert.Same(first, banner.bannerView);
		Player.Run(1);
		Assert.True(banner.bannerView.IsLoaded);
	}

	[Fact]
	public void IosRequestsItsOwnAdUnitAtTheStandardSize()
	{
		Application.platform = RuntimePlatform.IPhonePlayer;
		BannerAd banner = AddBanner();
		Player.Run(30.1f);
		Assert.Equal(banner.IosAdUnitID, banner.bannerView.AdUnitId);
		Assert.Same(AdSize.Banner, banner.bannerView.Size);
	}

	[Fact]
	public void FailedOrThrowingLoadStillResumesTicking()
	{
		// Off Android and iOS the ad unit id is empty, so the stub reports a failed load.
		Application.platform = RuntimePlatform.LinuxPlayer;
		BannerAd banner = AddBanner();
		Player.Run(30.1f);
		BannerView failed = banner.bannerView;
		Assert.Equal(string.Empty, failed.AdUnitId);
		Assert.False(failed.IsLoaded);
		// Each 122 s step spans one request-to-request gap of about 121.8 s (30.1 to 151.9 s in
		// the first test).
		Player.Run(122);
		Assert.NotSame(failed, banner.bannerView);
		// A null id makes the BannerView constructor throw, yet the next cycle must still run.
		banner.AndroidAdUnitID = null;
		Application.platform = RuntimePlatform.Android;
		Player.Run(122);
		banner.AndroidAdUnitID = "unit";
		Player.Run(122);
		Assert.True(banner.bannerView.IsLoaded);
	}

	[Fact]
	public void DisablingTheComponentDestroysTheBanner()
	{
		BannerAd banner = AddBanner();
		Player.Run(30.1f);
		// SetActive(false) sends OnDisable at once, so no Run is needed before the check.
		banner.gameObject.SetActive(false);
		Assert.True(banner.bannerView.IsDestroyed);
	}

	[Fact]
	public void GetInstanceKeepsOnePersistentObjectUntilItIsDestroyed()
	{
		BrireVioAds ads = BrireVioAds.getInstance();
		// Only objects kept by DontDestroyOnLoad survive a scene load.
		Player.LoadScene();
		Assert.Same(ads, BrireVioAds.getInstance());
		Assert.Same(ads.gameObject, GameObject.Find("SuperADSDK"));
		Object.Destroy(ads.gameObject);
		BrireVioAds rebuilt = BrireVioAds.getInstance();
		Assert.NotSame(ads, rebuilt);
		Assert.Equal("SuperADSDK", rebuilt.name);
	}

	[Fact]
	public void InitAndSetListenerHandTheActivityAndObjectNameToADManager()
	{
		BrireVioAds ads = BrireVioAds.getInstance();
		ads.init();
		ads.setlistener();
		Assert.Same(activity, manager.activity);
		Assert.Equal("SuperADSDK", manager.listener);
		Assert.Equal(new[] { "initWithUnity " + activity, "setListener " + activity }, manager.calls);
	}

	[Fact]
	public void RewardedVideoCallbacksSetTheFlagAndRewardTheUser()
	{
		// This builds the RewardedVideo object whose reward adds the coins.
		Program.BuildScene();
		BrireVioAds ads = BrireVioAds.getInstance();
		ads.setlistener();
		ads.videoAds();
		Assert.Contains("video " + activity, manager.calls);
		// UnitySendMessage delivers on a later frame, so the flag stays unset until Run.
		Assert.False(ads.isVideoAdLoaded);
		Player.Run(0.1f);
		Assert.True(ads.isVideoAdLoaded);
		Assert.Equal(10, Program.coins);
	}

	[Fact]
	public void InterstitialAsksADManager()
	{
		BrireVioAds.getInstance().interstitialAds();
		Assert.Equal(new[] { "Insvideo " + activity }, manager.calls);
	}

	[Fact]
	public void SdkBannerAsksADManager()
	{
		BrireVioAds.getInstance().BannerAds();
		Assert.Equal(new[] { "BannerAds " + activity }, manager.calls);
	}

	[Fact]
	public void DisableADButtonHidesTheSixButtons()
	{
		Program.BuildScene();
		// This creates the SuperADSDK object that the deferred message looks up.
		BrireVioAds.getInstance();
		UnityPlayer.UnitySendMessage("SuperADSDK", "DisableADButton", "");
		Player.Run(0.1f);
		// Transform.Find also walks inactive children, so hidden buttons are still found.
		Assert.All(Program.AdButtons, button => Assert.False(GameObject.Find("UI/" + button).activeSelf));
	}

	[Fact]
	public void PauseAndResumeReachADManager()
	{
		BrireVioAds.getInstance();
		Player.Pause(true);
		Assert.True(manager.paused);
		Player.Pause(false);
		Assert.False(manager.paused);
		Assert.Equal(new[] { "onPause " + activity, "onResume " + activity }, manager.calls);
	}

	[Fact]
	public void OffAndroidTheSdkCallsReachNothing()
	{
		Application.platform = RuntimePlatform.LinuxPlayer;
		BrireVioAds ads = BrireVioAds.getInstance();
		ads.init();
		ads.setlistener();
		ads.videoAds();
		ads.interstitialAds();
		ads.BannerAds();
		Player.Pause(true);
		Player.Pause(false);
		Assert.Empty(manager.calls);
	}
}
