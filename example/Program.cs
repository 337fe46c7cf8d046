// The start: plays the Unity host for the project's scripts, on the stand-ins in stubs/.
using com.brirevio.ad;
using com.unity3d.player;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// The ad buttons under "UI" that BrireVioAds.DisableADButton hides.
	/// </summary>
	public static readonly string[] AdButtons =
	{
		"RepairGas/Bg/Watch",
		"RescueMenu/Window/Video",
		"JobDone/Panel/Double",
		"SettingsPanel/Navigation/Jobs/Warn/NotOk/Ad",
		"SettingsPanel/Navigation/Jobs/JobFromAd/Button",
		"SettingsPanel/Navigation/Panel/Profile/Panel/Button"
	};

	public static int coins;

	public static void Main()
	{
		Application.platform = RuntimePlatform.Android;
		BuildScene();
		new GameObject("Banner").AddComponent<BannerAd>();
		BrireVioAds ads = BrireVioAds.getInstance();
		ads.init();
		ads.setlistener();
		ads.videoAds();
		ads.videoAds();
		ads.interstitialAds();
		ads.BannerAds();
		Player.Run(200);
		Debug.Log("isVideoAdLoaded: " + ads.isVideoAdLoaded);
		Player.Pause(true);
		Player.Pause(false);
		UnityPlayer.UnitySendMessage("SuperADSDK", "DisableADButton", "");
		Player.Run(0.1f);
		foreach (string button in AdButtons)
		{
			Debug.Log("UI/" + button + (GameObject.Find("UI/" + button).activeSelf ? ": active" : ": hidden"));
		}
	}

	/// <summary>
	/// Builds the scene objects that the scripts look up: the ad buttons, and the rewarded video manager with its reward.
	/// </summary>
	public static void BuildScene()
	{
		foreach (string button in AdButtons)
		{
			Make("UI/" + button);
		}
		Make("Assets/Ads/RewardedVideo").AddComponent<RewardedAdsManager>().onReward.AddListener(() =>
		{
			coins += 10;
			Debug.Log("Reward: 10 coins, " + coins + " in all");
		});
	}

	private static GameObject Make(string path)
	{
		Transform parent = null;
		foreach (string name in path.Split('/'))
		{
			Transform found = parent == null ? GameObject.Find(name)?.transform : parent.Find(name);
			if (found == null)
			{
				found = new GameObject(name).transform;
				found.SetParent(parent);
			}
			parent = found;
		}
		return parent.gameObject;
	}
}
