/*
 * Bridges a Unity game to an Android-side ad manager class through JNI. A singleton component,
 * created on first request and kept across scene loads, forwards init, listener registration,
 * rewarded video, interstitial and banner requests, plus app pause and resume, to the Java class's
 * shared instance, passing the current activity each time. setlistener hands the Java side this
 * GameObject's name, and the public methods at the top react to ad results by setting a load flag,
 * rewarding the user or hiding ad buttons. Off Android, none of the Java calls are made.
 */
using UnityEngine;

namespace com.brirevio.ad
{
	public class BrireVioAds : MonoBehaviour
	{
		/// <summary>
		/// Within this class it is only ever set to true, never cleared.
		/// </summary>
		public bool isVideoAdLoaded;

		/// <summary>
		/// Shared by getInstance and OnApplicationPause, so pause forwarding depends on getInstance
		/// having run first.
		/// </summary>
		private static BrireVioAds instance;

		public void VideoAdsLoadSuccess()
		{
			
			
			isVideoAdLoaded = true;
			Debug.Log("VideoAdsLoadSuccess");
		}
		
		public void VideoAdsCallBack()
		{
			
			Debug.Log("VideoAdsCallBack");
			// GameObject.Find only matches an active object with this exact name; if none is
			// found, the GetComponent call throws a NullReferenceException and no reward is given.
			GameObject.Find("Assets/Ads/RewardedVideo").GetComponent<RewardedAdsManager>().RewardUser();
		}

		public void DisableADButton()
		{
			// Every lookup below is Transform.Find relative to the "UI" object, which also reaches
			// inactive children. If "UI" or any path is missing, the method throws at that step
			// and the buttons after it stay visible.
			GameObject UIObject = GameObject.Find("UI");

			UIObject
				.transform
				.Find("RepairGas/Bg/Watch")
				.gameObject
				.SetActive(false);

			UIObject
				.transform
				.Find("RescueMenu/Window/Video")
				.gameObject
				.SetActive(false);

			UIObject
				.transform
				.Find("JobDone/Panel/Double")
				.gameObject
				.SetActive(false);
			
			UIObject
				.transform
				.Find("SettingsPanel/Navigation/Jobs/Warn/NotOk/Ad")
				.gameObject
				.SetActive(false);

			UIObject
				.transform
				.Find("SettingsPanel/Navigation/Jobs/JobFromAd/Button")
				.gameObject
				.SetActive(false);
			
			UIObject
				.transform
				.Find("SettingsPanel/Navigation/Panel/Profile/Panel/Button")
				.gameObject
				.SetActive(false);
			
			Debug.Log("DisableADButton");
		}

		public static BrireVioAds getInstance()
		{
			// The implicit bool uses Unity's overloaded null check, so a destroyed component counts as
			// missing and a new one is built.
			if (instance)
			{
				return instance;
			}
			// The name given here is what setlistener later passes to the Java side, because it
			// reads this object's name.
			GameObject gameObject = new GameObject("SuperADSDK");
			// Keeps the singleton's GameObject alive across scene changes, so the stored instance
			// is not destroyed by a scene load.
			Object.DontDestroyOnLoad(gameObject);
			instance = gameObject.AddComponent<BrireVioAds>();
			Debug.Log("SuperADSDK-Version 6.0");
			return instance;
		}

		private void OnApplicationPause(bool pauseStatus)
		{
			// Only Android forwards pause state; other platforms ignore the event.
			if (Application.platform != RuntimePlatform.Android)
			{
				return;
			}
			if (pauseStatus)
			{
				// Calls through the static instance, not this; if this component was added without
				// getInstance, instance is null and the call throws.
				instance.onPause();
			}
			else
			{
				instance.onResume();
			}
		}
		private void onPause()
		{
			Debug.Log("onpause");
			using AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			using AndroidJavaObject activity = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
			using AndroidJavaClass adManagerClass = new AndroidJavaClass("com.brirevio.ad.ADManager");
			using AndroidJavaObject adManager = adManagerClass.CallStatic<AndroidJavaObject>("getInstance");
			// The using declarations above dispose all four Java references when the method
			// returns, in reverse order of creation.
			adManager.Call("onPause", activity);
		}

		private void onResume()
		{
			Debug.Log("onresume");
			using AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			using AndroidJavaObject activity = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
			using AndroidJavaClass adManagerClass = new AndroidJavaClass("com.brirevio.ad.ADManager");
			using AndroidJavaObject adManager = adManagerClass.CallStatic<AndroidJavaObject>("getInstance");
			adManager.Call("onResume", activity);
		}
		public void init()
		{
			// Each bridge method repeats the same lookup of activity and manager instance on every
			// call, with nothing cached between calls.
			if (Application.platform == RuntimePlatform.Android)
			{
				using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				{
					using (AndroidJavaObject activity = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
					{
						using (AndroidJavaClass adManagerClass = new AndroidJavaClass("com.brirevio.ad.ADManager"))
						{
							using (AndroidJavaObject adManager = adManagerClass.CallStatic<AndroidJavaObject>("getInstance"))
							{
								Debug.Log("Init");
								// Passes the activity as the only argument to the Java method
								// initWithUnity.
								adManager.Call("initWithUnity", activity);
							}
						}
					}
				}
			}
		}

		public void setlistener()
		{
			// The name passed is this GameObject's name, "SuperADSDK" when the component came from
			// getInstance.
			SetListener(base.transform.name);
		}

		private void SetListener(string m_gameObject)
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				{
					using (AndroidJavaObject activity = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
					{
						using (AndroidJavaClass adManagerClass = new AndroidJavaClass("com.brirevio.ad.ADManager"))
						{
							using (AndroidJavaObject adManager = adManagerClass.CallStatic<AndroidJavaObject>("getInstance"))
							{
								Debug.Log("setListener");
								// Sends two arguments, the activity and the GameObject name,
								// unlike the other calls that send only the activity.
								adManager.Call("setListener", activity, m_gameObject);
							}
						}
					}
				}
			}
		}

		public void videoAds()
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				{
					using (AndroidJavaObject activity = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
					{
						using (AndroidJavaClass adManagerClass = new AndroidJavaClass("com.brirevio.ad.ADManager"))
						{
							using (AndroidJavaObject adManager = adManagerClass.CallStatic<AndroidJavaObject>("getInstance"))
							{
								Debug.Log("load Video");
								// The log says "load Video", while the Java method called is named
								// "video".
								adManager.Call("video", activity);
							}
						}
					}
				}
			}
		}

		public void interstitialAds()
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				{
					using (AndroidJavaObject activity = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
					{
						using (AndroidJavaClass adManagerClass = new AndroidJavaClass("com.brirevio.ad.ADManager"))
						{
							using (AndroidJavaObject adManager = adManagerClass.CallStatic<AndroidJavaObject>("getInstance"))
							{
								Debug.Log("load Ins");
								// The Java method for interstitials is named "Insvideo".
								adManager.Call("Insvideo", activity);
							}
						}
					}
				}
			}
		}


		public void BannerAds()
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				{
					using (AndroidJavaObject activity = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
					{
						using (AndroidJavaClass adManagerClass = new AndroidJavaClass("com.brirevio.ad.ADManager"))
						{
							using (AndroidJavaObject adManager = adManagerClass.CallStatic<AndroidJavaObject>("getInstance"))
							{
								Debug.Log("show Banner");
								// Same pattern as above, calling the Java method BannerAds with
								// the activity.
								adManager.Call("BannerAds", activity);
							}
						}
					}
				}
			}
		}
	}
}
