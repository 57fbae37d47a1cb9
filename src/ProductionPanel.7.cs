using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using TMPro;
using DG.Tweening;
using Newtonsoft.Json;

public partial class ProductionPanel : Singleton<ProductionPanel>
{
    private sealed partial class pq
    {
        /// <summary>
        /// Completes a car upgrade purchase: records the level, applies it, charges the chosen
        /// currency, then refreshes the upgrades panel and reports analytics.
        /// </summary>
        internal void bgx()
        {
            BAB.B.Add(A);
            B.Invoke();
            // AB picks the currency; the analytics label uses the same flag, so both stay
            // consistent.
            if (AB)
            {
                Player.SubtractCrystals(BB);
            }
            else
            {
                Player.SubtractMoney(BB);
            }
            Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.UpgradesOfCar);
            Singleton<Sounds>.Instance.PlaySound(SoundName.CarUpgradeBought);
            // Label is AAB with "poziom" stripped, then currency, a space, and the car type.
            AnalyticsEvents.EventsManagerMethods.OnUpgradeOfCarWasBought(AAB.Replace("poziom", string.Empty) + (AB ? "Crystals" : "Money") + " " + Singleton<Production>.Instance.GetHumanizedCarType(Singleton<Production>.Instance.selectedCar));
        }
    }

    private delegate void AddLevelDelegate();

}
