// Stand-in for the Google Mobile Ads plug-in: it shows no real ads. A load completes on a later frame of the
// player loop, never inside LoadAd: loaded for a non-empty ad unit id, failed for an empty one; a null one throws.
// Each banner keeps what it shows, and each load and destroy is logged.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdPosition
	{
		Top
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize(320, 50);

		public readonly int Width;
		public readonly int Height;

		public AdSize(int width, int height)
		{
			Width = width;
			Height = height;
		}
	}

	/// <summary>A request asks for nothing more here: every ad is a test ad.</summary>
	public class AdRequest
	{
		public class Builder
		{
			public Builder AddTestDevice(string deviceId)
			{
				return this;
			}

			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class BannerView
	{
		public readonly string AdUnitId;
		public readonly AdSize Size;
		public readonly AdPosition Position;
		public bool IsLoaded;
		public bool IsDestroyed;

		public event EventHandler OnAdLoaded;
		public event EventHandler OnAdFailedToLoad;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			AdUnitId = adUnitId ?? throw new ArgumentNullException(nameof(adUnitId));
			Size = adSize;
			Position = position;
		}

		public void LoadAd(AdRequest request)
		{
			Debug.Log(string.Format("Google Mobile Ads: banner '{0}' {1}x{2} at {3} requested", AdUnitId, Size.Width, Size.Height, Position));
			Player.Later(() =>
			{
				IsLoaded = AdUnitId != string.Empty;
				Debug.Log("Google Mobile Ads: banner " + (IsLoaded ? "loaded" : "failed to load: no ad unit id"));
				(IsLoaded ? OnAdLoaded : OnAdFailedToLoad)?.Invoke(this, EventArgs.Empty);
			});
		}

		public void Destroy()
		{
			IsLoaded = false;
			IsDestroyed = true;
			Debug.Log("Google Mobile Ads: banner destroyed");
		}
	}
}
