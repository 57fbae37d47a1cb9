/*
 * Holds one car model's type, status, part counts and upgrade levels, and derives its prices and
 * build time from them. The constructor fixes base minimum and maximum prices from material cost
 * and the player's price bonus. MinPrice and MaxPrice then scale those bases by upgrade levels,
 * using the per-level percentage from Production. Only id and the levels are written to JSON.
 */
using Assets.Scripts.Production_line.OfflineIncome;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

[Serializable]
public class CarInformation {
    [JsonIgnore] public CarType carType;
    [JsonIgnore] public CarStatus carStatus;
    /// <summary>
    /// Part counts per parameter; GetCarConstructionTime reads the Taps entry, so it must be
    /// present.
    /// </summary>
    [JsonIgnore] public Dictionary<CarParams, int> features;
    [JsonIgnore] public long startMinPrice;
    [JsonIgnore] public long startMaxPrice;
    public int id;
    public int carValueLevel = 0;
    public int projectDevelopmentLevel = 0;
    public int carConstructionTimeLevel = 0;
    public int carConstructionTimePaidWithCrystalsLevel = 0;
    public int sellPriceLevel = 0;
    public int sellTimeLevel = 0;

    public CarInformation(CarType carType, CarStatus carStatus, Dictionary<CarParams, int> features, int id, bool SetPrice = true) {
        this.carType = carType;
        this.carStatus = carStatus;
        this.features = features;
        this.id = id;
        // Null features marks an object built by JSON deserialization, so pricing is skipped and
        // the prices stay zero until TryToSetCarPrice runs.
        if (!ObjectCreatedInJsonDeserialization(features) && SetPrice) {
            SetCarPrice();
        }
    }

    public void SetCarPrice() {
        // Example: materials cost 1000 with a 20 percent player bonus gives a minimum of 2000 plus
        // 400, which is 2400, and a maximum of 4800.
        startMinPrice = Convert.ToInt64(GetPriceOfMaterials() * 2);
        startMinPrice += Convert.ToInt64(startMinPrice * (Singleton<Player>.Instance.percentOfIncreasePriceOfCars / 100f));
        startMaxPrice = startMinPrice * 2;
    }

    private bool ObjectCreatedInJsonDeserialization(Dictionary<CarParams, int> features) {
        return features == null;
    }

    public float GetCarConstructionTime() {
        float oneTap = 3.0f;
        // Example: 2 stands and 5 taps give 2 × 3 × 5 = 30.
        return (Singleton<ProductionController>.Instance.numberOfStands * oneTap * features[CarParams.Taps]);
    }

    public void TryToSetCarPrice() {
        // Both prices at zero means pricing never ran, as after deserialization.
        if (startMinPrice == 0 && startMaxPrice == 0) {
            SetCarPrice();
        }
    }

    public long GetPriceOfMaterials() {
        return (Singleton<Storehouse>.Instance.GetPriceOfMaterialsNeededToBuildCar(features) * 10);
    }

    public long MinPrice() {
        // Example: base 1200, development level 2 and 10 percent per level give 1200 + 0.2 × 1200
        // = 1440 before the sell multiplier.
        return Convert.ToInt64((startMinPrice + projectDevelopmentLevel * Singleton<Production>.Instance.GetUpgradeOfCarPercentForLevel() / 100f * startMinPrice) * GetUpgradeOfSellPrice());
    }

    public long MaxPrice() {
        return Convert.ToInt64((startMaxPrice + carValueLevel * Singleton<Production>.Instance.GetUpgradeOfCarPercentForLevel() / 100f * startMaxPrice) * GetUpgradeOfSellPrice());
    }

    private float GetUpgradeOfSellPrice() {
        return (1 + (1 - Bonuses.GetImprovement(sellPriceLevel * Singleton<Production>.Instance.GetUpgradeOfCarPercentForLevel())));
    }

    public float GetUpgradeOfSellTime() {
        return Bonuses.GetImprovement(sellTimeLevel * Singleton<Production>.Instance.GetUpgradeOfCarPercentForLevel());
    }
    public float AccelerationOfConstructionTime() {
        // The level percentage is rounded to a whole number before it is combined with the
        // crystal-paid levels, which use their own per-level rate.
        int timeImprovementPercentage = (int)Math.Round(carConstructionTimeLevel * Singleton<Production>.Instance.GetUpgradeOfCarPercentForLevel());
        // The remaining fraction is rounded to a whole percent, so the returned factor moves in
        // steps of 0.01.
        int percentRoundedToBaseTenk = (int)Math.Round(((1 - Bonuses.GetImprovement(timeImprovementPercentage + carConstructionTimePaidWithCrystalsLevel * Singleton<Production>.Instance.GetUpgradeOfCarPercentForLevel(true))) * 100));
        return (1 - percentRoundedToBaseTenk / 100f);
    }
}
