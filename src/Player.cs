using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;
#if UNITY_ADS
using UnityEngine.Advertisements;
#endif
using Newtonsoft.Json.Linq;
using UnityEngine.Events;
using Fabric.Crashlytics;

public class Player : Singleton <Player>
{
    [HideInInspector] public string nick, countryCode, company;
    [HideInInspector] public BonusesData bonusesData;
    [HideInInspector] public MailboxData mailboxData;
    [HideInInspector] public DailyLoginData dailyLoginData;
    [HideInInspector] public TasksData tasksData;
    [HideInInspector] public ProductionControllerData productionControllerData;
    [HideInInspector] public StorehouseData storehouseData;
    [HideInInspector] public EraData eraData;
    [HideInInspector] public HumanResourcesData humanResourcesData;
    [HideInInspector] public ProductionData productionData;
    [HideInInspector] public ParkingData parkingData;
    [HideInInspector] public CarSellerData carSellerData;
    [HideInInspector] public SubassembliesData subassembliesData;
    [HideInInspector] public MerchantData merchantData;
    [HideInInspector] public DateTime dateTime;
    [HideInInspector] public DateTime startOrCollectedOfDaysAchievementDateTime;
    [HideInInspector] public TutorialData tutorialData;
    [HideInInspector] public BankruptcyData bankruptcyData;
    [HideInInspector] public AchievementsData achievementsData;
    [HideInInspector] public SettingsData settingsData;
    [HideInInspector] public DetectionOfCheatingData detectionOfCheatingData;
    [HideInInspector] public ReportProblemData reportProblemData;
    [HideInInspector] public RedeemCodeData redeemCodeData;
    [HideInInspector] public OfflineIncomeManagerData offlineIncomeManagerData;
    [HideInInspector] public NotificationsData notificationsData;
    [HideInInspector] public QuickUpgradesData quickUpgradesData;
    [HideInInspector] public BuyingCrystalsData buyingCrystalsData;
    [HideInInspector] public RawMaterialsData rawMaterialsData;
    [HideInInspector] public GreatOfferData greatOfferData;

    [SerializeField] private ulong _money;
    [SerializeField] private ulong _earnedMoney;
    [SerializeField] private ulong _earnedMoneyCurrentPrestige;
    [SerializeField] private long _crystals;
    [SerializeField] private long _fans;
    [SerializeField] private int _prestige;
    [SerializeField] private float _percentOfIncreasePriceOfCars;
    [SerializeField] private bool _hasNegativeAmountOfMoney;
    bool loaded = false;
    public static double serverTimeOffsetInSeconds;

    [HideInInspector] public float acceleration = 4;
    [HideInInspector] public bool moneyWillBeReset;

    private ulong StartCash = 10000;
    private long StartCrystals = 45;
    private float TimeInTimeoutToCloseTheAds;
    private int collectedCrystalsInQuickUpgrades;

    protected Player()
    {
        // guarantee this will be always a singleton only - can't use the constructor!
    }

    public static DateTime DateTimeUtcNow()
    {
        return DateTime.UtcNow.AddSeconds(serverTimeOffsetInSeconds);
    }

    public void Load()
    {
        nick = SaveGame.GetString("nick");
        countryCode = SaveGame.GetString("countryCode");
        company = SaveGame.GetString("company");

        _money = SaveGame.GetUlong("money");
        _hasNegativeAmountOfMoney = SaveGame.GetBool("hasNegativeAmountOfMoney");
        _earnedMoney = SaveGame.GetUlong("earnedMoney");
        _earnedMoneyCurrentPrestige = SaveGame.GetUlong("earnedMoneyCurrentPrestige");
        _crystals = SaveGame.GetLong("crystals");
        _fans = SaveGame.GetLong("fans");
        _prestige = SaveGame.GetInt("prestige");
        _percentOfIncreasePriceOfCars = SaveGame.GetFloat("percentOfIncreasePriceOfCars");

        var bonusesDataString = SaveGame.GetString("bonuses");
        bonusesData = (bonusesDataString != null) ? JsonConvert.DeserializeObject<BonusesData>(bonusesDataString) : new BonusesData();

        var mailboxDataString = SaveGame.GetString("mailbox");
        mailboxData = (mailboxDataString != null) ? JsonConvert.DeserializeObject<MailboxData>(mailboxDataString) : new MailboxData();

        var dailyLoginDataString = SaveGame.GetString("dailyLogin");
        if (dailyLoginDataString != null)
        {
            dailyLoginData = JsonConvert.DeserializeObject<DailyLoginData>(dailyLoginDataString);
        }

        var tasksDataString = SaveGame.GetString("tasks");
        tasksData = (tasksDataString != null) ? JsonConvert.DeserializeObject<TasksData>(tasksDataString) : default(TasksData);

        var productionDataString = SaveGame.GetString("productionController");
        productionControllerData = (productionDataString != null) ? JsonConvert.DeserializeObject<ProductionControllerData>(productionDataString) : new ProductionControllerData();

        var storehouseDataString = SaveGame.GetString("storehouse");
        storehouseData = (storehouseDataString != null) ? JsonConvert.DeserializeObject<StorehouseData>(storehouseDataString) : new StorehouseData();

        var eraDataString = SaveGame.GetString("era");
        eraData = (eraDataString != null) ? JsonConvert.DeserializeObject<EraData>(eraDataString) : default(EraData);

        var humanResourcesDataString = SaveGame.GetString("humanResources");
        humanResourcesData = (humanResourcesDataString != null && humanResourcesDataString != "null") ? JsonConvert.DeserializeObject<HumanResourcesData>(humanResourcesDataString) : new HumanResourcesData();

        var productionDataStringdataString = SaveGame.GetString("production");
        productionData = (productionDataStringdataString != null) ? JsonConvert.DeserializeObject<ProductionData>(productionDataStringdataString) : new ProductionData();

        var parkingDataDataString = SaveGame.GetString("parking");
        parkingData = (parkingDataDataString != null) ? JsonConvert.DeserializeObject<ParkingData>(parkingDataDataString) : new ParkingData();

        var carSellerDataString = SaveGame.GetString("carSeller");
        carSellerData = (carSellerDataString != null) ? JsonConvert.DeserializeObject<CarSellerData>(carSellerDataString) : new CarSellerData();

        var subassembliesDataString = SaveGame.GetString("subassemblies");
        subassembliesData = (subassembliesDataString != null) ? JsonConvert.DeserializeObject<SubassembliesData>(subassembliesDataString) : new SubassembliesData();

        var merchantDataString = SaveGame.GetString("merchant");
        merchantData = (merchantDataString != null) ? JsonConvert.DeserializeObject<MerchantData>(merchantDataString) : new MerchantData();

        var dateTimeString = SaveGame.GetString("dateTime");
        dateTime = (dateTimeString != null) ? JsonConvert.DeserializeObject<DateTime>(dateTimeString) : DateTime.Now;
        StartCoroutine(UpdateDateTime(0.5f));

        var startOrCollectedOfDaysAchievementDateTimeString = SaveGame.GetString("startOrCollectedOfDaysAchievementDateTime");
        startOrCollectedOfDaysAchievementDateTime = (startOrCollectedOfDaysAchievementDateTimeString != null) ? JsonConvert.DeserializeObject<DateTime>(startOrCollectedOfDaysAchievementDateTimeString) : DateTime.Now;

        var tutorialDataString = SaveGame.GetString("tutorial");
        tutorialData = (tutorialDataString != null) ? JsonConvert.DeserializeObject<TutorialData>(tutorialDataString) : new TutorialData();

        var bankruptcyString = SaveGame.GetString("bankruptcy");
        bankruptcyData = (bankruptcyString != null) ? JsonConvert.DeserializeObject<BankruptcyData>(bankruptcyString) : new BankruptcyData();

        var achievementsString = SaveGame.GetString("achievements");
        achievementsData = (achievementsString != null) ? JsonConvert.DeserializeObject<AchievementsData>(achievementsString) : new AchievementsData();

        var settingsString = SaveGame.GetString("settings");
        settingsData = (settingsString != null) ? JsonConvert.DeserializeObject<SettingsData>(settingsString) : new SettingsData();

        var detectionOfCheatingString = SaveGame.GetString("detectionOfCheating");
        detectionOfCheatingData = (detectionOfCheatingString != null) ? JsonConvert.DeserializeObject<DetectionOfCheatingData>(detectionOfCheatingString) : new DetectionOfCheatingData();
        
        var problemString = SaveGame.GetString("reportProblem");
        reportProblemData = (problemString != null) ? JsonConvert.DeserializeObject<ReportProblemData>(problemString) : new ReportProblemData();

        var redeemCodeString = SaveGame.GetString("redeemCode");
        redeemCodeData = (redeemCodeString != null) ? JsonConvert.DeserializeObject<RedeemCodeData>(redeemCodeString) : new RedeemCodeData();

        var offlineIncomeString = SaveGame.GetString("offlineIncomeManager");
        offlineIncomeManagerData = (offlineIncomeString != null) ? JsonConvert.DeserializeObject<OfflineIncomeManagerData>(offlineIncomeString) : new OfflineIncomeManagerData();

        var notificationsDataDataString = SaveGame.GetString("NOTIFICATIONS");
        notificationsData = (notificationsDataDataString != null) ? JsonConvert.DeserializeObject<NotificationsData>(notificationsDataDataString) : new NotificationsData();

        var quickUpgradesDataString = SaveGame.GetString("quickUpgrades");
        quickUpgradesData = (quickUpgradesDataString != null) ? JsonConvert.DeserializeObject<QuickUpgradesData>(quickUpgradesDataString) : new QuickUpgradesData();
        if (collectedCrystalsInQuickUpgrades > 0)
            quickUpgradesData.Init(collectedCrystalsInQuickUpgrades);

        var buyingCrystalsDataString = SaveGame.GetString("buyingCrystals");
        buyingCrystalsData = (buyingCrystalsDataString != null) ? JsonConvert.DeserializeObject<BuyingCrystalsData>(buyingCrystalsDataString) : new BuyingCrystalsData();

        var rawMaterialsDataStringdataString = SaveGame.GetString("rawMaterials");
        rawMaterialsData = (rawMaterialsDataStringdataString != null) ? JsonConvert.DeserializeObject<RawMaterialsData>(rawMaterialsDataStringdataString) : new RawMaterialsData();

        var greatOfferDataString = SaveGame.GetString("greatOffer");
        greatOfferData = (greatOfferDataString != null) ? JsonConvert.DeserializeObject<GreatOfferData>(greatOfferDataString) : new GreatOfferData();

        UpdateEarnedMoney();

        Crashlytics.SetUserName(nick);
    }

    private void UpdateEarnedMoney()
    {
        if (_earnedMoneyCurrentPrestige > _earnedMoney)
        {
            _earnedMoney = _earnedMoneyCurrentPrestige;
        }

        if (PlayerPrefs.HasKey("TotalCoins"))
        {
            var totalCoinsCount = Convert.ToUInt64(PlayerPrefs.GetString("TotalCoins", "0"));
            if (totalCoinsCount > _earnedMoney)
            {
                _earnedMoney = totalCoinsCount;
            }
        }
    }

    private void OnEnable()
    {
        EventManager.AddListener("saveGameLoadingCompleted", Load);
        EventManager.AddListener<string, string>("registered", OnRegistered);
    }

    private void OnDisable()
    {
        EventManager.RemoveListener("saveGameLoadingCompleted", Load);
        EventManager.RemoveListener<string, string>("registered", OnRegistered);
    }

    private void OnRegistered(string nick, string login)
    {
        if (string.IsNullOrEmpty(nick))
            return;

        this.nick = nick;
        SaveGame.SaveString("nick", nick);

        SetMoney(StartCash, false);
        SetCrystals(StartCrystals, false);
        dateTime = DateTime.Now;
        startOrCollectedOfDaysAchievementDateTime = dateTime;
        StartCoroutine(UpdateDateTime(0.5f));
        SaveDateTime();
        SaveStartOrCollectedOfDaysAchievementDateTime();
        PlayerPrefs.SetString("Nick was saved", nick);

        Crashlytics.SetUserName(nick);
    }

    #region money

    public ulong money
    {
        get { return _money; }
    }

    public ulong earnedMoney
    {
        get { return _earnedMoney; }
    }

    public ulong earnedMoneyCurrentPrestige
    {
        get { return _earnedMoneyCurrentPrestige; }
    }

    public bool hasNegativeAmountOfMoney
    {
        get { return _hasNegativeAmountOfMoney; }
    }

    public static void SetEarnedMoney(ulong earnedMoney)
    {
        Instance._earnedMoney = earnedMoney;
        SaveGame.SaveUlong("earnedMoney", Instance._earnedMoney);
        ApiManager.Instance.SavePlayersEarnedMoney();
    }

    public static void SetEarnedMoneyCurrentPrestige(ulong earnedMoney)
    {
        Instance._earnedMoneyCurrentPrestige = earnedMoney;
        SaveGame.SaveUlong("earnedMoneyCurrentPrestige", Instance._earnedMoneyCurrentPrestige);
    }

    public static void SetMoney(long money, bool shouldLoadingIndicatorsBeShow = true)
    {
        SetMoney(Convert.ToUInt64(Math.Abs(money)), shouldLoadingIndicatorsBeShow);
    }

    public static void AddMoney(int money)
    {
        AddMoney(Convert.ToUInt64(money));
    }

    public static void AddMoney(long money, float delay = 0)
    {
        AddMoney(Convert.ToUInt64(money), delay);
    }

    public static void AddMoney(ulong money, float delay = 0)
    {
        SetEarnedMoney(Instance._earnedMoney + money);
        SetEarnedMoneyCurrentPrestige(Instance._earnedMoneyCurrentPrestige + money);

        if (!Instance.hasNegativeAmountOfMoney)
        {
            SetMoney(Instance._money + money);
        }
        else
        {
            var tempValue1 = Convert.ToInt64(Instance._money);
            var tempValue2 = Convert.ToInt64(money);
            var tempResult = tempValue1 - tempValue2;
            if (tempResult <= 0)
            {
                Instance._hasNegativeAmountOfMoney = false;
                SetMoney(tempResult);
            }
            else
            {
                SetMoney(Instance._money - money);
            }
        }

        PaymentAnimation.Instance.Show(Convert.ToInt64(money), Sprites.moneySprite, false, delay);

        Achievements.Instance.AddAmountToAchievement(Convert.ToInt64(money), AchievementType.Money);
    }

    public static IEnumerator AddMoney(float delay, long money)
    {
        yield return new WaitForSeconds(delay);

        AddMoney(money);
    }

    public static void SetMoney(ulong money, bool shouldLoadingIndicatorsBeShow = true)
    {
        Instance._money = money;
        EventManager.TriggerEvent("moneyAmountChanged");
        SaveGame.SaveUlong("money", Instance._money);
        SaveGame.SaveBool("hasNegativeAmountOfMoney", Instance.hasNegativeAmountOfMoney);
        if (shouldLoadingIndicatorsBeShow)
            TopBar.Instance.UpdateMoney();

        ApiManager.Instance.SavePlayersMoney();
    }

    public static bool HasEnoughMoney(ulong cost)
    {
        return !Instance._hasNegativeAmountOfMoney && HasEnough(Instance.money, cost);
    }

    public static void SubtractMoney(long money)
    {
        SubtractMoney(Convert.ToUInt64(money));
    }

    public static void SubtractMoney(int money)
    {
        SubtractMoney(Convert.ToUInt64(money));
    }

    public static void SubtractMoney(ulong money)
    {
        var hasNegativeAmountOfMoneyBeforeSubtract = Instance._hasNegativeAmountOfMoney;
        if (!HasEnoughMoney(money))
        {
            Instance._hasNegativeAmountOfMoney = true;

            var tempValue1 = Convert.ToInt64(Instance._money);
            var tempValue2 = Convert.ToInt64(money);
            var tempResult = tempValue1 + tempValue2 * (hasNegativeAmountOfMoneyBeforeSubtract ? 1 : -1);
            SetMoney(tempResult);
        }
        else
        {
            SetMoney(Instance._money - money);
        }

        PaymentAnimation.Instance.Show(Convert.ToInt64(money), Sprites.moneySprite, true);
    }

    #endregion

    #region fans

    public long fans
    {
        get { return _fans; }
    }

    private static bool HasEnough(long availableAmount, long costAmount)
    {
        return availableAmount >= costAmount;
    }

    private static bool HasEnough(ulong availableAmount, ulong costAmount)
    {
        return availableAmount >= costAmount;
    }

    public static bool HasEnoughFans(long cost)
    {
        return HasEnough(Instance._fans, cost);
    }

    public static void SetFans(long fans)
    {
        Instance._fans = fans;
        EventManager.TriggerEvent("fansAmountChanged", Instance._fans);
        SaveGame.SaveLong("fans", Instance._fans);
        TopBar.Instance.UpdateFans();
        ApiManager.Instance.SavePlayersFans();
    }

    #endregion

    #region crystals

    public long crystals
    {
        get { return _crystals; }
    }

    public static void SetCrystals(long crystals, bool shouldLoadingIndicatorsBeShow = true)
    {
        Instance._crystals = crystals;
        EventManager.TriggerEvent("crystalsAmountChanged");
        SaveGame.SaveLong("crystals", Instance._crystals);
        if (shouldLoadingIndicatorsBeShow)
            TopBar.Instance.UpdateCrystals();
        ApiManager.Instance.SavePlayersCrystals();
    }

    public static bool HasEnoughCrystals(long cost)
    {
        return HasEnough(Instance._crystals, cost);
    }

    public static void AddCrystals(long crystals, AnalyticsEvents.SourceOfCrystalEarnings source)
    {
        SetCrystals(Instance._crystals + crystals);
        PaymentAnimation.Instance.Show(crystals, Sprites.crystalsSprite, false);
        Achievements.Instance.AddAmountToAchievement(crystals, AchievementType.Crystals);
    }

    public static bool SubtractCrystals(long crystals)
    {
        if (!HasEnoughCrystals(crystals))
            return false;

        SetCrystals(Instance._crystals - crystals);
        PaymentAnimation.Instance.Show(crystals, Sprites.crystalsSprite, true);
        return true;
    }

    public static bool SubtractCrystals(ulong crystals)
    {
        return SubtractCrystals(Convert.ToInt64(crystals));
    }

    public static IEnumerator SubtractCrystalsInNextFrame(long crystals)
    {
        yield return null;

        SubtractCrystals(crystals);
    }

    #endregion

    #region prestige

    public int prestige
    {
        get { return _prestige; }
    }

    public static void SetPrestige(int prestige)
    {
        Instance._prestige = prestige;
        OnPrestigeWasChanged();
    }

    public int GetPrestige()
    {
        return _prestige;
    }

    public static void AddPrestige()
    {
        Instance._prestige++;
        OnPrestigeWasChanged();
    }

    private static void OnPrestigeWasChanged()
    {
        SaveGame.SaveInt("prestige", Instance._prestige);
        TopBar.Instance.UpdatePrestige();
        Achievements.Instance.AddAmountToAchievement((long)1, AchievementType.Prestige);
        ApiManager.Instance.SavePlayersPrestige();
    }

    #endregion

    public void OnPrestigeAdded(ulong money, long crystals, float percentOfIncreasePriceOfCars)
    {
        moneyWillBeReset = true;

        SetMoney(0, false);

        moneyWillBeReset = false;

        SetEarnedMoneyCurrentPrestige(0);
        ResetFactory();

        PaymentAnimation.Instance.DoNotShowNextAnimation();
        AddMoney(money);
        PaymentAnimation.Instance.DoNotShowNextAnimation();
        AddCrystals(crystals, AnalyticsEvents.SourceOfCrystalEarnings.Prestige);

        AddPercentOfIncreasePriceOfCars(percentOfIncreasePriceOfCars);
    }

    public void OnBankruptcy()
    {
        SetMoney(StartCash, false);
        SetEarnedMoneyCurrentPrestige(0);
        SetFans(0);

        SaveGame.Instance.Remove("prestige");
        ResetFactory();
    }

    private void ResetFactory()
    {
        Bonuses.Instance.ResetNonPermanentBonuses();

        SaveGame.Instance.Remove("tasks");
        SaveGame.Instance.Remove("productionController");
        SaveGame.Instance.Remove("storehouse");
        SaveGame.Instance.Remove("era");
        SaveGame.Instance.Remove("humanResources");
        SaveGame.Instance.Remove("production");
        SaveGame.Instance.Remove("parking");
        SaveGame.Instance.Remove("carSeller");
        SaveGame.Instance.Remove("subassemblies");
        SaveGame.Instance.Remove("humanResources");
        if (RawMaterials.Instance.ShouldResetData())
            SaveGame.Instance.Remove("rawMaterials");

        collectedCrystalsInQuickUpgrades = quickUpgradesData.collectedCrystals;
        SaveGame.Instance.Remove("quickUpgrades");

        bankruptcyData.panelWasShown = false;
        SaveBankruptcy(bankruptcyData);

        SaveGame.Instance.Remove("hasNegativeAmountOfMoney");
    }

    private void AddPercentOfIncreasePriceOfCars(float percent)
    {
        _percentOfIncreasePriceOfCars += percent;
        SaveGame.SaveFloat("percentOfIncreasePriceOfCars", _percentOfIncreasePriceOfCars);
    }

    public float percentOfIncreasePriceOfCars
    {
        get { return _percentOfIncreasePriceOfCars; }
    }

    #region save and get methods

    public void AddOflineTime(long seconds)
    {
        dateTime = dateTime.AddSeconds(seconds * acceleration);
        SaveDateTime();
    }

    private void SaveDateTime()
    {
        SaveGame.SaveString("dateTime", JsonConvert.SerializeObject(dateTime));
    }

    public void SaveDateTime(DateTime dateTime)
    {
        SaveGame.SaveString("dateTime", JsonConvert.SerializeObject(dateTime));
    }

    public void SaveStartOrCollectedOfDaysAchievementDateTime()
    {
        SaveGame.SaveString("startOrCollectedOfDaysAchievementDateTime", JsonConvert.SerializeObject(startOrCollectedOfDaysAchievementDateTime));
    }

    public void SaveEra(EraData data)
    {
        SaveGame.SaveString("era", JsonConvert.SerializeObject(data));
    }

    public void SaveParking(ParkingData data)
    {
        SaveGame.SaveString("parking", JsonConvert.SerializeObject(data));
    }

    public void SaveSubassemblies(SubassembliesData data)
    {
        SaveGame.SaveString("subassemblies", JsonConvert.SerializeObject(data));
    }

    public void SaveCarSeller(CarSellerData data)
    {
        SaveGame.SaveString("carSeller", JsonConvert.SerializeObject(data));
    }

    public void SaveMerchant(MerchantData data)
    {
        SaveGame.SaveString("merchant", JsonConvert.SerializeObject(data));
    }

    public void SaveBonuses(BonusesData data)
    {
        SaveGame.SaveString("bonuses", JsonConvert.SerializeObject(data));
    }

    public void SaveProductionController(ProductionControllerData data)
    {
        SaveGame.SaveString("productionController", JsonConvert.SerializeObject(data));
    }

    public void SaveStand(int standId, StandData standData)
    {
        if (ProductionController.Instance.data.stands.ContainsKey(standId))
        {
            ProductionController.Instance.data.stands[standId] = standData;
        }
        else
        {
            ProductionController.Instance.data.stands.Add(standId, standData);
        }
        SaveGame.SaveString("productionController", JsonConvert.SerializeObject(ProductionController.Instance.data));
    }

    public void SaveProduction(ProductionData data)
    {
        SaveGame.SaveString("production", JsonConvert.SerializeObject(data));
    }

    public void SaveStorehouse(StorehouseData data)
    {
        SaveGame.SaveString("storehouse", JsonConvert.SerializeObject(data));
    }

    public void SaveMailbox(MailboxData data)
    {
        SaveGame.SaveString("mailbox", JsonConvert.SerializeObject(data));
    }

    public void SaveTasks(TasksData data)
    {
        SaveGame.SaveString("tasks", JsonConvert.SerializeObject(data));
    }

    public void SaveRedeemCode(RedeemCodeData data)
    {
        SaveGame.SaveString("redeemCode", JsonConvert.SerializeObject(data));
    }

    public void SaveOfflineIncomeManager(OfflineIncomeManagerData data)
    {
        SaveGame.SaveString("offlineIncomeManager", JsonConvert.SerializeObject(data));
    }

    public void SaveNotifications(NotificationsData data)
    {
        SaveGame.SaveString("NOTIFICATIONS", JsonConvert.SerializeObject(data));
    }

    public void SaveDailyLogin(DailyLoginData data)
    {
        SaveGame.SaveString("dailyLogin", JsonConvert.SerializeObject(data));
    }

    public void SaveTutorial(TutorialData data)
    {
        SaveGame.SaveString("tutorial", JsonConvert.SerializeObject(data));
    }

    public void SaveAchievements(AchievementsData data)
    {
        SaveGame.SaveString("achievements", JsonConvert.SerializeObject(data));
    }

    public void SaveSettings(SettingsData data)
    {
        SaveGame.SaveString("settings", JsonConvert.SerializeObject(data));
    }

    public void SaveDetectionOfCheating(DetectionOfCheatingData data)
    {
        SaveGame.SaveString("detectionOfCheating", JsonConvert.SerializeObject(data));
    }

    public void SaveReportProblem(ReportProblemData data)
    {
        SaveGame.SaveString("reportProblem", JsonConvert.SerializeObject(data));
    }

    public void SaveGreatOffer(GreatOfferData data)
    {
        SaveGame.SaveString("greatOffer", JsonConvert.SerializeObject(data));
    }

    public void SaveBankruptcy(BankruptcyData data)
    {
        SaveGame.SaveString("bankruptcy", JsonConvert.SerializeObject(data));
    }

    public void SaveQuickUpgrades(QuickUpgradesData data)
    {
        SaveGame.SaveString("quickUpgrades", JsonConvert.SerializeObject(data));
    }

    public void SaveBuyingCrystals(BuyingCrystalsData data)
    {
        SaveGame.SaveString("buyingCrystals", JsonConvert.SerializeObject(data));
    }

    public void SaveHumanResources(HumanResourcesData data)
    {
        SaveGame.SaveString("humanResources", JsonConvert.SerializeObject(data));
    }

    public static void SaveHumanResources()
    {
        SaveGame.SaveString("humanResources", JsonConvert.SerializeObject(HumanResources.data));
    }

    public void SaveRawMaterials(RawMaterialsData data)
    {
        SaveGame.SaveString("rawMaterials", JsonConvert.SerializeObject(data));
    }

    #endregion

    #region get from playerdata

    public int GetBonusLevel(Bonus bonus)
    {
        if (bonusesData.bonusesWithLevels.Keys.Contains(bonus.title))
        {
            return bonusesData.bonusesWithLevels[bonus.title];
        }
        return 0;
    }

    public DateTime GetBonusEndDate(Bonus bonus)
    {
        if (bonusesData.bonusesWithEndDate.Keys.Contains(bonus.title))
        {
            return bonusesData.bonusesWithEndDate[bonus.title];
        }
        return default(DateTime);
    }

    public StandData GetStandData(int standId)
    {
        if (productionControllerData.stands.ContainsKey(standId))
        {
            return productionControllerData.stands[standId];
        }
        return new StandData
        {
            state = ProductionController.Instance.GetDefaultStandState(standId)
        };
    }

    public int GetRawMaterialQuantity(int rawMaterialId)
    {
        if (storehouseData.rawMaterials.ContainsKey(rawMaterialId))
        {
            return storehouseData.rawMaterials[rawMaterialId];
        }
        return 0;
    }

    #endregion

    public IEnumerator TryToLoadCompanyNameFromServer()
    {
        yield return new WaitForSeconds(1f);

        ApiManager.Instance.GetPlayersCompany(nick, (JObject res) =>
        {
            PlayerJSON responsePlayer = JsonConvert.DeserializeObject<PlayerJSON>(res.ToString(Formatting.None));

            company = responsePlayer.company_name;

            SaveGame.SaveString("company", company);
        });
    }

    void Start()
    {
        float timeOfGame = 60;
        TimeInTimeoutToCloseTheAds = timeOfGame / acceleration;
    }

    IEnumerator UpdateDateTime(float waitTime)
    {
        if (loaded)
            yield break;

        loaded = true;

        yield return new WaitForSeconds(waitTime);

        while (true)
        {
            if (SceneManager.GetActiveScene().name == "isb_Game")
            {
                dateTime = dateTime.AddSeconds(acceleration * TimeInTimeoutToCloseTheAds);
                SaveDateTime();

                Achievements.Instance.SetAmountForAchievement(Convert.ToInt64(Mathf.FloorToInt((float)(dateTime - startOrCollectedOfDaysAchievementDateTime).TotalDays)), AchievementType.Days);
            }

            yield return new WaitForSeconds(TimeInTimeoutToCloseTheAds);
        }
    }
}
