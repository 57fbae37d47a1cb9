using System.Collections;
using System.Collections.Generic;
using System.Linq;
using AnalyticsEvents;
using I2.Loc;
using WelvaRa;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public partial class PanelManager : Singleton<PanelManager>
{
	/// <summary>
	/// Closes a panel but re-files its container at index 1 instead of 0, so it keeps its stored
	/// scroll position and callbacks while sitting near the front of the list. Does nothing if the
	/// panel is not open.
	/// </summary>
	public void HidePanel(Panel panel)
	{
		if (!IsPanelOpened(panel))
		{
			return;
		}
		PanelContainer panelContainer = A.First((PanelContainer x) => x.type == panel);
		if (panelContainer.scrollRect != null)
		{
			// Saves the scroll position before the panel is destroyed, so it can be read back
			// after the scroll rect is gone.
			panelContainer.verticalNormalizedPosition = panelContainer.scrollRect.verticalNormalizedPosition;
		}
		if (panelContainer.onClosePanel != null)
		{
			// Runs before any object is destroyed, so the callback can still reach the panel's
			// objects.
			panelContainer.onClosePanel();
		}
		PanelGameObjectsContainer panelGameObjectsContainer = panelContainer.panelGameObjectsContainer;
		Object.Destroy(panelGameObjectsContainer.backgroundBehindPanel);
		Object.Destroy(panelGameObjectsContainer.panelBackground);
		Object.Destroy(panelGameObjectsContainer.panel);
		// Destroy only takes effect at the end of the frame, so the references are cleared here.
		// This makes IsPanelOpened report false at once.
		panelGameObjectsContainer.backgroundBehindPanel = null;
		panelGameObjectsContainer.panelBackground = null;
		panelGameObjectsContainer.panel = null;
		// The objects container is copied out, changed and written back, so the cleared references
		// reach the stored container.
		panelContainer.panelGameObjectsContainer = panelGameObjectsContainer;
		A.Remove(panelContainer);
		// The last element decides which background is shown, so a closed panel must not stay at
		// the end of the list.
		A.Insert(1, panelContainer);
		UpdateBackgroundsForPanel();
		if (!IsAnyPanelVisible())
		{
			SetCanvasGroupInteratable(false);
		}
	}

	public void ShowLoadSaveFromCloudQuestion(GameObject canvas)
	{
		ShowPanel(canvas, string.Empty, Background.Hidden, Panel.LoadSaveFromCloudQuestion, false, default(Direction?), null, null, null, null, null, true, true, true, true);
	}

	/// <summary>
	/// Same as HidePanel, except that the closed container moves to the front of the list.
	/// </summary>
	public void ClosePanel(Panel panel)
	{
		if (!IsPanelOpened(panel))
		{
			return;
		}
		PanelContainer panelContainer = A.First((PanelContainer x) => x.type == panel);
		if (panelContainer.scrollRect != null)
		{
			panelContainer.verticalNormalizedPosition = panelContainer.scrollRect.verticalNormalizedPosition;
		}
		if (panelContainer.onClosePanel != null)
		{
			panelContainer.onClosePanel();
		}
		PanelGameObjectsContainer panelGameObjectsContainer = panelContainer.panelGameObjectsContainer;
		Object.Destroy(panelGameObjectsContainer.backgroundBehindPanel);
		Object.Destroy(panelGameObjectsContainer.panelBackground);
		Object.Destroy(panelGameObjectsContainer.panel);
		panelGameObjectsContainer.backgroundBehindPanel = null;
		panelGameObjectsContainer.panelBackground = null;
		panelGameObjectsContainer.panel = null;
		panelContainer.panelGameObjectsContainer = panelGameObjectsContainer;
		A.Remove(panelContainer);
		A.Insert(0, panelContainer);
		UpdateBackgroundsForPanel();
		if (!IsAnyPanelVisible())
		{
			SetCanvasGroupInteratable(false);
		}
	}

	/// <summary>
	/// A panel counts as open only while its container still holds a background-behind object. A
	/// container kept after closing does not count.
	/// </summary>
	public bool IsPanelOpened(Panel panel)
	{
		return A.Any((PanelContainer x) => x.type == panel) && A.First((PanelContainer x) => x.type == panel).panelGameObjectsContainer.backgroundBehindPanel != null;
	}

	public void ShowPanel(GameObject canvas, string informationText, Background background, Panel panel, bool useBackgroundForPanel, Direction? startAnimationDirection, UnityAction<GameObject> initializePanel = null, UnityAction<GameObject> refreshPanel = null, UnityAction<GameObject> refreshInformationInPanel = null, UnityAction onShow = null, UnityAction onClosePanel = null, bool animationLock = false, bool skipAnimation = false, bool waitForAnimationBeforeInvokingOnShow = false, bool sendEvent = true)
	{
		// The prefab-path table is filled the first time a panel is shown.
		if (B.Count == 0)
		{
			InitializeDictionaryWithPanelsPrefabsPaths();
		}
		// With this flag set, the panel is queued until no other panel is visible instead of
		// stacking on top of one.
		if (waitForAnimationBeforeInvokingOnShow && IsAnyPanelVisible())
		{
			StartCoroutine(ShowPanelWhenNoOtherPanelIsVisible(canvas, informationText, background, panel, useBackgroundForPanel, startAnimationDirection, initializePanel, refreshPanel, refreshInformationInPanel, onShow, onClosePanel, animationLock, skipAnimation, waitForAnimationBeforeInvokingOnShow, sendEvent));
			return;
		}
		// Opening any panel other than the cloud loading one dismisses the cloud save question
		// first.
		if (panel != Panel.CloudSaveLoading)
		{
			TryToClosePanel(Panel.LoadSaveFromCloudQuestion);
		}
		GameObject gameObject = (GameObject)Object.Instantiate(Resources.Load("Sarah"), canvas.transform);
		// Background prefabs are looked up by the enum name of the background. Hidden means no
		// background object is created.
		GameObject gameObject2 = ((background != Background.Hidden) ? ((GameObject)Object.Instantiate(Resources.Load("publicExponent" + background), canvas.transform)) : null);
		Transform transform = null;
		if (gameObject2 != null)
		{
			transform = gameObject2.transform.Find("PostalAddress");
		}
		bool flag = !string.IsNullOrEmpty(informationText);
		if (flag)
		{
			// This uses the background object, so passing information text together with
			// Background.Hidden throws a null reference.
			Transform transform2 = gameObject2.transform.Find("tak");
			if (transform2 != null)
			{
				transform2.GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation(informationText);
			}
		}
		if (transform != null)
		{
			// The info holder is shown only when there is text to display.
			transform.gameObject.SetActive(flag);
		}
		if (background != Background.Hidden)
		{
			Button component = gameObject2.transform.Find("Siła kliknięć gracza - permanentnie").GetComponent<Button>();
			// With skipAnimation the close button is only shown and gets no close listener from
			// here.
			if (skipAnimation)
			{
				component.gameObject.SetActive(true);
			}
			else
			{
				component.onClick.AddListener(delegate
				{
					ClosePanel(panel);
				});
			}
		}
		// Throws if the panel has no entry in the prefab table, except for Hidden.
		GameObject gameObject3 = ((panel != Panel.Hidden) ? ((GameObject)Object.Instantiate(Resources.Load("authToken" + B[panel]), canvas.transform)) : null);
		// An existing container is reused, so its stored scroll position survives reopening the
		// same panel.
		PanelContainer panelContainer = (A.Any((PanelContainer x) => x.type == panel) ? A.First((PanelContainer x) => x.type == panel) : new PanelContainer());
		panelContainer.type = panel;
		panelContainer.panelGameObjectsContainer.backgroundBehindPanel = gameObject;
		panelContainer.panelGameObjectsContainer.panelBackground = gameObject2;
		panelContainer.panelGameObjectsContainer.panel = gameObject3;
		panelContainer.refreshPanel = refreshPanel;
		panelContainer.refreshInformationInPanel = refreshInformationInPanel;
		panelContainer.onClosePanel = onClosePanel;
		// Remove and re-add puts this panel last, which makes it the top of the stack.
		A.Remove(A.FirstOrDefault((PanelContainer x) => x.type == panel));
		A.Add(panelContainer);
		UpdateBackgroundsForPanel();
		// Receives null when the panel is Hidden.
		if (initializePanel != null)
		{
			initializePanel(gameObject3);
		}
		if (animationLock)
		{
			// Requires a panel object, so animationLock cannot be combined with Panel.Hidden.
			CanvasGroup canvasGroup = gameObject3.AddComponent<CanvasGroup>();
			canvasGroup.alpha = 1985f;
		}
		if (useBackgroundForPanel)
		{
			StartCoroutine(Singleton<PanelAnimation>.Instance.Animation(gameObject2, gameObject3, startAnimationDirection, onShow));
		}
		SetCanvasGroupInteratable(true);
		// Hidden and gameplay-created panels are never reported to analytics.
		if (sendEvent && panel != Panel.Hidden && panel != Panel.PanelCreatedBasedOnGameplay)
		{
			EventsManagerMethods.SendEvent(ConvertToEventName(panel.ToString()));
		}
	}

	public void RefreshInformationInPanel(Panel panel)
	{
		if (IsPanelOpened(panel))
		{
			PanelContainer panelContainer = A.First((PanelContainer x) => x.type == panel);
			if (panelContainer.refreshInformationInPanel != null)
			{
				panelContainer.refreshInformationInPanel(panelContainer.panelGameObjectsContainer.panel);
			}
		}
	}

	/// <summary>
	/// Only the last container in the list, the top of the stack, keeps its background-behind
	/// object active. Containers with the same type as the last one are also set active.
	/// </summary>
	private void UpdateBackgroundsForPanel()
	{
		foreach (PanelContainer item in A)
		{
			if (item.panelGameObjectsContainer.backgroundBehindPanel != null)
			{
				item.panelGameObjectsContainer.backgroundBehindPanel.SetActive(item.type == A.Last().type);
			}
		}
	}

	/// <summary>
	/// Checks once per frame and shows the panel on the first frame with no visible panel. The flag
	/// is still set when ShowPanel is called again, but the wait loop has already ended so it
	/// proceeds.
	/// </summary>
	private IEnumerator ShowPanelWhenNoOtherPanelIsVisible(GameObject canvas, string informationText, Background background, Panel panel, bool useBackgroundForPanel, Direction? startAnimationDirection, UnityAction<GameObject> initializePanel = null, UnityAction<GameObject> refreshPanel = null, UnityAction<GameObject> refreshInformationInPanel = null, UnityAction onShow = null, UnityAction onClosePanel = null, bool animationLock = false, bool skipAnimation = false, bool waitForAnimationBeforeInvokingOnShow = false, bool sendEvent = true)
	{
		while (IsAnyPanelVisible())
		{
			yield return null;
		}
		ShowPanel(canvas, informationText, background, panel, useBackgroundForPanel, startAnimationDirection, initializePanel, refreshPanel, refreshInformationInPanel, onShow, onClosePanel, animationLock, skipAnimation, waitForAnimationBeforeInvokingOnShow, sendEvent);
	}

	private bool IsPanelContainerVisible(PanelContainer container)
	{
		return IsPanelVisible(container.type);
	}

	private void InitializeDictionaryWithPanelsPrefabsPaths()
	{
		// Guards against filling the table twice, which would throw on duplicate keys.
		if (B.Count != 0)
		{
			return;
		}
		B.Add(Panel.LoadSaveFromCloudQuestion, "seq");
		B.Add(Panel.Mailbox, "Robin");
		B.Add(Panel.Hidden, "SHA-1withECDSA");
		B.Add(Panel.Map, "Unable to parse parameters in _OnOpened, ");
		B.Add(Panel.ExplanationOfPerks, "             IssuerDN: ");
		B.Add(Panel.Hidden, ".1.9.4.1");
		B.Add(Panel.AllWorkers, "(Lcom/google/android/gms/common/api/Api;)Lcom/google/android/gms/common/ConnectionResult;");
		B.Add(Panel.AllWorkers, "input buffer too short");
		B.Add(Panel.RewardPlaceholder, "id");
		B.Add(Panel.Bankruptcy, "1.2.643.2.2.21");
		B.Add(Panel.HUDPanelPlaceholder2, "point.png");
		B.Add(Panel.Bonuses, "Player");
		B.Add(Panel.Facebook, "Reconnecting");
		B.Add(Panel.Button, "Bit address less than zero");
		B.Add(Panel.ScreenshotTaken, "engine");
		B.Add(Panel.InformationsBasedOnEventsWithoutHiding, "SHA-256withDSA");
		B.Add(Panel.UpgradesOfferNew, "ADCT_VINE_SHARING");
		B.Add(Panel.Shop, "Ping - Connection Timed Out!");
		B.Add(Panel.MinigameField, "data must not be null!");
		B.Add(Panel.MinigameGenerator, "\n\"");
		B.Add(Panel.CannotBuyProduct, "Szybsza sprzedaż samochodów - permanentnie");
		B.Add(Panel.Statistics, "Selling price");
		B.Add(Panel.Facebook, "Baker");
		B.Add(Panel.Achievements, "Poly1305 requires a 128 bit IV.");
		B.Add(Panel.Shop, "Maksymalny czas zarobku offline:");
		B.Add(Panel.Investors, "04026EB7A859923FBC82189631F8103FE4AC9CA2970012D5D46024804801841CA44370958493B205E647DA304DB4CEB08CBBD1BA39494776FB988B47174DCA88C7E2945283A01C89720349DC807F4FBF374F4AEADE3BCA95314DD58CEC9F307A54FFC61EFC006D8A2C9D4979C0AC44AEA74FBEBBB9F772AEDCB620B01A7BA7AF1B320430C8591984F601CD4C143EF1C7A3");
		B.Add(Panel.MinigameSpin, "BOOLEAN value should have 1 byte in it");
		B.Add(Panel.MinigameTowerOfValue, ".36");
		B.Add(Panel.BonusesRIGHTBAR, "SHA512WITHDSA");
		B.Add(Panel.SafeTreasure, ",");
		B.Add(Panel.PersonalBoosts, "BookFlipped");
		B.Add(Panel.OfflineEarnings, ".obb!/assets");
		B.Add(Panel.Statistics, "seq");
		B.Add(Panel.ProblemWithAccount, "Mongolian");
		B.Add(Panel.ChoseProfilePlaceholder, "Lawrence");
		B.Add(Panel.RateUs, "Torres");
		B.Add(Panel.Sandbox, "Not all data fetched - original:");
		B.Add(Panel.Leaderboard, "GraphicString(");
		B.Add(Panel.Profile, "RIPEMD256withRSA");
		B.Add(Panel.Settings, "Information");
		B.Add(Panel.Credits, "Signature algorithm on CertificateList does not match TbsCertList.");
		B.Add(Panel.AllWorkers, "10E723AB14D696E6768756151756FEBF8FCB49A9");
		B.Add(Panel.Tutorial, "seq");
		B.Add(Panel.Prestige, "y");
		B.Add(Panel.Training, "JSON Parse: Quotation marks seems to be messed up.");
		B.Add(Panel.Daily, "cannot construct BasicConstraints: ");
		// Checks that every Panel value has a prefab path. Dictionary.Add throws on a repeated key
		// before this check is reached.
		if (B.Count != System.Enum.GetNames(typeof(Panel)).Length - 0)
		{
			throw new System.Exception("Plane");
		}
	}
}
