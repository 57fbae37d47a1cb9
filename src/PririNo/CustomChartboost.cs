/*
 * Provides an ICustomAds Unity component whose members all return without side effects: nothing is
 * initialized, no consent is stored, no banner or ad is shown, and each query answers false. A
 * caller that routes its ad requests here should treat every format as unavailable, since none of
 * the UnityAction callbacks it supplies will fire.
 */
using PririNo;
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;

namespace PririNo
{
    /// <summary>
    /// Class used for Chartboost integration
    /// </summary>
    public class CustomChartboost : MonoBehaviour, ICustomAds
    {

        public void InitializeAds(GDPRConsent gdprConsent, List<PlatformSettings> allPlatformSettings)
        {
        }

        public void UpdateConsent(GDPRConsent gdprConsent)
        {
        }

        public void ShowBanner(BannerPosition bannerPosition, BannerType bannerType, UnityAction<bool, BannerPosition, BannerType> OnBannerUsage)
        {
        }

        /// <summary>
        /// The null default allows a no-argument call, but passing null explicitly is ambiguous
        /// against the UnityAction&lt;string&gt; overload below.
        /// </summary>
        public void ShowInterstitial(UnityAction OnInterstitialClosed = null)
        {
        }

        public void ShowInterstitial(UnityAction<string> OnInterstitialAccepted)
        {
        }

        public void ResetBannerUsage()
        {
        }

        public void ShowRewardVideo(UnityAction<bool, string> OnRewardVideoAction)
        {
        }

        public void ShowRewardVideo(UnityAction<bool> OnRewardVideoAction)
        {
        }

        public void HideBanner()
        {
        }

        public bool BannerAlreadyUsed()
        {
            return false;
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

    }
}
