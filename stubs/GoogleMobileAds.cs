// Plain stand-in for the AdMob SDK (GoogleMobileAds.Api): no ad server; a loaded ad is ready, and
// showing one prints it and raises the events a real one raises, in order.
using System;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize("banner");
        public static readonly AdSize MediumRectangle = new AdSize("medium rectangle");
        public static readonly AdSize SmartBanner = new AdSize("smart banner");

        readonly string name;

        AdSize(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }

    public enum AdPosition
    {
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }

    public class AdRequest
    {
        /// <summary>
        /// Only tests set this: every request then gets no ad.
        /// </summary>
        internal static bool no_fill;

        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class Reward : EventArgs
    {
    }

    public class BannerView
    {
        readonly AdSize size;
        readonly AdPosition position;
        bool loaded, shown;

        /// <summary>
        /// The ad unit id is ignored and nothing is fetched; the real SDK requests ads for that
        /// unit.
        /// </summary>
        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            size = adSize;
            this.position = position;
        }

        public void LoadAd(AdRequest request)
        {
            // Loading succeeds at once unless no_fill is set, whereas the real SDK loads over the
            // network and reports the result later.
            loaded = !AdRequest.no_fill;
        }

        public void Show()
        {
            if (loaded && !shown)
                Console.WriteLine("AdMob banner shown: " + size + " " + position);
            shown = loaded;
        }

        public void Hide()
        {
            if (shown)
                Console.WriteLine("AdMob banner hidden: " + size + " " + position);
            shown = false;
        }
    }

    public class InterstitialAd
    {
        bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            if (AdRequest.no_fill)
                return;
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (!loaded)
                return;
            loaded = false;
            Console.WriteLine("AdMob interstitial shown");
            // OnAdClosed is raised inside Show, before it returns; in the real SDK it comes later,
            // when the player dismisses the ad.
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class RewardBasedVideoAd
    {
        static RewardBasedVideoAd instance;
        bool loaded;

        public static RewardBasedVideoAd Instance
        {
            get { return instance ?? (instance = new RewardBasedVideoAd()); }
        }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            if (AdRequest.no_fill)
            {
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs());
                return;
            }
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        /// <summary>
        /// The video is watched to the end: opening, started, rewarded, closed.
        /// </summary>
        public void Show()
        {
            if (!loaded)
                return;
            loaded = false;
            Console.WriteLine("AdMob rewarded video shown");
            // All four events fire inside Show, one after another, so the reward is always paid;
            // the real SDK raises them as the video plays and pays no reward for a video that is
            // skipped.
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            OnAdRewarded?.Invoke(this, new Reward());
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
