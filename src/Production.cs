/*
 * Keeps the runtime list of car models with their unlock status and per-car upgrade levels, and
 * mirrors them into the player's saved production data. Start builds one CarInformation per
 * CarTable entry, copies stored upgrade levels onto it, puts the live object into the saved list,
 * restores the manufactured car and restarts timers for developments still in progress.
 * StartDevelopment records an end time and runs a coroutine that later calls EndDevelopment, which
 * marks the car developed and switches production to it. The Add*Level methods bump a level on
 * selectedCar and save, while the price helpers derive costs from the tables or from the level.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Assets.Scripts.Production_line.OfflineIncome;
using I2.Loc;
using UnityEngine;
using Car = Assets.Scripts.Production_line.OfflineIncome.Car;

public class Production : Singleton<Production>
{
    [HideInInspector]
    public CarInformation currentlyManufacturedCar;

    [HideInInspector]
    public CarInformation selectedCar;

    [HideInInspector]
    public List<CarInformation> cars;

    [HideInInspector]
    public const float upgradePriceMultiplier = 1.1f;

    public const int priceMultiplier = 10;

    private ProductionData productionData = new ProductionData();

    [HideInInspector]
    public int maxUpgradeOfCarLevel = 5;

    /// <summary>
    /// Indexed by car id in SetCarStatus: for example, car 3 needs prestige 1 and car 15 needs
    /// prestige 10.
    /// </summary>
    [HideInInspector]
    public List<int> prestigeRequired = new List<int>
    {
        0,
        0,
        0,
        1,
        1,
        2,
        2,
        3,
        3,
        4,
        5,
        6,
        7,
        8,
        9,
        10
    };

    [HideInInspector]
    public List<float> timeOfDevelopment = new List<float>
    {
        0f,
        0.5f,
        2f,
        3.5f,
        5f,
        8f,
        11f,
        14f,
        17f,
        20f,
        24f,
        28f,
        32f,
        36f,
        40f,
        48f
    };

    /// <summary>
    /// Values are in millions; callers multiply by 1,000,000, so 0.075 becomes 75,000.
    /// </summary>
    [HideInInspector]
    public List<float> priceOfDevelopment = new List<float>
    {
        0.075f,
        0.3f,
        1.2f,
        4.5f,
        19.2f,
        48.4f,
        76.8f,
        153.6f,
        307.2f,
        614f,
        922f,
        1382f,
        2074f,
        3110f,
        4666f,
        6998f
    };

    [HideInInspector]
    public List<int> carsThatDoNotNeedToBeDiscovered = new List<int> { 0 };

    private void Start()
    {
        cars = new List<CarInformation>();
        productionData = Singleton<Player>.Instance.productionData;

        // A car's position in cars (index) is what saved records and currentlyManufacturedCarId
        // refer to, so the enumeration order of CarTable fixes those ids.
        foreach (var keyValuePair in Car.CarTable)
        {
            var index = cars.Count;
            // The Developed status given here is provisional; SetCarStatus overwrites it on the
            // next line.
            var carInformation = new CarInformation(keyValuePair.Key, CarStatus.Developed, keyValuePair.Value, index, true);
            SetCarStatus(carInformation);
            carInformation.TryToSetCarPrice();

            var car = productionData.cars.FirstOrDefault(i => i.id == index);
            if (car != null)
            {
                carInformation.carValueLevel = car.carValueLevel;
                carInformation.projectDevelopmentLevel = car.projectDevelopmentLevel;
                carInformation.carConstructionTimeLevel = car.carConstructionTimeLevel;
                carInformation.carConstructionTimePaidWithCrystalsLevel = car.carConstructionTimePaidWithCrystalsLevel;
                carInformation.sellPriceLevel = car.sellPriceLevel;
                carInformation.sellTimeLevel = car.sellTimeLevel;

                // The stored record is swapped for the live object, so level changes made on the
                // objects in cars are what SaveProduction writes.
                productionData.cars.Remove(car);
            }

            productionData.cars.Add(carInformation);

            cars.Add(carInformation);
        }

        productionData.currentlyManufacturedCarId = Singleton<Player>.Instance.productionData.currentlyManufacturedCarId;
        // A saved id outside 0..cars.Count-1 makes the list indexer throw
        // ArgumentOutOfRangeException.
        currentlyManufacturedCar = cars[productionData.currentlyManufacturedCarId];

        // If a development ended while the game was closed, secondsLeft is negative, but
        // WaitForSeconds still suspends the coroutine. EndDevelopment therefore runs after this
        // loop and never removes dictionary entries during enumeration.
        foreach (var pair in endOfDevelopment)
        {
            ContinueDevelopment(pair.Key, pair.Value);
        }

        Singleton<Player>.Instance.SaveProduction(productionData);
    }

    /// <summary>
    /// The end time is saved before the coroutine starts so that a restart can resume the timer in
    /// Start. If carId is already in progress, Dictionary.Add throws and no money is subtracted.
    /// </summary>
    public void StartDevelopment(int carId, float time, long price)
    {
        var y = Player.DateTimeUtcNow().AddSeconds(time);
        productionData.endOfDevelopment.Add(carId, y);
        Singleton<Player>.Instance.SaveProduction(productionData);
        StartCoroutine(EndDevelopmentCoroutine(carId, time));
        Player.SubtractMoney(price);
        Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.AllCars);
    }

    /// <summary>
    /// Returns the saved dictionary itself, so changes made through it go into the saved data.
    /// </summary>
    [HideInInspector]
    public Dictionary<int, DateTime> endOfDevelopment => productionData.endOfDevelopment;

    private List<int> developedCars => productionData.developedCars;

    public IEnumerator EndDevelopmentCoroutine(int id, float time)
    {
        yield return new WaitForSeconds(time);
        EndDevelopment(id);
    }

    /// <summary>
    /// Remove is a no-op for an unknown id, and the Contains check keeps developedCars free of
    /// duplicates. cars.First throws if no car has this id.
    /// </summary>
    public void EndDevelopment(int id)
    {
        productionData.endOfDevelopment.Remove(id);
        if (!developedCars.Contains(id))
        {
            productionData.developedCars.Add(id);
        }

        Singleton<Player>.Instance.SaveProduction(productionData);

        SetCurrentlyManufacturedCar(cars.First(i => i.id == id));
        Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.AllCars);
    }

    public void UpdateCarPrices()
    {
        foreach (var item in cars)
        {
            item.SetCarPrice();
        }
    }

    /// <summary>
    /// The choice is saved before panels refresh and every stand is notified, so handlers that read
    /// the saved data see the new id.
    /// </summary>
    public void SetCurrentlyManufacturedCar(CarInformation ci)
    {
        currentlyManufacturedCar = ci;
        productionData.currentlyManufacturedCarId = currentlyManufacturedCar.id;
        Singleton<Player>.Instance.SaveProduction(productionData);
        Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.AllCars);
        foreach (var stand in ProductionController.Instance.stands)
        {
            stand.OnChangeOfCurrentlyManufacturedCar();
        }
    }

    public CarInformation GetMostExpensiveCar()
    {
        // Takes the developed car that comes last in list order. Last throws
        // InvalidOperationException if no car is developed.
        return cars.Where(i => i.carStatus == CarStatus.Developed).Last();
    }

    public long GetPriceOfDevelopmentOfMostExpensiveDevelopedCar()
    {
        // Scans from the end and indexes priceOfDevelopment by list position. If the last
        // developed car is at index 2, the result is 1.2 × 1,000,000 = 1,200,000. The method
        // returns 0 when no car is developed.
        for (var i = cars.Count - 1; i >= 0; i--)
        {
            if (cars[i].carStatus == CarStatus.Developed)
            {
                return Convert.ToInt64(priceOfDevelopment[i] * 1000000f);
            }
        }

        return 0L;
    }

    private void ContinueDevelopment(int carId, DateTime timeOfDevelopmentEnd)
    {
        var secondsLeft = (float)(timeOfDevelopmentEnd - Player.DateTimeUtcNow()).TotalSeconds;
        StartCoroutine(EndDevelopmentCoroutine(carId, secondsLeft));
    }

    public void SetCarStatus(CarInformation ci)
    {
        // Prestige is checked first, so even a developed car reports TooLowPrestige while the
        // player's prestige is below the requirement. Each call also saves.
        if (prestigeRequired[ci.id] > Singleton<Player>.Instance.GetPrestige())
        {
            ci.carStatus = CarStatus.TooLowPrestige;
        }
        else if (developedCars.Contains(ci.id))
        {
            ci.carStatus = CarStatus.Developed;
        }
        else if (endOfDevelopment.ContainsKey(ci.id))
        {
            ci.carStatus = CarStatus.DevelopmentInProgress;
        }
        else
        {
            ci.carStatus = CarStatus.CanBeDeveloped;
        }

        Singleton<Player>.Instance.SaveProduction(productionData);
    }

    public float GetUpgradeOfCarPercentForLevel(bool toCrystals = false)
    {
        // Percent gained per upgrade level: 10 when paid with crystals, 5 otherwise.
        return toCrystals ? 10f : 5f;
    }

    public float GetUpgradeOfSellTime(int i)
    {
        return cars.First(j => j.id == i).GetUpgradeOfSellTime();
    }

    public long GetCarMaxPrice(int i)
    {
        // Returns 0 when no car has the given id.
        foreach (var carInformation in cars)
        {
            if (carInformation.id == i)
            {
                return carInformation.MaxPrice();
            }
        }

        return 0L;
    }

    public long GetPriceOfMoneyUpgrade(CarInformation ci, int level)
    {
        // Price grows linearly with level. Car 1 at level 2 costs 0.3 × 1,000,000 × 3 / 10 =
        // 90,000.
        return Convert.ToInt64(priceOfDevelopment[ci.id] * 1000000 * (level + 1) / 10f);
    }

    public long GetPriceOfCarConstructionTimeCrystalsUpgrade(int i)
    {
        if (i == 0)
        {
            return 5L;
        }

        // Each level costs 1.5 times the previous one, rounded at every step by Convert.ToInt64,
        // which rounds ties to even: 5, 8, 12, 18, 27.
        return Convert.ToInt64(GetPriceOfCarConstructionTimeCrystalsUpgrade(i - 1) * 1.5);
    }

    public long GetPriceOfSellPriceUpgrade(int i)
    {
        // Level 0 costs 5 and level 3 costs 20.
        return Convert.ToInt64((i + 1) * 5);
    }

    public long GetPriceOfSellTimeUpgrade(int i)
    {
        // Level 0 costs 4 and level 3 costs 16.
        return Convert.ToInt64((i + 1) * 4);
    }

    /// <summary>
    /// The Add*Level methods all require selectedCar to be set. The change is saved only when
    /// selectedCar is one of the objects in cars, which Start also placed in productionData.cars.
    /// </summary>
    public void AddCarValueLevel()
    {
        selectedCar.carValueLevel++;
        Singleton<Player>.Instance.SaveProduction(productionData);
    }

    public void AddProjectDevelopmentLevel()
    {
        selectedCar.projectDevelopmentLevel++;
        Singleton<Player>.Instance.SaveProduction(productionData);
    }

    public void AddCarConstructionTimeLevel()
    {
        selectedCar.carConstructionTimeLevel++;
        Singleton<Player>.Instance.SaveProduction(productionData);
    }

    public void AddCarConstructionTimePaidWithCrystalsLevel()
    {
        selectedCar.carConstructionTimePaidWithCrystalsLevel++;
        Singleton<Player>.Instance.SaveProduction(productionData);
    }

    public void AddSellPriceLevel()
    {
        selectedCar.sellPriceLevel++;
        Singleton<Player>.Instance.SaveProduction(productionData);
    }

    public void AddSellTimeLevel()
    {
        selectedCar.sellTimeLevel++;
        Singleton<Player>.Instance.SaveProduction(productionData);
    }

    public CarInformation GetCarInformation(int id)
    {
        return cars.FirstOrDefault(j => j.id == id);
    }

    public Sprite GetCarSprite(int i)
    {
        // Loads every sprite in the folder on each call and takes the odd indices: car 0 gets
        // entry 1 and car 2 gets entry 5.
        return Resources.LoadAll<Sprite>("Sprites/Cars")[i * 2 + 1];
    }

    public string GetHumanizedCarType(CarInformation ci)
    {
        // Puts a space before every capital letter except the first, so an enum name like
        // SportsCar becomes "Sports Car", which is then used as the translation key.
        var input = Regex.Replace(ci.carType.ToString(), "(?!^)([A-Z])", " $1");
        return LocalizationManager.GetTextTranslation(input);
    }
}
