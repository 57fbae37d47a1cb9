/*
 * Keeps the catalog of quick upgrades spread over ten eras, works out the current era and the
 * combined effect of each upgrade type, and records purchases. On Start it takes the saved data
 * from Player and rebuilds the 56-entry catalog when the saved count differs, carrying levels over
 * by type, era and pay type. It then runs a one-time crystal-count conversion, saves, and fires a
 * loading-completed event. The other methods read or change that shared QUdata, so they depend on
 * Start having run. A purchase raises a level, adds one to the piggy bank crystal count, saves,
 * and for crystal-paid upgrades flies a pooled crystal icon to the panel's safe.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Singleton, so other code reaches it through Instance; it links saved data, the upgrades panel,
/// combo and analytics.
/// </summary>
public class QuickUpgrades : Singleton<QuickUpgrades>
{
    #region Fields

    /// <summary>
    /// Cumulative level thresholds between eras: the sum from GetSumOfUpgrades must exceed an entry
    /// to move past it. With nine entries, GetEra returns 1 to 10, matching maxEra.
    /// </summary>
    readonly List<int> eras = new List<int>
    {
        45,
        125,
        225,
        360,
        465,
        555,
        585,
        675,
        790
    };

    public List<UpgradeSprite> upgradeSprites;
    public const int maxEra = 10;
    /// <summary>
    /// Refreshed only as a side effect of GetEra, so read it after calling that method; once every
    /// threshold is passed it is zero or negative.
    /// </summary>
    public int missingUpgradesForNextEra { get; private set; }

    #endregion

    #region privateFields

    /// <summary>
    /// Passed to CurvedPathAnimation.Animate for every crystal flight.
    /// </summary>
    float _crystalAnimSpeed = 1f;
    /// <summary>
    /// Every crystal tween started by AddCrystalsToPiggyBankAnim, kept so KillAllAnims can stop
    /// them; entries are removed only by KillAllAnims.
    /// </summary>
    List<Tween> _currencyAnims = new List<Tween>();
    
    /// <summary>
    /// Persistent upgrade state owned by Player; assigned in Start, so every public method needs
    /// Start to have run first.
    /// </summary>
    QuickUpgradesData QUdata;
    /// <summary>
    /// Staging list that Start fills through AddUpgrade before it replaces QUdata.upgrades.
    /// </summary>
    List<QuickUpgradeData> upgrades = new List<QuickUpgradeData>();

    [SerializeField] CurrencyAnimationImage _currencyAnimationImagePrefab;
    [SerializeField] Sprite _crystalsCurrencySprite;

    #endregion

    /// <summary>
    /// Walks the thresholds in order, counting how many the sum has passed, and stores the gap to
    /// the first one not passed. E.g. sum 45: 45 &gt;= 45 stops at once, giving era 1 with 1
    /// missing. Sum 46: the first threshold is passed, then 125 &gt;= 46 stops, giving era 2 with
    /// 80 missing.
    /// </summary>
    public int GetEra()
    {
        var sum = GetSumOfUpgrades();

        var era = 0;
        for (var i = 0; i < eras.Count; i++)
        {
            // Set before the check, so it holds the value for whichever threshold ends the loop,
            // or for the last one if none does.
            missingUpgradesForNextEra = eras[i] - sum + 1;
            if (eras[i] >= sum)
            {
                break;
            }

            era++;
        }

        // era counts passed thresholds, so adding one makes the first era 1.
        return era + 1;
    }

    /// <summary>
    /// Entry count of the catalog built in Start: six entries for each of eras 1 to 6 and five for
    /// each of eras 7 to 10. A saved list of any other size triggers a rebuild.
    /// </summary>
    const int upgradesCount = 56;

    /// <summary>
    /// Sums GetCurrentFeature at the current level across every entry of the type, over all eras
    /// and both pay types. For percent types, the sum becomes a multiplier: a sum of 5 gives 1.05,
    /// and with isNegative 0.95. isAbs is applied before isNegative, so both together give minus
    /// the absolute value.
    /// </summary>
    public float GetUpgrade(QuickUpgradeType type, bool isAbs = false, bool isNegative = false)
    {
        // True when any entry of the type is a percent feature; ComboMultiplier and
        // SuperPlaneChances are excluded, so they always get the raw sum.
        var isBooleanFeature = QUdata.upgrades.Any(upgrade => upgrade.type == type && upgrade.featureType == QuickUpgradeFeatureType.Percent)
                               && type != QuickUpgradeType.ComboMultiplier
                               && type != QuickUpgradeType.SuperPlaneChances;

        // A sum over no matching entries is 0, so a type with no entries returns 0.
        var sumOfPositiveFeatures = QUdata.upgrades
                                      .Where(upgrade => upgrade.type == type)
                                      .Sum(upgrade => upgrade.GetCurrentFeature(upgrade.level));

        if (isAbs)
        {
            sumOfPositiveFeatures = Math.Abs(sumOfPositiveFeatures);
        }

        if (isNegative)
        {
            sumOfPositiveFeatures *= -1;
        }


        return isBooleanFeature ? 1 + (sumOfPositiveFeatures / 100) : sumOfPositiveFeatures;
    }

    /// <summary>
    /// Every purchase, whatever its pay type, adds one to collectedCrystals. Save runs before the
    /// animation, the combo refresh and the analytics call, so the new level is already persisted
    /// if any of those later steps throws.
    /// </summary>
    public void BuyLevel(QuickUpgradeData data)
    {
        data.level++;
        QUdata.collectedCrystals++;

        Save();

        if (data.payButtonType == PayButtonType.Crystals)
        {
            AddCrystalsToPiggyBankAnim();
        }

        // Combo is asked to recompute its percent only after the level has changed.
        if (data.type == QuickUpgradeType.ComboMultiplier)
        {
            Combo.Instance.UpdatePercent();
        }

        // The analytics label is the title, plus the pay type for income upgrades, followed by the
        // era.
        AnalyticsEvents.EventsManagerMethods.OnQuickUpgradeWasBought(GetUpgradeEventTitle(data) + " era " + data.era);
    }
    
    /// <summary>
    /// An era's two IncomeMultiplier entries can share a title, so the pay type is appended to tell
    /// them apart in analytics.
    /// </summary>
    string GetUpgradeEventTitle(QuickUpgradeData data)
    {
        if (data.type == QuickUpgradeType.IncomeMultiplier)
        {
            return data.title + " " + data.payButtonType;
        }

        return data.title;
    }

    /// <summary>
    /// Counts catalog entries in an era, leaving out RawMaterialPrices and StorehouseCapacity
    /// entries; e.g. era 1 has six entries and gives 5.
    /// </summary>
    public int UpgradesInEra(int era)
    {
        return QUdata.upgrades
                     .Count(upgrade => upgrade.era == era
                                 && upgrade.type != QuickUpgradeType.RawMaterialPrices
                                 && upgrade.type != QuickUpgradeType.StorehouseCapacity);
    }

    /// <summary>
    /// Total levels bought with anything but crystals; this drives GetEra and the one-time crystal
    /// conversion.
    /// </summary>
    public int GetSumOfUpgrades()
    {
        return QUdata.upgrades.Where(upgrade => upgrade.payButtonType != PayButtonType.Crystals).Sum(upgrade => upgrade.level);
    }

    /// <summary>
    /// Indexes QUdata.upgrades in catalog order; an out-of-range index makes the List indexer
    /// throw.
    /// </summary>
    public QuickUpgradeData GetUpgradeData(int index)
    {
        return QUdata.upgrades[index];
    }

    public int GetCrystalsReward()
    {
        return QUdata.collectedCrystals;
    }

    /// <summary>
    /// Clears the piggy bank count and persists the change at once.
    /// </summary>
    public void ResetPiggyBankCollectedCrystals()
    {
        QUdata.collectedCrystals = 0;
        Save();
    }

    /// <summary>
    /// Sends a pooled crystal icon along a curved path to the panel's safe with InOutCubic easing.
    /// The tween is kept for KillAllAnims, and FinishCrystalsAnim recycles the image on completion.
    /// </summary>
    void AddCrystalsToPiggyBankAnim()
    {
        var image = GetCurrencyAnimationImageFromPool();
        _currencyAnims.Add(CurvedPathAnimation.Animate(image.transform, QuickUpgradesPanel.Instance.GetSafeTransform(), _crystalAnimSpeed, () => FinishCrystalsAnim(image), 0.2f, Ease.InOutCubic));
    }

    CurrencyAnimationImage GetCurrencyAnimationImageFromPool()
    {
        // Takes an instance from the prefab's pool on the AboveUI canvas and starts it at the
        // pointer position with the crystal sprite.
        var image = _currencyAnimationImagePrefab.GetPooledInstance<CurrencyAnimationImage>(CanvasType.AboveUI);
        image.transform.position = PositionsConverter.GetMousePosition();
        image.SetSprite(_crystalsCurrencySprite);
        return image;
    }

    /// <summary>
    /// Returns the icon to the pool first, then refreshes the panel's upgrade sum and pulses the
    /// safe; the tween itself stays in _currencyAnims.
    /// </summary>
    void FinishCrystalsAnim(CurrencyAnimationImage image)
    {
        image.ReturnToPool();
        QuickUpgradesPanel.Instance.UpdateSumOfUpgrades();
        QuickUpgradesPanel.Instance.PulseSafe();
    }

    /// <summary>
    /// Matches a new catalog entry to saved data by type, era and pay type and copies the saved
    /// level, so rebuilding the catalog keeps progress. The first match wins, and an entry with no
    /// match keeps its constructed level.
    /// </summary>
    void AddUpgrade(QuickUpgradeData item)
    {
        var hasSameUpgradeType = QUdata.upgrades.Any(upgrade => upgrade.type == item.type && upgrade.era == item.era && upgrade.payButtonType == item.payButtonType);
        if (hasSameUpgradeType)
        {
            var data = QUdata.upgrades.First(upgrade => upgrade.type == item.type && upgrade.era == item.era && upgrade.payButtonType == item.payButtonType);
            item.level = data.level;
        }

        upgrades.Add(item);
    }
    
    /// <summary>
    /// Loads state and must finish before other methods use QUdata; listeners learn of this through
    /// the quickUpgradesLoadingCompleted event.
    /// </summary>
    void Start()
    {
        QUdata = Player.Instance.quickUpgradesData;
        // Rebuilds only when the saved count differs from upgradesCount, for example on an empty
        // save. The order of the calls below fixes each entry's index for GetUpgradeData.
        if (QUdata.upgrades.Count != upgradesCount)
        {
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.IncomeMultiplier, 1, "Zwiększ zarobek o: /1/", "+1%", 25, 500, 1.2f));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.PlayersTapingPower, 1, "Zwiększ siłę kliknięć o: /1/", "0.1", 10, 550, 1.5f));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.ProductionLine, 1, "Szybsza linia produkcyjna o: /1/", "-1%", 10, 500, 1.5f));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.RawMaterialPrices, 1, "Niższe ceny surowców o: /1/", "-2%", 15, 700, 1.25f));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.SellTime, 1, "Szybsza sprzedaż o: /1/", "-1%", 15, 500, 1.3f));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.IncomeMultiplier, 1, "Zwiększ zarobek o: /1/", "+1%", 20, 1, 1, PayButtonType.Crystals));

            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.IncomeMultiplier, 2, "Zwiększ zarobek o: /1/", "+2%", 25, 3000, 1.2f));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.FinalStandControlTime, 2, "Przyspiesz czas oceny auta o: /1/", "-2%", 10, 1000, 1.7f));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.SuperPlaneMoney, 2, "Zwiększ zarobek z super samolotu o: /1/", "+2%", 20, 800, 1.3f));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.ComboTime, 2, "Zwiększ czas trwania combo o: /1/", "+1s", 10, 1500, 1.5f));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.StorehouseUpgradeTime, 2, "Skróć czas rozbudowy magazynu", "-1%", 20, 600, 1.25f));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.IncomeMultiplier, 2, "Zwiększ zarobek o: /1/", "+2%", 20, 1, 1, PayButtonType.Crystals));

            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.IncomeMultiplier, 3, "Zwiększ zarobek o: /1/", "+3%", 25, 4000, 1.25f));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.ParkingUpgradeTime, 3, "Skróć czas rozbudowy parkingu", "-2%", 20, 3000, 1.25f));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.CarDevelopmentTime, 3, "Skróć wynalezienie nowego auta o: /1/", "-2%", 10, 15000, 1.4f));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.ProductionLine, 3, "Szybsza linia produkcyjna o: /1/", "-1%", 30, 4600, 1.15f));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.PrestigeMoney, 3, "Ilość $ na start po prestiżu", "+5000", 15, 15000, 1.2f));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.IncomeMultiplier, 3, "Zwiększ zarobek o: /1/", "+1%", 20, 1, 1, PayButtonType.Crystals));

            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.ComboMultiplier, 4, "Zwiększ maksymalny mnożnik w combo o: /1/", "+2%", 50, 8500, 1.15f));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.IncomeMultiplier, 4, "Zwiększ zarobek o: /1/", "+2%", 50, 2000, 1.15f));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.CarDevelopmentPrice, 4, "Zmniejsz koszt wynalezienia auta o: /1/", "-1.5%", 15, 18000, 1.3f));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.StandUpgradeTime, 4, "Skróć czas rozbudowy stanowisk", "-2%", 15, 13000, 1.4f));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.PlayersTapingPower, 4, "Zwiększ siłę kliknięć o: /1/", "0.1", 10, 17000, 1.5f));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.IncomeMultiplier, 4, "Zwiększ zarobek o: /1/", "+3%", 20, 1, 1, PayButtonType.Crystals));

            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.IncomeMultiplier, 5, "Zwiększ zarobek o: /1/", "+5%", 25, 300000, 1.15f));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.CarDevelopmentPrice, 5, "Zmniejsz koszt wynalezienia auta o: /1/", "-2%", 15, 100000, 1.3f));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.FinalStandControlTime, 5, "Przyspiesz czas oceny auta o: /1/", "-3%", 15, 200000, 1.25f));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.SellTime, 5, "Szybsza sprzedaż o: /1/", "-2%", 20, 150000, 1.15f));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.ProductionLine, 5, "Szybsza linia produkcyjna o: /1/", "-1.5%", 30, 120000, 1.1f));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.IncomeMultiplier, 5, "Zwiększ zarobek o: /1/", "+4%", 20, 1, 1, PayButtonType.Crystals));

            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.IncomeMultiplier, 6, "Zwiększ zarobek o: /1/", "+5%", 30, 800000, 1.15f));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.StorehouseWorkTime, 6, "Skróć czas przygotowywania surowca z magazynu o: /1/", "-1%", 20, 1000000, 1.15f));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.SuperPlaneChances, 6, "Zwiększ szansę na super samolot o: /1/", "+1%", 20, 1000000, 1.1f));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.StorehouseCapacity, 6, "Zwiększ pojemność magazynu o: /1/", "+20", 50, 300000, 1.05f));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.Gnome, 6, "Zwiększ szansę na pojawienie się skrzata o: /1/", "+1%", 15, 1500000, 1.2f));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.IncomeMultiplier, 6, "Zwiększ zarobek o: /1/", "+5%", 20, 1, 1, PayButtonType.Crystals));

            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.PlayersTapingPower, 7, "Zwiększ siłę kliknięć o: /1/", "0.1", 10, 50000000, 1.2f));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.RawMaterialPrices, 7, "Niższe ceny surowców o: /1/", "-1%", 20, 5000000, 1.2f));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.SellMultipleCarsAtOnce, 7, "Sprzedaż auta + 1 slot", "1", 1, 2000000000, 1f));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.FinalStandControlTime, 7, "Przyspiesz czas oceny auta o: /1/", "-1%", 20, 25000000, 1.15f));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.IncomeMultiplier, 7, "Zwiększ zarobek o: /1/", "+6%", 20, 1, 1, PayButtonType.Crystals));

            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.CarDevelopmentPrice, 8, "Zmniejsz koszt wynalezienia auta o: /1/", "-1%", 25, 250000000, 1.15f));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.SellTime, 8, "Szybsza sprzedaż o: /1/", "-1%", 25, 150000000, 1.2f));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.SuperPlaneMoney, 8, "Zwiększ zarobek z super samolotu o: /1/", "+2%", 20, 200000000, 1.25f));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.ComboTime, 8, "Zwiększ czas trwania combo o: /1/", "+1s", 20, 80000000, 1.3f));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.IncomeMultiplier, 8, "Zwiększ zarobek o: /1/", "+7%", 20, 1, 1, PayButtonType.Crystals));

            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.IncomeMultiplier, 9, "Zwiększ zarobek o: /1/", "+5%", 35, 800000000, 1.15f));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.ParkingUpgradeTime, 9, "Skróć czas rozbudowy parkingu", "-1%", 30, 1000000000, 1.15f));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.StorehouseWorkTime, 9, "Skróć czas przygotowywania surowca z magazynu o: /1/", "-1%", 20, 1300000000, 1.3f));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.SuperPlaneChances, 9, "Zwiększ szansę na super samolot o: /1/", "+1%", 30, 750000000, 1.2f));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.IncomeMultiplier, 9, "Zwiększ zarobek o: /1/", "+3%", 20, 1, 1, PayButtonType.Crystals));

            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.StandUpgradeTime, 10, "Skróć czas rozbudowy stanowisk", "-1%", 25, 35000000000, 1.2f));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.ComboMultiplier, 10, "Zwiększ maksymalny mnożnik w combo o: /1/", "+2%", 50, 15000000000, 1.1f));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.SellMultipleCarsAtOnce, 10, "Sprzedaż auta + 1 slot", "1", 1, 12000000000000, 1f));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.CarDevelopmentTime, 10, "Skróć wynalezienie nowego auta o: /1/", "-1%", 25, 27000000000, 1.25f));
            AddUpgrade(new QuickUpgradeData(QuickUpgradeType.IncomeMultiplier, 10, "Zwiększ zarobek o: /1/", "+4%", 20, 1, 1, PayButtonType.Crystals));

            // Replaces the saved list wholesale; old saved entries with no counterpart in the
            // catalog are dropped.
            QUdata.upgrades = upgrades;
        }

        // Runs after the rebuild, so the level sum it reads includes carried-over levels, and
        // before Save, so the converted count is stored.
        TryConvertDataToNewCrystalsCountingLogic();
        Save();

        EventManager.TriggerEvent("quickUpgradesLoadingCompleted");
    }

    /// <summary>
    /// Runs once per save, guarded by isInited, and seeds collectedCrystals with the non-crystal
    /// level sum minus collectedReward. E.g. a sum of 30 with collectedReward 10 gives 20.
    /// </summary>
    void TryConvertDataToNewCrystalsCountingLogic()
    {
        if (!QUdata.isInited)
        {
            var collectedCrystals = GetSumOfUpgrades() - QUdata.collectedReward;
            QUdata.collectedCrystals = collectedCrystals;
            QUdata.isInited = true;
        }
    }

    /// <summary>
    /// All persistence goes through Player; called after each change to QUdata.
    /// </summary>
    void Save()
    {
        Player.Instance.SaveQuickUpgrades(QUdata);
    }

    /// <summary>
    /// Completes each tween before killing it, so every icon jumps to its end state instead of
    /// freezing mid-flight, then empties the list.
    /// </summary>
    public void KillAllAnims()
    {
        for (var i = 0; i < _currencyAnims.Count; i++)
        {
            _currencyAnims[i].Kill(true);
        }

        _currencyAnims.Clear();
    }
}
