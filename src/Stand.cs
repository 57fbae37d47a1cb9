/*
 * Runs one station of a production line in a Unity scene. On Start it loads its saved StandData,
 * registers with the ProductionController and resumes any pending build or upgrade. As taps
 * accumulate it moves subassemblies along the line. Progress comes from player taps, from an
 * assigned worker's timed coroutine, and from bonuses and powerups. When productionTaps reaches
 * productionTapsNeeded, a unit is counted and the subassembly is handed on through
 * ContinueWorkOfProductionLine. Most state lives in data and is written back with Player.SaveStand
 * after most changes, and stands reach each other through the controller to pull work from the
 * previous stand and push the next one into production.
 */
using System.Collections;
using System.Linq;
using Assets.Scripts.Production_line.OfflineIncome;
using Assets.Scripts.Production_line;
using Assets.Scripts.Production_line.Tasks;
using UnityEngine;

public class Stand : MonoBehaviour
{
    /// <summary>
    /// Durability minimum a stand starts with. Start combines it with maxLevel and
    /// durabilityMinAddedAfterUpgrade to get durablityMinMaximumValue.
    /// </summary>
    public static readonly int startDurabilityMin = 15;

    #region public
    public int number;
    public string standName;
    public string description;
    public float buildingTimeInSeconds;
    public int buildingPrice;
    /// <summary>
    /// Added to data.durablityMin on each completed upgrade, which raises both the maintenance
    /// threshold and durabilityMax.
    /// </summary>
    public int durabilityMinAddedAfterUpgrade;
    /// <summary>
    /// Number of Repair calls needed. It is compared for equality with clicksGottenOnRepair, which
    /// RepairCompleted resets to 0.
    /// </summary>
    public int clicksToRepair;
    public int accuracyAddedAfterUpgrade;
    public StandAppearance appearance;

	[HideInInspector]
    public int maxLevel = 24;
    [HideInInspector]
    public float addedDurability = 1.3f;
    [HideInInspector]
    public StandData data;
    [HideInInspector]
    public Subassembly subassembly;
    [HideInInspector]
    public int materialsRequiredToBuildSubassembly;
    [HideInInspector]
    public Worker worker;
    [HideInInspector]
    public int durablityMinMaximumValue;
    [HideInInspector]
    public int skipCrystalsMaxPrice;
    [HideInInspector]
    public PayButton payButton;
    [HideInInspector]
    public long upgradingPrice;
    #endregion

    #region private
    /// <summary>
    /// Seconds a worker needs for one cycle in WorkOfWorker. HumanResources replaces it when a
    /// worker is assigned, or when a subassembly arrives while a worker is present.
    /// </summary>
    float timeOfFinishingSingleWork = defaultTimeOfFinishingSingleWork;
    const float discreteness = 0.05f;
    /// <summary>
    /// Partial progress shown during a worker cycle. It is added into productionTaps but never
    /// saved with data, and it is reset to 0 before the cycle's real Tap.
    /// </summary>
    float additionalProductionTaps;
    /// <summary>
    /// Repair progress kept only in memory, so it is not saved with data.
    /// </summary>
    int clicksGottenOnRepair;
    /// <summary>
    /// Each of these flags stays true after its first use, so offline time is added to a running
    /// upgrade or build at most once per instance.
    /// </summary>
    bool passedUpgradingTimeBeforeStart;
    bool passedBuildingTimeBeforeStart;
    const int priceFactor = 1;
    /// <summary>
    /// Car read for material counts and tap bonus income. SetMaterialsRequiredToBuildSubassembly
    /// fills it, and a player tap reads it.
    /// </summary>
    CarInformation carInformation;
    public const float defaultTimeOfFinishingSingleWork = 3;
    #endregion

    #region Properties

    public int durablityMin
    {
        get
        {
            return data.durablityMin;
        }
    }

    public int level
    {
        get
        {
            return data.level;
        }
    }

    public float buildingTimePassed
    {
        get
        {
            return data.buildingTimePassed;
        }
    }

    public float upgradingTimeInSeconds
    {
        get
        {
            return data.upgradingTimeInSeconds;
        }
    }

    public int unitsProduced
    {
        get
        {
            return data.unitsProduced;
        }
    }

    /// <summary>
    /// Units the stand can produce before ContinueWorkOfProductionLine marks it Broken.
    /// </summary>
    public int durabilityMax
    {
        get
        {
            return DurabilityMax(durablityMin);
        }
    }

    public bool buildingInProgress
    {
        get
        {
            return data.buildingInProgress;
        }
    }

    public float upgradingTimePassed
    {
        get
        {
            return data.upgradingTimePassed;
        }
    }

    public int accuracy
    {
        get
        {
            return data.accuracy;
        }
    }

    public float finalBuildingTimeInSeconds
    {
        get
        {
            return data.finalBuildingTimeInSeconds;
        }
    }

    public int productionTapsNeeded
    {
        get
        {
            return data.productionTapsNeeded;
        }
    }

    /// <summary>
    /// Includes the worker's in-progress fraction, so completion checks and the progress bar
    /// advance during a worker cycle.
    /// </summary>
    public float productionTaps
    {
        get
        {
            return data.productionTaps + additionalProductionTaps;
        }
    }

    public bool upgradingInProgress
    {
        get
        {
            return data.upgradingInProgress;
        }
    }

    #endregion

    #region Unity

    private void Start()
	{
		// data must be loaded first, because every property reads through it.
		data = Singleton<Player>.Instance.GetStandData(number);
		Singleton<ProductionController>.Instance.AddStand(this);
		StartCoroutine(StartBuildingOrUpgrade(0.1f));
        durablityMinMaximumValue = startDurabilityMin + (maxLevel - 1) * durabilityMinAddedAfterUpgrade;
		// UpdateState runs once per coroutine, so these two calls re-check the stand state after
		// 0.25 and after 4 seconds.
		StartCoroutine(UpdateState(0.25f));
		StartCoroutine(UpdateState(4));
	}

    #endregion

    #region public

    /// <summary>
    /// Tries to finish this stand's subassembly and pass it on. Nothing happens without a
    /// subassembly, or when the next stand is in any state other than Ready, Available or
    /// NoMaterials. Success is rolled against accuracy: with a stand accuracy of 60 and a worker
    /// accuracy of 10, the chance is 70. Random.Range(0, 100) returns 0 to 99, so 71 of the 100
    /// outcomes count as perfect.
    /// </summary>
    public void ContinueWorkOfProductionLine()
    {
        Stand nextStand = Singleton<ProductionController>.Instance.GetNextStand(number);

        if (subassembly == null || 
            ((nextStand != null) && 
            ((nextStand.state != StandState.Ready && nextStand.state != StandState.Available && nextStand.state != StandState.NoMaterials))))
        {
            return;
        }

        int workerAccuracy = (worker == null) ? 0 : worker.characteristics.accuracy;
        int chance = GetAccuracy() + workerAccuracy;

        bool performedSubassemblyPerfectly = (chance >= UnityEngine.Random.Range(0, 100));

		int priceForBuyingMaterials = Singleton<Storehouse>.Instance.GetPriceForBuyingMaterials(number, materialsRequiredToBuildSubassembly);
		// UpgradeCompleted receives the roll and the cost of buying materials. When it returns
		// false, the subassembly stays here and the method stops after the animation.
		bool standIsUpgraded = subassembly.UpgradeCompleted(performedSubassemblyPerfectly, priceForBuyingMaterials);

        if (performedSubassemblyPerfectly)
        {
            StartCoroutine(appearance.PlayPerfectSubassemblyAnimation());
        }

		if (!standIsUpgraded)
        {
			return;
        }

		SetMaterialsRequiredToBuildSubassembly();
        // Cleared so that the next stand's SubassemblyArrived subtracts its own raw materials for
        // this subassembly.
        subassembly.data.materialsWereSubtracted = false;
        subassembly = null;

        ChangeState(StandState.Ready);

        // Reaching durabilityMax breaks the stand instead of asking for the next subassembly.
        // RepairCompleted, or UpdateState once durability exceeds the units produced, brings it
        // back.
        if (unitsProduced >= durabilityMax)
        {
            ChangeState(StandState.Broken);
        }
        else
        {
            NextSubassembly();
        }
        
        // Available and NoMaterials stands are left as they are; any other next stand is put into
        // Production.
        if ((nextStand != null) && (nextStand.state != StandState.Available && nextStand.state != StandState.NoMaterials))
        {
            nextStand.ChangeState(StandState.Production);
        }
    }

    /// <summary>
    /// Hidden, Available and Building mean the stand is not usable yet; every other state counts as
    /// built.
    /// </summary>
    public bool WasBuilt()
    {
        return (state != StandState.Hidden) && (state != StandState.Available) && (state != StandState.Building);
    }

    public bool IsAtMaxLevel()
    {
        return level >= maxLevel - 1;
    }

    public bool IsFirstStand()
    {
        return number == 1;
    }

    public bool IsSubassemblyAtStand()
    {
        return subassembly != null;
    }

    public int DurabilityMax(int durability)
    {
        return Mathf.RoundToInt(durability * addedDurability);
    }

    public void SetTimeOfFinishingSingleWork()
    {
        timeOfFinishingSingleWork = Singleton<HumanResources>.Instance.GetTimeOfFinishingSingleWork(worker);
    }

    /// <summary>
    /// Can be negative, because the build coroutine adds whole steps and may pass the total before
    /// it completes.
    /// </summary>
    public float BuildingTimeLeft()
    {
        return finalBuildingTimeInSeconds - buildingTimePassed;
    }

    public float UpgradingTimeLeft()
    {
        return upgradingTimeInSeconds - upgradingTimePassed;
    }

    public StandState state
    {
        get
        {
            return data.state;
        }
    }

    /// <summary>
    /// Runs once after the given delay and reconciles the state. A stand that should be working
    /// again is set to Ready or NoMaterials by stock and asks for the next subassembly. With no
    /// subassembly, the progress bar and worker animation stop. A built NoMaterials stand whose
    /// stock has returned becomes Ready. The result is saved at the end.
    /// </summary>
    public IEnumerator UpdateState(float interval)
    {
        yield return new WaitForSeconds(interval);

        // && binds tighter than ||, so this reads as (no subassembly and Production) or (Broken
        // and below durabilityMax).
        if (subassembly == null && state == StandState.Production ||
            data.state == StandState.Broken && unitsProduced < durabilityMax)
        {
            data.state = Singleton<Storehouse>.Instance.IsThereEnoughMaterials(number) ? StandState.Ready : StandState.NoMaterials;
            NextSubassembly();
            appearance.VisualizeState(true);
        }

        if (subassembly == null)
        {
            appearance.HideProgressbar();
            TryToFinishWorkOfWorker();
        }

        if (WasBuilt() && subassembly == null && state == StandState.NoMaterials && Singleton<Storehouse>.Instance.IsThereEnoughMaterials(number))
        {
            data.state = StandState.Ready;
            NextSubassembly();
            appearance.VisualizeState(true);
        }

        Singleton<Player>.Instance.SaveStand(number, data);
    }

    /// <summary>
    /// Adds offline seconds to a running build once, optionally after a delay. Later calls do
    /// nothing because passedBuildingTimeBeforeStart stays true.
    /// </summary>
    public IEnumerator TryToAddOfflineTimeForBuilding(float interval, int addedTime)
    {
        if (interval > 0)
        {
            yield return new WaitForSeconds(interval);
        }

        if ((buildingInProgress) && (passedBuildingTimeBeforeStart == false))
        {
            data.buildingTimePassed += addedTime;
            passedBuildingTimeBeforeStart = true;
        }
    }

    /// <summary>
    /// Adds progress to the current subassembly. It is ignored outside Production, without a
    /// subassembly, or once the taps are already met. With ignoreCheking set, only tapFactor is
    /// added, which is the worker path.
    /// </summary>
    public void Tap(bool ignoreCheking, float tapFactor = 0)
    {
        if (state != StandState.Production ||
            subassembly == null ||
            productionTaps >= productionTapsNeeded)
        {
            return;
        }

        // A player tap adds 1 here, plus tapping power times (powerup factor + 1), the quick
        // upgrade and the powerup factor once more. With power 2, factor 1 and upgrade 0, that is
        // 1 + 4 + 0 + 1 = 6.
        data.productionTaps += ignoreCheking ? tapFactor : 1;

        if (!ignoreCheking)
        {
            data.productionTaps += Singleton<Bonuses>.Instance.GetPlayersTapingPower() * 
                                   (Singleton<PowerupsController>.Instance.GetHigherTapPowerFactor() + 1) + 
                                   Singleton<QuickUpgrades>.Instance.GetUpgrade(QuickUpgradeType.PlayersTapingPower);
            data.productionTaps += Singleton<PowerupsController>.Instance.GetHigherTapPowerFactor();

            appearance.progressbar.StartAnimation();
            Singleton<Tutorial>.Instance.TryToHide(TutorialStep.RawMaterialAtStand);
            Singleton<Combo>.Instance.AddPercent();
            Singleton<EarningsAnimatorManager>.Instance.AddTapBonusIncome(carInformation.MinPrice());
            Singleton<Tasks>.Instance.TapWasDone();
        }

        OnTapUpdate();
		Singleton<Player>.Instance.SaveStand(number, data);
    }

    public void TapByPlayer()
    {
        Tap(false);
        Singleton<Achievements>.Instance.AddAmountToAchievement(1, AchievementType.Tap);
    }

    /// <summary>
    /// Gives the bar a percent and the subassembly image a 0-1 fraction; with 6 of 20 taps that is
    /// 30 and 0.3. Reaching the need completes production and counts a unit.
    /// </summary>
    void OnTapUpdate()
    {
        appearance.progressbar.SetValue(productionTaps / productionTapsNeeded * 100, true);
        appearance.UpdateSubassemblyProgress(productionTaps / productionTapsNeeded);

        if (productionTaps >= productionTapsNeeded)
        {
            ProductionWasCompleted(true);
            appearance.subassemblyProgressImage.fillAmount = 0;
        }
    }

    /// <summary>
    /// countProducedUnit is false only when SubassemblyArrived finds a subassembly already finished
    /// from saved taps. In that case no unit is counted and the hand-off waits (numberOfStands -
    /// number) / 10 seconds, for example 0.3 s for stand 2 of 5. Later stands therefore move first.
    /// </summary>
    void ProductionWasCompleted(bool countProducedUnit)
    {
        appearance.HideProgressbar();

        if (countProducedUnit)
        {
            data.unitsProduced++;
        }

        subassembly.data.upgradeLevel = number;
        subassembly.UpdateAppearanceFullUpgrade();

        if (!countProducedUnit)
        {
            StartCoroutine(ContinueWorkOfProductionLine((Singleton<ProductionController>.Instance.numberOfStands - number) / 10f));
        }
        else
        {
            ContinueWorkOfProductionLine();
        }

        appearance.SetRepairButtonActive();

        // Once units reach durablityMin the maintenance person is sent, before durabilityMax
        // breaks the stand.
        if (StandWillSoonRequireMaintenance())
        {
            Singleton<MaintenancePerson>.Instance.TryToMoveToStand(this);
        }

        TryToFinishWorkOfWorker();
        Singleton<Player>.Instance.SaveSubassemblies(Singleton<Subassemblies>.Instance.data);
        StartCoroutine(TryToShowTutorial());
    }

    /// <summary>
    /// Waits one frame, then shows the finished-production step, plus the nick-entry step at the
    /// last stand, unless the controller disallows tutorials.
    /// </summary>
    IEnumerator TryToShowTutorial()
    {
        yield return null;

        if (!Singleton<ProductionController>.Instance.canShowTutorial)
        {
            yield break;
        }

        Singleton<Tutorial>.Instance.TryToShow(TutorialStep.StandFinishedProduction);
		if (IsFinalStand())
        {
			Singleton<Tutorial>.Instance.TryToShow(TutorialStep.EnteringNick, () => Singleton<Tutorial>.Instance.ShowParkingFlashAnimation(), 5);
        }
    }

    /// <summary>
    /// Takes an incoming subassembly. showTapping false, or a subassembly still Moving, means new
    /// work and resets taps. Otherwise saved taps are kept, and if they are already complete and
    /// non-zero the subassembly is finished at once without counting a unit. Taps needed then come
    /// from the subassembly, raw materials are subtracted once per subassembly, and the worker
    /// starts.
    /// </summary>
    public void SubassemblyArrived(Subassembly newSubassembly, bool showTapping)
    {
        if (worker != null)
        {
            SetTimeOfFinishingSingleWork();
        }

        bool newProductionCompletedImmediately = false;
		subassembly = newSubassembly;
		if (!showTapping || newSubassembly.state == SubassemblyState.Moving)
		{
			data.productionTaps = 0;
		}
        else
        {
			appearance.progressbar.SetValue(productionTaps / productionTapsNeeded * 100, false);
			// productionTapsNeeded is still the saved value at this point, because it is replaced
			// only below.
			newProductionCompletedImmediately = (productionTaps >= productionTapsNeeded) && (productionTaps > 0);
			if (newProductionCompletedImmediately)
			{
				ProductionWasCompleted(false);
			}
        }

		data.productionTapsNeeded = newSubassembly.GetTapsNeeded();

        // A Testing component with singleTap makes every subassembly need one tap.
        if (Singleton<Testing>.Instance != null && Singleton<Testing>.Instance.singleTap)
        {
            data.productionTapsNeeded = 1;
        }
		
        if (!newProductionCompletedImmediately)
        {
			appearance.ShowProgressbar();
            ChangeState(StandState.Production);
        }

        // materialsWereSubtracted keeps materials from being taken twice for the same subassembly.
        if (!newSubassembly.data.materialsWereSubtracted)
        {
            Singleton<Storehouse>.Instance.SubstractRawMaterialsFromStand(number, materialsRequiredToBuildSubassembly);
            newSubassembly.data.OnMaterialsWereSubtracted();
        }

        TryToStartWorkOfWorker();
        if (!showTapping)
        {
			Singleton<Tutorial>.Instance.TryToShow(TutorialStep.RawMaterialAtStand, () => StartCoroutine(Singleton<Tutorial>.Instance.ShowStandWorkAnimation(appearance)), 0);
        }

		if (IsFinalStand())
		{
			appearance.subassemblyProgressImage.sprite = newSubassembly.GetCarSprite();
		}
    }

    /// <summary>
    /// Sets state, visuals and the saved data together. UpdateState and RepairCompleted write
    /// data.state directly instead.
    /// </summary>
    public void ChangeState(StandState newState)
    {
        data.state = newState;
        appearance.VisualizeState();

        Singleton<Player>.Instance.SaveStand(number, data);
    }

    /// <summary>
    /// A car change changes material needs. UpdateState runs with zero delay if stock now lets an
    /// idle NoMaterials stand work, or no longer covers a Ready one; otherwise only the visuals
    /// refresh.
    /// </summary>
    public void OnChangeOfCurrentlyManufacturedCar()
    {
        SetMaterialsRequiredToBuildSubassembly();
        if (subassembly == null && state == StandState.NoMaterials && Singleton<Storehouse>.Instance.IsThereEnoughMaterials(number) || 
            state == StandState.Ready && !Singleton<Storehouse>.Instance.IsThereEnoughMaterials(number))
        {
            StartCoroutine(UpdateState(0));
        }
        else
        {
            appearance.VisualizeState();
        }
    }

    public void AssignWorker(Worker newWorker)
    {
        worker = newWorker;
        appearance.workerAnimation.ShowWorker();
        SetTimeOfFinishingSingleWork();
        TryToStartWorkOfWorker();
    }

    public void TryToAssignWorker()
    {
        Worker newWorker = Singleton<HumanResources>.Instance.GetWorker(this);
        if (newWorker != null)
        {
            AssignWorker(newWorker);
        }
    }

    public void NoWorker()
    {
        worker = null;
        appearance.workerAnimation.HideWorker();
    }

    /// <summary>
    /// A training worker gets the learning animation; WorkOfWorker and the working animation skip
    /// workers with trains set.
    /// </summary>
    public void TryToReplaceWorker()
    {
        NoWorker();
        TryToAssignWorker();

        if (worker != null && worker.trains)
        {
            StartCoroutine(appearance.workerAnimation.StartLearningAnimation());
        }
    }

    public bool SubassemblyCanBeMoved()
    {
        return (subassembly != null) && (productionTaps >= productionTapsNeeded);
    }

    /// <summary>
    /// Completes the current build or upgrade by setting the passed time to the total, and the
    /// running update coroutine finishes it on its next step. Crystals are charged at
    /// payButton.price whether or not anything was in progress.
    /// </summary>
    public void SkipUpgradeTime()
    {
        if (buildingInProgress)
        {
            data.buildingTimePassed = finalBuildingTimeInSeconds;
            appearance.UpdateBuildingTimeLeft();
        }
        else if (upgradingInProgress)
        {
            data.upgradingTimePassed = upgradingTimeInSeconds;
            appearance.UpdateUpgradingTimeLeft();
        }

        Player.SubtractCrystals(payButton.price);
    }

    /// <summary>
    /// Each call moves a build or upgrade forward by 45% of its total, clamped to the total. A 100
    /// s upgrade at 70 s goes to 100 s, not 115.
    /// </summary>
    public void ReduceUpgradeTime()
    {
        float factor = 0.45f;

        if (buildingInProgress)
        {
            data.buildingTimePassed += factor * finalBuildingTimeInSeconds;

            if (data.buildingTimePassed > finalBuildingTimeInSeconds)
            {
                data.buildingTimePassed = finalBuildingTimeInSeconds;
            }

            appearance.UpdateBuildingTimeLeft();
        }
        else if (upgradingInProgress)
        {
            data.upgradingTimePassed += factor * upgradingTimeInSeconds;

            if (data.upgradingTimePassed > upgradingTimeInSeconds)
            {
                data.upgradingTimePassed = upgradingTimeInSeconds;
            }

            appearance.UpdateUpgradingTimeLeft();
        }
    }

    /// <summary>
    /// Finds the current car by walking stands from index number - 1 down to 1 and taking the first
    /// one holding a subassembly. The loop stops before index 0, and without a match the currently
    /// manufactured car is used. Stands 1 to 4 read their own resource feature; every higher number
    /// reads FifthResource.
    /// </summary>
    public void SetMaterialsRequiredToBuildSubassembly()
    {
        int standNumber = number;

        int iterator = number - 1;
        carInformation = null;

        while (iterator > 0)
        {
            if (Singleton<ProductionController>.Instance.stands[iterator].subassembly != null)
            {
                carInformation = Singleton<ProductionController>.Instance.stands[iterator].subassembly.carInformation;
                break;
            }

            iterator--;
        }

        if (carInformation == null)
        {
            carInformation = Singleton<Production>.Instance.currentlyManufacturedCar;
        }

        if (standNumber == 1)
        {
            materialsRequiredToBuildSubassembly = (int)carInformation.features[CarParams.FirstResource];
        }
        else if (standNumber == 2)
        {
            materialsRequiredToBuildSubassembly = (int)carInformation.features[CarParams.SecondResource];
        }
        else if (standNumber == 3)
        {
            materialsRequiredToBuildSubassembly = (int)carInformation.features[CarParams.ThirdResource];
        }
        else if (standNumber == 4)
        {
            materialsRequiredToBuildSubassembly = (int)carInformation.features[CarParams.FourthResource];
        }
        else
        {
            materialsRequiredToBuildSubassembly = (int)carInformation.features[CarParams.FifthResource];
        }
    }

    #endregion

    #region Building

    /// <summary>
    /// Resumes a saved build or upgrade after a delay. Building takes precedence when both flags
    /// are set.
    /// </summary>
    IEnumerator StartBuildingOrUpgrade(float interval)
    {
        yield return new WaitForSeconds(interval);

        if (buildingInProgress)
        {
            ContinueBuilding();
        }
        else if (upgradingInProgress)
        {
            ContinueUpgrading();
        }
    }

    /// <summary>
    /// Charges buildingPrice and starts the timer and UI coroutines. The duration is
    /// data.finalBuildingTimeInSeconds, which SetFinalBuildingTimeInSeconds sets.
    /// </summary>
    public void StartBuilding()
    {
        ChangeState(StandState.Building);

        data.buildingInProgress = true;

        StartCoroutine(appearance.UpdateBuildingUI());
        StartCoroutine(UpdateBuilding());

        Player.SubtractMoney(buildingPrice);
        Singleton<Sounds>.Instance.PlaySound(SoundName.BuildingOrUpgradingStarted);
    }

    /// <summary>
    /// Makes the finished stand usable: it becomes Ready and gets one raw material. The stand
    /// returned by GetPreviousStand is then asked to push its subassembly on, and a worker is
    /// employed.
    /// </summary>
    public void BuildingCompleted()
    {
        data.buildingInProgress = false;

        StartCoroutine(appearance.DestroyTimerContainer());

        Destroy(appearance.buildingAndUpgradingAnimationContainer);
        appearance.buildingAndUpgradingAnimationContainer = null;

        ChangeState(StandState.Ready);
        Singleton<ProductionController>.Instance.StandWasBuilt();
        Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.RawMaterials);
        Singleton<PaymentAnimation>.Instance.DoNotShowNextAnimation();
        
        Singleton<Storehouse>.Instance.AddRawMaterialsToStand(number, 1, 0);

        Stand nextStand = Singleton<ProductionController>.Instance.GetPreviousStand(number);
        if (nextStand != null)
        {
            nextStand.ContinueWorkOfProductionLine();
        }

        Singleton<Achievements>.Instance.AddAmountToAchievement(1, AchievementType.ProductionLine);
        Singleton<Sounds>.Instance.PlaySound(SoundName.BuildingOrUpgradingFinished);
		Singleton<HumanResources>.Instance.EmployWorkerOnStand(number, IsFinalStand());
    }

    /// <summary>
    /// Advances the timer by upgradeAndBuildFrequency and then waits that long. With a step of 1, a
    /// 10 s build completes on the tenth pass. Completion clears buildingInProgress, which ends the
    /// loop after the save.
    /// </summary>
    IEnumerator UpdateBuilding()
    {
        while (data.buildingInProgress)
        {
            data.buildingTimePassed += Singleton<ProductionController>.Instance.upgradeAndBuildFrequency;

            if (buildingTimePassed >= finalBuildingTimeInSeconds)
            {
                BuildingCompleted();
            }

            Singleton<Player>.Instance.SaveStand(number, data);

            yield return new WaitForSeconds(Singleton<ProductionController>.Instance.upgradeAndBuildFrequency);
        }
    }

    public void ContinueBuilding()
    {
        StartCoroutine(appearance.UpdateBuildingUI());
        StartCoroutine(UpdateBuilding());
    }

    public void SetFinalBuildingTimeInSeconds()
    {
        // Bonuses scales the base time; a factor of 0.8 turns 100 s into 80 s.
        data.finalBuildingTimeInSeconds = buildingTimeInSeconds * Singleton<Bonuses>.Instance.GetReduceConstrucionTime();
    }

    #endregion

    #region Repair

    /// <summary>
    /// Delayed form used by ProductionWasCompleted for subassemblies that were already finished.
    /// </summary>
    IEnumerator ContinueWorkOfProductionLine(float interval)
    {
        yield return new WaitForSeconds(interval);
        ContinueWorkOfProductionLine();
    }

    /// <summary>
    /// Exactly clicksToRepair calls complete the repair, which resets the counter.
    /// </summary>
    public void Repair()
    {
        ++clicksGottenOnRepair;

        if (clicksGottenOnRepair == clicksToRepair)
        {
            RepairCompleted();
        }

        Singleton<Tutorial>.Instance.TryToHide(TutorialStep.RepairOfStand);
    }

    /// <summary>
    /// Resets wear and picks the state: Production if a subassembly is still here, otherwise Ready
    /// or NoMaterials by stock. Only a stand that is not producing asks for the next subassembly.
    /// </summary>
    public void RepairCompleted()
    {
        data.unitsProduced = 0;
        clicksGottenOnRepair = 0;
        appearance.repairButton.SetActive(false);
        data.state = Singleton<Storehouse>.Instance.IsThereEnoughMaterials(number) ? StandState.Ready : StandState.NoMaterials;
        if (subassembly != null)
        {
            data.state = StandState.Production;
        }
        Singleton<Player>.Instance.SaveStand(number, data);

        if (state != StandState.Production)
        {
            NextSubassembly();
        }
    }

    public int RepairClicksRequired()
    {
        return clicksToRepair - clicksGottenOnRepair;
    }

	/// <summary>
	/// Stand accuracy plus a global quality bonus. The worker's accuracy is added separately in
	/// ContinueWorkOfProductionLine.
	/// </summary>
	public int GetAccuracy()
	{
		return accuracy + Singleton<Bonuses>.Instance.GetAddedWorkStationQuality();
	}

	#endregion

	#region Upgrading

	/// <summary>
	/// Same stepping as UpdateBuilding: completion clears upgradingInProgress, and the loop ends
	/// after the save.
	/// </summary>
	IEnumerator UpdateUpgrading()
    {
        while (data.upgradingInProgress)
        {
            data.upgradingTimePassed += Singleton<ProductionController>.Instance.upgradeAndBuildFrequency;

            if (upgradingTimePassed >= upgradingTimeInSeconds)
            {
                UpgradingCompleted();
            }

            Singleton<Player>.Instance.SaveStand(number, data);

			yield return new WaitForSeconds(Singleton<ProductionController>.Instance.upgradeAndBuildFrequency);
        }
    }

    /// <summary>
    /// The duration is the time for level + 1, and the charge is the precomputed upgradingPrice.
    /// </summary>
    public void StartUpgrading()
    {
		ChangeState(StandState.Upgrading);

        data.upgradingTimePassed = 0;
        data.upgradingTimeInSeconds = Singleton<UpgradeTimeAndPrice>.Instance.GetStandUpgradeTime(level + 1);
        data.upgradingInProgress = true;

        StartCoroutine(UpdateUpgrading());
        StartCoroutine(appearance.UpdateUpgradingUI());

        Player.SubtractMoney(upgradingPrice);
        Singleton<Sounds>.Instance.PlaySound(SoundName.BuildingOrUpgradingStarted);
    }

    /// <summary>
    /// Applies the upgrade gains and the new level. If a subassembly was waiting, the stand returns
    /// to Production and the progress display and worker animation restart; otherwise it asks for
    /// the next subassembly. The Stand achievement is set to the highest stand level plus 1.
    /// </summary>
    public void UpgradingCompleted()
    {
        data.accuracy += accuracyAddedAfterUpgrade;
        data.durablityMin += durabilityMinAddedAfterUpgrade;
        data.upgradingInProgress = false;

        StartCoroutine(appearance.DestroyTimerContainer());

        Destroy(appearance.buildingAndUpgradingAnimationContainer);
        appearance.buildingAndUpgradingAnimationContainer = null;

        ++data.level;
        ChangeState(subassembly == null ? StandState.Ready : StandState.Production);

        Singleton<Era>.Instance.TryToAddEra();
        appearance.UpdateAppearance();

        if (state != StandState.Production)
        {
            NextSubassembly();
        }
        else
        {
            appearance.ShowProgressbar();
            OnTapUpdate();

            if (worker != null && worker.trains == false)
            {
                appearance.workerAnimation.StartWorkingAnimation();
            }
        }

        Singleton<Achievements>.Instance.SetAmountForAchievement(Singleton<ProductionController>.Instance.stands.Max(a => a.level) + 1, AchievementType.Stand);
        Singleton<Sounds>.Instance.PlaySound(SoundName.BuildingOrUpgradingFinished);
		Singleton<Tasks>.Instance.BuidlingWasUpgraded();
    }

    /// <summary>
    /// Adds offline seconds to a running upgrade once, optionally after a delay, guarded by
    /// passedUpgradingTimeBeforeStart.
    /// </summary>
    public IEnumerator TryToAddOfflineTimeForUpgrading(float interval, int addedTime)
    {
        if (interval > 0)
        {
            yield return new WaitForSeconds(interval);
        }

        if (upgradingInProgress && passedUpgradingTimeBeforeStart == false)
        {
            data.upgradingTimePassed += addedTime;
            passedUpgradingTimeBeforeStart = true;
        }
    }

    public void ContinueUpgrading()
    {
        StartCoroutine(UpdateUpgrading());
        StartCoroutine(appearance.UpdateUpgradingUI());
    }

    #endregion

    #region Work of worker

    void TryToFinishWorkOfWorker()
    {
        if (worker != null && worker.trains == false)
        {
            appearance.workerAnimation.StopWorkingAnimation();
        }
    }

    public void TryToStartWorkOfWorker()
    {
        if (worker != null && worker.trains == false && IsSubassemblyAtStand())
        {
            appearance.workerAnimation.StartWorkingAnimation();
            StartCoroutine(WorkOfWorker());
        }
    }

    /// <summary>
    /// One cycle lasts timeOfFinishingSingleWork seconds of scaled time. During it,
    /// additionalProductionTaps rises linearly to bonusMaxPercent; with 3 s and 2.0, the extra
    /// shown after 1.5 s is 1.0. The extra is then replaced by a real Tap of that size. Cycles
    /// repeat until the taps are met, or the worker, subassembly or Production state goes away.
    /// </summary>
    IEnumerator WorkOfWorker()
    {
        while (productionTaps < productionTapsNeeded && worker != null && worker.trains == false && subassembly != null && state == StandState.Production)
        {
            float timeLeft = timeOfFinishingSingleWork;
            float bonusMaxPercent = Singleton<Bonuses>.Instance.GetStrongerWorkersMultiplier();
            while (timeLeft >= 0 && subassembly != null && productionTaps < productionTapsNeeded && worker != null && worker.trains == false)
            {
                // Scaled by OfflineIncomeManager.timeScale, so the countdown runs at that rate.
                timeLeft -= Time.deltaTime * OfflineIncomeManager.timeScale;
                additionalProductionTaps = Mathf.Lerp(0, bonusMaxPercent, 1 - timeLeft / timeOfFinishingSingleWork);
                OnTapUpdate();

                yield return null;

                // Upgrading pauses the cycle without ending it; the progress built up so far is
                // kept.
                while (state == StandState.Upgrading)
                {
                    yield return null;
                }
            }

            additionalProductionTaps = 0;

			if (worker != null && worker.trains == false && subassembly != null)
            {
                Tap(true, bonusMaxPercent);
            }
        }

        TryToFinishWorkOfWorker();
    }

    #endregion

    #region Breaking

    /// <summary>
    /// Triggers at durablityMin units, below durabilityMax, which is durablityMin times
    /// addedDurability, rounded.
    /// </summary>
    public bool StandWillSoonRequireMaintenance()
    {
        return unitsProduced >= durablityMin;
    }

    #endregion

    #region Replacing

    /// <summary>
    /// Asks for work. The first stand spawns a new subassembly when first materials exist and it
    /// holds none. Without enough materials the stand becomes NoMaterials. Otherwise the previous
    /// stand is asked to hand over a finished subassembly.
    /// </summary>
    void NextSubassembly()
    {
        if (IsFirstStand() && Singleton<Storehouse>.Instance.FirstMaterialsAreAvailable() && subassembly == null)
        {
            StartCoroutine(Singleton<Subassemblies>.Instance.CreateNewSubassembly(0));
        }

        if (!Singleton<Storehouse>.Instance.IsThereEnoughMaterials(number))
        {
            ChangeState(StandState.NoMaterials);
            return;
        }

        Stand prevStand = Singleton<ProductionController>.Instance.GetPreviousStand(number);
        if (!IsFirstStand() && prevStand != null && Singleton<ProductionController>.Instance.SubassemblyCanBeMoved(prevStand))
        {
            prevStand.ContinueWorkOfProductionLine();
        }
	}

     bool IsFinalStand()
    {
        return number == Singleton<ProductionController>.Instance.numberOfStands;
    }

    /// <summary>
    /// Maps stand numbers 1 to 4 to their own analytics entries; every other number maps to Stand5.
    /// </summary>
    AnalyticsEvents.Building GetStand()
    {
        if (number == 1)
        {
            return AnalyticsEvents.Building.Stand1;
        }
        if (number == 2)
        {
            return AnalyticsEvents.Building.Stand2;
        }
        if (number == 3)
        {
            return AnalyticsEvents.Building.Stand3;
        }
        if (number == 4)
        {
            return AnalyticsEvents.Building.Stand4;
        }
        return AnalyticsEvents.Building.Stand5;
    }

    #endregion
}
