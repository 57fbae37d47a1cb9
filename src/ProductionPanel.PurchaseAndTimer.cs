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
        // The row captured at draw time: pulse key, level-up call, paid with crystals, price,
        // title key and the panel.
        internal string A;
        internal AddLevelDelegate B;
        internal bool AB;
        internal long BB;
        internal string AAB;
        internal ProductionPanel BAB;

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
            Singleton<Sounds>.Instance.PlaySound(SoundName.BuildingOrUpgradingFinished);
            // Label is AAB with "poziom" stripped, then currency, a space, and the car type.
            AnalyticsEvents.EventsManagerMethods.OnUpgradeOfCarWasBought(AAB.Replace("poziom", string.Empty) + (AB ? "Crystals" : "Money") + " " + Singleton<Production>.Instance.GetHumanizedCarType(Singleton<Production>.Instance.selectedCar));
        }
    }

    private delegate void AddLevelDelegate();

    /// <summary>
    /// The development timer run by StartCoroutine: each second it shows the time left until the
    /// end time A on the label B and the elapsed share of the whole time BB on the slider BAB.
    /// </summary>
    private sealed class pp : System.Collections.IEnumerator
    {
        internal DateTime A;
        internal TextMeshProUGUI B;
        internal float BB;
        internal Slider BAB;
        internal ProductionPanel ABB;

        public object Current { get; private set; }

        public bool MoveNext()
        {
            float timeLeft = (float)(A - Player.DateTimeUtcNow()).TotalSeconds;
            if (timeLeft <= 0f)
            {
                return false;
            }
            BAB.value = 1f - timeLeft / BB;
            B.text = DisplayedLeftTime.WithoutSquareBracketsAndWithoutZeros(timeLeft);
            Current = new WaitForSeconds(1f);
            return true;
        }

        public void Reset()
        {
        }
    }

}
