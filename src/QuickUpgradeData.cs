/*
 * Holds one upgrade's level, price growth and numeric effect, reading that effect from its
 * description text. The constructor uses a "%" or "s" suffix to choose how the value is shown.
 * GetPrice compounds the start price once per owned level. GetTitle puts the formatted one-level
 * reward into a localized title.
 */
using UnityEngine;

[System.Serializable]
public class QuickUpgradeData {
    public QuickUpgradeType type;
    public int era;
    public string title;
    public string description;
    public float feature;
    public QuickUpgradeFeatureType featureType;

    public int level;
    public int maxLevel;

    public long startPrice;
    public float priceMultiplierOrAddend;
    public bool multipliyPrice;
    public PayButtonType payButtonType;

    public QuickUpgradeData() {
    }

    public QuickUpgradeData(QuickUpgradeType type, int era, string title, string description, int maxLevel, long startPrice, float priceMultiplierOrAddend, PayButtonType payButtonType = PayButtonType.Money) {
        this.type = type;
        this.era = era;
        this.title = title;
        this.description = description;
        // "%" is checked before "s", and a description with an "s" anywhere counts as seconds, so
        // "1.5s" gives feature 1.5. float.Parse throws if the remaining text is not a number.
        if (description.Contains("%")) {
            featureType = QuickUpgradeFeatureType.Percent;
            feature = float.Parse(description.Replace("%", string.Empty));
        }
        else if (description.Contains("s")) {
            featureType = QuickUpgradeFeatureType.Seconds;
            feature = float.Parse(description.Replace("s", string.Empty));
        }
        else if (type == QuickUpgradeType.PlayersTapingPower) {
            featureType = QuickUpgradeFeatureType.NumberWithAFraction;
            feature = float.Parse(description);
        }
        else {
            featureType = QuickUpgradeFeatureType.Integer;
            feature = float.Parse(description);
        }

        this.maxLevel = maxLevel;
        this.startPrice = startPrice;
        this.priceMultiplierOrAddend = priceMultiplierOrAddend;
        this.payButtonType = payButtonType;
        // Money prices grow by multiplying, and other pay types grow by adding.
        multipliyPrice = payButtonType == PayButtonType.Money ? true : false;
    }

    public string GetUpgradeReward() {
        return GetProgressDescription(1);
    }

    public string GetProgressDescription() {
        if (level == 0)
            return string.Empty;
        return GetProgressDescription(level);
    }

    public float GetCurrentFeature(int currentLevel) {
        return feature * currentLevel;
    }

    public long GetPrice() {
        long price = startPrice;

        for (int i = 0; i < level; i++)
            price = System.Convert.ToInt64(multipliyPrice ? price * priceMultiplierOrAddend : price + priceMultiplierOrAddend);

        return price;
    }

    public string GetTitle() {
        string posiukuff = "<color=#0552FF>" + GetUpgradeReward() + "</color>";

        string trans = I2.Loc.LocalizationManager.GetTextTranslation(title);

        trans = trans.Replace("$", Sprites.moneySprite);

        // A "/1/" placeholder in the translation receives the colored reward; otherwise the reward
        // is appended after a colon.
        if (trans.Contains("/1/"))
            return trans.Replace("/1/", posiukuff);
        return trans + ": " + posiukuff;
    }

    public bool CanBuyLevel() {
        return level < maxLevel;
    }

    public float GetProgress() {
        // With maxLevel zero this gives NaN at level 0 and infinity above it.
        return (float)level / maxLevel;
    }

    string GetProgressDescription(int level) {
        string collar = string.Empty;
        if (featureType == QuickUpgradeFeatureType.Percent)
            collar = "%";
        else if (featureType == QuickUpgradeFeatureType.Seconds)
            collar = "s";

        // The value grows linearly with level, so level 3 of a "5%" upgrade shows "+15%". The "+"
        // depends on the base feature, not on this product.
        float feat = GetCurrentFeature(level);

        if (featureType == QuickUpgradeFeatureType.NumberWithAFraction)
            return (this.feature > 0 ? "+" : string.Empty) + feat.ToString("0.0#");
        return (this.feature > 0 ? "+" : string.Empty) + (featureType == QuickUpgradeFeatureType.Integer ? DisplayedAmount.GetDisplayedAmount(System.Convert.ToUInt64(feat)) : feat.ToString()) + collar;
    }
}
