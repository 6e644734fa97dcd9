// Stand-in for the Heyzap ad SDK: an ad service, not rebuilt. No network and no ads: each call prints
// what an ad would show. A rewarded video is ready only after Fetch and Show uses it up; the display
// listener hears how it ended only when the host calls HZIncentivizedAd.End.
using UnityEngine;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;
        public static void Start(string publisherId, int flags) => Engine.Log("ads: SDK started for " + publisherId);
        public static void ShowMediationTestSuite() => Engine.Log("ads: mediation test suite shown");
    }

    public static class HZInterstitialAd
    {
        public static void Show() => Engine.Log("ads: interstitial shown");
    }

    public class HZBannerShowOptions
    {
        public const string POSITION_TOP = "top";
        public string Position;
    }

    public static class HZBannerAd
    {
        public static void ShowWithOptions(HZBannerShowOptions options) => Engine.Log("ads: banner shown at " + options.Position);
        public static void Hide() => Engine.Log("ads: banner hidden");
    }

    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);

        static bool ready, playing;
        static AdDisplayListener listener;

        public static void Fetch()
        {
            ready = true;
            Engine.Log("ads: rewarded video fetched");
        }

        public static bool IsAvailable() => ready;

        public static void Show()
        {
            if (!ready)
            {
                Engine.Log("ads: no rewarded video to show");
                return;
            }
            ready = false;
            playing = true;
            Engine.Log("ads: rewarded video playing");
        }

        public static void SetDisplayListener(AdDisplayListener displayListener) => listener = displayListener;

        /// <summary>The host's part: the playing video is watched to its end, or closed early.</summary>
        public static void End(bool watched)
        {
            if (!playing)
            {
                Engine.Log("ads: no rewarded video playing");
                return;
            }
            playing = false;
            Engine.Log(watched ? "ads: rewarded video watched to its end" : "ads: rewarded video closed early");
            listener?.Invoke(watched ? "incentivized_result_complete" : "incentivized_result_incomplete", "default");
        }
    }
}
