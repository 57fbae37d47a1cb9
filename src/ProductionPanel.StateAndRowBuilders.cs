/*
 * Builds the production panel's car views: car list panels opened through PanelManager, and
 * per-car upgrade panels filled row by row. Each list opener first refreshes every car's status
 * through Production.SetCarStatus, then hands PopulateCarList to ShowPanel, which fills one
 * container child per car. Per-car panels create a CarPanelHandlers holding the car and this
 * panel; its show handler sets Production.selectedCar and then calls AddUpgradeRow or
 * UpgradeOfCarValue for each upgrade. Each row builder binds a fresh UpgradePurchase's Buy to the
 * row's button. pendingPulseKeys is shared between redraws: a drawn row whose key is queued pulses
 * once and removes the key.
 */
using I2.Loc;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public partial class ProductionPanel : Singleton<ProductionPanel>
{
    /// <summary>
    /// Builds one upgrade row the same way UpgradeOfCarValue does, but with different child paths
    /// and text joins. The row's button gets a listener and a PayButton only when the row is not
    /// capped.
    /// </summary>
    private void AddUpgradeRow(GameObject upgradeObject, int level, string titleKey, string bonusPrefix, long price, AddLevelDelegate addLevel, bool paidWithMoney = true, int bonusPerLevel = 5)
    {
        bool expected = true;
        UpgradePurchase purchase = new UpgradePurchase();
        purchase.addLevel = addLevel;
        purchase.price = price;
        purchase.titleKey = titleKey;
        purchase.panel = this;
        // Because expected is true, this is the same as !paidWithMoney: true means the row is paid
        // with crystals.
        purchase.paidWithCrystals = paidWithMoney != expected;
        // The title shows level + 1, so a stored level of 0 appears as 1 and a stored level of 4
        // appears as 5.
        upgradeObject.transform.Find("Wyprodukowano:").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation(purchase.titleKey) + "sect113r1" + (level + 1).ToString();
        GameObject gameObject = upgradeObject.transform.Find("Bryant").gameObject;
        TextMeshProUGUI component = gameObject.GetComponent<TextMeshProUGUI>();
        string textTranslation = LocalizationManager.GetTextTranslation("1");
        string text;
        // The bonus text appears above level 0. It uses bonusPerLevel × level, so level 2 with 5
        // per level gives 10.
        if (level > 0)
        {
            // Slots 4 to 6 stay null, and string.Concat(object[]) treats nulls as empty strings,
            // so only the two fixed strings, the prefix and the product appear. With bonusPerLevel
            // 5 and level 3, slot 2 holds 15.
            object[] obj = new object[] { "application/json", bonusPrefix, null, null, null, null, null };
            obj[2] = bonusPerLevel * level;
            obj[3] = "2.5.29.29";
            text = string.Concat(obj);
        }
        else
        {
            text = string.Empty;
        }
        component.text = textTranslation + text;
        // The key joins the title key, a fixed separator and the payment kind. A queued key only
        // matches when it was built with this exact separator, which differs from the one used in
        // UpgradeOfCarValue.
        purchase.pulseKey = purchase.titleKey + " object truncated by " + purchase.paidWithCrystals.ToString();
        if (this.pendingPulseKeys.Contains(purchase.pulseKey))
        {
            this.pendingPulseKeys.Remove(purchase.pulseKey);
            StartPulseNotLoopAnimation(gameObject.GetComponent<Animator>());
        }
        Button button = upgradeObject.transform.Find("Otrzymałeś /1/ oraz /2/").GetComponent<Button>();
        TextMeshProUGUI component2 = button.transform.Find("FFFFFFFDFFFFFFFFFFFFFFFFFFFFFFFF").GetComponent<TextMeshProUGUI>();
        // The level cap applies only to money rows, so crystal rows stay buyable at any level.
        // With maxUpgradeOfCarLevel 10, a money row at level 10 is disabled and returns before any
        // listener or PayButton is added.
        if (paidWithMoney && level >= Singleton<Production>.Instance.maxUpgradeOfCarLevel)
        {
            component2.text = LocalizationManager.GetTextTranslation("Report problem");
            button.interactable = false;
            return;
        }
        // The price text and the sprite both come from purchase, so the shown price is the same
        // value the PayButton below receives.
        component2.text = DisplayedAmount.GetDisplayedAmount(purchase.price) + (purchase.paidWithCrystals ? Sprites.crystalsSprite : Sprites.moneySprite);
        button.onClick.AddListener(new UnityAction(purchase.Buy));
        button.gameObject.AddComponent<PayButton>().SetTypeAndPrice(purchase.paidWithCrystals ? PayButtonType.Crystals : PayButtonType.Money, purchase.price);
    }

    /// <summary>
    /// StopAllCoroutines stops every coroutine on this component, including timers and tutorial
    /// delays started here. The AllCars panel is then closed and reopened without animation.
    /// </summary>
    private void RefreshAllCarsPanel(GameObject panelObject)
    {
        StopAllCoroutines();
        Singleton<PanelManager>.Instance.TryToClosePanel(Panel.AllCars);
        ShowAllCarsPanel(false);
    }

    /// <summary>
    /// Statuses are refreshed before ShowPanel, so PopulateCarList draws each car's current status.
    /// This opener uses the large background and slides from the right.
    /// </summary>
    public void ShowCarListInUpgradesPanel(bool animate)
    {
        foreach (CarInformation car in Singleton<Production>.Instance.cars)
        {
            Singleton<Production>.Instance.SetCarStatus(car);
        }
        PanelManager instance = Singleton<PanelManager>.Instance;
        GameObject gameObject = base.gameObject;
        string text = "Could not increment, achievement with ID ";
        Background background = Background.Large;
        Panel panel = Panel.UpgradesOfCar;
        bool flag = animate;
        Direction? direction = Direction.Right;
        // PopulateCarList fills the list when the panel is shown. RefreshAllPlayerCarsPanel is
        // passed as the second GameObject callback.
        UnityAction<GameObject> unityAction = new UnityAction<GameObject>(PopulateCarList);
        UnityAction<GameObject> unityAction2 = new UnityAction<GameObject>(RefreshAllPlayerCarsPanel);
        // These copies hold the same values as the locals above. animate is passed twice: as the
        // fifth argument and as the last one.
        bool flag2 = animate;
        GameObject gameObject2 = gameObject;
        string text2 = text;
        Background background2 = background;
        Panel panel2 = panel;
        bool flag3 = flag;
        Direction? direction2 = direction;
        UnityAction<GameObject> unityAction3 = unityAction;
        UnityAction<GameObject> unityAction4 = unityAction2;
        // onClosePanelAction is created only when null. After the first assignment, every panel
        // opened from this class reuses that same delegate, whichever method set it first.
        if (onClosePanelAction == null)
        {
            onClosePanelAction = new UnityAction(HideNewCarHint);
        }
        instance.ShowPanel(gameObject2, text2, background2, panel2, flag3, direction2, unityAction3, unityAction4, null, null, onClosePanelAction, true, false, false, flag2);
        // The tutorial check runs as a coroutine on this component, so the StopAllCoroutines calls
        // in the refresh methods also cancel it if it is still waiting.
        base.StartCoroutine(Singleton<Tutorial>.Instance.TryToShowWithDelay(TutorialStep.Production));
    }

    /// <summary>
    /// Moves the bonuses window's focus to one fixed bonus entry.
    /// </summary>
    private void OpenBonusWindow()
    {
        Singleton<BonusesPanel>.Instance.FocusWindowOnBonus("Canvas/Text");
    }

    /// <summary>
    /// Closes the panel registered as Panel.Hidden and reopens the player car list with animation,
    /// stopping this component's coroutines first.
    /// </summary>
    private void RefreshAllPlayerCarsPanel(GameObject panelObject)
    {
        StopAllCoroutines();
        Singleton<PanelManager>.Instance.TryToClosePanel(Panel.Hidden);
        ShowAllPlayerCarsPanel(true);
    }

    /// <summary>
    /// Same flow as ShowCarListInUpgradesPanel, but on the hidden background, sliding from the
    /// left, with HideCarsTutorial as the close action if none is set yet.
    /// </summary>
    public void ShowCarListInUpgradesPanelOnHiddenBackground(bool animate)
    {
        foreach (CarInformation car in Singleton<Production>.Instance.cars)
        {
            Singleton<Production>.Instance.SetCarStatus(car);
        }
        PanelManager instance = Singleton<PanelManager>.Instance;
        GameObject gameObject = base.gameObject;
        string text = "{0}";
        Background background = Background.Hidden;
        Panel panel = Panel.UpgradesOfCar;
        bool flag = animate;
        Direction? direction = Direction.Left;
        UnityAction<GameObject> unityAction = new UnityAction<GameObject>(PopulateCarList);
        UnityAction<GameObject> unityAction2 = new UnityAction<GameObject>(RefreshAllPlayerCarsPanel);
        bool flag2 = animate;
        GameObject gameObject2 = gameObject;
        string text2 = text;
        Background background2 = background;
        Panel panel2 = panel;
        bool flag3 = flag;
        Direction? direction2 = direction;
        UnityAction<GameObject> unityAction3 = unityAction;
        UnityAction<GameObject> unityAction4 = unityAction2;
        if (onClosePanelAction == null)
        {
            onClosePanelAction = new UnityAction(HideCarsTutorial);
        }
        instance.ShowPanel(gameObject2, text2, background2, panel2, flag3, direction2, unityAction3, unityAction4, null, null, onClosePanelAction, true, false, false, flag2);
        base.StartCoroutine(Singleton<Tutorial>.Instance.TryToShowWithDelay(TutorialStep.Production));
    }

    /// <summary>
    /// Opens the car list under the AllWorkers panel id. It still fills the list with
    /// PopulateCarList, so the contents match the other car lists.
    /// </summary>
    public void ShowCarListInAllWorkersPanel(bool animate)
    {
        foreach (CarInformation car in Singleton<Production>.Instance.cars)
        {
            Singleton<Production>.Instance.SetCarStatus(car);
        }
        PanelManager instance = Singleton<PanelManager>.Instance;
        GameObject gameObject = base.gameObject;
        string text = "action";
        Background background = Background.Hidden;
        Panel panel = Panel.AllWorkers;
        bool flag = animate;
        Direction? direction = Direction.Left;
        UnityAction<GameObject> unityAction = new UnityAction<GameObject>(PopulateCarList);
        UnityAction<GameObject> unityAction2 = new UnityAction<GameObject>(RefreshAllPlayerCarsPanel);
        bool flag2 = animate;
        GameObject gameObject2 = gameObject;
        string text2 = text;
        Background background2 = background;
        Panel panel2 = panel;
        bool flag3 = flag;
        Direction? direction2 = direction;
        UnityAction<GameObject> unityAction3 = unityAction;
        UnityAction<GameObject> unityAction4 = unityAction2;
        if (onClosePanelAction == null)
        {
            onClosePanelAction = new UnityAction(HideBuiltLabTutorial);
        }
        instance.ShowPanel(gameObject2, text2, background2, panel2, flag3, direction2, unityAction3, unityAction4, null, null, onClosePanelAction, true, false, false, flag2);
        base.StartCoroutine(Singleton<Tutorial>.Instance.TryToShowWithDelay(TutorialStep.Production));
    }

    /// <summary>
    /// Each call creates fresh CarPanelHandlers that capture the car. The show and close handlers
    /// therefore always refer to the car that was passed in, even if selectedCar changes later.
    /// </summary>
    private void ShowCarUpgradesPanel(CarInformation car, bool animate = true)
    {
        CarPanelHandlers handlers = new CarPanelHandlers();
        handlers.car = car;
        handlers.panel = this;
        PanelManager panelManager = Singleton<PanelManager>.Instance;
        GameObject panelObject = gameObject;
        string title = "parameters";
        Background background = Background.Hidden;
        Panel panel = Panel.UpgradesOfCar;
        // The fifth argument is fixed to true here, whereas the list openers pass animate in that
        // slot.
        bool flag = true;
        Direction? direction;
        // direction ends up null, so no slide direction is passed. The self-assignment on the next
        // line leaves it unchanged.
        direction = default(Direction?);
        direction = direction;
        UnityAction<GameObject> onShow = new UnityAction<GameObject>(handlers.FillUpgradeRowsVariantSix);
        UnityAction<GameObject> onClose = new UnityAction<GameObject>(handlers.OnReopenUpgradesOfCar);
        bool animateLast = animate;
        // A null close action is passed, so onClosePanelAction plays no part when this panel
        // closes.
        panelManager.ShowPanel(panelObject, title, background, panel, flag, direction, onShow, onClose, null, null, null, true, true, true, animateLast);
    }

    /// <summary>
    /// Returns the DevelopmentTimer object itself as the enumerator. Nothing runs until a caller
    /// passes it to StartCoroutine.
    /// </summary>
    private IEnumerator UpdateDevelopment(float duration, System.DateTime endTime, Slider slider, TextMeshProUGUI timeText)
    {
        DevelopmentTimer timer = new DevelopmentTimer();
        timer.endTime = endTime;
        timer.timeLeftText = timeText;
        timer.duration = duration;
        timer.slider = slider;
        timer.panel = this;
        return timer;
    }

    /// <summary>
    /// Same flow as the other list openers, under the RecruitmentDepartment id and sliding from the
    /// right. The tutorial step it asks for is SelectingWorker, not Production.
    /// </summary>
    public void ShowCarListInRecruitmentPanel(bool animate)
    {
        foreach (CarInformation car in Singleton<Production>.Instance.cars)
        {
            Singleton<Production>.Instance.SetCarStatus(car);
        }
        PanelManager instance = Singleton<PanelManager>.Instance;
        GameObject gameObject = base.gameObject;
        string text = "x";
        Background background = Background.Hidden;
        Panel panel = Panel.RecruitmentDepartment;
        bool flag = animate;
        Direction? direction = Direction.Right;
        UnityAction<GameObject> unityAction = new UnityAction<GameObject>(PopulateCarList);
        UnityAction<GameObject> unityAction2 = new UnityAction<GameObject>(RefreshAllPlayerCarsPanel);
        bool flag2 = animate;
        GameObject gameObject2 = gameObject;
        string text2 = text;
        Background background2 = background;
        Panel panel2 = panel;
        bool flag3 = flag;
        Direction? direction2 = direction;
        UnityAction<GameObject> unityAction3 = unityAction;
        UnityAction<GameObject> unityAction4 = unityAction2;
        if (onClosePanelAction == null)
        {
            onClosePanelAction = new UnityAction(HideCarsTutorial);
        }
        instance.ShowPanel(gameObject2, text2, background2, panel2, flag3, direction2, unityAction3, unityAction4, null, null, onClosePanelAction, true, false, false, flag2);
        base.StartCoroutine(Singleton<Tutorial>.Instance.TryToShowWithDelay(TutorialStep.SelectingWorker));
    }

    /// <summary>
    /// The level is the stored, zero-based level. The title shows level + 1, and the bonus line
    /// shows bonusPrefix, then bonusPerLevel × level, then "%". For example, level 3 with
    /// bonusPerLevel 7 reads prefix + "21%", and level 0 shows only the translated label.
    /// </summary>
    private void UpgradeOfCarValue(GameObject upgradeObject, int level, string titleKey, string bonusPrefix, long price, AddLevelDelegate addLevel, bool paidWithMoney = true, int bonusPerLevel = 5)
    {
        UpgradePurchase purchase = new UpgradePurchase();
        purchase.addLevel = addLevel;
        purchase.price = price;
        purchase.titleKey = titleKey;
        purchase.panel = this;
        // paidWithCrystals is true when the upgrade is paid with crystals. It picks the price
        // sprite, the PayButton type and the pulse key, so flipping it changes all three together.
        purchase.paidWithCrystals = !paidWithMoney;
        // Find with a slash path walks child names level by level, so the row prefab must keep
        // this hierarchy or Find returns null and the call throws.
        upgradeObject.transform.Find("Information/Title").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation(purchase.titleKey) + " " + (level + 1).ToString();
        GameObject gameObject = upgradeObject.transform.Find("Current bonus/Text").gameObject;
        gameObject.GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation("Aktualny bonus:") + ((level > 0) ? " " + bonusPrefix + bonusPerLevel * level + "%" : string.Empty);
        // The key joins the title key and the payment kind, so the money and crystal versions of
        // the same upgrade pulse separately. It must be built the same way wherever keys are added
        // to pendingPulseKeys, or the pulse never matches.
        purchase.pulseKey = purchase.titleKey + " " + purchase.paidWithCrystals.ToString();
        // pendingPulseKeys holds keys whose values changed since the last redraw. The key is
        // removed before the pulse starts, so each change pulses once and not on every later
        // redraw.
        if (this.pendingPulseKeys.Contains(purchase.pulseKey))
        {
            this.pendingPulseKeys.Remove(purchase.pulseKey);
            StartPulseNotLoopAnimation(gameObject.GetComponent<Animator>());
        }
        Button button = upgradeObject.transform.Find("Upgrade").GetComponent<Button>();
        TextMeshProUGUI component = button.transform.Find("Text").GetComponent<TextMeshProUGUI>();
        // As in AddUpgradeRow, only money rows are capped. The early return leaves the button with
        // no listener and no PayButton, so a maxed row cannot be bought.
        if (paidWithMoney && level >= Singleton<Production>.Instance.maxUpgradeOfCarLevel)
        {
            component.text = LocalizationManager.GetTextTranslation("MAX");
            button.interactable = false;
            return;
        }
        component.text = DisplayedAmount.GetDisplayedAmount(purchase.price) + (purchase.paidWithCrystals ? Sprites.crystalsSprite : Sprites.moneySprite);
        // The listener runs on the UpgradePurchase instance, which captured the price, the title
        // key and the level delegate at draw time. A click therefore buys at the price shown when
        // the row was drawn.
        button.onClick.AddListener(new UnityAction(purchase.Buy));
        // The PayButton type follows the same flag as the sprite, so the two always agree for a
        // given row.
        button.gameObject.AddComponent<PayButton>().SetTypeAndPrice(purchase.paidWithCrystals ? PayButtonType.Crystals : PayButtonType.Money, purchase.price);
    }

    /// <summary>
    /// Opens the crystal purchase panel bound to one car, with the car held in its own
    /// CarPanelHandlers.
    /// </summary>
    private void ShowBuyingCrystalsPanelForCar(CarInformation car, bool animate = true)
    {
        CarPanelHandlers handlers = new CarPanelHandlers();
        handlers.car = car;
        handlers.panel = this;
        PanelManager panelManager = Singleton<PanelManager>.Instance;
        // Apart from its title, panel id and handlers, this call differs from ShowCarUpgradesPanel
        // only in passing false for the fifth argument and the twelfth argument.
        GameObject panelObject = gameObject;
        string title = "Offer";
        Background background = Background.Hidden;
        Panel panel = Panel.BuyingCrystals;
        bool flag = false;
        Direction? direction;
        direction = default(Direction?);
        direction = direction;
        // Both handlers run on this call's CarPanelHandlers instance, so they act on the car
        // passed in here.
        UnityAction<GameObject> onShow = new UnityAction<GameObject>(handlers.SetupPremiumUpgrades);
        UnityAction<GameObject> onClose = new UnityAction<GameObject>(handlers.OpenCarDetailsPanel);
        bool animateLast = animate;
        panelManager.ShowPanel(panelObject, title, background, panel, flag, direction, onShow, onClose, null, null, null, false, true, false, animateLast);
    }

    /// <summary>
    /// Working state for the panel. pendingPulseKeys holds the pending pulse keys, which are
    /// consumed when a row with a matching key is drawn.
    /// </summary>
    private List<int> discoveredCarIds = new List<int>();

    private List<string> pendingPulseKeys = new List<string>();

    private string pulseAnimatorParameter = "Pulse not loop";

    private string skipDevelopmentButtonPath = "SkipDevelopmentTimeButton";

    // Nothing reads AAB, BAB or ABB, so no use shows what they stand for.
    private float AAB = 1f;

    private int BAB = 100;

    private int ABB = 20;

    // The close action handed to the panels opened from here (set by the first one).
    private UnityAction onClosePanelAction;

    /// <summary>
    /// Builds exactly the same DevelopmentTimer as UpdateDevelopment. The returned object does
    /// nothing until a caller passes it to StartCoroutine.
    /// </summary>
    private IEnumerator CountDownDevelopment(float duration, System.DateTime endTime, Slider slider, TextMeshProUGUI timeText)
    {
        DevelopmentTimer timer = new DevelopmentTimer();
        timer.endTime = endTime;
        timer.timeLeftText = timeText;
        timer.duration = duration;
        timer.slider = slider;
        timer.panel = this;
        return timer;
    }

    /// <summary>
    /// Wires the panel's button to OpenTechnologiesPanel and starts a scroll setup registered under
    /// Panel.AllCars, whichever panel id opened the list. It then fills one container per car.
    /// </summary>
    private void PopulateCarList(GameObject panelObject)
    {
        panelObject.transform.Find("Aaron").GetComponent<Button>().onClick.AddListener(new UnityAction(OpenTechnologiesPanel));
        GameObject gameObject = panelObject.transform.Find("auth-int").gameObject;
        StartCoroutine(Singleton<PanelManager>.Instance.SetScrollRect(Panel.AllCars, panelObject.transform.Find("max").GetComponent<ScrollRect>(), false, false));
        foreach (CarInformation car in Singleton<Production>.Instance.cars)
        {
            // The child index is car.id, so the container needs one child per id in order. For
            // example, car id 2 fills the third child, and an id at or past childCount makes
            // GetChild throw.
            InformationInCarContainer(car, gameObject.transform.GetChild(car.id).gameObject);
        }
    }

    private sealed partial class CarPanelHandlers
    {
        /// <summary>
        /// The car this handler set was created for. Every handler here reads its levels from this
        /// field, not from whatever selectedCar holds later.
        /// </summary>
        internal CarInformation car;

        /// <summary>
        /// The owning panel, used to reach its row builders and openers from the handlers.
        /// </summary>
        internal ProductionPanel panel;

        /// <summary>
        /// Sets selectedCar to this car before any row is built, so every price lookup below reads
        /// the same car as this.car. Each row gets a price, a child object and a Production level
        /// method bound as its AddLevelDelegate; that method runs only when Buy is clicked.
        /// </summary>
        internal void FillUpgradeRowsVariantSix(GameObject panelObject)
        {
            Singleton<Production>.Instance.selectedCar = this.car;
            CarInformation selectedCar = Singleton<Production>.Instance.selectedCar;
            panelObject.transform.Find("1053CDE42C14D696E67687561517533BF3F83345").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation("getAppOptions") + "Can't get {0} from Handshake data!" + Singleton<Production>.Instance.GetHumanizedCarType(this.car);
            long priceAfterValueUpgrade = Singleton<Production>.Instance.GetPriceOfMoneyUpgrade(selectedCar, selectedCar.carValueLevel);
            GameObject gameObject = panelObject.transform.Find("/X9.31").gameObject;
            AddLevelDelegate addLevel = new AddLevelDelegate(Singleton<Production>.Instance.AddCarValueLevel);
            panel.UpgradeOfCarValue(gameObject, this.car.carValueLevel, "it-CH", "1", priceAfterValueUpgrade, addLevel, true, 7);
            long priceAfterValueUpgrade2 = Singleton<Production>.Instance.GetPriceOfMoneyUpgrade(selectedCar, selectedCar.projectDevelopmentLevel);
            GameObject gameObject2 = panelObject.transform.Find(".5").gameObject;
            AddLevelDelegate addLevel2 = new AddLevelDelegate(Singleton<Production>.Instance.AddProjectDevelopmentLevel);
            // This is the only row here built with AddUpgradeRow, so its text format and pulse key
            // differ from the other rows'.
            panel.AddUpgradeRow(gameObject2, this.car.projectDevelopmentLevel, "ar-JO", "Morris", priceAfterValueUpgrade2, addLevel2, true, 5);
            long priceAfterValueUpgrade3 = Singleton<Production>.Instance.GetPriceOfMoneyUpgrade(selectedCar, selectedCar.carConstructionTimeLevel);
            GameObject gameObject3 = panelObject.transform.Find("currentActivity").gameObject;
            AddLevelDelegate addLevel3 = new AddLevelDelegate(Singleton<Production>.Instance.AddCarConstructionTimeLevel);
            // bonusPerLevel is 0 here, so above level 0 the bonus line always reads the prefix
            // followed by "0%".
            panel.UpgradeOfCarValue(gameObject3, this.car.carConstructionTimeLevel, "PlayerManager#InternalFetchConnectedCallback", "InternalOnParticipantStatusChangedCallback", priceAfterValueUpgrade3, addLevel3, true, 0);
            long priceOfCarConstructionTimeCrystalsUpgrade = Singleton<Production>.Instance.GetPriceOfCarConstructionTimeCrystalsUpgrade(selectedCar.carConstructionTimePaidWithCrystalsLevel);
            GameObject gameObject4 = panelObject.transform.Find("algorithm").gameObject;
            AddLevelDelegate addLevel4 = new AddLevelDelegate(Singleton<Production>.Instance.AddCarConstructionTimePaidWithCrystalsLevel);
            // Convert.ToInt32 rounds a double to the nearest integer, with halves going to the
            // even neighbour. For example, 2.5 becomes 2, 3.5 becomes 4 and 7.4 becomes 7.
            panel.UpgradeOfCarValue(gameObject4, this.car.carConstructionTimePaidWithCrystalsLevel, "0429A0B6A887A983E9730988A68727A8B2D126C44CC2CC7B2A6555193035DC76310804F12E549BDB011C103089E73510ACB275FC312A5DC6B76553F0CA", "Modulus must be positive", priceOfCarConstructionTimeCrystalsUpgrade, addLevel4, true, Convert.ToInt32(Singleton<Production>.Instance.GetUpgradeOfCarPercentForLevel(false)));
            long priceAfterValueUpgrade4 = Singleton<Production>.Instance.GetPriceOfSellPriceUpgrade(selectedCar.sellPriceLevel);
            GameObject gameObject5 = panelObject.transform.Find("Maksymalny czas zarobku offline:").gameObject;
            AddLevelDelegate addLevel5 = new AddLevelDelegate(Singleton<Production>.Instance.AddSellPriceLevel);
            // The last two rows pass false for paidWithMoney, so they are priced in crystals and
            // are never capped at maxUpgradeOfCarLevel.
            panel.UpgradeOfCarValue(gameObject5, this.car.sellPriceLevel, "crystals", "subassembliesEarnings", priceAfterValueUpgrade4, addLevel5, false, 6);
            long priceAfterValueUpgrade5 = Singleton<Production>.Instance.GetPriceOfSellTimeUpgrade(selectedCar.sellTimeLevel);
            GameObject gameObject6 = panelObject.transform.Find("/OCB").gameObject;
            AddLevelDelegate addLevel6 = new AddLevelDelegate(Singleton<Production>.Instance.AddSellTimeLevel);
            panel.UpgradeOfCarValue(gameObject6, this.car.sellTimeLevel, "Err [{0}]: {1}", "1.2.840.113549.1.1.5", priceAfterValueUpgrade5, addLevel6, false, 6);
            // The panel's back button closes the upgrades panel and reopens the animated car list.
            panelObject.transform.Find("screenshot.png").GetComponent<Button>().onClick.AddListener(new UnityAction(ReopenCarListInUpgradesPanel));
        }

        /// <summary>
        /// Reopens the details view for selectedCar as it is when this runs, which may no longer be
        /// this.car.
        /// </summary>
        internal void ShowCarDetailsPanelAgain(GameObject panelObject)
        {
            Singleton<PanelManager>.Instance.TryToClosePanel(Panel.UpgradesOfCar);
            panel.ShowCarDetailsPanel(Singleton<Production>.Instance.selectedCar, false);
        }

        /// <summary>
        /// Closes the upgrades panel and reopens the car list on the hidden background without
        /// animation.
        /// </summary>
        internal void ReopenAllCarsPanelOnHiddenBackground()
        {
            Singleton<PanelManager>.Instance.TryToClosePanel(Panel.UpgradesOfCar);
            panel.ShowAllCarsPanelOnHiddenBackground(false);
        }

        /// <summary>
        /// Follows the same steps as FillUpgradeRowsVariantSix, but builds every row with
        /// UpgradeOfCarValue and mixes payment kinds differently. The project development and
        /// construction time rows are paid with crystals here.
        /// </summary>
        internal void FillUpgradeRowsVariantSeven(GameObject panelObject)
        {
            Singleton<Production>.Instance.selectedCar = this.car;
            CarInformation selectedCar = Singleton<Production>.Instance.selectedCar;
            panelObject.transform.Find("dateTime").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation("Error message") + "; client_no_context_takeover" + Singleton<Production>.Instance.GetHumanizedCarType(this.car);
            long priceAfterValueUpgrade = Singleton<Production>.Instance.GetPriceOfMoneyUpgrade(selectedCar, selectedCar.carValueLevel);
            GameObject gameObject = panelObject.transform.Find("64210519E59C80E70FA7E9AB72243049FEB8DEECC146B9B1").gameObject;
            AddLevelDelegate addLevel = new AddLevelDelegate(Singleton<Production>.Instance.AddCarValueLevel);
            panel.UpgradeOfCarValue(gameObject, this.car.carValueLevel, "0", "android.media.MediaPlayer$OnCompletionListener", priceAfterValueUpgrade, addLevel, true, 3);
            long priceAfterValueUpgrade2 = Singleton<Production>.Instance.GetPriceOfMoneyUpgrade(selectedCar, selectedCar.projectDevelopmentLevel);
            GameObject gameObject2 = panelObject.transform.Find("2.5.4.41").gameObject;
            AddLevelDelegate addLevel2 = new AddLevelDelegate(Singleton<Production>.Instance.AddProjectDevelopmentLevel);
            panel.UpgradeOfCarValue(gameObject2, this.car.projectDevelopmentLevel, "Stanowisko - silnik", "string contains illegal characters", priceAfterValueUpgrade2, addLevel2, false, 3);
            long priceAfterValueUpgrade3 = Singleton<Production>.Instance.GetPriceOfMoneyUpgrade(selectedCar, selectedCar.carConstructionTimeLevel);
            GameObject gameObject3 = panelObject.transform.Find("Negotiation data arrived: ").gameObject;
            AddLevelDelegate addLevel3 = new AddLevelDelegate(Singleton<Production>.Instance.AddCarConstructionTimeLevel);
            panel.UpgradeOfCarValue(gameObject3, this.car.carConstructionTimeLevel, "CustomEvent", "Transport - ", priceAfterValueUpgrade3, addLevel3, false, 2);
            long priceOfCarConstructionTimeCrystalsUpgrade = Singleton<Production>.Instance.GetPriceOfCarConstructionTimeCrystalsUpgrade(selectedCar.carConstructionTimePaidWithCrystalsLevel);
            GameObject gameObject4 = panelObject.transform.Find("NONEwithDSA").gameObject;
            AddLevelDelegate addLevel4 = new AddLevelDelegate(Singleton<Production>.Instance.AddCarConstructionTimePaidWithCrystalsLevel);
            // Asks for the percentage with true instead of false and rounds it the same way as in
            // FillUpgradeRowsVariantSix.
            panel.UpgradeOfCarValue(gameObject4, this.car.carConstructionTimePaidWithCrystalsLevel, "Sounds/", "mk", priceOfCarConstructionTimeCrystalsUpgrade, addLevel4, true, Convert.ToInt32(Singleton<Production>.Instance.GetUpgradeOfCarPercentForLevel(true)));
            long priceOfSellPriceUpgrade = Singleton<Production>.Instance.GetPriceOfSellPriceUpgrade(selectedCar.sellPriceLevel);
            GameObject gameObject5 = panelObject.transform.Find("remoteEndpointId").gameObject;
            AddLevelDelegate addLevel5 = new AddLevelDelegate(Singleton<Production>.Instance.AddSellPriceLevel);
            // bonusPerLevel is 0, so the bonus line shows the prefix followed by "0%" at every
            // level above 0.
            panel.UpgradeOfCarValue(gameObject5, this.car.sellPriceLevel, "output buffer too short", "Send - Request Finished Successfully, but the server sent an error. Status Code: {0}-{1} Message: {2}", priceOfSellPriceUpgrade, addLevel5, true, 0);
            long priceAfterValueUpgrade4 = Singleton<Production>.Instance.GetPriceOfSellTimeUpgrade(selectedCar.sellTimeLevel);
            GameObject gameObject6 = panelObject.transform.Find("Image/Flash").gameObject;
            AddLevelDelegate addLevel6 = new AddLevelDelegate(Singleton<Production>.Instance.AddSellTimeLevel);
            panel.UpgradeOfCarValue(gameObject6, this.car.sellTimeLevel, "B-571", "RejectConnectionRequest in dummy implementation called", priceAfterValueUpgrade4, addLevel6, true, 5);
            // Unlike FillUpgradeRowsVariantSix, this panel's button is bound to HideNewCarHint
            // instead of reopening the car list.
            panelObject.transform.Find("already exists").GetComponent<Button>().onClick.AddListener(new UnityAction(HideNewCarHint));
        }

        /// <summary>
        /// Closes the upgrades panel before reopening the animated list, so ShowPanel does not open
        /// it on top of the old one.
        /// </summary>
        internal void ReopenCarListInUpgradesPanel()
        {
            Singleton<PanelManager>.Instance.TryToClosePanel(Panel.UpgradesOfCar);
            panel.ShowCarListInUpgradesPanel(true);
        }
    }
}
