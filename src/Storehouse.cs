using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Production_line.OfflineIncome;
using Assets.Scripts.Production_line.Tasks;
using UnityEngine;

/// <summary>
/// Klasa ta sluzy do obslugi magazynu: surowcow kazdego stanowiska i rozbudowy budynku
/// </summary>
public class Storehouse : Singleton<Storehouse>
{
    /// <summary>
    /// Cleared for a moment after each purchase with a quick button, so one tap buys only once.
    /// </summary>
    public static bool canAddMaterialsWithQuickButton = true;
    [HideInInspector] public int maxLevel = 49; //The last level
    [HideInInspector] public int capacityAddedAfterEachUpgrade = 10;
    private bool offlineTimeAddedToUpgrading;
    private float quickButtonBlockTime = 0.5f;

    /// <summary>
    /// List price of one unit of each stand's raw material, from stand 1 to stand 5. Ten times
    /// these (200, 100, 300, 200, 200) are the resource weights of the offline car.
    /// </summary>
    private static readonly List<long> pricesOfRawMaterials = new List<long> {20, 10, 30, 20, 20};

    /// <summary>
    /// The car feature that says how many units each stand needs; stands numbered 5 or higher use
    /// the fifth resource, as in Stand.SetMaterialsRequiredToBuildSubassembly.
    /// </summary>
    private static readonly List<CarParams> resourcesOfStands = new List<CarParams>
    {
        CarParams.FirstResource, CarParams.SecondResource, CarParams.ThirdResource, CarParams.FourthResource, CarParams.FifthResource
    };

    #region STOREHOUSE ATTRIBUTES

    public StorehouseAppearance appearance; // zmienna przechowujaca odniesienie do obiektu StorehouseAppearance
    // Read from the player's data, not copied in Start: the forklift asks for the level in its own Start.
    public StorehouseData data => Player.Instance.storehouseData; // dane magazynu
    public int level => data.level; // poziom magazynu
    public int capacity => data.capacity; // pojemnosc magazynu
    public bool upgradingInProgress => data.upgradingInProgress; // czy magazyn jest w trakcie rozbudowy
    public float upgradingTimeInSeconds => data.upgradingTimeInSeconds; // czas potrzebny na rozbudowe
    public float upgradingTimePassed => data.upgradingTimePassed;
    [HideInInspector] public Dictionary<int, RawMaterial> rawMaterials; // surowce stanowisk, kluczem jest numer stanowiska

    [HideInInspector] public List<int> maxCapacitiesOnEraChange;
    [HideInInspector] public long upgradingPrice; // pieniadze potrzebne na rozbudowe
    [HideInInspector] public int skipCrystalsMaxPrice; // cena przyspieszenia rozbudowy
    [HideInInspector] public PayButton payButton;

    #endregion STOREHOUSE ATTRIBUTES

    private void Start()
    {
        rawMaterials = new Dictionary<int, RawMaterial>();
        for (var i = 0; i < pricesOfRawMaterials.Count; i++)
        {
            var standNo = i + 1;
            rawMaterials.Add(standNo, new RawMaterial(standNo, Player.Instance.GetRawMaterialQuantity(standNo), pricesOfRawMaterials[i]));
        }

        if (data.upgradingInProgress) // jezeli trwa rozbudowa to ja kontynuuje
            ContinueUpgrading();

        maxCapacitiesOnEraChange = GetListOfMaxCapacitiesOnEraChange(); // zlicza maksymalna pojemnosc na danej erze

        // The appearance loads its sprites in its own Start, so it is updated a frame later.
        StartCoroutine(UpdateAppearanceInNextFrame());
    }

    private IEnumerator UpdateAppearanceInNextFrame()
    {
        yield return null;
        appearance.UpdateAppearance();
    }

    /// <summary>
    /// Metoda zwracajaca maksymalne pojemnosci magazynu przy zmianie ery
    /// </summary>
    public List<int> GetListOfMaxCapacitiesOnEraChange()
    {
        // As for the parking: a leading 0, then the capacities at levels 13, 31 and maxLevel,
        // counted from the current capacity.
        List<int> maxCapacitiesOnEraChange = new List<int> {0};
        List<int> maxLevelsOnEraChange = new List<int> {13, 31, maxLevel};
        foreach (var eraMaxLevel in maxLevelsOnEraChange)
        {
            maxCapacitiesOnEraChange.Add(GetCapacity(eraMaxLevel));
        }

        return maxCapacitiesOnEraChange;
    }

    private int GetCapacity(int maxLevel)
    {
        var capacity = this.capacity;
        for (var i = 0; i < maxLevel - 1; i++)
            capacity += capacityAddedAfterEachUpgrade;
        return capacity;
    }

    #region RAW MATERIALS

    /// <summary>
    /// Cena surowcow potrzebnych do zbudowania samochodu, liczona z cen katalogowych
    /// </summary>
    public long GetPriceOfMaterialsNeededToBuildCar(Dictionary<CarParams, int> features)
    {
        // For the compact (one unit at each stand) this is 20 + 10 + 30 + 20 + 20 = 100.
        long price = 0;
        for (var i = 0; i < resourcesOfStands.Count; i++)
            price += features[resourcesOfStands[i]] * pricesOfRawMaterials[i];
        return price;
    }

    /// <summary>
    /// Cena zakupu surowcow dla stanowiska
    /// </summary>
    /// <param name="standNo">Numer stanowiska</param>
    /// <param name="amount">Ilosc surowca</param>
    /// <param name="basePrice">Cena katalogowa (bez znizek), z ktorej liczona jest wartosc samochodu</param>
    public int GetPriceForBuyingMaterials(int standNo, int amount, bool basePrice = true)
    {
        // The discount is applied to the whole amount before rounding. For example, 15 units at 20
        // with 0.98 give 294.
        return Convert.ToInt32(rawMaterials[standNo].price * amount * (basePrice ? 1f : RawMaterial.GetDiscountFactor()));
    }

    public bool IsThereEnoughMaterials(int standNo)
    {
        var stand = ProductionController.Instance.GetStand(standNo);
        return GetMaterialsOnStand(standNo) >= stand.materialsRequiredToBuildSubassembly;
    }

    /// <summary>
    /// The first stand starts every subassembly, so the line can start only when it has materials.
    /// </summary>
    public bool FirstMaterialsAreAvailable()
    {
        return IsThereEnoughMaterials(1);
    }

    public int GetMaterialsOnStand(int standNo)
    {
        return rawMaterials[standNo].quantity;
    }

    /// <summary>
    /// Odejmuje surowce zuzyte przez stanowisko
    /// </summary>
    public void SubstractRawMaterialsFromStand(int standNo, int amount)
    {
        var rawMaterial = rawMaterials[standNo];
        rawMaterial.quantity = Math.Max(0, rawMaterial.quantity - amount);
        SaveRawMaterial(rawMaterial);
    }

    /// <summary>
    /// Dodaje kupione surowce do stanowiska i pobiera za nie pieniadze
    /// </summary>
    public void AddRawMaterialsToStand(int standNo, int amount, int price)
    {
        var rawMaterial = rawMaterials[standNo];
        rawMaterial.quantity += amount;
        SaveRawMaterial(rawMaterial);

        // A price of 0 still goes through here; callers that give materials for free hide the
        // payment animation beforehand.
        Player.SubtractMoney(price);

        // A stand waiting for materials starts again once it has enough. A first stand that is
        // ready but idle (just built) gets its first subassembly from the storehouse. Otherwise
        // the quick buttons show the new missing amount.
        var stand = ProductionController.Instance.GetStand(standNo);
        if (stand != null)
        {
            if (stand.state == StandState.NoMaterials && IsThereEnoughMaterials(standNo))
                stand.StartCoroutine(stand.UpdateState(0));
            else if (stand.IsFirstStand() && stand.state == StandState.Ready && stand.subassembly == null && FirstMaterialsAreAvailable())
                StartCoroutine(Singleton<Subassemblies>.Instance.CreateNewSubassembly());
            else
                stand.appearance.UpdateQuickButtons();
        }

        Singleton<Forklift>.Instance.TryToDrive(); // wozek dowozi surowce do magazynu
    }

    private void SaveRawMaterial(RawMaterial rawMaterial)
    {
        data.rawMaterials[rawMaterial.id] = rawMaterial.quantity;
        Player.Instance.SaveStorehouse(data);
    }

    public void StartUpdateCanAddMaterialsWitQuickButton()
    {
        canAddMaterialsWithQuickButton = false;
        StartCoroutine(UpdateCanAddMaterialsWithQuickButton());
    }

    private IEnumerator UpdateCanAddMaterialsWithQuickButton()
    {
        yield return new WaitForSeconds(quickButtonBlockTime);
        canAddMaterialsWithQuickButton = true;
    }

    #endregion RAW MATERIALS

    #region BUILDING

    /// <summary>
    /// Rozpoczyna rozbudowe magazynu
    /// </summary>
    public void StartUpgrading()
    {
        data.upgradingTimePassed = 0;
        // The time is looked up for the level being built, one above the current level.
        data.upgradingTimeInSeconds = UpgradeTimeAndPrice.Instance.GetParkingAndStorehouseUpgradeTime(level + 1,
            UpgradeBuildingType.Storehouse);
        data.upgradingInProgress = true;
        StartCoroutine(UpdateUpgrading());
        appearance.OnStartUpgrading();

        Player.SubtractMoney(upgradingPrice);

        Player.Instance.SaveStorehouse(data);

        Sounds.Instance.PlaySound(SoundName.BuildingOrUpgradingStarted);
    }

    /// <summary>
    /// Korutyna aktualizujaca postep rozbudowy
    /// </summary>
    private IEnumerator UpdateUpgrading()
    {
        while (upgradingInProgress)
        {
            data.upgradingTimePassed += ProductionController.Instance.upgradeAndBuildFrequency;
            if (upgradingTimePassed >= upgradingTimeInSeconds)
                UpgradingCompleted();
            yield return new WaitForSeconds(ProductionController.Instance.upgradeAndBuildFrequency);
            Player.Instance.SaveStorehouse(data);
        }

        Singleton<Tasks>.Instance.BuidlingWasUpgraded();
    }

    /// <summary>
    /// Metoda dodaje offlineTime do czasu rozbudowy
    /// </summary>
    /// <param name="offlineTime">Czas w grze w ktorym nie bylo gracza</param>
    /// <param name="timeCounter">Zmienna do obliczania czasu w jakim znajduje sie gracz</param>
    public IEnumerator TryToAddOfflineTimeForUpgrading(float offlineTime, int timeCounter)
    {
        if (offlineTime > 0)
        {
            yield return new WaitForSeconds(offlineTime);
        }

        // Offline time is added at most once per session.
        if (upgradingInProgress && !offlineTimeAddedToUpgrading)
        {
            data.upgradingTimePassed += timeCounter;
            offlineTimeAddedToUpgrading = true;
        }
    }

    /// <summary>
    /// Metoda wczytywania rozbudowy
    /// </summary>
    private void ContinueUpgrading()
    {
        StartCoroutine(UpdateUpgrading());
        appearance.OnStartUpgrading();
    }

    public float UpgradingTimeLeft()
    {
        return upgradingTimeInSeconds - upgradingTimePassed;
    }

    /// <summary>
    /// Metoda kończąca rozbudowe magazynu
    /// </summary>
    public void UpgradingCompleted()
    {
        data.upgradingInProgress = false;
        data.level += 1;
        data.capacity += capacityAddedAfterEachUpgrade;

        Player.Instance.SaveStorehouse(data);

        appearance.OnFinishUpgrading();
        Singleton<Forklift>.Instance.UpdateRouteEndAndLeftBoxPosition(); // miejsce zostawienia surowcow zalezy od poziomu magazynu

        Sounds.Instance.PlaySound(SoundName.BuildingOrUpgradingFinished);

        // The achievement is given level + 1, so level 0 reports 1.
        Achievements.Instance.SetAmountForAchievement(data.level + 1, AchievementType.Storehouse);
        Singleton<Era>.Instance.TryToAddEra();

        // Subassemblies stop being made while the storehouse is upgraded; they start again here.
        if (Singleton<Subassemblies>.Instance.upgradingIsInProgress)
            StartCoroutine(Singleton<Subassemblies>.Instance.CreateNewSubassembly());
    }

    /// <summary>
    /// Skraca rozbudowe o 45% (po obejrzeniu reklamy)
    /// </summary>
    public void ReduceUpgradeTime()
    {
        if (upgradingInProgress)
        {
            var percent = 0.45f;
            data.upgradingTimePassed += percent * upgradingTimeInSeconds;
            if (data.upgradingTimePassed > upgradingTimeInSeconds)
                data.upgradingTimePassed = upgradingTimeInSeconds;

            appearance.UpdateUpgradingTimeLeft();
            Player.Instance.SaveStorehouse(data);
        }
    }

    /// <summary>
    /// Metoda pomijająca czas rozbudowy
    /// </summary>
    public void SkipUpgradeTime()
    {
        if (upgradingInProgress)
        {
            // Only the timer is filled here. UpdateUpgrading completes the upgrade on its next tick.
            data.upgradingTimePassed = upgradingTimeInSeconds;
            appearance.UpdateUpgradingTimeLeft();
        }

        Player.SubtractCrystals(payButton.price);
    }

    #endregion BUILDING

    public bool IsAtMaxLevel()
    {
        // With maxLevel 49, a level of 48 already counts as maxed.
        return level >= maxLevel - 1;
    }
}
