using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// One field per save key; each value is the key's name, stored in PlayerPrefs as
/// "savegame &lt;key&gt;". SaveGame walks every field to read or delete the whole save.
/// </summary>
public class SaveKeyName
{
	/// <summary>
	/// Each value is the stored name, so changing one leaves existing saves under the old name
	/// unread.
	/// </summary>
	public string nick = "nick";
	public string countryCode = "countryCode";
	public string company = "company";
	public string authToken = "authToken";
	public string settings = "settings";
	public string productionController = "productionController";
	public string prestige = "prestige";
	public string percentOfIncreasePriceOfCars = "percentOfIncreasePriceOfCars";
	public string money = "money";
	public string humanResources = "humanResources";
	public string fans = "fans";
	public string earnedMoneyCurrentPrestige = "earnedMoneyCurrentPrestige";
	public string earnedMoney = "earnedMoney";
	public string detectionOfCheating = "detectionOfCheating";
	public string dateTime = "dateTime";
	public string crystals = "crystals";
	public string tutorial = "tutorial";
	public string tasks = "tasks";
	public string subassemblies = "subassemblies";
	public string storehouse = "storehouse";
	public string startOrCollectedOfDaysAchievementDateTime = "startOrCollectedOfDaysAchievementDateTime";
	public string roeBonusTimeLeft = "roeBonusTimeLeft";
	public string reportProblem = "reportProblem";
	public string redeemCode = "redeemCode";
	public string rawMaterials = "rawMaterials";
	public string quickUpgrades = "quickUpgrades";
	public string production = "production";
	public string parking = "parking";
	public string offlineIncomeManager = "offlineIncomeManager";
	public string merchant = "merchant";
	public string mailbox = "mailbox";
	public string lastRoePowerupId = "lastRoePowerupId";
	public string lastKitePowerupId = "lastKitePowerupId";
	public string kiteBonusTimeLeft = "kiteBonusTimeLeft";
	public string hasNegativeAmountOfMoney = "hasNegativeAmountOfMoney";
	public string greatOffer = "greatOffer";
	public string era = "era";
	public string dailyLogin = "dailyLogin";
	public string carSeller = "carSeller";
	public string buyingCrystals = "buyingCrystals";
	public string bonuses = "bonuses";
	public string bankruptcy = "bankruptcy";
	public string achievements = "achievements";
	public string NOTIFICATIONS = "NOTIFICATIONS";
	public string takingOverCompany = "takingOverCompany";
	public string leaveCompany = "leaveCompany";
	public string savedAt = "savedAt";
	public string timePlayed = "timePlayed";

	/// <summary>
	/// Every public instance field here is a key, so a new public field joins the save and its
	/// deletion at once. Static or private fields are not keys. GetFields gives no fixed order, so
	/// code walking the fields must not depend on it.
	/// </summary>
	public static IEnumerable<FieldInfo> GetAllFields()
	{
		return typeof(SaveKeyName).GetFields(BindingFlags.Public | BindingFlags.Instance);
	}
}
