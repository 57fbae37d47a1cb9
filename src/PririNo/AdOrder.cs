using System.Collections.Generic;
using System;
using UnityEngine;

namespace PririNo
{
    /// <summary>
    /// Container for advertisers
    /// </summary>
    [Serializable]
    public class AdOrder
    {
        /// <summary>
        /// Banner ad mediation
        /// </summary>
        public SupportedMediation bannerMediation;

        /// <summary>
        /// Interstitial ad mediation
        /// </summary>
        public SupportedMediation interstitialMediation;

        /// <summary>
        /// reward ad mediation
        /// </summary>
        public SupportedMediation rewardedMediation;

        /// <summary>
        /// List of mediation settings
        /// </summary>
        public List<MediationSettings> advertisers = new List<MediationSettings>();
    }
}
