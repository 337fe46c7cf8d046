// Stand-in for the Java ad SDK class com.brirevio.ad.ADManager, reached through AndroidJavaClass: it shows no
// real ads. It keeps the activity and the listener it is given, notes each call with its activity, and answers
// the listener through UnityPlayer.UnitySendMessage as the SDK does.
using System.Collections.Generic;
using com.unity3d.player;
using UnityEngine;

namespace com.brirevio.ad
{
	public class ADManager
	{
		private static readonly ADManager instance = new ADManager();

		public object activity;
		public string listener;
		public bool paused;
		public readonly List<string> calls = new List<string>();

		public static ADManager getInstance()
		{
			return instance;
		}

		public void initWithUnity(object activity)
		{
			this.activity = activity;
			Note("initWithUnity", "started", activity);
		}

		public void setListener(object activity, string listener)
		{
			this.listener = listener;
			Note("setListener", "callbacks go to " + listener, activity);
		}

		/// <summary>Loads and plays a rewarded video, then tells the listener.</summary>
		public void video(object activity)
		{
			Note("video", "rewarded video played", activity);
			UnityPlayer.UnitySendMessage(listener, "VideoAdsLoadSuccess", "");
			UnityPlayer.UnitySendMessage(listener, "VideoAdsCallBack", "");
		}

		public void Insvideo(object activity)
		{
			Note("Insvideo", "interstitial shown", activity);
		}

		public void BannerAds(object activity)
		{
			Note("BannerAds", "banner shown", activity);
		}

		public void onPause(object activity)
		{
			paused = true;
			Note("onPause", "ads paused", activity);
		}

		public void onResume(object activity)
		{
			paused = false;
			Note("onResume", "ads resumed", activity);
		}

		private void Note(string call, string done, object activity)
		{
			calls.Add(call + " " + activity);
			Debug.Log("ADManager." + call + ": " + done + ", activity " + activity);
		}
	}
}
