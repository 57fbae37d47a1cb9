/*
 * A test panel whose UI buttons and toggles call these public methods to change live game state:
 * currency, prestige, cars, stands, workers, the in-game clock, the backend flag and time scale.
 * Toggle handlers copy each toggle's isOn into a field or static flag that other code reads. Car
 * sales and additions run as coroutines, one car per second. Clock jumps move Player.dateTime and
 * then start the payroll and training coroutines, and the scene-switching methods load a scene
 * before reloading player data.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Linq;
using UnityEngine.Events;

public class Testing : Singleton<Testing>
{
    public GameObject buttonsContainer;
    public Text fps;
    public Button hideShowButtonsButtons;
    public Text hideShowButtonsText;
    public Toggle shorterTimeToggle;
    public Toggle singleTapToggle;
    public Toggle dailyLoginShorterTimeToggle;
    public Toggle serverErrorToggle;
    public Toggle overUIToggle;
    public Text apiText;

    public const float apiDelay = 10;

    /// <summary>
    /// Set only through SetShorterTime, so it always follows shorterTime.
    /// </summary>
    public static bool isDelayForApiOn;
    // Read only by the JSON requests of ApiManager.JsonRequests.
    public static bool logRequestData;
    public static string skipAheadForward = string.Empty, payCodePresent = string.Empty;
    public const bool ignoreServerTime = false;

    /// <summary>
    /// Mirrors of the toggles, written by their handlers; companyPoints is only raised by
    /// AddCompanyPoints.
    /// </summary>
    [HideInInspector] public bool shorterTime;
    [HideInInspector] public bool singleTap;
    [HideInInspector] public bool dailyLoginShorterTime;
    [HideInInspector] public bool serverError;
    [HideInInspector] public int companyPoints;

    /// <summary>
    /// Starts false, so the panel's controls begin visible and the label's first action is hiding.
    /// </summary>
    bool areButtonsHidden;

	private void Update()
	{
        // Truncates the inverse of the smoothed frame time; for example, 0.0166 s gives 60.24,
        // shown as 60.
        fps.text = (((int)(1.0f / Time.smoothDeltaTime))).ToString();
    }

    public void AddCrystals(int amount)
	{
        // Tags the grant with the Testing source so analytics can tell it apart from real
        // earnings.
        Player.AddCrystals(amount, AnalyticsEvents.SourceOfCrystalEarnings.Testing);
	}

    public void AddMoney(int amount)
    {
        Player.AddMoney(amount);
    }

    public void SubtractMoney(int amount)
    {
        Player.SubtractMoney(amount);
    }

    public void AddPrestige()
    {
        Player.AddPrestige();
    }

    public void SellCars(int count)
    {
        // A coroutine spaces the sales one second apart instead of selling every car in a single
        // frame.
        StartCoroutine(NotImmediatelySellCars(count));
    }

    public void AddCars(int count)
    {
        StartCoroutine(NotImmediatelyAddCars(count));
    }

    public static bool ShouldShowGamesOfferFaster()
    {
        return false;
    }

    public void BuildAllStands()
    {
        foreach (var stand in Singleton<ProductionController>.Instance.stands)
        {
            // Only Available or Hidden stands are completed; stands in any other state are left as
            // they are.
            if (stand.state == StandState.Available || stand.state == StandState.Hidden)
            {
                stand.BuildingCompleted();
            }
        }
    }

    public void UpgradeStands()
    {
        foreach (var stand in Singleton<ProductionController>.Instance.stands)
        {
            // Unlike BuildAllStands, this calls UpgradingCompleted on every stand whatever its
            // state.
            stand.UpgradingCompleted();
        }
    }

    public void UnlockAllCars()
    {
        // Prestige is set to 10 before the development coroutines start, and one coroutine runs
        // per car, all started together.
        Player.SetPrestige(10);

        var cars = Singleton<Production>.Instance.cars;

        foreach (var car in cars)
        {
            StartCoroutine(Singleton<Production>.Instance.EndDevelopmentCoroutine(car.id, 0));
        }
    }

    public void HideShowButtons()
    {
        areButtonsHidden = !areButtonsHidden;
        // The label names the action the next tap will do. When areButtonsHidden is true the other
        // controls are hidden, so the button reads "Show buttons".
        hideShowButtonsText.text = areButtonsHidden ? "Show buttons" : "Hide Buttons";
        // Walks only the direct children of Container. The hide/show button itself is skipped so
        // the panel can be restored, and children with neither a Button nor a Toggle are left
        // untouched.
        foreach (Transform item in gameObject.transform.Find("Container"))
        {
            if (item.GetComponent<Button>() != null || item.GetComponent<Toggle>() != null)
            {
                if (item != hideShowButtonsButtons.transform)
                {
                    item.gameObject.SetActive(!areButtonsHidden);
                }
            }
        }
    }

    void Start()
    {
        buttonsContainer.SetActive(false);
        // Shows which backend ApiManager.stage currently selects.
        apiText.text = ApiManager.stage ? "stage" : "prod";

        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            string texAsString = string.Empty;
            if (!string.IsNullOrEmpty(texAsString))
            {
                byte[] texAsBytes = System.Convert.FromBase64String(texAsString);
                System.IO.File.WriteAllBytes("screenshot.png", texAsBytes);
            }
        }
    }

    void OnAddedTime()
    {
        // Run after each clock jump so wages and training catch up with the new time.
        StartCoroutine(Singleton<HumanResources>.Instance.PayToWorkers(0));
        StartCoroutine(Singleton<HumanResources>.Instance.AddAvailableTrainingToWorkers(0));
    }

    IEnumerator NotImmediatelySellCars(int count)
    {
        for (int i = 0; i < count; i++)
        {
            // Stops as soon as parking is empty and waits only after a sale; for example, a count
            // of 5 with 2 parked cars sells 2 and ends.
            ParkingCar parkingCar = Singleton<Parking>.Instance.GetRandomCar();
            if (parkingCar != null)
            {
                Singleton<CarSeller>.Instance.SellCar(parkingCar);
                yield return new WaitForSeconds(1);
            }
            else
            {
                break;
            }
        }
    }

    IEnumerator NotImmediatelyAddCars(int count)
    {
        for (int i = 0; i < count; i++)
        {
            // An iteration with no free spot adds nothing and does not wait; for example, a count
            // of 3 with one free spot adds one car, waits, and then finishes at once.
            if (Singleton<Parking>.Instance.HasFreeParkingSpots())
            {
                Subassembly subassemblyPrefab;

                // The prefab's own Subassembly component gets fresh data carrying the car
                // currently in production before it is passed to CreateParkingCar.
                subassemblyPrefab = Singleton<Subassemblies>.Instance.subassemblyPrefab.GetComponent<Subassembly>();
                subassemblyPrefab.data = new SubassemblyData();
                subassemblyPrefab.data.carInformation = Singleton<Production>.Instance.currentlyManufacturedCar;
                Singleton<Parking>.Instance.CreateParkingCar(subassemblyPrefab);
                yield return new WaitForSeconds(1);
            }
        }
    }

    public void AddAvailableTraining()
    {
        Singleton<HumanResources>.Instance.AddAvailableTrainingForAllWorkers(10);
    }

    private void AddInstantiatedButtons()
    {
        AddButton("Remove sounds of buttons", Singleton<Sounds>.Instance.RemoveSoundsOfButtons);
        AddButton("Release pool", Singleton<Sounds>.Instance.ReleasePool);
        AddButton("Remove auth token", () => { Singleton<SaveGame>.Instance.Remove(SaveGame.DataStructVariableName.authToken); });
        AddButton("Unlock all cars", UnlockAllCars);
        AddButton("Error", () => { int zero = 0; int index = 0; index = index / zero; });
    }

    void AddButton(string resourcesName, UnityAction action)
    {
        // The prefab loads from Resources under "Panels/Testing buttons/" plus the name and is
        // parented to Container, so HideShowButtons also hides it.
        Button button = Instantiate(Resources.Load<GameObject>("Panels/Testing buttons/" + resourcesName), transform.Find("Container")).GetComponent<Button>();
        button.onClick.AddListener(action);
    }

    public void EmployAllWorkers()
    {
        // If the pool of unemployed workers is empty, a new one is generated first so the lookups
        // below have candidates.
        if (HumanResources.data.notEmployedWorkers.Count == 0)
        {
            Singleton<HumanResources>.Instance.NewNotEmployedWorkers();
        }

        for (int i = 0; i < Singleton<ProductionController>.Instance.numberOfStands; i++)
        {
            // For stand numbers 1 to numberOfStands, this hires the first unemployed worker whose
            // stand name matches; First throws InvalidOperationException when no stand or worker
            // matches.
            Singleton<HumanResources>.Instance.EmployWorker(HumanResources.data.notEmployedWorkers.First(worker => worker.workInformation.standName == Singleton<ProductionController>.Instance.stands.First(stand => stand.number == i + 1).standName));
        }

        // After the stands are filled, one more worker is hired for the "Konserwator" stand name,
        // with the same throw if none exists.
        Singleton<HumanResources>.Instance.EmployWorker(
            HumanResources.data.notEmployedWorkers.First(
                worker => worker.workInformation.standName == "Konserwator"));
    }

    public void Powerups()
    {
        // The flag is set before the game scene reloads, and player data is loaded again
        // afterwards.
        PowerupsController.isTestingMode = true;
        SceneManager.LoadScene("isb_Game");
        Singleton<Player>.Instance.Load();
    }

    public void SetServerError()
    {
        serverError = serverErrorToggle.isOn;
    }

    public static void OnGameWasStarted()
    {
        // Forces the production backend whenever a game starts, overriding any earlier ToggleApi
        // choice.
        ApiManager.stage = false;
    }

    public void MoveTopBar()
    {
        float yPosition = 140;
        // Lowers the top bar's anchored y by 140 on every call, so repeated calls add up.
        Singleton<TopBar>.Instance.gameObject.GetComponent<RectTransform>().anchoredPosition -= new Vector2(0, yPosition);
    }

    public void SetShorterTime()
    {
        shorterTime = shorterTimeToggle.isOn;
        // The shorter-time toggle also switches the API delay flag.
        isDelayForApiOn = shorterTime;
    }

    public void SetSingleTap()
    {
        singleTap = singleTapToggle.isOn;
    }

    public void DailyLoginShorterTime()
    {
        dailyLoginShorterTime = dailyLoginShorterTimeToggle.isOn;

        // Rebuilds the rewards table with a default DateTime, then recomputes when the next reward
        // can be accepted, so the new toggle value takes effect.
        Singleton<DailyLogin>.Instance.AddNewDataToRewardsTable(false, default(System.DateTime));
        Singleton<DailyLogin>.Instance.UpdateNearestTimeAfterPlayerCanAcceptReward(true);
    }

    public void ResetSavegame()
    {
        SaveGame.ClearSavedGame();
        // Clears the save and returns to the registration scene.
        SceneManager.LoadScene("isb_Register");
    }
    
    public void AddDay()
    {
        // Moves the clock forward a full day; ChangeShifts below moves it 8 hours. Both then run
        // OnAddedTime.
        Singleton<Player>.Instance.dateTime = Singleton<Player>.Instance.dateTime.AddHours(24);
        OnAddedTime();
    }

    public void ChangeShifts()
    {
        Singleton<Player>.Instance.dateTime = Singleton<Player>.Instance.dateTime.AddHours(8);
        OnAddedTime();
    }

    public void ToggleApi()
    {
        // Flips between the stage and prod backends, then reloads the game scene and player data.
        ApiManager.stage = !ApiManager.stage;
        SceneManager.LoadScene("isb_Game");
        Singleton<Player>.Instance.Load();
    }

    public void SetTimeScale(float timeScale)
    {
        // WaitForSeconds uses scaled time, so a scale of 2 halves the one-second gaps between car
        // coroutine steps, and 0 stalls them.
        Time.timeScale = timeScale;
    }

    public void AddCompanyPoints(int amount)
    {
        companyPoints += amount;
    }

    public void ButtonsOverUI()
    {
        // The last sibling is drawn above the other UI under the same parent, and the first
        // sibling is drawn beneath it.
        if (overUIToggle.isOn)
        {
            transform.SetAsLastSibling();
        }
        else
        {
            transform.SetAsFirstSibling();
        }
    }


}
