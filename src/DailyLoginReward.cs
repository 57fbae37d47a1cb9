/*
 * Tracks one daily login reward: its state, prizes, unlock time, and frame and tick objects, which
 * JSON skips. Collect marks it collected, pays money and crystals with earn animations, refreshes
 * the visuals and counts toward the daily login achievement.
 */
using Newtonsoft.Json;
using System;
using UnityEngine;

public class DailyLoginReward
{
    public RewardState state;
    public int moneyPrizeMultiplier;
    public long crystalsPrize;
    public long fansPrize;
    public DateTime nearestTimeWhenPlayerCanCollectReward;
    [JsonIgnore] public GameObject frame;
    [JsonIgnore] public GameObject tick;

    public bool IsRewardMoney() => !(moneyPrizeMultiplier == 0);

    /// <summary>
    /// Collectable only while still CantCollectYet and once its unlock time has passed;
    /// WillCanCollect covers the same state before that time.
    /// </summary>
    public bool CanCollect() => state == RewardState.CantCollectYet && nearestTimeWhenPlayerCanCollectReward <= Player.DateTimeUtcNow();

    public bool WillCanCollect() => state == RewardState.CantCollectYet && nearestTimeWhenPlayerCanCollectReward > Player.DateTimeUtcNow();

    public void SetState(RewardState state)
    {
        this.state = state;
    }

    public void Collect()
    {
        SetState(RewardState.Collected);
        long money = Money();
        if (money > 0L)
        {
            // Suppresses the next payment animation so only the earn animation at the pointer
            // plays.
            Singleton<PaymentAnimation>.Instance.DoNotShowNextAnimation();
            Player.AddMoney(money, 0f);
            Singleton<EarningsAnimatorManager>.Instance.PlayCurrencyEarnAnimation(money, PositionsConverter.GetMousePosition(), CurrencyAnimType.Money, CanvasType.AboveUI);
        }
        
        if (crystalsPrize > 0L)
        {
            Singleton<PaymentAnimation>.Instance.DoNotShowNextAnimation();
            Player.AddCrystals(crystalsPrize, AnalyticsEvents.SourceOfCrystalEarnings.DailyLogin);
            Singleton<EarningsAnimatorManager>.Instance.PlayCurrencyEarnAnimation(crystalsPrize, PositionsConverter.GetMousePosition(), CurrencyAnimType.Crystals, CanvasType.AboveUI);
        }
        
        UpdateAppearance();
        Singleton<Achievements>.Instance.AddAmountToAchievement(1L, AchievementType.DailyLogin);
    }

    public void UpdateAppearance()
    {
        // The tick also shows on every reward once DailyLogin reports that all were collected.
        tick.SetActive(state == RewardState.Collected || Singleton<DailyLogin>.Instance.AllRewardsWereCollected());
        frame.SetActive(state == RewardState.CanCollect);
    }

    /// <summary>
    /// A fifth of the priciest developed car's price, plus a tenth of that per prestige, times the
    /// multiplier; with price 1000, prestige 3 and multiplier 2 this gives (200 + 600/10) * 2 =
    /// 520.
    /// </summary>
    public long Money() => ((Singleton<Production>.Instance.GetPriceOfDevelopmentOfMostExpensiveDevelopedCar() / 5) + Singleton<Player>.Instance.GetPrestige() * (Singleton<Production>.Instance.GetPriceOfDevelopmentOfMostExpensiveDevelopedCar() / 5) / 10) * moneyPrizeMultiplier;
}
