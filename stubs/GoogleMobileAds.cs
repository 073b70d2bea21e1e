// Stand-in for the mobile ads service: banners go up and down, and a rewarded video fills at
// once and plays to its end. It is not the service.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api {

    public enum AdSize { Banner }
    public enum AdPosition { Bottom }

    public static class MobileAds {
        public static void Initialize(string appId) { }
    }

    public class AdRequest {
        public class Builder {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class BannerView {
        // The banners that are up, for the screen.
        public static readonly List<BannerView> shown = new List<BannerView>();
        public readonly AdPosition position;

        public BannerView(string unit, AdSize size, AdPosition position) { this.position = position; }

        public void LoadAd(AdRequest request) { shown.Add(this); }
        public void Destroy() { shown.Remove(this); }
    }

    public class Reward { }

    public class RewardBasedVideoAd {
        public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();
        public event EventHandler<Reward> OnAdRewarded;
        bool loaded;

        public void LoadAd(AdRequest request, string unit) { loaded = true; }
        public bool IsLoaded() { return loaded; }

        public void Show() {
            loaded = false;
            OnAdRewarded?.Invoke(this, new Reward());
        }
    }
}
