/*
 * Cycles a top-anchored banner ad on a one-second tick: a coroutine counts ticks, requests a
 * banner once the hidden interval is reached and destroys it once the shown interval is reached. A
 * request stops the coroutine, and the load or failure callback starts it again, so counting
 * resumes only after the request settles. The first request comes after 30 ticks, later ones after
 * 77 hidden ticks, and each banner stays about 45 ticks.
 */
using GoogleMobileAds.Api;
using System;
using System.Collections;
using UnityEngine;

public class BannerAd : MonoBehaviour
{
    public string AndroidAdUnitID = "YOUR_ANDROID_AD_UNIT_ID";
    public string IosAdUnitID = "YOUR_IOS_AD_UNIT_ID";
    public bool SetCustomSize;
    public int width = 320;
    public int height = 50;
    public BannerView bannerView;
    /// <summary>
    /// Counts one-second ticks and is reset to zero at each switch between shown and hidden.
    /// </summary>
    private int timer;
    public bool isShowing;
    private int showAfter = 30;
    private int showTime = 45;
    /// <summary>
    /// Stops the hidden branch from requesting again until the current banner has been destroyed.
    /// </summary>
    private bool isRequested;
    private WaitForSeconds shortWait = new WaitForSeconds(1);
    /// <summary>
    /// Cleared while a request is pending; both callbacks check it, so whichever fires first
    /// restarts the loop and the other does nothing.
    /// </summary>
    private bool isCorotineActive = true;

    private void Start()
    {
        StartCoroutine(BannerUpdate());
    }

    private IEnumerator BannerUpdate()
    {
        while (isCorotineActive)
        {
            if (isShowing)
            {
                if (timer >= showTime)
                {
                    timer = 0;
                    isShowing = false;
                    isRequested = false;
                    if (bannerView != null)
                    {
                        bannerView.Destroy();
                    }
                }
            }
            else if (timer >= showAfter && !isRequested)
            {
                isRequested = true;
                isShowing = true;
                showAfter = 77;
                timer = 0;
                RequestBanner();
            }
            timer++;
            yield return shortWait;
        }
    }

    private void RequestBanner()
    {
        try
        {
            // Pauses the tick loop, including the run that made this call, until a callback
            // restarts it.
            isCorotineActive = false;
            StopAllCoroutines();
            // On platforms other than Android and iOS the ad unit ID stays empty.
            string adUnitId = string.Empty;

            if (Application.platform == RuntimePlatform.Android)
            {
                adUnitId = AndroidAdUnitID;
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                adUnitId = IosAdUnitID;
            }
            AdSize adSize = AdSize.Banner;
            if (SetCustomSize)
            {
                adSize = new AdSize(width, height);
            }

            bannerView = new BannerView(adUnitId, adSize, AdPosition.Top);

            AdRequest request = new AdRequest.Builder().AddTestDevice("YOUR_TEST_DEVICE_ID").Build();
            bannerView.LoadAd(request);

            bannerView.OnAdFailedToLoad += OnAdFailed;
            bannerView.OnAdLoaded += OnAdLoaded;
        }
        catch (Exception)
        {
            // An exception while building or loading counts as a failed load, so the loop still
            // restarts.
            OnAdFailed(this, EventArgs.Empty);
        }
    }

    private void OnAdLoaded(object sender, EventArgs args)
    {
        if (!isCorotineActive)
        {
            StopAllCoroutines();
            isCorotineActive = true;
            StartCoroutine(BannerUpdate());
        }
    }

    private void OnAdFailed(object sender, EventArgs args)
    {
        try
        {
            if (!isCorotineActive)
            {
                StopAllCoroutines();
                isCorotineActive = true;
                StartCoroutine(BannerUpdate());
            }
        }
        catch (Exception)
        {

        }
    }

    private void OnDisable()
    {
        // Releases the native banner when this component is disabled.
        if (bannerView != null)
        {
            bannerView.Destroy();
        }
    }
}
