/*
 * Shows one production stand on screen, driven by the state held in its Stand component. Start
 * waits one frame. VisualizeState then sets the buttons, graphics, quick buttons, lamp and repair
 * button for that state, and UpdateAppearance loads the level sprite and moves the sprite and lamp
 * under that level's parent. While the stand is building or upgrading, the UpdateBuildingUI or
 * UpdateUpgradingUI coroutine spawns a timer prefab and refreshes its countdown and crystal skip
 * price about once per period. The timer prefab's crystal skip button and ad button act on the
 * stand, and the skip price and pay button are written back into the stand.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using I2.Loc;
using UnityEngine.Advertisements;
using AnalyticsEvents;
using TMPro;

/// <summary>
/// The required Animator is fetched in Start as buildingOrUpgradingAnimator and plays the perfect
/// subassembly flag.
/// </summary>
[RequireComponent(typeof(Animator))]
public class StandAppearance : MonoBehaviour
{
    //SPRITES
    public SpriteRenderer buildingAppearance;
    /// <summary>
    /// Indexed by stand.level, so it needs one entry for each level below maxLevel, and each entry
    /// needs a child named LampParent.
    /// </summary>
    public List<Transform> standUpgradesParent;
    public GameObject createStandButton;
    public GameObject upgradeButton;
    public GameObject workButton;
    public GameObject timer;
    public GameObject graphics;
    public GameObject repairButton;
    public StandAndStorehouseProgressbar progressbar;
    public Stand stand;
    public GameObject buildingAndUpgradingContainer;
    public QuickButtons quickButtons;
    public GameObject lamp;

    /// <summary>
    /// Indexed by level / 5, so each sprite covers five levels and the list needs at least maxLevel
    /// / 5 + 1 entries.
    /// </summary>
    public List<Sprite> greenLampSprites;
    public List<Sprite> redLampSprites;

    public WorkerAnimation workerAnimation;

    [Header("Subassembly progress")]
    public Image subassemblyProgressImage;
    /// <summary>
    /// Progress is mapped into this fill range; with min 0.2, max 0.8 and progress 0.5 the fill is
    /// 0.5.
    /// </summary>
    public float minRange;
    public float maxRange;

    [HideInInspector]
    public GameObject timerContainer;

    [HideInInspector]
    public GameObject buildingAndUpgradingAnimationContainer;

    /// <summary>
    /// Found by child name in Start and null until then.
    /// </summary>
    SpriteRenderer lampRed, lampGreen;
    Text timerText;
    Animator buildingOrUpgradingAnimator, standStateAnimator;
    Animator lampRedGreenAnimator;
    TextMeshProUGUI skipCrystalsButtonText;
    /// <summary>
    /// Refresh period in seconds of the timer coroutines; the first refresh comes after half of it,
    /// and the pay button's interactable loop uses it too.
    /// </summary>
    float startTimeToScore = 1f;

    public void UpdateSubassemblyProgress(float progress)
    {
        if (subassemblyProgressImage != null)
        {
            // Mathf.Lerp clamps progress to 0..1, so values outside it give minRange or maxRange.
            subassemblyProgressImage.fillAmount = Mathf.Lerp(minRange, maxRange,progress);
        }
    }

    void SkipUpgradeTimeWithAd()
    {
        // The time cut and the analytics event run only inside the callback given to ShowAd, so
        // they happen only when Ads invokes it.
        Singleton<Ads>.Instance.ShowAd(()=> {
            stand.ReduceUpgradeTime();
            EventsManagerMethods.OnAdWasWatched("Budowanie/rozbudowa stanowiska - skróć");
        }, true);
    }

    public void UpdateAppearance()
    {
        if(stand.level < stand.maxLevel)
        {
            // LoadAll returns every sprite at the stand's path, indexed by level, so their order
            // must match the levels; at maxLevel this block is skipped and the last sprite and
            // parent stay.
            buildingAppearance.sprite = Resources.LoadAll<Sprite>("Sprites/Stands/stand " + stand.number.ToString())[stand.level];
            Transform currentLevel = standUpgradesParent[stand.level];
            SetNewParentResetScaleAndPosition(buildingAppearance.transform, currentLevel);
            // The lamp is moved with the sprite so it sits at the new level's LampParent.
            SetNewParentResetScaleAndPosition(lamp.transform, currentLevel.Find("LampParent"));
        }
        SetLampPosition();
    }

    public IEnumerator PlayPerfectSubassemblyAnimation()
    {
        string perfectSubassemblyAnimationName = "perfect subassembly";
        // The flag is held for 0.1 s so the animator can pick up the transition, then cleared so
        // the transition does not repeat.
        buildingOrUpgradingAnimator.SetBool(perfectSubassemblyAnimationName, true);

        float length = 0.1f;
        yield return new WaitForSeconds(length);
        buildingOrUpgradingAnimator.SetBool(perfectSubassemblyAnimationName, false);
    }

    void SetNewParentResetScaleAndPosition(Transform child, Transform parent)
    {
        // After reparenting, the local position and scale are reset, so the child sits at the
        // parent's origin at unit scale wherever it was before.
        child.SetParent(parent);
        child.localPosition = Vector3.zero;
        child.localScale = Vector3.one;
    }

    public void ShowProgressbar()
    {
        progressbar.gameObject.SetActive(true);
    }

    public void UpdateUpgradingTimeLeft()
    {
        // For example, 120 total minus 45 passed shows 75 seconds; timerText stays null until
        // InstantiateTimer runs.
        float timeLeft = stand.upgradingTimeInSeconds - stand.upgradingTimePassed;
        if (timerText != null)
        {
            timerText.text = DisplayedLeftTime.WithoutSquareBrackets(timeLeft);
        }
    }

    private void Start()
    {
        // The lamp renderers and animator must be found here before UpdateLamp or SetLampPosition
        // use them.
        buildingOrUpgradingAnimator = GetComponent<Animator>();
        lampRedGreenAnimator = lamp.GetComponent<Animator>();
        lampRed = lamp.transform.Find("Red").GetComponent<SpriteRenderer>();
        lampGreen = lamp.transform.Find("Green").GetComponent<SpriteRenderer>();
        StartCoroutine(VisualizeStateAndUpdateAppearanceInNextFrame());
    }

    private IEnumerator VisualizeStateAndUpdateAppearanceInNextFrame()
    {
        // Puts off the first visual update by one frame, until after the other Start calls of this
        // frame.
        yield return null;
        VisualizeState();
        UpdateAppearance();
    }

    private void HiddenOrBuildingState()
    {
        createStandButton.SetActive(false);
        upgradeButton.SetActive(false);
        workButton.SetActive(false);
        graphics.SetActive(false); //wyłącza wszystkie przyciski i grafikę stanowiska
    }

    private void ReadyProductionOrNoMaterialsState()
    {
        createStandButton.SetActive(false);
        upgradeButton.SetActive(true);
        workButton.SetActive(true);
        graphics.SetActive(true);
    }

    private void UpdateLamp()
    {
        // The lamp is hidden while Available, Hidden, Building or Upgrading and shown in every
        // other state, Broken included.
        lamp.SetActive(stand.state != StandState.Available && stand.state != StandState.Hidden && stand.state != StandState.Building && stand.state != StandState.Upgrading);
        string productionAnimationName = "green pulse";
        string brakedownAvoidedAnimationName = "green yellow flash";
        string lackOfMaterialsAnimationName = "red pulse";
        string repairManBusyAnimationName = "red flash";
        // All four flags are cleared first, so at most one stays set after the checks below.
        lampRedGreenAnimator.SetBool(productionAnimationName, false);
        lampRedGreenAnimator.SetBool(brakedownAvoidedAnimationName, false);
        lampRedGreenAnimator.SetBool(lackOfMaterialsAnimationName, false);
        lampRedGreenAnimator.SetBool(repairManBusyAnimationName, false);

        // Order matters: Broken wins over the maintenance warning, and the warning wins over
        // NoMaterials, so a NoMaterials stand that will soon need maintenance shows the green
        // yellow flash.
        if (stand.state == StandState.Production || stand.state == StandState.Ready)
        {
            lampRedGreenAnimator.SetBool(productionAnimationName, true);
        }
        else if(stand.state == StandState.Broken)
        {
            lampRedGreenAnimator.SetBool(repairManBusyAnimationName, true);
        }
        else if (stand.StandWillSoonRequireMaintenance())
        {
            lampRedGreenAnimator.SetBool(brakedownAvoidedAnimationName, true);
        }
        else if (stand.state == StandState.NoMaterials)
        {
            lampRedGreenAnimator.SetBool(lackOfMaterialsAnimationName, true);
        }
    }

    void SetLampPosition()
    {
        int denominator = 5;
        // Integer division: level 7 gives index 1.
        int lampNumber = stand.level / denominator;
        lampRed.sprite = redLampSprites[lampNumber];
        lampGreen.sprite = greenLampSprites[lampNumber];
    }

    public void SetRepairButtonActive()
    {
        bool reapirButtonActive = stand.StandWillSoonRequireMaintenance();
        repairButton.SetActive(reapirButtonActive);
        // The repair tutorial is tried only when the button is shown and the production controller
        // allows tutorials.
        if (reapirButtonActive && Singleton<ProductionController>.Instance.canShowTutorial)
        {
            Singleton<Tutorial>.Instance.TryToShow(TutorialStep.RepairOfStand, null, 0f);
        }
    }

    public void UpdateBuildingAndUpgradingAnimation(float done, float all)
    {
        int numberOfAnimations = 3;
        int stateAnimationNumber = (int)Mathf.Floor( done / (all / numberOfAnimations)) + 1;
    }

    /// <summary>
    /// With updateQuickButtons false only the quick buttons are left alone; the lamp and repair
    /// button are always refreshed. States without a case, such as Broken, keep the button
    /// visibility they had.
    /// </summary>
    public void VisualizeState(bool updateQuickButtons = true)
    {
        switch (stand.state)
        {
            case StandState.Hidden:
                HiddenOrBuildingState();
                break;
            case StandState.Available:
                createStandButton.SetActive(true);
                upgradeButton.SetActive(false);
                workButton.SetActive(false);
                graphics.SetActive(false);
                break;

            case StandState.Building:
                HiddenOrBuildingState();
                // Each call instantiates a new animation prefab.
                InstantiateBuildingAndUpgradingAnimation();
                break;

            case StandState.Upgrading:
                HiddenOrBuildingState();
                InstantiateBuildingAndUpgradingAnimation();
                break;

            case StandState.Ready:
                ReadyProductionOrNoMaterialsState();
                break;

            case StandState.Production:
                ReadyProductionOrNoMaterialsState();
                break;

            case StandState.NoMaterials:
                ReadyProductionOrNoMaterialsState();
                break;

            default:
                break;
        }

        if (updateQuickButtons)
        {
            UpdateQuickButtons();
        }
        UpdateLamp();
        SetRepairButtonActive();
    }

    public   IEnumerator UpdateUpgradingUI()
    {
        InstantiateTimer();
        UpdateUpgradingTimeLeft();
        HideProgressbar();
        // The worker's working animation is stopped while the stand upgrades.
        if (stand.worker != null) workerAnimation.StopWorkingAnimation();


        // The coroutine only reads the stand's counters and ends once the time passed reaches the
        // total.
        yield return new WaitForSeconds(startTimeToScore / 2);
        while (stand.upgradingTimePassed < stand.upgradingTimeInSeconds)
        {
            UpdateUpgradingTimeLeft();
            // The fraction done, from 0 to 1, sets the current skip price.
            SetSkipCrystalsButtonText(stand.upgradingTimePassed/ stand.upgradingTimeInSeconds);
            UpdateBuildingAndUpgradingAnimation(stand.upgradingTimePassed, stand.upgradingTimeInSeconds);
            yield return new WaitForSeconds(startTimeToScore);
        }
    }

    public IEnumerator UpdateBuildingUI()
    {
        InstantiateTimer();
        // Same loop as the upgrade, using the building counters and without the progress bar or
        // worker steps.
        UpdateBuildingTimeLeft();
        yield return new WaitForSeconds(startTimeToScore / 2);
        while (stand.buildingTimePassed < stand.finalBuildingTimeInSeconds)
        {
            UpdateBuildingTimeLeft();
            SetSkipCrystalsButtonText(stand.buildingTimePassed/ stand.finalBuildingTimeInSeconds);
            UpdateBuildingAndUpgradingAnimation(stand.buildingTimePassed, stand.finalBuildingTimeInSeconds);
            yield return new WaitForSeconds(startTimeToScore);
        }
    }

    public void UpdateQuickButtons()
    {
        // Quick buttons are shown only while materials are missing.
        if (stand.state == StandState.NoMaterials)
        {
            ShowQuickButtons();
        }
        else
        {
            HideQuickButtons();
        }
    }

    public void ShowQuickButtons()
    {
        quickButtons.Show();
    }

    public void HideQuickButtons()
    {
        quickButtons.Hide();
    }

    public void UpdateBuildingTimeLeft()
    {
        float timeLeft = stand.finalBuildingTimeInSeconds - stand.buildingTimePassed;
        if (timerText != null)
        {
            timerText.text = DisplayedLeftTime.WithoutSquareBrackets(timeLeft);
        }
    }

    public void HideProgressbar()
    {
        // Resets the sprites and value before hiding, so the bar starts from zero when shown
        // again.
        progressbar.NormalSprites();
        progressbar.SetValue(0, false);
        progressbar.gameObject.SetActive(false);
    }

    public IEnumerator DestroyTimerContainer()
    {
        if(timerContainer == null) yield return null;
        Destroy(timerContainer);
    }

    public void InstantiateBuildingAndUpgradingAnimation()
    {
        // The prefab's sorting order is copied from the stand sprite, so the animation draws on
        // the stand's layer.
        buildingAndUpgradingAnimationContainer = Instantiate(Resources.Load("Animations/Building and upgrading stand animator"), buildingAndUpgradingContainer.transform) as GameObject;
        buildingAndUpgradingAnimationContainer.GetComponent<SpriteRenderer>().sortingOrder = buildingAppearance.sortingOrder;
        standStateAnimator = buildingAndUpgradingAnimationContainer.GetComponent<Animator>();
    }

    private void SetSkipCrystalsButtonText(float done)
    {
        // With max 10: done 0 gives 10, done 0.33 gives ceil(6.7) = 7, and done 1 gives 0, clamped
        // up to 1, so the price is never below 1.
        stand.payButton.price = System.Convert.ToUInt64( Mathf.Clamp( Mathf.CeilToInt((1-done) * stand.skipCrystalsMaxPrice), 1, stand.skipCrystalsMaxPrice));
        // The label is built from the translated word, the price and the crystal sprite tag.
        skipCrystalsButtonText.text = LocalizationManager.GetTextTranslation("Pomiń") + " " + stand.payButton.price.ToString() + " " + Sprites.crystalsSprite;
    }

    void DeleteUpgradeTimer()
    {
        // The crystal button calls this for both building and upgrading timers.
        stand.SkipUpgradeTime();
    }

    void InstantiateTimer()
    {
        // Each call makes a new timer instance, and timerText and skipCrystalsButtonText then
        // point into the newest one.
        timerContainer = Instantiate(Resources.Load("Build or upgrade timer"), timer.transform) as GameObject;
        var timeLeftText = timerContainer.transform.Find("Frame/In progress").GetComponent<TextMeshProUGUI>();
        // If neither flag is set, the prefab's own label text stays.
        if (stand.buildingInProgress)
        {
            timeLeftText.text = LocalizationManager.GetTextTranslation("Trwa budowa:");
        }
        else if (stand.upgradingInProgress)
        {
            timeLeftText.text = LocalizationManager.GetTextTranslation("Trwa modernizacja:");
        }
        timerText = timerContainer.transform.Find("Frame/Time").GetComponent<Text>();

        Button skipCrystalsButton = timerContainer.transform.Find("Skip currency button").GetComponent<Button>();
        skipCrystalsButton.onClick.AddListener(DeleteUpgradeTimer);
        skipCrystalsButtonText = skipCrystalsButton.transform.Find("Skip").GetComponent<TextMeshProUGUI>();
        // Building prices come from the stand number; upgrade prices come from the next level.
        stand.skipCrystalsMaxPrice = stand.buildingInProgress ?
            Singleton<UpgradeTimeAndPrice>.Instance.AmountOfCrystalsToSkipBuildOfStand(stand.number) :
            Singleton<UpgradeTimeAndPrice>.Instance.AmountOfCrystalsToSkipUpgradeOfStand(stand.level + 1);
        // The pay button is added at runtime and kept on the stand. The full price is set before
        // its interactable loop starts.
        stand.payButton = skipCrystalsButton.gameObject.AddComponent<PayButton>();
        SetSkipCrystalsButtonText(0);
        StartCoroutine(stand.payButton.UpdateSetInteractable(PayButtonType.Crystals, startTimeToScore));

        // The ad button leads to SkipUpgradeTimeWithAd, which cuts the time only if the ad
        // callback runs.
        Button reduceUpgradeTimeByAdButton = timerContainer.transform.Find("Reduce by 45% button").GetComponent<Button>();
        reduceUpgradeTimeByAdButton.onClick.AddListener(SkipUpgradeTimeWithAd);
    }

}
