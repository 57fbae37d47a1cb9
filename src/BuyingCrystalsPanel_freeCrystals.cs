/*
 * Grants the ad reward and provides the cooldown check used by both wait-time coroutines,
 * restarting them and saving the data after each watched ad.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Purchasing;

public partial class BuyingCrystalsPanel : Singleton<BuyingCrystalsPanel>
{
    public void FreeCrystals()
    {
        Singleton<Ads>.Instance.ShowAd(() =>
        {
            Player.AddCrystals(freeCrystalsReward,  AnalyticsEvents.SourceOfCrystalEarnings.Ad);
            Singleton<EarningsAnimatorManager>.Instance.PlayCurrencyEarnAnimation(freeCrystalsReward, PositionsConverter.GetMousePosition(), CurrencyAnimType.Crystals, CanvasType.AboveUI);
        
            data.adWasWatched += 1;
        
            // When the counter reaches three or more, a cooldown starts; the testing flag reads
            // the same value as minutes, giving two minutes instead of two hours.
            if (data.adWasWatched >= 3) {
                if(Singleton<Testing>.Instance.shorterTime) {
                    data.canReceiveFreeCrystals = Player.DateTimeUtcNow().AddMinutes(freeAdWaitTimeInHours);
                } else {
                    data.canReceiveFreeCrystals = Player.DateTimeUtcNow().AddHours(freeAdWaitTimeInHours);
                }
                StartCoroutine(UpdateFreeCrystalsButton());
                StartCoroutine(UpdateWaitTime());
            }
        
            Singleton<Player>.Instance.SaveBuyingCrystals(data);
            
            AnalyticsEvents.EventsManagerMethods.OnAdWasWatched("Zakładka kupowanie kryształów - darmowe kryształy");
        });
    }

    public bool CanReceiveFreeCrystals()
    {
        return data.canReceiveFreeCrystals <= Player.DateTimeUtcNow();
    }
}
