/*
 * Runs a timed sale of one parked car at a time, showing progress on the parking appearance and
 * saving its state in the player's car seller data. Start and OnOfflineIncomeWasCalculated resume
 * the saved car if it is still parked, and otherwise begin selling a random car. The coroutine
 * counts timeLeft down every 0.1 s, taking off extra time for taps collected by SpeedUp. It then
 * sells the car plus any bonus extra cars and starts the next sale. GetCarOrSubassemblyPrice
 * combines several multipliers into a price.
 */
using System.Collections;
using System.Linq;
using Assets.Scripts.Production_line;
using UnityEngine;

public class CarSeller : Singleton<CarSeller>
{
    [HideInInspector]
    public bool isCurrentlySellingCar
    {
        get { return data.isCurrentlySellingCar; }
    }

    private float timeLeft     { get { return data.timeLeft;      } }

    private ParkingCar carToSell;
    public  ParkingCar CarToSell { get; private set; }

    private int counter;

    private Coroutine sellingRoutine;

	private CarSellerData data = new CarSellerData();

    private ParkingAppearance appearance;

    public void Start()
    {
        appearance = Parking.Instance.appearance;
        // Replaces the placeholder instance, so the countdown reads and writes the player's stored
        // data from here on.
        data = Player.Instance.carSellerData;

        StartOrContinueSelling();
    }

    public void OnOfflineIncomeWasCalculated()
    {
        StartOrContinueSelling();
    }

    private void StartOrContinueSelling()
    {
        // Yields null when the car with the saved id is no longer parked, and that case falls
        // through to picking a new car.
        carToSell = Parking.Instance.parkingCars.FirstOrDefault(each => each.data.id == data.nextCarId);

        if (data.isCurrentlySellingCar && carToSell != null)
        {
            if (sellingRoutine != null)
            {
                StopCoroutine(sellingRoutine);
            }
            // Any running countdown is stopped first so two loops never decrement the same
            // timeLeft; passing false keeps the saved remaining time.
            sellingRoutine = StartCoroutine(StartOrContinueSelling(carToSell, false));
        }
        else if (Parking.Instance.parkingCars.Count > 0)
        {
            StartSellingNextCar();
        }
    }

    public bool IsCurrentlySellingCar(ParkingCar car)
    {
        return car.id == data.nextCarId;
    }

    public void StartSellingNextCar()
    {
        // Returns early only when a sale is marked active and its car is still parked; a stale
        // flag without a car lets a new sale begin.
        if (isCurrentlySellingCar)
        {
            if (Singleton<Parking>.Instance.parkingCars.Any(each => each.data.id == data.nextCarId))
            {
                return;
            }
        }

        carToSell = Parking.Instance.GetRandomCar();

        if (carToSell != null)
        {
            data.nextCarId = carToSell.id;
            sellingRoutine = StartCoroutine(StartOrContinueSelling(carToSell, true));
        }
    }

    private IEnumerator StartOrContinueSelling(ParkingCar car, bool end)
    {
        CarToSell = car;

        // Set up interface.
        data.isCurrentlySellingCar = true;
        appearance.ShowProgressbar();

        yield return null;

        // Apply selling time reduction only once.
        if (data.sellingTimeWasReduced == false)
        {
            // The saved flag keeps a resumed sale from shrinking the time twice. Example: factors
            // 0.5, 0.8, 1 and 1 turn 100 s into 40 s.
            CarToSell.data.sellingTime *= Singleton<Bonuses>.Instance.GetSpeedingUpCarSales() * Singleton<PowerupsController>.Instance.GetFasterCarsSellingFactor() * Singleton<QuickUpgrades>.Instance.GetUpgrade(QuickUpgradeType.SellTime) * Singleton<Production>.Instance.GetUpgradeOfSellTime(car.typeId);
            data.sellingTimeWasReduced = true;
            Singleton<Player>.Instance.SaveParking(Singleton<Parking>.Instance.data);
        }

        // Start selling to new car.
        if (end)
        {
            // A new sale restarts the timer from the full, already reduced, selling time.
            data.timeLeft = CarToSell.sellingTime;
        }

        // Process selling with delay.
        var delay = 0.1f;

        var step = 3;

        // Each counted tap removes 3% of the selling time, so 40 s gives 1.2 s per tap.
        var factor = (CarToSell.sellingTime / 100) * step;

        // Clamps a saved value that exceeds the current selling time, which keeps progress from
        // going negative.
        if (timeLeft > CarToSell.sellingTime)
        {
            data.timeLeft = CarToSell.sellingTime;
        }

        while (timeLeft >= 0)
        {
            // While an upgrade runs or the merchant panel is shown, time is frozen, but the data
            // is still saved and the loop keeps waiting.
            if (!Singleton<Parking>.Instance.upgradingInProgress && !Singleton<MerchantPanel>.Instance.isVisible)
            {
                data.timeLeft -= delay * OfflineIncomeManager.timeScale;
                data.timeLeft -= factor * counter;

                // Taps are consumed once; without the reset they would be subtracted again every
                // tick.
                counter = 0;

                // Percent done, e.g. 40 s with 10 s left gives 75.
                var progress = (CarToSell.sellingTime - timeLeft) / CarToSell.sellingTime * 100;
                appearance.SetProgressbarValue(progress);
            }
            Singleton<Player>.Instance.SaveCarSeller(data);
            yield return new WaitForSeconds(delay);
        }

        // Car was sold, finish it.
        data.isCurrentlySellingCar = false;
        data.sellingTimeWasReduced = false;

        appearance.HideProgressbar();

        // Extra cars come from quick upgrades and bonuses; a null pick is simply skipped.
        var amount = System.Convert.ToInt32(Singleton<QuickUpgrades>.Instance.GetUpgrade(QuickUpgradeType.SellMultipleCarsAtOnce)) + Singleton<Bonuses>.Instance.GetExtraCar();

        for (var i = 0; i < amount; i += 1)
        {
            var extraSoldCar = Singleton<Parking>.Instance.GetRandomCar(car);

            if (extraSoldCar != null)
            {
                SellCar(extraSoldCar);
            }
        }

        SellCar(CarToSell);

        // Chains straight into the next sale, so selling continues without outside calls.
        Singleton<CarSeller>.Instance.StartSellingNextCar();

        Singleton<Player>.Instance.SaveParking(Singleton<Parking>.Instance.data);
        Singleton<Player>.Instance.SaveCarSeller(data);
    }


    public void SpeedUp()
    {
        // One tap plus rounded power factors; a factor of 2 and upgrade of 1 make 4 taps.
        counter += 1;

        counter += System.Convert.ToInt32(Singleton<PowerupsController>.Instance.GetHigherTapPowerFactor());
        counter += System.Convert.ToInt32(Singleton<QuickUpgrades>.Instance.GetUpgrade(QuickUpgradeType.PlayersTapingPower));
    }

    public void SellCars(float percentage)
    {
        StartCoroutine(SellCarsWithDelay(percentage));
    }

    private IEnumerator SellCarsWithDelay(float percentage)
    {
        // Convert.ToInt32 rounds halves to even, so 0.25 of 10 cars sells 2.
        var amount = System.Convert.ToInt32((percentage) * Singleton<Parking>.Instance.parkingCars.Count);

        var delay = 1f;

        for (var i = 0; i < amount; i += 1)
        {
            // The car currently being sold is passed along; the loop stops at the first null pick.
            var random = Singleton<Parking>.Instance.GetRandomCar(carToSell);

            if (random != null)
            {
                SellCar(random);
                yield return new WaitForSeconds(delay);
            }
            else
            {
                break;
            }
        }
    }

    public void SellCar(ParkingCar car)
    {
        car.data.state = ParkingCarState.WaitingToLeave;

        // Marking the state first lets the parking move this car away with the other sold ones.
        Singleton<Parking>.Instance.MoveSoldCarsAway();

        Singleton<Achievements>.Instance.AddAmountToAchievement(1, AchievementType.SellCar);
        Singleton<Sounds>.Instance.PlaySound(SoundName.CarSold);
    }

    public long GetCarOrSubassemblyPrice(long initial)
    {
        // The product of all multipliers is rounded to the nearest long.
        return System.Convert.ToInt64(Singleton<Bonuses>.Instance.GetBonusToEarningsPrice(initial) *
                                      Singleton<Bonuses>.Instance.GetBonusToEarnings()     *
                                      Singleton<PowerupsController>.Instance.GetMoreExpensiveCarsFactor() *
                                      Singleton<Combo>.Instance.GetMultiplier() *
                                      Singleton<QuickUpgrades>.Instance.GetUpgrade(QuickUpgradeType.IncomeMultiplier));
    }
}
