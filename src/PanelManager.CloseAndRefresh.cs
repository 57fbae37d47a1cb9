/*
 * Tracks open panels in activePanelContainers, where a panel counts as visible only while its
 * entry holds a non-null backgroundBehindPanel. Start fills the map from each Panel value to its
 * layout path. The other methods look up entries by type to refresh, close or read them. Closing
 * destroys a panel's objects, nulls them, and keeps the entry with the saved scroll position,
 * which SetScrollRect later writes back into a ScrollRect once loading panels are gone and some
 * frames have passed. TryToRefreshPanel polls the panel's title until it stops changing.
 */
using System;
using System.Linq;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public partial class PanelManager : Singleton<PanelManager>
{
	/// <summary>
	/// Fills the panel-to-layout-path map once. If panelToGameObjectName already has entries, the map is kept and
	/// nothing is added again, so Dictionary.Add never throws on duplicate keys.
	/// </summary>
	private void Start()
	{
		if (panelToGameObjectName.Count != 0)
		{
			return;
		}
		panelToGameObjectName.Add(Panel.LoadSaveFromCloudQuestion, "Settings/Load Save from cloud question");
		panelToGameObjectName.Add(Panel.RawMaterials, "Raw materials/Panel container");
		panelToGameObjectName.Add(Panel.Mailbox, "Mailbox/Panel container");
		panelToGameObjectName.Add(Panel.Map, "Information/Map");
		panelToGameObjectName.Add(Panel.AllWorkers, "Human resources/All workers");
		panelToGameObjectName.Add(Panel.ExplanationOfPerks, "Human resources/Explanation of perks panel");
		panelToGameObjectName.Add(Panel.RecruitmentDepartment, "Human resources/Recruitment Department");
		panelToGameObjectName.Add(Panel.Dismiss, "Human resources/Dismissal panel");
		panelToGameObjectName.Add(Panel.Transfer, "Human resources/Transfer panel");
		panelToGameObjectName.Add(Panel.Training, "Human resources/Training panel");
		panelToGameObjectName.Add(Panel.AllCars, "Production/All cars");
		panelToGameObjectName.Add(Panel.UpgradesOfCar, "Production/Upgrades of car");
		panelToGameObjectName.Add(Panel.SelectTask, "Tasks/Select task");
		panelToGameObjectName.Add(Panel.TaskSelected, "Tasks/Task selected");
		panelToGameObjectName.Add(Panel.WaitingForNewTask, "Tasks/Waiting for a new task");
		panelToGameObjectName.Add(Panel.DailyLogin, "Daily login/Panel container");
		panelToGameObjectName.Add(Panel.Achievements, "Achievements/Panel container");
		panelToGameObjectName.Add(Panel.Bonuses, "Bonuses/Panel container");
		panelToGameObjectName.Add(Panel.BuyingCrystals, "Buying crystals/Panel container");
		panelToGameObjectName.Add(Panel.PrestigeState, "Prestige/State panel");
		panelToGameObjectName.Add(Panel.PrestigeOffer, "Prestige/Offer");
		panelToGameObjectName.Add(Panel.BuildStand, "Build or upgrade building/Build stand");
		panelToGameObjectName.Add(Panel.UpgradeStand, "Build or upgrade building/Upgrade stand");
		panelToGameObjectName.Add(Panel.UpgradeParking, "Build or upgrade building/Upgrade parking");
		panelToGameObjectName.Add(Panel.UpgradeStorehouse, "Build or upgrade building/Upgrade storehouse");
		panelToGameObjectName.Add(Panel.Settings, "Settings/Panel container");
		panelToGameObjectName.Add(Panel.Bankruptcy, "Bankruptcy/Panel container");
		panelToGameObjectName.Add(Panel.ReportProblem, "Settings/Report problem");
		panelToGameObjectName.Add(Panel.ReportProblemResult, "Settings/Report problem result");
		panelToGameObjectName.Add(Panel.SaveGameCloudInformation, "Settings/Save game cloud information");
		panelToGameObjectName.Add(Panel.LeavingGame, "Settings/Leaving game panel");
		panelToGameObjectName.Add(Panel.NoInternetConnection, "Information/No internet connection");
		panelToGameObjectName.Add(Panel.ProblemWithServer, "Information/Problem with server");
		panelToGameObjectName.Add(Panel.ProblemWithAccount, "Information/Problem with account");
		panelToGameObjectName.Add(Panel.PowerupInfo, "Powerups/Powerup info");
		panelToGameObjectName.Add(Panel.Merchant, "Merchant/Panel");
		panelToGameObjectName.Add(Panel.Congratulations, "Information/Congratulations");
		panelToGameObjectName.Add(Panel.OfflineIncome, "Offline income/Panel container");
		panelToGameObjectName.Add(Panel.SceneLoading, "Loading/Scene loading container");
		panelToGameObjectName.Add(Panel.WaitingForServerResponse, "Loading/Waiting for server response container");
		panelToGameObjectName.Add(Panel.CongratulationsAllStands, "Information/CongratulationsAllStands");
		panelToGameObjectName.Add(Panel.RedeemCode, "Buying crystals/Redeem code");
		panelToGameObjectName.Add(Panel.QuickUpgrades, "Quick upgrades/Panel container");
		panelToGameObjectName.Add(Panel.PiggyBank, "Piggy bank/Panel container");
		panelToGameObjectName.Add(Panel.ExpressLine, "Express line/Panel container");
		panelToGameObjectName.Add(Panel.GreatOffer, "Great offer/Panel container");

		// The map holds 46 entries, so Panel must declare exactly 47 names and one member stays
		// without a path; adding a Panel member without a matching Add here makes Start throw. The
		// check runs only on the first fill, because of the early return above.
		if (panelToGameObjectName.Count != Enum.GetNames(typeof(Panel)).Length - 1)
		{
			throw new Exception("panelFileNames dictionary does not have all file names.");
		}
	}

	public void TryToRefreshInformationInPanel(Panel panelType)
	{
		if (!IsPanelVisible(panelType))
		{
			return;
		}
		// IsPanelVisible has just confirmed that an entry exists, so First cannot throw here.
		PanelContainer panelContainer = activePanelContainers.First(container => container.type == panelType);
		if (panelContainer.refreshInformationInPanel != null)
		{
			// The callback receives the panel GameObject itself, not its background, and is
			// skipped when no refresh callback was set.
			panelContainer.refreshInformationInPanel(panelContainer.panelGameObjectsContainer.panel);
		}
	}

	public Button GetCloseButton(Panel panelType)
	{
		// No visibility check is made: First throws for a type with no entry, and a closed panel's
		// panelBackground is null, so call this only while the panel is visible.
		return activePanelContainers.First(container => container.type == panelType).panelGameObjectsContainer.panelBackground.transform.Find(CLOSE_BUTTON_GAMEOBJECT_PATH).GetComponent<Button>();
	}

	public IEnumerator TryToRefreshPanel(Panel panel, float waitTimeLimit)
	{
		PanelGameObjectsContainer panelGameObjects;
		// The loop ends when the panel is no longer visible, or when its title text stays the same
		// over one full wait window. For example, with waitTimeLimit 0.5, title "A" at the start
		// and "B" half a second later, the routine waits again; if "B" still shows after the next
		// 0.5 s, it stops.
		while (GetPanelGameObjects(panel, out panelGameObjects))
		{
			bool tryToRefreshPanelAgain = false;
			// WaitRoutine calls its callback with true before its first yield, so
			// tryToRefreshPanelAgain is already true when StartCoroutine returns, and the inner
			// loop below really waits.
			Coroutine waiting = StartCoroutine(WaitRoutine(delegate(bool result)
			{
				tryToRefreshPanelAgain = result;
			}, waitTimeLimit));
			// The title is read after the wait has started, so it marks the start of the window.
			string name = GetCurrentTextInTitle(panelGameObjects.panelBackground);
			while (tryToRefreshPanelAgain)
			{
				yield return null;
			}
			if (!tryToRefreshPanelAgain)
			{
				// If the panel closes during the wait, its background is null and the title reads
				// as empty. Unless the title was empty to begin with, the loop continues once more
				// and then ends, because GetPanelGameObjects returns false.
				if (name == GetCurrentTextInTitle(panelGameObjects.panelBackground))
				{
					StopCoroutine(waiting);
					break;
				}
				yield return null;
			}
			yield return null;
		}
	}

	public void TryToClosePanel(Panel panelType)
	{
		if (!IsPanelVisible(panelType))
		{
			return;
		}
		PanelContainer panelContainer = activePanelContainers.First((PanelContainer container) => container.type == panelType);
		// The scroll position is saved before the objects are destroyed, so SetScrollRect can
		// restore it the next time this panel is shown.
		if (panelContainer.scrollRect != null)
		{
			panelContainer.verticalNormalizedPosition = panelContainer.scrollRect.verticalNormalizedPosition;
		}
		// onClosePanel runs while the panel objects still exist, so the callback can still read
		// them.
		if (panelContainer.onClosePanel != null)
		{
			panelContainer.onClosePanel();
		}
		PanelGameObjectsContainer panelGameObjectsContainer = panelContainer.panelGameObjectsContainer;
		UnityEngine.Object.Destroy(panelGameObjectsContainer.backgroundBehindPanel);
		UnityEngine.Object.Destroy(panelGameObjectsContainer.panelBackground);
		UnityEngine.Object.Destroy(panelGameObjectsContainer.panel);
		// Destroy takes effect only at the end of the frame; nulling the references right away
		// makes IsPanelVisible report false for the rest of this frame.
		panelGameObjectsContainer.backgroundBehindPanel = null;
		panelGameObjectsContainer.panelBackground = null;
		panelGameObjectsContainer.panel = null;
		// Writes the cleared objects back into the entry, so later lookups see the null
		// references.
		panelContainer.panelGameObjectsContainer = panelGameObjectsContainer;
		// Moves the closed entry to the front of activePanelContainers. Open panels keep their relative order after
		// it, which UpdateBackgroundsForPanel then uses.
		activePanelContainers.Remove(panelContainer);
		activePanelContainers.Insert(0, panelContainer);
		UpdateBackgroundsForPanel();
		// Calls ToggleScrollingScreenAndParkingProgressbarButton(true) only when this was the last
		// visible panel.
		if (!IsAnyPanelVisible())
		{
			ToggleScrollingScreenAndParkingProgressbarButton(true);
		}
	}

	public IEnumerator SetScrollRect(Panel panelType, ScrollRect scrollRect, bool loadScrollRectVerticalPos = true, bool accurateCalculationRequired = false)
	{
		// Waits while a full-screen loading panel is visible, or while some panel is visible and
		// this one is not yet.
		yield return new WaitWhile(() => IsAnyColossalPanelInLoading() || IsAnyPanelVisible() && IsPanelInLoading(panelType));
		// 10 frames by default and 15 for ExplanationOfPerks; with accurateCalculationRequired the
		// count is multiplied by 13, giving 130 or 195 frames.
		int framesToWait = (panelType != Panel.ExplanationOfPerks) ? 10 : 15;
		for (int i = 0; i < framesToWait * ((!accurateCalculationRequired) ? 1 : 13); i++)
		{
			yield return null;
		}
		if (loadScrollRectVerticalPos)
		{
			// The value restored is the one TryToClosePanel saved on this panel's last close.
			PanelContainer panelContainer = activePanelContainers.First((PanelContainer container) => container.type == panelType);
			// activePanelContainers.First throws if panelType has no entry in activePanelContainers.
			scrollRect.verticalNormalizedPosition = panelContainer.verticalNormalizedPosition;
		}
	}

	public bool IsPanelVisible(Panel panelType)
	{
		// A panel with an entry in activePanelContainers but a null backgroundBehindPanel counts as not visible.
		return activePanelContainers.Any((PanelContainer container) => container.type == panelType) && activePanelContainers.First((PanelContainer container) => container.type == panelType).panelGameObjectsContainer.backgroundBehindPanel != null;
	}

	public void ShowOnlyBackgroundForPanel(GameObject gameObject)
	{
		ShowPanel(gameObject, string.Empty, Background.Hidden, Panel.Hidden, false, null, null, null, null, null, null, false, false, false, true);
	}

	/// <summary> Gives the objects of the panel while it is open; false once it is closed. </summary>
	private bool GetPanelGameObjects(Panel panel, out PanelGameObjectsContainer panelGameObjects)
	{
		bool isVisible = IsPanelVisible(panel);
		panelGameObjects = isVisible ? activePanelContainers.First((PanelContainer container) => container.type == panel).panelGameObjectsContainer : default(PanelGameObjectsContainer);
		return isVisible;
	}

	/// <summary> Reports true while it waits for the time limit and false when the time is up. </summary>
	private IEnumerator WaitRoutine(UnityAction<bool> onWaiting, float waitTimeLimit)
	{
		onWaiting(true);
		yield return new WaitForSeconds(waitTimeLimit);
		onWaiting(false);
	}

	/// <summary> The text of the title that ShowPanel wrote into the panel's background, or empty. </summary>
	private string GetCurrentTextInTitle(GameObject panelBackground)
	{
		// A closed panel has a null background, so its title reads as an empty string.
		Transform title = panelBackground != null ? panelBackground.transform.Find(TITLE_GAMEOBJECT_PATH) : null;
		return title != null ? title.GetComponent<TextMeshProUGUI>().text : string.Empty;
	}

	/// <summary> A full-screen loading panel (scene loading, waiting for the server) is on screen. </summary>
	private bool IsAnyColossalPanelInLoading()
	{
		return IsPanelVisible(Panel.SceneLoading) || IsPanelVisible(Panel.WaitingForServerResponse);
	}

	/// <summary> The panel was asked for but is not on screen yet, e.g. while it waits for others to close. </summary>
	private bool IsPanelInLoading(Panel panelType)
	{
		// This is true for any panel without a visible entry, including one never opened;
		// SetScrollRect pairs it with IsAnyPanelVisible.
		return !IsPanelVisible(panelType);
	}
}
