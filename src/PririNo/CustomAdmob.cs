/*
 * Implements ICustomAds as a Unity component in which every member does nothing. Initialization,
 * consent, banner and ad-display calls return at once, and every availability or usage query
 * returns false. No callback handed to it is ever invoked, so a caller waiting on one will not be
 * resumed.
 */
using PririNo;
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using System;

namespace PririNo
{
    public class CustomAdmob : MonoBehaviour, ICustomAds
    {
        public void InitializeAds(GDPRConsent gdprConsent, List<PlatformSettings> allPlatformSettings)
        {
        }
        public void ShowBanner(BannerPosition bannerPosition, BannerType bannerType, UnityAction<bool, BannerPosition, BannerType> OnBannerAction)
        {
        }

        public void HideBanner()
        {
        }

        public bool IsBannerAvailable()
        {
            return false;
        }

        public bool BannerAlreadyUsed()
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

        /// <summary>
        /// The default lets callers write ShowInterstitial() with no argument, while a literal null
        /// argument would match both overloads and fail to compile.
        /// </summary>
        public void ShowInterstitial(UnityAction OnInterstitialClosed = null)
        {
        }

        public void ShowInterstitial(UnityAction<String> OnInterstitialClosed)
        {
        }

        public bool IsRewardVideoAvailable()
        {
            return false;
        }

        public void ShowRewardVideo(UnityAction<bool, String> OnRewardVideoAction)
        {
        }
        public void ShowRewardVideo(UnityAction<bool> OnRewardVideoAction)
        {
        }

        public void UpdateConsent(GDPRConsent gdprConsent)
        {
        }
    }
}
