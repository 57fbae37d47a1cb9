/*
 * Satisfies the ICustomAds contract as a Unity component that performs no ad work. Initialization,
 * consent updates, banner display and hiding, and interstitial or reward-video requests all return
 * immediately. Each availability check returns false, and no banner usage is ever recorded, so
 * BannerAlreadyUsed stays false whether or not ResetBannerUsage is called. Callbacks passed in are
 * never invoked.
 */
using PririNo;
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;

namespace PririNo
{
    /// <summary>
    /// Class used for Applovin integration
    /// </summary>
    public class CustomAppLovin : MonoBehaviour, ICustomAds
    {

        public void InitializeAds(GDPRConsent gdprConsent, List<PlatformSettings> allPlatformSettings)
        {
        }

        public void ShowBanner(BannerPosition bannerPosition, BannerType bannerType, UnityAction<bool, BannerPosition, BannerType> OnBannerUsage)
        {
        }

        public void UpdateConsent(GDPRConsent gdprConsent)
        {
        }

        public bool BannerAlreadyUsed()
        {
            return false;
        }

        public void ShowRewardVideo(UnityAction<bool> OnRewardVideoAction)
        {
        }

        public void ShowInterstitial(UnityAction<string> OnInterstitialAccepted)
        {
        }

        public void ShowRewardVideo(UnityAction<bool, string> OnRewardVideoAction)
        {
        }

        public void ResetBannerUsage()
        {
        }

        public void HideBanner()
        {
        }

        public bool IsRewardVideoAvailable()
        {
            return false;
        }

        public bool IsBannerAvailable()
        {
            return false;
        }

        public bool IsInterstitialAvailable()
        {
            return false;
        }

        /// <summary>
        /// This overload declares no default value, so calling ShowInterstitial() with no argument
        /// on this type directly does not compile.
        /// </summary>
        public void ShowInterstitial(UnityAction OnInterstitialClosed)
        {
        }
    }
}
