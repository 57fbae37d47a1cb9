/*
 * Exposes the ICustomAds operations on a Unity component while carrying out none of them. Setup,
 * consent updates, banner display, interstitials and reward videos return immediately, and every
 * availability check as well as BannerAlreadyUsed returns false. No state is kept between calls,
 * so call order does not matter, and supplied callbacks are never called back.
 */
using PririNo;
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using UnityEngine.UI;

namespace PririNo
{
    /// <summary>
    /// Class used for Heyzap integration
    /// </summary>
    public class CustomHeyzap : MonoBehaviour, ICustomAds
    {
        public void InitializeAds(GDPRConsent gdprConsent, List<PlatformSettings> allPlatformSettings)
        {
        }

        public void ShowBanner(BannerPosition bannerPosition, BannerType bannerType, UnityAction<bool, BannerPosition, BannerType> OnBannerAction)
        {
        }

        public void UpdateConsent(GDPRConsent gdprConsent)
        {
        }

        /// <summary>
        /// Defaulting to null lets ShowInterstitial() be called bare, whereas an explicit null
        /// argument would not pick between this and the string-callback overload.
        /// </summary>
        public void ShowInterstitial(UnityAction OnInterstitialClosed = null)
        {
        }

        public void ShowInterstitial(UnityAction<string> OnInterstitialAccepted)
        {
        }

        public void ShowRewardVideo(UnityAction<bool, string> OnRewardVideoAction)
        {
        }

        public void ShowRewardVideo(UnityAction<bool> OnRewardVideoAction)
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

        public void ResetBannerUsage()
        {
        }

        public bool IsInterstitialAvailable()
        {
            return false;
        }

        public void HideBanner()
        {
        }

        public bool BannerAlreadyUsed()
        {
            return false;
        }
    }
}
