/// <summary>
/// Shared enums, small data structs and string-constant classes used across the game. They cover
/// achievement, panel, background, powerup, upgrade and problem kinds, event names passed between
/// components, and plain field holders for worker stats, dates, company upgrades and panel objects.
/// None of these types contains logic. Enums without explicit values are numbered from 0 in
/// declaration order, so any stored or transmitted numeric value depends on member order.
/// </summary>
public enum AchievementType
{
	Tap,
	Money,
	Crystals,
	Achievement,
	Fans,
	Prestige,
	DailyLogin,
	Task,
	SellCar,
	PowerUp,
	JoinCompany,
	Chat,
	IdealWorker,
	IdealCar,
	DismissWorker,
	EmployWorker,
	ProductionLine,
	BuildCar,
	Storehouse,
	Stand,
	Parking,
	CompanyTask,
	TrainingOfWorker,
	Days,
	Salary
}

/// <summary>
/// Null is an ordinary member here, not a null reference; it is value 2, so the default value 0 is
/// Image.
/// </summary>
public enum AdditionalAnimationType {Image, SpriteRenderer, Null}

/// <summary>
/// Hidden is member 0, so an unassigned Background field or default(Background) reads as Hidden.
/// </summary>
public enum Background
{
	Hidden,

	Large,
	LargeRectangular,
	LargeWithTabs,
	LargeWithLines,
	LargeMovedToLeft,
	
	MediumOrange,
	MediumNavyBlue,
	MediumWithDollars,
	MediumWithLines,
	MediumToLarge,
	MediumRectangular,
	
	SmallToMedium,
	SmallToMediumWithLines,
	Small,
	SmallMoreRectangular,
	SmallRectangular,
	
	VerySmall,
	VerySmallNavyBlue,

	CompanyCongratulationsBackground,

	// Named by the panels that use them (prefab Panels/Background/<member>).
	Bonuses,
	Common,
	Default,
	Waiting,
	Fourth,
	Play,
	PopUpWindow,
	Transparent,
	White,
	// PanelManager.ShowPanel creates no background object for this one.
	SimpleTransparent
}
/// <summary>
/// Enum.ToString returns the upper-case names "TOP" and "BOTTOM" exactly as written, which matters
/// wherever a value is turned into text.
/// </summary>
public enum BannerPosition {TOP, BOTTOM}

public enum BannerType {Banner, SmartBanner}

public enum BonusPriceType
{
	Advertisement,
	FixedNumberOfCrystals,
	EachSubsequentAmountOfCrystalsIsMultiplied,
	EachSubsequentAmountOfCrystalsIsAdded
}

public enum BonusType { BonusToEarnings, Integer, Percent, Money }
public enum CanvasType{ BelowUI, AboveUI }
/// <summary>
/// The default value 0 is TooLowPrestige, so a freshly created CarStatus field reads as that state.
/// </summary>
public enum CarStatus
{
	TooLowPrestige,
	CanBeDeveloped,
	DevelopmentInProgress,
	Developed
}
/// <summary>
/// Each stat sits beside a matching max field; being a struct, a copy changed elsewhere does not
/// update the original.
/// </summary>
public struct Characteristics
{
	public int accuracy;
	public int speed;
	public int strength;

	public int maxAccuracy;
	public int maxSpeed;
	public int maxStrength;
}
/// <summary>
/// upgrades is a List, a reference type, so copying this struct copies only the reference and both
/// copies share one list; it is null until assigned.
/// </summary>
public struct CompanyUpgradeContainerJSON
{
	public System.Collections.Generic.List<CompanyUpgradeJSON> upgrades;
	public int company_points_to_subtract;
}
/// <summary>
/// A new instance has a null name and level 0.
/// </summary>
public struct CompanyUpgradeJSON
{
	public string name;
	public int level;
}
public enum CongratulationsType {WholeProductionLine, CompanyWasEstablished, ReceivedMoneyAndCrystals, ReceivedCrystals}

/// <summary>
/// [Serializable] lets Unity serialize the public fields, so the struct can appear as a field in
/// the Inspector and hold scene references to a text and a button.
/// </summary>
[System.Serializable]
public struct CrystalsOfferUI
{
	public TMPro.TextMeshProUGUI amountOfCrystals;
	public UnityEngine.UI.Button buy;
}
public enum CurrencyAnimType{ Money, Crystals, Fans }

/// <summary>
/// A new Dates value has all three fields at DateTime.MinValue until they are set.
/// </summary>
public struct Dates
{
	public System.DateTime dateOfEmployment;
	public System.DateTime dateOfReceiptOfSalary;
	public System.DateTime dateOfReceiptOfAvailableTraining;
}

public enum Direction {Left, Right, Bottom}
public struct EraData
{
	public int era;
}

/// <summary>
/// The names are const, so their values are compiled into each caller; changing one needs every
/// assembly that uses it rebuilt. All the values are distinct, so no two events share a name.
/// </summary>
public static class EventName
{
	public const string REGISTERED = "registered";
	public const string SAVE_GAME_LOADING_COMPLETED = "saveGameLoadingCompleted";
	public const string QUICK_UPGRADES_LOADING_COMPLETED = "quickUpgradesLoadingCompleted";
	
	public const string MONEY_AMOUNT_CHANGED = "moneyAmountChanged";
	public const string CRYSTALS_AMOUNT_CHANGED = "crystalsAmountChanged";
	public const string FANS_AMOUNT_CHANGED = "fansAmountChanged";
	
	public const string POWERUP_HIDDEN = "powerupHidden";
	public const string POWERUP_CLICKED = "powerupClicked";

	public const string AD_AVAILABILITY_CHANGED = "adAvailabilityChanged";

	public const string OFFLINE_INCOME_PANEL_WAS_CLOSED_OR_NOT_SHOWN =
		"offlineIncomePanelWasClosedOrNotShown";
}

/// <summary>
/// Unset is value 0, so an unassigned consent field reads as Unset rather than Accept or Deny.
/// </summary>
public enum GDPRConsent {Unset, Accept, Deny}

/// <summary>
/// Plain string constants; their order inside the class has no effect on their values.
/// </summary>
public static class GPGSIds
{
	public const string achievement_achievement_5 = "ACHIEVEMENT_ID_5";
	public const string achievement_achievement_1 = "ACHIEVEMENT_ID_1";
	public const string achievement_achievement_2 = "ACHIEVEMENT_ID_2";
	public const string achievement_achievement_3 = "ACHIEVEMENT_ID_3";
	public const string achievement_achievement_4 = "ACHIEVEMENT_ID_4";

}

/// <summary>
/// Explicit values start at 1, so default(KitePowerupType) is 0, which matches no member; casting
/// an int such as 0 or 4 gives an unnamed value without an error.
/// </summary>
public enum KitePowerupType
{
	CheaperBuildingsUpgrade = 1,
	CheaperRawMaterials = 2,
	HigherTapPower = 3
}

public enum NotificationType
{
    DailyLogin,
    PlayerHasNotLoggedForDays,
    LackOfRawMaterials,
    FreeCrystals,
    LackOfBoxes
}

/// <summary>
/// Hidden is 0, the default. Inserting a member shifts every later value: adding one after Map
/// would move AllWorkers from 5 to 6.
/// </summary>
public enum Panel {
	Hidden,
	LoadSaveFromCloudQuestion,
	RawMaterials,
	Mailbox,
	Map,
	AllWorkers,
	ExplanationOfPerks,
	RecruitmentDepartment,
	Dismiss,
	Transfer,
	Training,
	AllCars,
	UpgradesOfCar,
	SelectTask,
	TaskSelected,
	WaitingForNewTask,
	DailyLogin,
	Achievements,
	Bonuses,
	BuyingCrystals,
	PrestigeState,
	PrestigeOffer,
	BuildStand,
	UpgradeStand,
	UpgradeParking,
	UpgradeStorehouse,
	Settings,
	Bankruptcy,
	ReportProblem,
	ReportProblemResult,
	SaveGameCloudInformation,
	LeavingGame,
	NoInternetConnection,
	ProblemWithServer,
	PowerupInfo,
	Merchant,
	Congratulations,
	OfflineIncome,
	SceneLoading,
	WaitingForServerResponse,
	ProblemWithAccount,
	RedeemCode,
	QuickUpgrades,
	PiggyBank,
	CongratulationsAllStands,
	ExpressLine,
	GreatOffer
}
/// <summary>
/// Groups the GameObjects shown for one panel; the struct is copied by value, but the copies still
/// refer to the same scene objects.
/// </summary>
public struct PanelGameObjectsContainer
{
	public UnityEngine.GameObject backgroundBehindPanel;
	public UnityEngine.GameObject panelBackground;
	public UnityEngine.GameObject panel;
}

public enum ParkingCarRotateDirection{Right, Up, Down}
public enum ParkingCarState { Init, Ready, Moving, Parked, WaitingToLeave}
public enum PayButtonType {Money, Crystals}
public enum Perks
{
	Speed,
	SpeedAtOneShift,
	Strength,
	Accuracy,
	Loyalty,
	Outstanding,
	Retiree
}

/// <summary>
/// The constants include a space and mixed case, as in "Fast plane"; string equality is case- and
/// space-sensitive, so comparisons have to match exactly.
/// </summary>
public static class PowerupName
{
	public const string PLANE = "Plane";
	public const string FAST_PLANE = "Fast plane";
	public const string ROE = "Roe";
	public const string KITE = "Kite";
	public const string GNOME = "Gnome";
}
/// <summary>
/// Values follow declaration order, so ParkingCars is 0 and ApiManagerApiError, the 26th member, is
/// 25; adding a member anywhere but the end changes the values after it.
/// </summary>
public enum Problem
{
	ParkingCars,
	Token,
	Ranking,
	CheckInternetConnection,
	TokenInVersion80,
	TokenInVersion81,
	TokenInVersion82,
	TokenInVersion83,
	TokenInVersion86,
	TokenInVersion87,
	TokenInVersion88,
	TokenInVersion89,
	TokenInVersion91,
	TokenInVersion92,
	TokenInVersion93,
	TokenInVersion94,
	TokenInVersion95,
	TokenInVersion96,
	TokenInVersion98,
	TokenInVersion99,
	TokenInVersion100,
	WrongDateAndToken,
	TokenInVersion101,
	TokenInVersion102,
	TokenInVersion105,
	ApiManagerApiError
}
public enum QuickUpgradeFeatureType {Percent, Integer, NumberWithAFraction, Seconds}

public enum QuickUpgradeType
{
	SellTime,
	PlayersTapingPower,
	ProductionLine,
	RawMaterialPrices,
	IncomeMultiplier,
	FinalStandControlTime,
	SuperPlaneMoney,
	ComboTime,
	StorehouseUpgradeTime,
	CarDevelopmentTime,
	ParkingUpgradeTime,
	PrestigeMoney,
	StandUpgradeTime,
	ComboMultiplier,
	Gnome,
	CarDevelopmentPrice,
	StorehouseWorkTime,
	SuperPlaneChances,
	StorehouseCapacity,
	SellMultipleCarsAtOnce
}

/// <summary>
/// All is a third choice (value 2), not a count of boxes.
/// </summary>
public enum RawMaterialBoxes {One, Two, All}
/// <summary>
/// The default value 0 is CantCollectYet.
/// </summary>
public enum RewardState {CantCollectYet, CanCollect, Collected}

/// <summary>
/// As with KitePowerupType, numbering starts at 1, so 0 is not a named member.
/// </summary>
public enum RoePowerupType
{
	FasterCarsSelling = 1,
	FasterCarsProduction = 2,
	MoreExpensiveCars = 3,
	InstantSellCars = 4
}
