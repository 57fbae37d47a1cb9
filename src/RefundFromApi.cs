/*
 * Requests a refund record from the API one second after Start, but only if a token is present,
 * and applies it to the player. The callback parses the JSON into RefundJSON and passes it to
 * ApplyRefund. ApplyRefund grants the company name, money, crystals, prestige and car research,
 * then hands off to ApplyRefundForBuildings for building levels.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Newtonsoft.Json.Linq;

public class RefundFromApi : MonoBehaviour
{
    private void Start()
    {
        StartCoroutine(StartWithDelay(1f));
    }

    IEnumerator StartWithDelay(float delay)
    {
        yield return new WaitForSeconds(delay);

        if (Singleton<ApiManager>.Instance.HasToken())
        {
            Singleton<ApiManager>.Instance.GetRefund((JObject json) =>
            {
                // The JObject is turned back into text so that JsonUtility can fill the RefundJSON
                // fields by name.
                RefundJSON refund = JsonUtility.FromJson<RefundJSON>(json.ToString());
                ApplyRefund(refund);
            });
        }
    }

    private void ApplyRefund(RefundJSON refund)
    {
        if (!string.IsNullOrEmpty(refund.company_name))
        {
            Singleton<Player>.Instance.company = refund.company_name;
            SaveGame.SaveString("company", refund.company_name, false);
        }

        // Called before each of the two grants, so that each grant is preceded by its own call.
        Singleton<PaymentAnimation>.Instance.DoNotShowNextAnimation();
        Player.AddMoney(refund.money, 0f);
        Singleton<PaymentAnimation>.Instance.DoNotShowNextAnimation();
        Player.AddCrystals(refund.crystals, AnalyticsEvents.SourceOfCrystalEarnings.RefundFromApi);

        // Prestige is only ever raised: a refund level of 2 with current prestige 3 changes
        // nothing.
        if (Singleton<Player>.Instance.prestige < refund.prestige_level)
        {
            Player.SetPrestige(refund.prestige_level);
        }
        // Finishes car indices 0 to highest_car_researched minus one, so 3 finishes cars 0, 1 and
        // 2, and 0 finishes none.
        for (int i = 0; i < refund.highest_car_researched; i++)
        {
            StartCoroutine(Singleton<Production>.Instance.EndDevelopmentCoroutine(i, 0f));
        }

        ApplyRefundForBuildings(refund);
    }

	void ApplyRefundForBuildings(RefundJSON refund)
    {
        if (refund.highest_building_lvl >= 1)
        {
            StartCoroutine(Singleton<Sounds>.Instance.DisableSoundsForATime(2f));

            foreach (Stand stand in Singleton<ProductionController>.Instance.stands)
            {
                if (stand.state == StandState.Available || stand.state == StandState.Hidden)
                    stand.BuildingCompleted();
                
                // Upgrades one level per pass until the refund level or the cap is reached; level
                // 1 with target 4 runs three passes.
                while (stand.level < refund.highest_building_lvl && !stand.IsAtMaxLevel())
                    stand.UpgradingCompleted();
            }

            // Appearance updates are paused during the loop and applied once afterwards.
            Singleton<Parking>.Instance.appearance.updateAppearance = false;
            while (Singleton<Parking>.Instance.level < refund.highest_building_lvl && !Singleton<Parking>.Instance.IsAtMaxLevel())
                Singleton<Parking>.Instance.UpgradingCompleted();
            Singleton<Parking>.Instance.appearance.updateAppearance = true;
            Singleton<Parking>.Instance.appearance.UpdateAppearance();

            while (Singleton<Storehouse>.Instance.level < refund.highest_building_lvl && !Singleton<Storehouse>.Instance.IsAtMaxLevel())
                Singleton<Storehouse>.Instance.UpgradingCompleted();
        }
    }
}
