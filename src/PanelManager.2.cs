using System;
using System.Linq;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public partial class PanelManager : Singleton<PanelManager>
{
	/// <summary>
	/// Fills the panel-to-layout-path map once. If B already has entries, the map is kept and
	/// nothing is added again, so Dictionary.Add never throws on duplicate keys.
	/// </summary>
	private void Start()
	{
		if (B.Count != 0)
		{
			return;
		}
		B.Add(Panel.LoadSaveFromCloudQuestion, "Settings/Load Save from cloud question");
		B.Add(Panel.RawMaterials, "Raw materials/Panel container");
		B.Add(Panel.Mailbox, "Mailbox/Panel container");
		B.Add(Panel.Map, "Information/Map");
		B.Add(Panel.AllWorkers, "Human resources/All workers");
		B.Add(Panel.ExplanationOfPerks, "Human resources/Explanation of perks panel");
		B.Add(Panel.RecruitmentDepartment, "Human resources/Recruitment Department");
		B.Add(Panel.Dismiss, "Human resources/Dismissal panel");
		B.Add(Panel.Transfer, "Human resources/Transfer panel");
		B.Add(Panel.Training, "Human resources/Training panel");
		B.Add(Panel.AllCars, "Production/All cars");
		B.Add(Panel.UpgradesOfCar, "Production/Upgrades of car");
		B.Add(Panel.SelectTask, "Tasks/Select task");
		B.Add(Panel.TaskSelected, "Tasks/Task selected");
		B.Add(Panel.WaitingForNewTask, "Tasks/Waiting for a new task");
		B.Add(Panel.DailyLogin, "Daily login/Panel container");
		B.Add(Panel.Achievements, "Achievements/Panel container");
		B.Add(Panel.Bonuses, "Bonuses/Panel container");
		B.Add(Panel.BuyingCrystals, "Buying crystals/Panel container");
		B.Add(Panel.PrestigeState, "Prestige/State panel");
		B.Add(Panel.PrestigeOffer, "Prestige/Offer");
		B.Add(Panel.BuildStand, "Build or upgrade building/Build stand");
		B.Add(Panel.UpgradeStand, "Build or upgrade building/Upgrade stand");
		B.Add(Panel.UpgradeParking, "Build or upgrade building/Upgrade parking");
		B.Add(Panel.UpgradeStorehouse, "Build or upgrade building/Upgrade storehouse");
		B.Add(Panel.Settings, "Settings/Panel container");
		B.Add(Panel.Bankruptcy, "Bankruptcy/Panel container");
		B.Add(Panel.ReportProblem, "Settings/Report problem");
		B.Add(Panel.ReportProblemResult, "Settings/Report problem result");
		B.Add(Panel.SaveGameCloudInformation, "Settings/Save game cloud information");
		B.Add(Panel.LeavingGame, "Settings/Leaving game panel");
		B.Add(Panel.NoInternetConnection, "Information/No internet connection");
		B.Add(Panel.ProblemWithServer, "Information/Problem with server");
		B.Add(Panel.ProblemWithAccount, "Information/Problem with account");
		B.Add(Panel.PowerupInfo, "Powerups/Powerup info");
		B.Add(Panel.Merchant, "Merchant/Panel");
		B.Add(Panel.Congratulations, "Information/Congratulations");
		B.Add(Panel.OfflineIncome, "Offline income/Panel container");
		B.Add(Panel.SceneLoading, "Loading/Scene loading container");
		B.Add(Panel.WaitingForServerResponse, "Loading/Waiting for server response container");
		B.Add(Panel.CongratulationsAllStands, "Information/CongratulationsAllStands");
		B.Add(Panel.RedeemCode, "Buying crystals/Redeem code");
		B.Add(Panel.QuickUpgrades, "Quick upgrades/Panel container");
		B.Add(Panel.PiggyBank, "Piggy bank/Panel container");
		B.Add(Panel.ExpressLine, "Express line/Panel container");
		B.Add(Panel.GreatOffer, "Great offer/Panel container");

		// Every Panel value except one needs a path. Adding an enum member without a line above
		// makes this throw at startup.
		if (B.Count != Enum.GetNames(typeof(Panel)).Length - 1)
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
		PanelContainer panelContainer = A.First(pc => pc.type == panelType);
		if (panelContainer.refreshInformationInPanel != null)
		{
			panelContainer.refreshInformationInPanel(panelContainer.panelGameObjectsContainer.panel);
		}
	}

	public Button GetCloseButton(Panel panelType)
	{
		return A.First(pc => pc.type == panelType).panelGameObjectsContainer.panelBackground.transform.Find(CLOSE_BUTTON_GAMEOBJECT_PATH).GetComponent<Button>();
	}

	public IEnumerator TryToRefreshPanel(Panel panel, float waitTimeLimit)
	{
		PanelGameObjectsContainer panelGameObjects;
		// Repeats for as long as the panel still has objects. Closing the panel ends the loop.
		while (GetPanelGameObjects(panel, out panelGameObjects))
		{
			bool tryToRefreshPanelAgain = false;
			Coroutine waiting = StartCoroutine(WaitRoutine(delegate(bool result)
			{
				tryToRefreshPanelAgain = result;
			}, waitTimeLimit));
			// Saves the title text so it can be compared after the wait. If the title is
			// unchanged, the panel counts as settled.
			string name = GetCurrentTextInTitle(panelGameObjects.panelBackground);
			while (tryToRefreshPanelAgain)
			{
				yield return null;
			}
			if (!tryToRefreshPanelAgain)
			{
				// If the title matches, the wait is stopped and the refresh ends. If it differs,
				// the loop runs again.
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
		PanelContainer panelContainer = A.First((PanelContainer pc) => pc.type == panelType);
		if (panelContainer.scrollRect != null)
		{
			// Saves the scroll offset before the objects are destroyed, so SetScrollRect can
			// restore it when the panel reopens.
			panelContainer.verticalNormalizedPosition = panelContainer.scrollRect.verticalNormalizedPosition;
		}
		if (panelContainer.onClosePanel != null)
		{
			panelContainer.onClosePanel();
		}
		PanelGameObjectsContainer panelGameObjectsContainer = panelContainer.panelGameObjectsContainer;
		// The three objects are destroyed and their references set to null. IsPanelVisible checks
		// backgroundBehindPanel against null, so clearing it is what marks the panel as closed.
		UnityEngine.Object.Destroy(panelGameObjectsContainer.backgroundBehindPanel);
		UnityEngine.Object.Destroy(panelGameObjectsContainer.panelBackground);
		UnityEngine.Object.Destroy(panelGameObjectsContainer.panel);
		panelGameObjectsContainer.backgroundBehindPanel = null;
		panelGameObjectsContainer.panelBackground = null;
		panelGameObjectsContainer.panel = null;
		// Writes the container back into panelContainer, so the cleared references are the ones
		// kept.
		panelContainer.panelGameObjectsContainer = panelGameObjectsContainer;
		// Moves the closed entry to the front of A. Open panels keep their relative order after
		// it, which UpdateBackgroundsForPanel then uses.
		A.Remove(panelContainer);
		A.Insert(0, panelContainer);
		UpdateBackgroundsForPanel();
		// Screen scrolling and the parking progress bar button are enabled again only when the
		// last visible panel has closed.
		if (!IsAnyPanelVisible())
		{
			ToggleScrollingScreenAndParkingProgressbarButton(true);
		}
	}

	public IEnumerator SetScrollRect(Panel panelType, ScrollRect scrollRect, bool loadScrollRectVerticalPos = true, bool accurateCalculationRequired = false)
	{
		// Waits until no colossal panel is loading and this panel is not loading while others are
		// visible, so the content exists before its position is set.
		yield return new WaitWhile(() => IsAnyColossalPanelInLoading() || IsAnyPanelVisible() && IsPanelInLoading(panelType));
		// Waits 10 frames, or 15 for ExplanationOfPerks. With accurateCalculationRequired this is
		// multiplied by 13, for example 10 * 13 = 130 frames.
		int framesToWait = (panelType != Panel.ExplanationOfPerks) ? 10 : 15;
		for (int i = 0; i < framesToWait * ((!accurateCalculationRequired) ? 1 : 13); i++)
		{
			yield return null;
		}
		if (loadScrollRectVerticalPos)
		{
			PanelContainer panelContainer = A.First((PanelContainer pc) => pc.type == panelType);
			// A.First throws if panelType has no entry in A.
			scrollRect.verticalNormalizedPosition = panelContainer.verticalNormalizedPosition;
		}
	}

	public bool IsPanelVisible(Panel panelType)
	{
		// A panel with an entry in A but a null backgroundBehindPanel counts as not visible.
		return A.Any((PanelContainer pc) => pc.type == panelType) && A.First((PanelContainer pc) => pc.type == panelType).panelGameObjectsContainer.backgroundBehindPanel != null;
	}

	public void ShowOnlyBackgroundForPanel(GameObject gameObject)
	{
		ShowPanel(gameObject, string.Empty, Background.Hidden, Panel.Hidden, false, null, null, null, null, null, null, false, false, false, true);
	}
}
