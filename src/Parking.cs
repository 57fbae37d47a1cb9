using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Production_line.OfflineIncome;
using TMPro;
using Assets.Scripts.Production_line.Tasks;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using Random = UnityEngine.Random;

// Powinien byc podpiety do prefaba Parking ktory jest prefabem Infrastruktur(rooms)
/// <summary>
/// Klasa ta sluzy do obslugi calego parkingu
/// </summary>
public class Parking : Singleton<Parking>
{
    public static int undergroundParkingSpotNumber = 999;
    [HideInInspector] public int maxLevel = 49; //The last level
    private int indexOfTopParkingSpot = 48;
    [HideInInspector] public int spotsAddedAfterEachUpgrade = 8;
    private bool offlineTimeAddedToUpgrading;
    #region PARKING ATTRIBUTES

    public ParkingAppearance appearance; // zmienna przechowujaca odniesienie do obiektu ParkingAppearance
    public GameObject carPrefab; // obiekt prafaba samochodu
    public GameObject carsContainer; // kontener apchajacy obiekty samochodow
    [HideInInspector] public ParkingData data; // data samochodu
    [HideInInspector] public int parkingSpotsNumber => data.parkingSpotsNumber; // ilosc miejsc na parkingu
    [HideInInspector] public int level => data.level; // poziom parkingu
    [HideInInspector] public bool upgradingInProgress => data.upgradingInProgress; // czy parking jest w trakcie budowania
    [HideInInspector] public float upgradingTimeInSeconds => data.upgradingTimeInSeconds; // czas potrzebny na budowe
    [HideInInspector] public float upgradingTimePassed => data.upgradingTimePassed; 
    [HideInInspector] public List<ParkingCar> parkingCars; // lista obiektow samochodow

    private int numberOfCreatedCars => data.numberOfCreatedCars; // ilosc stworzonych samochodow

    [HideInInspector] public int maxParkingSpots; // maksymalna ilosc miesc na parkingu
    [HideInInspector] public List<int> maxCapacitiesOnEraChange; 
    [HideInInspector] public long upgradingPrice; // pieniadze potrzebne na budowe
    [HideInInspector] public int skipCrystalsMaxPrice; // cena przyspieszenia unlocka
    [HideInInspector] public PayButton payButton;

    #endregion PARKING ATTRIBUTES

    private void Start()
    {
        data = Player.Instance.parkingData; // pobiera dane rodzica Infrastruktury

        if (data.upgradingInProgress) // jezeli jest trwa aktualizacja to ja kontynuuje
            ContinueUpgrading();

        for (var i = 0; i < data.parkingCars.Count; i++) // szuka wszystkich stworzonych samochodow
        {
            var parkingCarData = data.parkingCars[i]; // pobiera dane samochodu
            // Saved cars fall into three groups. Cars caught mid-entry are rebuilt and driven in
            // again, and parked cars are restored to their saved spot. Any other car had already
            // left, so it is paid out if it was not yet moving away, then dropped from the saved
            // list.
            if (parkingCarData.WasEnteringParking()) // jezeli sprawdza czy samochod jest w stanie Init
            {
                parkingCarData.state = ParkingCarState.Init; // ustawia stan samochodu jako init
                CreateParkingCar(parkingCarData); // tworzy samochod
            }
            else if (parkingCarData.WasParked()) // jezeli sprawdza czy samochod jest Ready
            {
                CreateSavedParkingCar(parkingCarData); // tworzy samochod
            }
            else // Else sprawdza czy samochod opuscil budynek
            {
                if (!parkingCarData.isMovingAway)
                {
                    PaymentAnimation.Instance.DoNotShowNextAnimation(); // animacja zarobku
                    Player.AddMoney(parkingCarData.price);
                }

                // Removing at i shifts the next car down into slot i. The decrement makes the loop
                // read that slot again, so no car is skipped.
                data.parkingCars.RemoveAt(i); // usuwa samochod z parkingu
                i--; // jezelli wykonuje usuniecie samochodu to musi zostac przeprowadzony taki langwicz
            }
        }

        appearance.UpdateNumberOfCarsAndParkingCapacity(); // Ustawia wartosci dla Number of cars i capicity of cars
        Player.Instance.SaveParking(data); // Zapisuje parking
        // The capacity is counted from the current spot count, not from level 1. For example, with
        // 8 spots and maxLevel 49, the result is 8 + 48 * 8 = 392.
        maxParkingSpots = GetCapacity(maxLevel); // zlicza pojemnosc parkingu
        maxCapacitiesOnEraChange = GetListOfMaxCapacitiesOnEraChange(); // zlicza maksymalna pojemnosc na danej erze
    }

    public void OnStart()
    {
        appearance.UpdateParkingIsFullLabel();
        appearance.UpdateNumberOfCarsAndParkingCapacity();
    }

    /// <summary>
    /// Metoda zwracajaca maksymalne pojemnosci parkingu przy zmianie ery
    /// </summary>
    public List<int> GetListOfMaxCapacitiesOnEraChange()
    {
        // The leading 0 is the floor of the first era. The next entries are the capacities at
        // levels 13, 31 and maxLevel, counted by GetCapacity from the current spot count. With 8
        // spots this gives 0, 104, 248, 392.
        List<int> maxCapacitiesOnEraChange = new List<int> {0};
        List<int> maxLevelsOnEraChange = new List<int> {13, 31, maxLevel};
        foreach (var eraMaxLevel in maxLevelsOnEraChange)
        {
            maxCapacitiesOnEraChange.Add(GetCapacity(eraMaxLevel));
        }

        return maxCapacitiesOnEraChange;
    }

    /// <summary>
    /// Tworzy i wstawia samochod na parking
    /// </summary>
    /// <param name="subassembly"> Info o podzespole od ktorego zaczyna sie robic samochod</param>
    public void CreateParkingCar(Subassembly subassembly)
    {
        // If anything in creating or placing the car throws, the catch pays its price straight to
        // the player, so the built car's value is not lost.
        try
        {
            var parkingCar = Instantiate(carPrefab, carsContainer.transform).GetComponent<ParkingCar>(); // znajduje prfab samochodu
            parkingCar.data.typeId = subassembly.carInformation.id; // przypisuje samochodowi dane na temat jego typu samochodu
            // Selling time is three seconds per tap. A car with 4 taps gets 12 seconds.
            parkingCar.data.sellingTime = subassembly.carInformation.features[CarParams.Taps] * 3f;

            parkingCar.SetParkingSpot(GetFirstFreeParkingSpot()); // ustawia miejsca parkingowe

            // The counter goes up before it is read, so ids start at 1 and each new car gets the
            // next number.
            data.numberOfCreatedCars += 1; // zwieksza ilosc stworzonych samochodow
            parkingCar.data.id = numberOfCreatedCars; // id auta
            parkingCar.data.price = GetCarPrice(subassembly); // cena auta
            parkingCars.Add(parkingCar); // dodaje auto do listy samochodow na parkingu
            data.parkingCars.Add(parkingCar.data); // dodaje auto do listy danych samochodow
            ParkingDriver.Instance.MoveParkingCar(parkingCar); // wsadza samochod na parking
            appearance.UpdateNumberOfCarsAndParkingCapacity(); // uaktualnienie liczby samochodu i pojemnosci

            Tasks.Instance.CarWasBuilt(subassembly.carInformation); // rejestr zadania o budowe nowego auta
            Player.Instance.SaveParking(data); // zapis parkingu
        }
        catch
        {
            PaymentAnimation.Instance.DoNotShowNextAnimation(); // animacja zarobku
            Player.AddMoney(GetCarPrice(subassembly));
        }
    }

    /// <summary>
    /// Tworzy i wstawia samochod na parking
    /// </summary>
    /// <param name="subassemblyData"> Info o sklepionych podzespolach </param>
    /// <param name="onlyManufacture"> Czy po zadokowaniu automatu ruszac dalej</param>
    public void CreateParkingCar(SubassemblyData subassemblyData, bool onlyManufacture = false)
    {
        try
        {
            var parkingCar = Instantiate(carPrefab, carsContainer.transform).GetComponent<ParkingCar>();
            parkingCar.data.typeId = subassemblyData.carInformation.id;
            parkingCar.data.sellingTime = subassemblyData.carInformation.features[CarParams.Taps] * 3f;
            parkingCar.data.price = GetCarPrice(subassemblyData.carInformation, subassemblyData.idealPoints);
            parkingCar.data.idealPoints = subassemblyData.idealPoints;
            data.numberOfCreatedCars += 1;
            parkingCar.data.id = numberOfCreatedCars;
            parkingCar.SetParkingSpot(GetFirstFreeParkingSpot());
            parkingCars.Add(parkingCar);
            data.parkingCars.Add(parkingCar.data);
            ParkingDriver.Instance.MoveParkingCar(parkingCar);
            appearance.UpdateNumberOfCarsAndParkingCapacity();
            // With onlyManufacture set, the car is still parked and saved, but it does not count
            // toward task progress.
            if (!onlyManufacture)
                Tasks.Instance.CarWasBuilt(subassemblyData.carInformation);
            Player.Instance.SaveParking(data);
        }
        catch
        {
            PaymentAnimation.Instance.DoNotShowNextAnimation(); // animacja zarobku
            Player.AddMoney(GetCarPrice(subassemblyData.carInformation, subassemblyData.idealPoints));
        }
    }

    /// <summary>
    /// Tworzy i wstawia samochod na parking
    /// </summary>
    /// <param name="parkingCarData"> Info o samochodzie  </param>
    public void CreateParkingCar(ParkingCarData parkingCarData)
    {
        // This is used for cars restored mid-entry. Their data is already in data.parkingCars, so
        // it is not added again, the counter is not raised and nothing is saved here.
        try
        {
            var parkingCar = Instantiate(carPrefab, carsContainer.transform).GetComponent<ParkingCar>();
            parkingCar.data = parkingCarData;
            parkingCar.SetParkingSpot(GetFirstFreeParkingSpot());
            parkingCars.Add(parkingCar);
            ParkingDriver.Instance.MoveParkingCar(parkingCar);
        }
        catch
        {
            PaymentAnimation.Instance.DoNotShowNextAnimation(); // animacja zarobku
            Player.AddMoney(parkingCarData.price);
        }
    }

    /// <summary>
    /// Cars already driving away no longer hold a spot, so they are left out of the count.
    /// </summary>
    private int GetParkingCarsNumber()
    {
        return parkingCars.Count -
               parkingCars.FindAll(car => car.isMovingAway).Count;
    }

    public bool HasFreeParkingSpots()
    {
        var parkingCarsNumber = GetParkingCarsNumber();
        return parkingCarsNumber < NumberOfParkingSpots();
    }

    private Waypoint GetFirstFreeParkingSpot()
    {
        var freeParkingSpots = FindFreeParkingSpots();
        int selectedParkingSpot;
        if (freeParkingSpots.Count > 0)
            selectedParkingSpot = freeParkingSpots.Min();
        else
        {
            // When no numbered spot is free, the car goes to the underground spot while the count
            // of cars not leaving, minus one, is below the spot count. Otherwise it gets spot 0.
            // For example, 50 cars against 56 spots gives 49 < 56, so it goes underground.
            var waitingCar = GetParkingCarsNumber() - 1;
            selectedParkingSpot = waitingCar < parkingSpotsNumber ? undergroundParkingSpotNumber : 0;
        }

        return ParkingDriver.Instance.GetParkingSpotByNumber(selectedParkingSpot);
    }

    private HashSet<int> FindFreeParkingSpots()
    {
        // Only spots 1 to 48 are ever offered as free. With 56 spots, the free set still starts
        // from 1..48, and cars beyond that go to the underground or 0 branch.
        var maxParkingIndex = Math.Min(parkingSpotsNumber, indexOfTopParkingSpot);
        var freeParkingSpots = new HashSet<int>(Enumerable.Range(1, maxParkingIndex));
        foreach (var parkingCar in parkingCars)
            if (!parkingCar.isMovingAway && parkingCar.parkingSpot != null)
                freeParkingSpots.Remove(parkingCar.GetParkingSpotNumber());
        return freeParkingSpots;
    }

    private int GetCapacity(int maxLevel)
    {
        var capacity = parkingSpotsNumber;
        for (var i = 0; i < maxLevel - 1; i++)
            capacity += spotsAddedAfterEachUpgrade;
        return capacity;
    }

    #region BUILDING

    /// <summary>
    /// Rozpoczyna budowe budynku
    /// </summary>
    public void StartUpgrading()
    {
        data.upgradingTimePassed = 0;
        // The time is looked up for the level being built, one above the current level.
        data.upgradingTimeInSeconds = UpgradeTimeAndPrice.Instance.GetParkingAndStorehouseUpgradeTime(level + 1,
            UpgradeBuildingType.Parking);
        data.upgradingInProgress = true;
        StartCoroutine(UpdateUpgrading());
        appearance.OnStartUpgrading();

        // Money is taken after the coroutine and the UI have started. The save that follows stores
        // both the new upgrade state and the spend.
        Player.SubtractMoney(upgradingPrice);

        Player.Instance.SaveParking(data);

        Sounds.Instance.PlaySound(SoundName.BuildingOrUpgradingStarted);
    }

    /// <summary>
    /// Korutyna aktualizujaca postep budowy
    /// </summary>
    private IEnumerator UpdateUpgrading()
    {
        while (upgradingInProgress)
        {
            // Time is added before each wait, so the first tick already counts one full period. If
            // completion flips the flag, the loop still waits and saves once more before the task
            // is registered.
            data.upgradingTimePassed += ProductionController.Instance.upgradeAndBuildFrequency;
            if (upgradingTimePassed >= upgradingTimeInSeconds)
                UpgradingCompleted();
            yield return new WaitForSeconds(ProductionController.Instance.upgradeAndBuildFrequency);
            Player.Instance.SaveParking(data);
        }

        Tasks.Instance.BuidlingWasUpgraded();
    }

    /// <summary>
    /// Metoda dodaje offlineTime do czasu budowania/aktualizowania
    /// </summary>
    /// <param name="offlineTime">Czas w grze w ktorym nie bylo gracza</param>
    /// <param name="timeCounter">Zmienna do obliczania czasu w jakim znajduje sie gracz</param>
    public IEnumerator TryToAddOfflineTimeForUpgrading(float offlineTime, int timeCounter)
    {
        if (offlineTime > 0)
        {
            yield return new WaitForSeconds(offlineTime);
        }

        // The flag makes sure offline time is added at most once per session, even if this
        // coroutine is started several times. Nothing is added if no upgrade is running once the
        // wait ends.
        if (upgradingInProgress && !offlineTimeAddedToUpgrading)
        {
            data.upgradingTimePassed += timeCounter;
            offlineTimeAddedToUpgrading = true;
        }
    }

    /// <summary>
    /// Metoda wczytywania budowania/aktualizowania
    /// </summary>
    private void ContinueUpgrading()
    {
        // This is used when loading a save. It resumes from the saved upgradingTimePassed and does
        // not charge money again.
        StartCoroutine(UpdateUpgrading());
        appearance.OnStartUpgrading();
    }

    /// <summary>
    /// Metoda sprawdzajaca czy parking jest aktualizowany
    /// </summary>
    public float UpgradingTimeLeft()
    {
        // This can go negative for at most one tick, between passing the target time and the
        // coroutine calling completion.
        return upgradingTimeInSeconds - upgradingTimePassed;
    }

    /// <summary>
    /// Metoda kończąca aktualizowanie budynku
    /// </summary>
    public void UpgradingCompleted()
    {
        data.upgradingInProgress = false;
        data.level += 1;
        // Each finished upgrade adds spotsAddedAfterEachUpgrade (8) spots and one level, and the
        // change is saved before the UI and sound react.
        data.parkingSpotsNumber += spotsAddedAfterEachUpgrade;

        Player.Instance.SaveParking(data);

        appearance.OnFinishUpgrading();

        Sounds.Instance.PlaySound(SoundName.BuildingOrUpgradingFinished);

        // The achievement is given level + 1, so level 0 reports 1.
        Achievements.Instance.SetAmountForAchievement(data.level + 1, AchievementType.Parking);
    }

    /// <summary>
    /// Metoda uaktualniajaca budynek
    /// </summary>
    public void ReduceUpgradeTime()
    {
        if (upgradingInProgress)
        {
            var percent = 0.45f;
            // This adds 45% of the full duration, clamped to the total. For 100 s with 80 s
            // passed, the result is 100 s, not 125 s. Completion itself happens on the coroutine's
            // next tick.
            data.upgradingTimePassed += percent * upgradingTimeInSeconds;
            if (data.upgradingTimePassed > upgradingTimeInSeconds)
                data.upgradingTimePassed = upgradingTimeInSeconds;

            appearance.UpdateUpgradingTimeLeft();
            Player.Instance.SaveParking(data);
        }
    }

    /// <summary>
    /// Metoda pomijająca czas istalacji
    /// </summary>
    public void SkipUpgradeTime()
    {
        if (upgradingInProgress)
        {
            // Only the timer is filled here. UpdateUpgrading notices on its next tick and
            // completes the upgrade.
            data.upgradingTimePassed = upgradingTimeInSeconds;
            appearance.UpdateUpgradingTimeLeft();
        }

        Player.SubtractCrystals(payButton.price);
    }

    #endregion BUILDING

    #region OFFLINEINCOME

    internal void RemoveCar(ParkingCar parkingCar)
    {
        // The runtime list and the saved list are both updated, and the save happens before the
        // object is destroyed.
        parkingCars.Remove(parkingCar);
        data.parkingCars.Remove(parkingCar.data);
        Player.Instance.SaveParking(data);
        Destroy(parkingCar.gameObject);
        appearance.UpdateNumberOfCarsAndParkingCapacity();
        appearance.UpdateParkingIsFullLabel();
        Merchant.Instance.OnCarWasRemoved();
        Bankruptcy.Instance.OnMoneyAmountChanged();
    }

    internal void MoveSoldCarsAway()
    {
        // Cars are taken from the highest spot number down.
        var parkingCarsSold = FindCarsToMoveAway();
        if (parkingCarsSold.Count == 0)
            return;
        foreach (var parkingCarSold in parkingCarsSold)
        {
            // The flag is set first so that the counts and free spot lookups stop counting these
            // cars right away.
            parkingCarSold.data.isMovingAway = true;
            if (!parkingCarSold.soldToMerchant)
            {
                parkingCarSold.SellAnimation();
                EarningsAnimatorManager.Instance.PlayCurrencyEarnAnimation(parkingCarSold.price,
                    PositionsConverter.ConvertCurrentWorldPositionToScreenPosition(parkingCarSold.transform.position),
                    CurrencyAnimType.Money, CanvasType.BelowUI);
            }
        }

        for (int i = 0; i < parkingCarsSold.Count; i++)
        {
            var parkingCar = parkingCarsSold[i];
            // While the offline income panel is shown, sold cars are removed at once instead of
            // being driven off. The decrement keeps the index on the car that shifts into slot i.
            if (PanelManager.Instance.IsPanelVisible(Panel.OfflineIncome))
            {
                RemoveCar(parkingCar);
                parkingCarsSold.RemoveAt(i);
                i--;
            }
            else
                ParkingDriver.Instance.MoveParkingCar(parkingCar, bTry: true);
        }

        appearance.UpdateParkingIsFullLabel();
    }

    public List<ParkingCar> GetRandomParkingCars(float proportion)
    {
        var returnCarList = new List<ParkingCar>();
        // Convert.ToInt32 rounds halves to even. For example, 10 cars * 0.25 = 2.5 becomes 2. A
        // result of 0 is raised to 1.
        int amountOfReturnedCars = Convert.ToInt32(parkingCars.Count * proportion);

        if (amountOfReturnedCars == 0)
            amountOfReturnedCars++;
        amountOfReturnedCars = Math.Min(amountOfReturnedCars,
            parkingCars.FindAll(car => !CarSeller.Instance.IsCurrentlySellingCar(car)).Count);
        while (returnCarList.Count < amountOfReturnedCars)
        {
            int randCar = Random.Range(0, parkingCars.Count);

            // Picks are drawn at random with repeats rejected, and cars the CarSeller is selling
            // right now are skipped.
            if (!returnCarList.Contains(parkingCars[randCar]) && !CarSeller.Instance.IsCurrentlySellingCar(parkingCars[randCar]))
                returnCarList.Add(parkingCars[randCar]);
        }
        return returnCarList;
    }

    /// <summary>
    /// Metoda obliczajaca laczna cene samochodow
    /// </summary>
    /// <param name="cars"> Samochody do sprawdzenia </param>
    /// <returns>Zwraca cene samochodow</returns>
    public long GetPriceOfCars(List<ParkingCar> cars)
    {
        long price = 0;
        foreach (var car in cars)
            price += Production.Instance.GetCarMaxPrice(car.typeId);
        // Each car is valued at its type's maximum price. The sum is scaled by the current combo
        // multiplier and then truncated to a whole number.
        return (long) (price * Combo.Instance.GetMultiplier());
    }

    /// <summary>
    /// Metoda ktora wyswietla dynamicznie zmieniany tekst
    /// </summary>
    /// <param name="obj">Obiekt ktorego napis jest zwiekszany/zmniejszany/tworzony</param>
    /// <param name="amount">ilosc o jaka np.zwiekszdamy w tym przypadku jest to wartosc ceny samochodu</param>
    private void ShowPrice(GameObject obj, long amount)
    {
        var priceText = obj.transform.Find("Canvas/Text").GetComponent<TextMeshProUGUI>();
        priceText.text = DisplayedAmount.GetDisplayedAmount(amount);
    }

    /// <summary>
    /// Metoda sluzy do przydzielenia samochodu miejsca parkingowego
    /// </summary>
    /// <param name="parkingCar">Dane samochodu</param>
    private void SetCarPosition(ParkingCar parkingCar)
    {
        foreach (var parkingSpot in ParkingDriver.Instance.parkingSpots) //znajdywanie miejsca parkingowego (miejsca do parkowania) na ktorym stoi samochod
            if (parkingSpot.id == parkingCar.data.parkingSpotId)
            {
                parkingCar.parkingSpot = parkingSpot;
                parkingCar.transform.position = parkingSpot.transform.position; //ustawianie miejsca na ktorym stoi samochod
                // Cars saved on the underground spot replay their drop into the box after being
                // placed.
                if (parkingCar.parkingSpot.isUndergroundParkingSpot)
                    StartCoroutine(parkingCar
                        .FallToTheBox());
                break;
            }
    }

    /// <summary>
    /// Metoda dodajaca zapisany samochod na parking
    /// </summary>
    private void CreateSavedParkingCar(ParkingCarData parkingCarData)
    {
        var parkingCar = Instantiate(carPrefab, carsContainer.transform).GetComponent<ParkingCar>();
        parkingCar.data = parkingCarData;
        // The saved sorting order is restored so that overlapping cars draw in the same order as
        // before.
        parkingCar.graphics.sortingOrder = parkingCarData.sortingOrder;
        SetCarPosition(parkingCar);
        parkingCar.UpdateSprite();
        // The counter is raised for each restored parked car.
        data.numberOfCreatedCars += 1;
        parkingCars.Add(parkingCar);
    }

    /// <summary>
    /// Metoda ktora znajduje samochod do wyjechania
    /// </summary>
    /// <returns>Nowego omochodu do listy samochodow do usuniecia</returns>
    private List<ParkingCar> FindCarsToMoveAway()
    {
        var result = parkingCars.FindAll(car => car.state == ParkingCarState.WaitingToLeave);
        return result.OrderByDescending(car => car.GetParkingSpotNumber()).ToList();
    }

    #endregion OFFLINEINCOME

    public UnityEngine.Sprite GetNextUpgradeMiniature()
    {
        return appearance.GetNextUpgradeMiniature(level + 1);
    }

    /// <summary>
    /// Metoda znajdujaca losowy samochod
    /// </summary>
    public ParkingCar GetRandomCar()
    {
        // Only fully parked cars count. Cars entering, leaving or waiting to leave are never
        // picked.
        var forSale = parkingCars.FindAll(car => car.state == ParkingCarState.Parked);
        if (forSale.Count == 0) return null;
        return forSale[Random.Range(0, forSale.Count)];
    }

    /// <summary>
    /// Metoda znajdujaca losowy samochod
    /// </summary>
    public ParkingCar GetRandomCar(ParkingCar excludedCar)
    {
        var forSale = parkingCars.FindAll(car =>
            (car.state == ParkingCarState.Parked && car != excludedCar));
        if (forSale.Count == 0) return null;
        return forSale[Random.Range(0, forSale.Count)];
    }

    private long GetCarPrice(CarInformation carInformation, int points)
    {
        // The price is interpolated linearly between the minimum and maximum price by the share of
        // ideal points among the stands. For min 100, max 200, 3 points and 4 stands, the price is
        // 100 + 100 * 0.75 = 175.
        return Convert.ToInt64(carInformation.MinPrice() + (carInformation.MaxPrice() - carInformation.MinPrice()) *
            ((double) points / ProductionController.Instance.numberOfStands));
    }

    private long GetCarPrice(Subassembly subassembly)
    {
        return Convert.ToInt64(subassembly.carInformation.MinPrice() +
                               (subassembly.carInformation.MaxPrice() - subassembly.carInformation.MinPrice()) *
                               ((double) subassembly.idealPoints /
                               ProductionController.Instance.numberOfStands));
    }

    public bool IsAtMaxLevel()
    {
        // With maxLevel 49, a level of 48 already counts as maxed.
        return level >= maxLevel - 1;
    }

    public int NumberOfParkingSpots()
    {
        // Below level 6, the count is capped at the 48 numbered spots. From level 6 on, the full
        // spot count is used.
        int floorUnlockedLevelStage1 = 6;
        if (level < floorUnlockedLevelStage1)
            return Math.Min(indexOfTopParkingSpot, parkingSpotsNumber);
        return parkingSpotsNumber;
    }
}
