using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Sits on the persistent AdsManager object: starts the ad networks once a run, before any scene's
/// Start shows or hides a banner, and picks Unity Ads or AdMob for each show.
/// </summary>
public class UnityAdsManager : MonoBehaviour {

    public static UnityAdsManager instance;

    public string unity_id;
    public string admob_banner_id;
    public string admob_largeBanner_id;
    public string admob_interstitial_id;
    public string admob_rewarded_id;

    void Awake () {

        if (instance) {
            return;
        }

        instance = this;

        AdsManager.Instance.InitUnityadd (unity_id);
        AdsManager.Instance.initAdmobBanner (admob_banner_id);
        AdsManager.Instance.initAdmob_LargeBanner (admob_largeBanner_id);
        AdsManager.Instance.initAdmobInterstitial (admob_interstitial_id);
        AdsManager.Instance.RequestRewardBasedVideo (admob_rewarded_id);

    }

    /// <summary>
    /// The Unity Ads rewarded video when one is ready, else the AdMob rewarded video.
    /// </summary>
    public void ShowUnityRewarded () {

        if (Advertisement.IsReady ()) {
            AdsManager.Instance.ShowRewardedUnityADS ();
        } else {
            AdsManager.Instance.ShowRewardBasedVideo ();
        }

    }

    /// <summary>
    /// The Unity Ads rewarded video when one is ready, else an AdMob interstitial that pays the reward.
    /// </summary>
    public void ShowUnity_ElseAdmob_Reward () {

        if (Advertisement.IsReady ()) {
            AdsManager.Instance.ShowRewardedUnityADS ();
        } else {
            AdsManager.Instance.ShowInterstitailSimple_ForReward ();
        }

    }

    public void showUnity () {

        AdsManager.Instance.showUnity ();

    }

    public void showUnity_ElseAdmob () {

        AdsManager.Instance.showUnityAdmob ();

    }

    public void grant_reward_ () {

        AdsManager.Instance.grant_reward_ ();

    }

}
