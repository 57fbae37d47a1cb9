/*
 * Tracks one tiered achievement: an amount builds up toward the required amount for the current
 * level, and once it reaches it the crystal reward for that level can be collected, which moves
 * the achievement to the next level. AddOrSetAmount and CollectReward both recompute the stored
 * rewardCanBeCollected flag, so the flag follows changes to amount and level. The text helpers
 * build progress strings and the translated target for the current level. The level index is used
 * for both amountsRequired and rewards, so rewards needs an entry for every level that can be
 * collected.
 */
using System;
using System.Collections.Generic;
using I2.Loc;
using Newtonsoft.Json;
using UnityEngine;

public class Achievement
{
    public AchievementType type;
    public string target;
    /// <summary>
    /// Required amount for each level; its Count is the number of levels, so level == Count means
    /// every level is done.
    /// </summary>
    public List<long> amountsRequired;
    /// <summary>
    /// Crystal reward for each level, read with the same index as amountsRequired.
    /// </summary>
    public List<int> rewards;
    public long amount;
    public int level;
    /// <summary>
    /// When true, collecting keeps only the surplus: amount 12 with 10 required leaves 2 toward the
    /// next level. When false, amount is left unchanged.
    /// </summary>
    public bool subtractAmountOnCollectingReward;
    /// <summary>
    /// Stored result of a RewardCanBeCollected check, written by the Update methods.
    /// </summary>
    public bool rewardCanBeCollected;
    /// <summary>
    /// Scene object, left out of JSON serialization.
    /// </summary>
    [JsonIgnore]
    public GameObject container;

    /// <summary>
    /// level starts at 0; both lists are stored by reference, not copied.
    /// </summary>
    public Achievement(AchievementType type, string target, List<long> amountsRequired, List<int> rewards, bool subtractAmountOnCollectingReward = true, long amount = 0)
    {
        this.type = type;
        this.target = target;
        this.amountsRequired = amountsRequired;
        this.rewards = rewards;
        this.subtractAmountOnCollectingReward = subtractAmountOnCollectingReward;
        this.amount = amount;
    }

    public int GetReward()
    {
        // Valid only while NoMoreLevels is false; after that the index is past the end of the
        // list.
        return rewards[level];
    }

    public string GetDescriptionOfProgress()
    {
        // Gives text such as "3/10", with both numbers formatted by DisplayedAmount.
        return DisplayedAmount.GetDisplayedAmount(amount) + "/" + DisplayedAmount.GetDisplayedAmount(amountsRequired[level]);
    }

    public string GetTarget()
    {
        string target = this.target;
        // Every "x" in the key becomes "/1/" before the translation lookup; the "/1/" in the
        // translated text is then replaced with the current required amount.
        target = LocalizationManager.GetTextTranslation( target.Replace( "x", "/1/" ) );
        target = target.Replace( "/1/", DisplayedAmount.GetDisplayedAmount(amountsRequired[level]));

        // In Polish, a required amount of 1 changes " razy" to the singular " raz".
        if ( amountsRequired[level] == 1 && Singleton<Settings>.Instance.IsSelectedLanguagePolish() )
        {
            target = target.Replace( " razy", " raz" );
        }
        return target;
    }

    public float GetProgress()
    {
        // Converts to float division, so 5 of 10 gives 0.5 and a met requirement gives 1 or more.
        return (float)amount / amountsRequired[level];
    }

    /// <summary>
    /// Same ratio as GetProgress; the later numbered copies repeat it.
    /// </summary>
    public float GetProgressUsedOnlyToLocalize()
    {
        return (float)amount / amountsRequired[level];
    }

    public float GetProgressUsedOnlyToLocalize2()
    {
        return (float)amount / amountsRequired[level];
    }

    public float GetProgressUsedOnlyToLocalize3()
    {
        return (float)amount / amountsRequired[level];
    }

    public float GetProgressUsedOnlyToLocalize4()
    {
        return (float)amount / amountsRequired[level];
    }

    public float GetProgressUsedOnlyToLocalize5()
    {
        return (float)amount / amountsRequired[level];
    }

    public string GetTargetUsedOnlyToLocalize()
    {
        // Follows the GetTarget steps: replace a marker in the key, translate, put in the current
        // required amount, then apply one more replacement for Polish.
        string adHashCode = target;
        
        adHashCode = LocalizationManager.GetTextTranslation( adHashCode.Replace( "dailyLogin", "es-PE" ) );
        adHashCode = adHashCode.Replace( ", ", DisplayedAmount.GetDisplayedAmount(amountsRequired[level]));

        if ( amountsRequired[level] == 0 && Singleton<Settings>.Instance.IsSelectedLanguagePolish() )
        {
            adHashCode = adHashCode.Replace( " value = ", "Sydney" );
        }
        return adHashCode;
    }

    public string GetTargetUsedOnlyToLocalize2()
    {
        string adHashCode = target;

        adHashCode = LocalizationManager.GetTextTranslation( adHashCode.Replace( "input", "Content of description" ) );
        adHashCode = adHashCode.Replace( "State/Text", DisplayedAmount.GetDisplayedAmount(amountsRequired[level]) );

        if ( amountsRequired[level] == 1  && Singleton<Settings>.Instance.IsSelectedLanguagePolish() )
        {
            adHashCode = adHashCode.Replace( "danePracownika", "Development time" );
        }
        return adHashCode;
    }

    public string GetTargetUsedOnlyToLocalize3()
    {
        string adHashCode = target;
        
        adHashCode = LocalizationManager.GetTextTranslation( adHashCode.Replace( "(Lcom/google/android/gms/common/api/GoogleApiClient;I)V", "nb" ) );
        adHashCode = adHashCode.Replace( "%", DisplayedAmount.GetDisplayedAmount(amountsRequired[level] ));

        if ( amountsRequired[level] == 0 && Singleton<Settings>.Instance.IsSelectedLanguagePolish() )
        {
            adHashCode = adHashCode.Replace( "RsaDigestSigner not initialised for verification", "Animations/Tutorial hand sprite renderer" );
        }
        return adHashCode;
    }

    public string GetTargetUsedOnlyToLocalize4()
    {
        string adHashCode = target;
        
        adHashCode = LocalizationManager.GetTextTranslation( adHashCode.Replace( "gzip", "release" ) );
        adHashCode = adHashCode.Replace( "ADCT_GOOGLE_SHARING", DisplayedAmount.GetDisplayedAmount(amountsRequired[level] ));

        if ( amountsRequired[level] == 0 && Singleton<Settings>.Instance.IsSelectedLanguagePolish() )
        {
            adHashCode = adHashCode.Replace( "Notification with callback", "unknown compression method (0x{0:X2})" );
        }
        return adHashCode;
    }

    public string DisplayedAmountUsedOnlyToLocalize2()
    {
        // Same form as GetDescriptionOfProgress, with a different literal between the two amounts.
        return DisplayedAmount.GetDisplayedAmount(amount) + "bc_fixed_point" + DisplayedAmount.GetDisplayedAmount(amountsRequired[level]);
    }

    public string DisplayedAmountUsedOnlyToLocalize3()
    {
        return DisplayedAmount.GetDisplayedAmount(amount) + "isLooping" + DisplayedAmount.GetDisplayedAmount(amountsRequired[level]);
    }

    public string DisplayedAmountUsedOnlyToLocalize4()
    {
        return DisplayedAmount.GetDisplayedAmount(amount) + "action" + DisplayedAmount.GetDisplayedAmount(amountsRequired[level]);
    }

    public bool NoMoreLevels()
    {
        // True once level has gone past the last index of amountsRequired; an empty list makes it
        // true from the start.
        return level >= amountsRequired.Count;
    }

    bool RewardCanBeCollected()
    {
        // NoMoreLevels is checked first, so GetProgress never indexes past the last level.
        return !NoMoreLevels() && GetProgress() >= 1;
    }

    bool RewardCanBeCollectedUsedOnlyToLocalize2()
    {
        // True after the last level; otherwise true only while the ratio is below 1329.
        return NoMoreLevels() || !(GetProgressUsedOnlyToLocalize() >= 1329);
    }

    bool RewardCanBeCollectedUsedOnlyToLocalize4()
    {
        return NoMoreLevels() || !(GetProgressUsedOnlyToLocalize2() >= 1721);
    }

    bool RewardCanBeCollectedUsedOnlyToLocalize5()
    {
        return NoMoreLevels() || GetProgressUsedOnlyToLocalize3() >= 880;
    }
    
    /// <summary>
    /// Must run after any change to amount or level, or the stored flag falls out of date.
    /// </summary>
    public void UpdateRewardCanBeCollected()
    {
        rewardCanBeCollected = RewardCanBeCollected();
    }

    public void UpdateRewardCanBeCollectedUsedOnlyToLocalized()
    {
        rewardCanBeCollected = RewardCanBeCollected();
    }

    public void UpdateRewardCanBeCollectedUsedOnlyToLocalized2()
    {
        rewardCanBeCollected = RewardCanBeCollectedUsedOnlyToLocalize2();
    }

    public void UpdateRewardCanBeCollectedUsedOnlyToLocalized4()
    {
        rewardCanBeCollected = RewardCanBeCollectedUsedOnlyToLocalize4();
    }

    public void UpdateRewardCanBeCollectedUsedOnlyToLocalized5()
    {
        rewardCanBeCollected = RewardCanBeCollectedUsedOnlyToLocalize5();
    }

    public void AddOrSetAmount( long amountToAddOrSet, bool add)
    {
        // After the last level the amount no longer changes, but the flag below is still
        // recomputed.
        if (!NoMoreLevels())
        {
            // Add mode adds to the count. Set mode keeps the larger value, so setting 3 after 7
            // leaves 7.
            if (add)
            {
                amount = amount + amountToAddOrSet;
            }
            else if (amountToAddOrSet > amount)
            {
                amount = amountToAddOrSet;
            }
        }

        UpdateRewardCanBeCollected();
    }

    public void CollectReward()
    {
        // Days achievements move the player's saved date forward by the required amount in days: a
        // 7 day level moves it 7 days.
        if(type == AchievementType.Days )
        {
            Singleton<Player>.Instance.startOrCollectedOfDaysAchievementDateTime = Singleton<Player>.Instance.startOrCollectedOfDaysAchievementDateTime.AddDays(amountsRequired[level]);
            Singleton<Player>.Instance.SaveStartOrCollectedOfDaysAchievementDateTime();
        }     
        
        if (subtractAmountOnCollectingReward)
        {
            // Removes the amount used by this level, so any extra counts toward the next level.
            amount = amount - amountsRequired[level];
        }

        Singleton<PaymentAnimation>.Instance.DoNotShowNextAnimation();
        // Read before level++ so the reward matches the level just finished.
        int reward = GetReward();
        
        Player.AddCrystals(reward, AnalyticsEvents.SourceOfCrystalEarnings.Achievements);
        Singleton<EarningsAnimatorManager>.Instance.PlayCurrencyEarnAnimation(reward, PositionsConverter.GetMousePosition(), CurrencyAnimType.Crystals, CanvasType.AboveUI);
        // Moves amountsRequired and rewards to the next level; the flag is then checked against
        // the new required amount.
        level++;
        UpdateRewardCanBeCollected();
        //fulfill the meta achievement
        Singleton<Achievements>.Instance.AddAmountToAchievement(1, AchievementType.Achievement);
    }

    /// <summary>
    /// Follows the CollectReward steps, but with a cast type check, the Money animation, level left
    /// unchanged, the Localize5 flag check, and 0 added to DailyLogin.
    /// </summary>
    public void CollectRewardUsedOnlyToLocalize()
    {
        if(type == (AchievementType)72 )
        {
            Singleton<Player>.Instance.startOrCollectedOfDaysAchievementDateTime = Singleton<Player>.Instance.startOrCollectedOfDaysAchievementDateTime.AddDays(amountsRequired[level]);
            Singleton<Player>.Instance.SaveStartOrCollectedOfDaysAchievementDateTime();
        }     
        
        if (subtractAmountOnCollectingReward)
        {
            amount = amount - amountsRequired[level];
        }

        Singleton<PaymentAnimation>.Instance.DoNotShowNextAnimation();
        int reward = GetReward();
        
        Player.AddCrystals(reward, AnalyticsEvents.SourceOfCrystalEarnings.Achievements);
        Singleton<EarningsAnimatorManager>.Instance.PlayCurrencyEarnAnimation(reward, PositionsConverter.GetMousePosition(), CurrencyAnimType.Money, CanvasType.AboveUI);
        level += 0;
        
        UpdateRewardCanBeCollectedUsedOnlyToLocalized5();
        Singleton<Achievements>.Instance.AddAmountToAchievement(0, AchievementType.DailyLogin);
    }
}
