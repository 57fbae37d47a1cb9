// Stands in for the PririNo ad-mediation package's ICustomAds, the interface of the in-tree
// Custom* ad classes. It is compiled into the game's assembly, not into Stubs, because it names
// the game's own GDPRConsent, BannerPosition and BannerType enums (src/Enums.cs).
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace PririNo
{
    public interface ICustomAds
    {
        void InitializeAds(GDPRConsent consent, List<PlatformSettings> platformSettings);
        void UpdateConsent(GDPRConsent consent);
        void ShowBanner(BannerPosition position, BannerType type, UnityAction<bool, BannerPosition, BannerType> DisplayResult);
        void HideBanner();
        bool IsBannerAvailable();
        bool BannerAlreadyUsed();
        void ResetBannerUsage();
        bool IsInterstitialAvailable();
        void ShowInterstitial(UnityAction InterstitialClosed = null);
        void ShowInterstitial(UnityAction<string> InterstitialClosed);
        bool IsRewardVideoAvailable();
        void ShowRewardVideo(UnityAction<bool> CompleteMethod);
        void ShowRewardVideo(UnityAction<bool, string> CompleteMethod);
    }
}
