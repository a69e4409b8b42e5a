using System;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsManager : MonoBehaviour
{
    /// <summary>
    /// Stays null until RequestRewardBasedVideo first runs, so that call must come before
    /// ShowRewardBasedVideo.
    /// </summary>
    private RewardBasedVideoAd rewardBasedVideo;
    private static AdsManager _instance;

    /// <summary>
    /// Finds an AdsManager in the scene on first access and marks it to survive scene loads; later
    /// reads return the cached one.
    /// </summary>
    public static AdsManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<AdsManager>();
                DontDestroyOnLoad(_instance.gameObject);
            }

            return _instance;
        }
    }

    /// <summary>
    /// Keeps the first AdsManager to wake as the instance and destroys the game object of any later
    /// copy, so one manager persists across scenes.
    /// </summary>
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this);
        }
        else if (this != _instance)
            Destroy(this.gameObject);
    }


    InterstitialAd interstitial;

    private BannerView bannerView;
    private BannerView bannerViewLarge;
    private BannerView smallBannerView;
    public static bool BannerAtLeft;

    /// <summary>
    /// Pending-show flag: set when an interstitial show is asked for before one has loaded, and
    /// cleared by the OnAdLoaded handler in initAdmobInterstitial when it shows the ad.
    /// </summary>
    bool showAdmobInsterstitial;


    /// <summary>
    /// Both banners use the same unit ID, and their corner is fixed from BannerAtLeft at creation,
    /// so BannerAtLeft must be set first. Each starts loading and is then hidden; the show methods
    /// reveal them later and rely on this call having run.
    /// </summary>
    public void initAdmobBanner(string admobID)
    {
        bannerView = new BannerView(admobID, AdSize.SmartBanner, (BannerAtLeft) ? AdPosition.TopLeft : AdPosition.TopRight);
        smallBannerView = new BannerView(admobID, AdSize.Banner, (BannerAtLeft) ? AdPosition.TopLeft : AdPosition.TopRight);

        var request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
        smallBannerView.LoadAd(request);
        hideSmartBanner();
        hideSmallBanner();
    }

    /// <summary>
    /// Works like initAdmobBanner but places a medium rectangle in a bottom corner, loaded and
    /// hidden until showBanner_Large.
    /// </summary>
    public void initAdmob_LargeBanner(string admobID)
    {
        bannerViewLarge = new BannerView(admobID, AdSize.MediumRectangle, (BannerAtLeft) ? AdPosition.BottomLeft : AdPosition.BottomRight);

        var request = new AdRequest.Builder().Build();
        bannerViewLarge.LoadAd(request);

        hideBanner_Large();
    }
    
    public void showSmartBanner()
    {
        bannerView.Show();
    }
    public void showSmallBanner()
    {
        smallBannerView.Show();
    }

    public void hideSmallBanner()
    {
        smallBannerView.Hide();
    }

    public void showBanner_Large()
    {
        bannerViewLarge.Show();
    }
    public void hideSmartBanner()
    {
        bannerView.Hide();
    }
    public void hideBanner_Large()
    {
        bannerViewLarge.Hide();
    }
    /// <summary>
    /// Only cancels a deferred show that is still waiting for a load; an interstitial already on
    /// screen is not affected.
    /// </summary>
    public void HideAdmobInterstitial()
    {
        showAdmobInsterstitial = false;
    }

    public void ShowStartapp_Banner()
    {
    }

    public void HideStartapp_Banner()
    {
    }

    private AdRequest createAdRequest()
    {
        return new AdRequest.Builder().Build();
    }

    
    private string rewardedVideoID;

    /// <summary>
    /// Keeps the ID so reloads after a close or a failed show reuse it. The handlers are attached
    /// only on the first call, which keeps later reloads from adding them again to the shared
    /// RewardBasedVideoAd instance.
    /// </summary>
    public void RequestRewardBasedVideo(string rewardedID)
    {

        rewardedVideoID = rewardedID;
        if (rewardBasedVideo == null)
        {
            rewardBasedVideo = RewardBasedVideoAd.Instance;

            rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
            rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
            rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
            rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
            rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
            rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        }
        rewardBasedVideo.LoadAd(createAdRequest(), rewardedID);

    }



    /// <summary>
    /// If no video is loaded yet, starts a reload with the last ID and hands the request to
    /// UnityAdsManager's fallback instead.
    /// </summary>
    public void ShowRewardBasedVideo()
    {
        if (rewardBasedVideo.IsLoaded())
            rewardBasedVideo.Show();
        else
        {
			RequestRewardBasedVideo(rewardedVideoID);
            UnityAdsManager.instance.ShowUnity_ElseAdmob_Reward();
            
        }

    }

    /// <summary>
    /// Loads one interstitial, reloads it after each close through admobClosed, and shows it on
    /// load if a show is pending. The flag is cleared before Show, so one pending request gives one
    /// show.
    /// </summary>
    public void initAdmobInterstitial(string interstitialID)
    {

        interstitial = new InterstitialAd(interstitialID);
        var request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);

        interstitial.OnAdClosed += admobClosed;

        interstitial.OnAdLoaded += (sender, args) =>
        {
            if (showAdmobInsterstitial)
            {
                showAdmobInsterstitial = false;
                interstitial.Show();
            }
        };
    }
    void admobClosed(object sender, EventArgs args)
    {
        requestInterstitial();

    }
    void requestInterstitial()
    {
        var request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
    }
    /// <summary>
    /// When nothing is loaded, the show is deferred: the flag is set and a load starts, and the
    /// OnAdLoaded handler shows the ad.
    /// </summary>
    public void ShowInterstitail()
    {
        if (!interstitial.IsLoaded())
        {
            showAdmobInsterstitial = true;
            requestInterstitial();
        }
        else
        {
            interstitial.Show();
        }
    }

    /// <summary>
    /// The reward is granted right after Show only when an ad was already loaded; on the deferred
    /// path the OnAdLoaded handler shows the ad but grants nothing.
    /// </summary>
    public void ShowInterstitailSimple_ForReward()
    {
        if (!interstitial.IsLoaded())
        {
            showAdmobInsterstitial = true;
            requestInterstitial();
        }
        else
        {
            interstitial.Show();
            UnityAdsManager.instance.grant_reward_();
        }
    }

    /// <summary>
    /// The isInitialized check makes repeat calls do nothing.
    /// </summary>
    public void InitUnityadd(string _unityid)
    {
        if (!Advertisement.isInitialized)
        {
            Advertisement.Initialize(_unityid);
        }
    }

    public void ShowUnityADS()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
    }

    public void InitHeyzap(string heyzapAD)
    {
    }

    public void heyzapShow()
    {
    }
	public void showTestSuite()
	{
		
	}
    public void showHeyzapUnity()
    {
        UnityAdsManager.instance.showUnity();
    }

    public void showUnityHeyzap()
    {
    }

    /// <summary>
    /// Tries Unity Ads first and falls back to the AdMob interstitial path, including its deferred
    /// show.
    /// </summary>
    public void showUnityAdmob()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
        else
        {
            ShowInterstitail();
        }
    }
    public void showUnity()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
    }
    public void showHeyzap()
    {
    }

    public void ShowAdmobHeyzap()
    {
    }

    /// <summary>
    /// Uses the same readiness check as ShowRewardedUnityADS, so when Unity Ads is not ready
    /// nothing is shown or logged.
    /// </summary>
    public void showRewardedUnity()
    {
        if (Advertisement.IsReady())
        {
            ShowRewardedUnityADS();
        }
    }

    public void ShowRewardedUnityADS()
    {
        if (Advertisement.IsReady())
        {
            // Uses the "rewardedVideo" placement; the callback grants the reward only for
            // ShowResult.Finished, and any other result is just logged.
            Advertisement.Show("rewardedVideo", new ShowOptions()
            {
                resultCallback = result =>
                {
                    Debug.Log(result.ToString());

                    if (result == ShowResult.Finished)
                    {
                        grant_reward_();
                    }
                    else
                    {
                        Debug.Log("No award given. Result was :: " + result);
                    }
                }
            });
        }
        else
        {
            Debug.Log("UnityAD Failed to Fetch");
        }
    }

  

    /// <summary>
    /// Store_Manager.isStoreVideo decides who gets the reward: the store when it is true, the
    /// gameplay manager otherwise.
    /// </summary>
    public void grant_reward_()
    {

        if (Store_Manager.isStoreVideo)
        {
            Store_Manager.st_manager.grant_reward();
        }
        else
        {
            Game_Manager.instance.grant_Reward_InGamePlay();
        }
    }


    #region Reward Video Callbacks
    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        
        // Loads the next video right after this one closes, so a later ShowRewardBasedVideo can
        // find it already loaded.
        RequestRewardBasedVideo(rewardedVideoID);
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        // The reward size is decided by the store or game manager.
        grant_reward_();
    }
    #endregion

}
