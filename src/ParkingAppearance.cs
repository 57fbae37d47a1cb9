/*
 * Drives the on-screen look of one parking lot: which decorative elements show for its level, the
 * cars-to-capacity label, the full flag, and the UI swap during an upgrade. OnStartUpgrading hides
 * the normal containers, spawns an upgrading animation and starts a coroutine. That coroutine
 * builds a timer panel and refreshes the remaining time and skip price each interval until the
 * parking's passed time reaches its total. OnFinishUpgrading reverses this by destroying the timer
 * and the animation and redrawing the appearance. The first redraw runs one frame after Start, and
 * updateAppearance can suppress redraws.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ParkingAppearance : MonoBehaviour
{
    [HideInInspector]
    public bool updateAppearance = true;

    public GameObject upgradeButton;
    public GameObject graphicsContainer;
    public Parking parking;
    public GameObject timer;
    public GameObject parkingIsFull;
    public TextMeshProUGUI numberOfCarsAndParkingCapacity;
    public ParkingProgressbar parkingProgressbar;
    public GameObject upgradingContainer;
    public GameObject carsContainer;
    public GameObject upgradesContainer;
    public List<GameObject> parkingAppearanceElements;
    [HideInInspector]
    public GameObject timerContainer;
    [HideInInspector]
    public int appearanceLevel;

    /// <summary>
    /// Refresh interval in seconds for the upgrade timer loop and the pay button's interactable
    /// check; the first refresh after building the timer waits half of it.
    /// </summary>
    float FastUpdate = 1;

    // Timer
    Text UpgradingTimeLeftLabel;
    TextMeshProUGUI SkipWithCrystalsText;

    // Appearance elements sprites
    List<Sprite> ParkingSprites;

    void Start()
    {
        // Sprites keep their load order because GetNextUpgradeMiniature picks one by level index,
        // so that method depends on Start having run.
        ParkingSprites = Resources.LoadAll<Sprite>("Sprites/ParkingMiniatures").ToList();
        StartCoroutine(UpdateAppearanceInNextFrame());
    }

    private void ShowParkingAppearanceElements()
    {
        for (int i = 0; i < parkingAppearanceElements.Count; i += 1)
        {
            // Element i is shown when i <= level, so level 0 shows only the first element and
            // level 2 shows the first three; any level at or above the list's last index shows
            // them all.
            parkingAppearanceElements[i].SetActive(i <= parking.level);
        }
    }

    IEnumerator UpdateAppearanceInNextFrame()
    {
        yield return null;
        UpdateAppearance();
    }

    public void UpdateAppearance()
    {
        // When false, neither the elements nor the upgrade button are refreshed, and that includes
        // the call from OnFinishUpgrading.
        if (!updateAppearance)
            return;

        ShowParkingAppearanceElements();
        upgradeButton.SetActive(true);
    }

    public void UpdateParkingIsFullLabel()
    {
        parkingIsFull.SetActive(!parking.HasFreeParkingSpots());
    }

    public void UpdateNumberOfCarsAndParkingCapacity()
    {
        numberOfCarsAndParkingCapacity.text = parking.parkingCars.Count + "/" + parking.NumberOfParkingSpots();
    }

    public void OnStartUpgrading()
    {
        StartCoroutine(UpdateUpgradingUI());

        numberOfCarsAndParkingCapacity.gameObject.SetActive(false);
        upgradesContainer.SetActive(false);
        graphicsContainer.SetActive(false);
        carsContainer.SetActive(false);

        // The animation is parented under upgradingContainer, and OnFinishUpgrading destroys only
        // that container's first child.
        Instantiate(Resources.Load("Animations/Upgrading parking"), upgradingContainer.transform);

        // The progress bar is hidden only while a car is being sold, and OnFinishUpgrading shows
        // it again under the same condition.
        if (CarSeller.Instance.isCurrentlySellingCar)
        {
            parkingProgressbar.gameObject.SetActive(false);
        }
    }

    internal IEnumerator UpdateUpgradingUI()
    {
        upgradeButton.SetActive(false);
        InstantiateTimer();
        UpdateUpgradingTimeLeft();
        yield return new WaitForSeconds(FastUpdate / 2);

        // The loop stops once passed time reaches the total, but the timer panel stays until
        // OnFinishUpgrading destroys it.
        while (parking.upgradingTimePassed < parking.upgradingTimeInSeconds)
        {
            UpdateUpgradingTimeLeft();
            // Passes the fraction of upgrade time already elapsed, for example 30 of 120 seconds
            // gives 0.25.
            SetSkipCrystalsButtonText(parking.upgradingTimePassed / parking.upgradingTimeInSeconds);
            yield return new WaitForSeconds(FastUpdate);
        }
    }

    public void OnFinishUpgrading()
    {
        Destroy(timerContainer);
        UpdateParkingIsFullLabel();
        UpdateNumberOfCarsAndParkingCapacity();
        numberOfCarsAndParkingCapacity.gameObject.SetActive(true);
        graphicsContainer.SetActive(true);
        upgradesContainer.SetActive(true);
        carsContainer.SetActive(true);
        UpdateAppearance();

        if (CarSeller.Instance.isCurrentlySellingCar)
        {
            parkingProgressbar.gameObject.SetActive(true);
        }

        if (upgradingContainer.transform.childCount > 0)
        {
            Destroy(upgradingContainer.transform.GetChild(0).gameObject);
        }
    }

    private void InstantiateTimer()
    {
        // Each call replaces timerContainer, and OnFinishUpgrading destroys whichever panel was
        // stored last.
        timerContainer = (GameObject)Instantiate(Resources.Load("Build or upgrade timer"), timer.transform);

        TextMeshProUGUI timerDescription = timerContainer.transform.Find("Frame/In progress").GetComponent<TextMeshProUGUI>();
        timerDescription.text = LocalizationManager.GetTextTranslation("Trwa modernizacja:");

        UpgradingTimeLeftLabel = timerContainer.transform.Find("Frame/Time").GetComponent<Text>();

        Button skipWithCurrencyButton = timerContainer.transform.Find("Skip currency button").GetComponent<Button>();
        skipWithCurrencyButton.onClick.AddListener(() => parking.SkipUpgradeTime());
        SkipWithCrystalsText = skipWithCurrencyButton.transform.Find("Skip").GetComponent<TextMeshProUGUI>();

        // The maximum price must be set before SetSkipCrystalsButtonText runs, because that method
        // scales and clamps against it.
        parking.skipCrystalsMaxPrice = UpgradeTimeAndPrice.Instance.AmountOfCrystalsToSkipUpgradeOfParkingOrStorehouse(parking.level);

        // The PayButton has to exist before the first SetSkipCrystalsButtonText call, which writes
        // its price.
        parking.payButton = skipWithCurrencyButton.gameObject.AddComponent<PayButton>();

        SetSkipCrystalsButtonText(0f);
        StartCoroutine(parking.payButton.UpdateSetInteractable(PayButtonType.Crystals, FastUpdate));

        Button reduceUpgradeTimeWithAdButton = timerContainer.transform.Find("Reduce by 45% button").GetComponent<Button>();
        reduceUpgradeTimeWithAdButton.onClick.AddListener(() => Ads.Instance.ShowAd(() =>
        {
            parking.ReduceUpgradeTime();
            AnalyticsEvents.EventsManagerMethods.OnAdWasWatched("Budowanie/rozbudowa parkingu - skróć");
        }, true));
    }

    public void UpdateUpgradingTimeLeft()
    {
        float upgradingTimeLeft = parking.upgradingTimeInSeconds - parking.upgradingTimePassed;
        if (UpgradingTimeLeftLabel != null)
        {
            UpgradingTimeLeftLabel.text = DisplayedLeftTime.WithoutSquareBrackets(upgradingTimeLeft);
        }
    }

    private void SetSkipCrystalsButtonText(float progres)
    {
        // With a max price of 20, progress 0.5 gives ceil(10) = 10, progress 0.99 gives ceil(0.2)
        // = 1, and progress 1 gives 0, which the clamp raises to 1.
        parking.payButton.price = Convert.ToUInt64(Mathf.Clamp(Mathf.CeilToInt((1 - progres) * parking.skipCrystalsMaxPrice), 1, parking.skipCrystalsMaxPrice));
        SkipWithCrystalsText.text = LocalizationManager.GetTextTranslation("Pomiń") + " " + parking.payButton.price + " " + Sprites.crystalsSprite;
    }

    public void ShowProgressbar()
    {
        parkingProgressbar.gameObject.SetActive(true);
    }

    public void HideProgressbar()
    {
        // Resets the bar to zero before hiding it, so the next ShowProgressbar starts from an
        // empty bar.
        parkingProgressbar.SetValue(0f);
        parkingProgressbar.gameObject.SetActive(false);
    }

    public int GetParkingAppearanceLevel(int parkingLevel)
    {
        // Levels 0 to 4 map to themselves, and above that every two levels add one: 5 and 6 give
        // 5, 7 and 8 give 6, and 9 gives 7.
        var maxAppearances = 5;

        if (parkingLevel < maxAppearances) return parkingLevel;

        return maxAppearances + (parkingLevel - maxAppearances) / 2;
    }

    public UnityEngine.Sprite GetNextUpgradeMiniature(int parkingLevel)
    {
        // Any level at or past the sprite count reuses the last loaded sprite.
        if (parkingLevel < ParkingSprites.Count)
            return ParkingSprites[parkingLevel];
        else
            return ParkingSprites.Last();
    }

    public void SetProgressbarValue(float value)
    {
        parkingProgressbar.SetValue(value);
    }
}
