/*
 * A button that plays a rewarded video for its menu (reward doubler, daily shop refresh, timed
 * coin ad). ShowRewardedVideo goes through the game's ad set-up as GenericPromptManager does:
 * AdMob when it is the mediation and has an ad loaded, Unity Ads when it is the mediation and
 * ready (or in the editor). The callback gets true only for an ad watched to the end, and false
 * at once when no network has an ad, so the caller shows its own failure message.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class AdsButton : MonoBehaviour
{
    public Button button;

    public void ShowRewardedVideo(Action<bool> onFinished)
    {
        if (AdMobManager.mediation == Mediation.AdMob && AdMobManager.Instance && AdMobManager.Instance.isAdReady)
        {
            Debug.Log("Playing AdMob Ads");
            AdMobManager.Instance.ShowVideo(onFinished);
        }
        else if ((AdMobManager.mediation == Mediation.UnityAds && Advertisement.IsReady()) || Application.isEditor)
        {
            Debug.Log("Playing Unity Ads");
            ShowOptions options = new ShowOptions();
            options.resultCallback = result => onFinished(result == ShowResult.Finished);
            Advertisement.Show("rewardedVideo", options);
        }
        else
        {
            Debug.LogWarning("No rewarded video is ready");
            onFinished(false);
        }
    }
}
