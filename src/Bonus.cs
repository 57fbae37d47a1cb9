/*
 * Describes one buyable bonus from its fixed settings, plus the level and end date read from the
 * Player singleton when it is built. Price, total improvement and description text are worked out
 * on demand from level, feature and dropMultiplier.
 */
using System;

public class Bonus
{
    public readonly string title;
    public readonly string description;
    public readonly BonusType type;
    public readonly BonusPriceType priceType;
    public readonly int price;
    public int level;
    public readonly int? maxLevel;
    public bool isMaxLevel;
    public DateTime endDate;
    public long moneyPrice;
    public readonly float feature;
    public readonly bool isPermanent;
    readonly bool _descriptionContainsKeyWord;
    readonly bool _descriptionContainsPercent;
    float dropMultiplier;
    public bool MaxLevel()
    {
        // False when maxLevel is null, since isMaxLevel is then false and comparing with null
        // gives false.
        return (isMaxLevel && (type == BonusType.Integer || type == BonusType.Percent) && level >= maxLevel);
    }
    public bool ShouldDisplayDescriptionOfAddedImprovement()
    {
        return (type == BonusType.Integer || type == BonusType.Percent) && level > 0;
    }
    public string GetDescriptionOfAddedImprovement(bool useLevel = true)
    {
        string description = string.Empty;
        // With both flags set, feature 5 and level 3 give "+15%", while useLevel false gives
        // "+5%".
        description += (_descriptionContainsKeyWord ? "+" : string.Empty) + (feature * (useLevel ? level : 1)) + (_descriptionContainsPercent ? "%" : string.Empty);
        return description;
    }
    public bool ShouldDisplayRemainingTime()
    {
        return type == BonusType.BonusToEarnings && endDate >= DateTime.UtcNow;
    }
    public float GetImprovement()
    {
        return feature * level;
    }
    public int GetPrice()
    {
        // Multiplied pricing is price * dropMultiplier^level (100 * 1.5^2 = 225). Added pricing is
        // price + level * dropMultiplier (100 + 3 * 20 = 160). Convert.ToInt32 rounds halves to
        // even.
        if (priceType == BonusPriceType.EachSubsequentAmountOfCrystalsIsMultiplied)
        {
            return GetPrice(dropMultiplier);
        }
        else if (priceType == BonusPriceType.EachSubsequentAmountOfCrystalsIsAdded)
        {
            return Convert.ToInt32(price + level * dropMultiplier);
        }
        return price;
    }
    public Bonus(string title, string description, BonusType type, BonusPriceType priceType, int price, int? maxLevel, float feature, float dropMultiplier = 0)
    {
        this.title = title;
        this.description = description;
        this.type = type;
        this.priceType = priceType;
        this.price = price;
        // Only title, description, type, priceType and price are set when this is passed to the
        // Player lookups.
        level = Singleton<Player>.Instance.GetBonusLevel(this);
        this.maxLevel = maxLevel;
        isMaxLevel = maxLevel != null;
        endDate = Singleton<Player>.Instance.GetBonusEndDate(this);
        this.feature = feature;
        // The "/1/" marker sets both the plus and the percent flag.
        _descriptionContainsKeyWord = description.Contains("+") || description.Contains("/1/");
        _descriptionContainsPercent = description.Contains("%") || description.Contains("/1/") || description.Contains("czas przygotowania produktu");
        isPermanent = title.Contains("permanentnie");
        this.dropMultiplier = dropMultiplier;
    }
    int GetPrice(float dropMultiplier)
    {
        return Convert.ToInt32(price * Math.Pow(dropMultiplier, level));
    }
}
