using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Sits at Assets/Ads/RewardedVideo; BrireVioAds.VideoAdsCallBack calls RewardUser once a rewarded video is watched.
/// </summary>
public class RewardedAdsManager : MonoBehaviour
{
    /// <summary>
    /// The game's reward, wired to this component in the scene.
    /// </summary>
    public UnityEvent onReward = new UnityEvent();

    public void RewardUser()
    {
        onReward.Invoke();
    }
}
