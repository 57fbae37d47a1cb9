using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using TMPro;
using DG.Tweening;
using Newtonsoft.Json;

public partial class ProductionPanel : Singleton<ProductionPanel>
{
    private sealed partial class UpgradePurchase
    {
        // The row captured at draw time.
        internal string pulseKey;
        internal AddLevelDelegate addLevel;
        internal bool paidWithCrystals;
        internal long price;
        internal string titleKey;
        internal ProductionPanel panel;

        /// <summary>
        /// Completes a car upgrade purchase: records the level, applies it, charges the chosen
        /// currency, then refreshes the upgrades panel and reports analytics.
        /// </summary>
        internal void Buy()
        {
            panel.pendingPulseKeys.Add(pulseKey);
            addLevel.Invoke();
            // paidWithCrystals picks the currency; the analytics label uses the same flag, so both
            // stay consistent.
            if (paidWithCrystals)
            {
                Player.SubtractCrystals(price);
            }
            else
            {
                Player.SubtractMoney(price);
            }
            Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.UpgradesOfCar);
            Singleton<Sounds>.Instance.PlaySound(SoundName.BuildingOrUpgradingFinished);
            // Label is titleKey with "poziom" stripped, then currency, a space, and the car type.
            AnalyticsEvents.EventsManagerMethods.OnUpgradeOfCarWasBought(titleKey.Replace("poziom", string.Empty) + (paidWithCrystals ? "Crystals" : "Money") + " " + Singleton<Production>.Instance.GetHumanizedCarType(Singleton<Production>.Instance.selectedCar));
        }
    }

    private delegate void AddLevelDelegate();

    /// <summary>
    /// The development timer run by StartCoroutine: each second it shows the time left until
    /// endTime on timeLeftText and the elapsed share of duration on the slider.
    /// </summary>
    private sealed class DevelopmentTimer : System.Collections.IEnumerator
    {
        internal DateTime endTime;
        internal TextMeshProUGUI timeLeftText;
        internal float duration;
        internal Slider slider;
        internal ProductionPanel panel;

        public object Current { get; private set; }

        public bool MoveNext()
        {
            float timeLeft = (float)(endTime - Player.DateTimeUtcNow()).TotalSeconds;
            if (timeLeft <= 0f)
            {
                return false;
            }
            slider.value = 1f - timeLeft / duration;
            timeLeftText.text = DisplayedLeftTime.WithoutSquareBracketsAndWithoutZeros(timeLeft);
            Current = new WaitForSeconds(1f);
            return true;
        }

        public void Reset()
        {
        }
    }

}
