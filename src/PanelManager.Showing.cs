using System.Collections;
using System.Collections.Generic;
using System.Linq;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Text.RegularExpressions;
using System;

/// <summary> Panel manager is used to manage panels - shows panel, removes it and so on. </summary>
public partial class PanelManager : Singleton<PanelManager> {
    #region Controls
    #region Close panels and background
    /// <summary>
    /// Only the backdrop of the panel whose type matches the last entry stays active, so just the
    /// topmost panel is dimmed and lower backdrops do not stack their darkness.
    /// </summary>
    void UpdateBackgroundsForPanel() {
        foreach (PanelContainer panelContainer in activePanelContainers) {
            if (panelContainer.panelGameObjectsContainer.backgroundBehindPanel != null) {
                panelContainer.panelGameObjectsContainer.backgroundBehindPanel
                    .SetActive(panelContainer.type == activePanelContainers.Last().type);
            }
        }
    }

    /// <summary> Closes the panel with its backgrounds, as the close button of its background asks. </summary>
    void RemovePanelAndItsBackground(Panel panelToRemove) => TryToClosePanel(panelToRemove);
    #endregion Close panels and background

    #region Panels setup
    /// <summary>
    /// Splits a CamelCase name into words, keeping the first word's case and lowering the rest,
    /// e.g. "WaitingForServerResponse" gives "Waiting for server response".
    /// </summary>
    string CamelCaseToNormalText(string text) {
        // \B skips a capital at the start of the string, so no leading space is added there.
        text = Regex.Replace(text, "(\\B[A-Z])", " $1"); // all upper letters becomes: " " + existingUpperLetter
        string[] splittedText = text.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);

        // Starts at 1 so the first word keeps its capital letter.
        for (int i = 1; i < splittedText.Length; i++)
            splittedText[i] = splittedText[i].ToLower();

        text = string.Empty;
        for (int i = 0; i < splittedText.Length; ++i) {
            text += splittedText[i];
            if (i != splittedText.Length - 1)
                text += " ";
        }

        return text;
    }
    #endregion

    #region WithTypes setup
    /// <summary> Shows the panel as option. If there is already any panel opened, then closes it and show the one. </summary>
    /// <param name="parent"> Parent object for panel. </param>
    /// <param name="titleTranslatedJson"> Key in json localization file, that is used for panel's title (optional). </param>
    /// <param name="backgroundPanel"> Type of background behind panel. </param>
    /// <param name="panelToShow"> It opens new panel with given type. </param>
    /// <param name="hasSlideAnimation"> Has slide animation. </param>
    /// <param name="animationDirection"> Direction of animation, if it is slide one. </param>
    /// <param name="beforeShowingPanelAction"> It will be invoked after creating object, but before animation. </param>
    /// <param name="refreshPanelAction"> It will be invoked each time it wants to refresh panel. </param>
    /// <param name="refreshInformationInPanelAction"> It will be invoked, when informations on panel can change. </param>
    /// <param name="alphaCanvasGroupIsLow"> If it is true, then it uses canvas group to change alpha value. </param>
    /// <param name="hasPlaceBehindTitleBarForPulseNotLoopObject"> If background is special, then it has possibility to choose, which has space for special objects behind title section. </param>
    public void ShowPanel(GameObject parent, string titleTranslatedJson, Background backgroundPanel, Panel panelToShow, bool hasSlideAnimation, Direction? animationDirection, UnityAction<GameObject> beforeShowingPanelAction = null, UnityAction<GameObject> refreshPanelAction = null, UnityAction<GameObject> refreshInformationInPanelAction = null, UnityAction showingPanelAnimationEndedAction = null, UnityAction onClosePanelAction = null, bool alphaCanvasGroupIsLow = false, bool hasPlaceBehindTitleBarForPulseNotLoopObject = false, bool showsWhenNoOtherPanelIsVisible = false, bool trackingPanelWasShown = true) {
        #region Setup
        // An empty lookup means the manager has not set up yet, so Start runs here before panelToGameObjectName is
        // read for the resource name.
        if (panelToGameObjectName.Count == 0)
            Start();

        // The call is deferred to a coroutine with the same arguments, and nothing is created now
        // while another panel is visible.
        if (showsWhenNoOtherPanelIsVisible && IsAnyPanelVisible())
            StartCoroutine(ShowPanelWhenNoOtherPanelIsVisible(parent, titleTranslatedJson, backgroundPanel, panelToShow, hasSlideAnimation, animationDirection, beforeShowingPanelAction, refreshPanelAction, refreshInformationInPanelAction, showingPanelAnimationEndedAction, onClosePanelAction, alphaCanvasGroupIsLow, hasPlaceBehindTitleBarForPulseNotLoopObject, showsWhenNoOtherPanelIsVisible, trackingPanelWasShown));
        else {
            // The waiting panel opens over whatever is shown; every other panel first closes the
            // Hidden one.
            if (panelToShow != Panel.WaitingForServerResponse) TryToClosePanel(Panel.Hidden);
            GameObject backgroundBehindPanel = (GameObject)Instantiate(Resources.Load($"Panels/Background/Background behind panel"), parent.transform);

            GameObject panelBackground = backgroundPanel != Background.SimpleTransparent ? (GameObject)Instantiate(Resources.Load($"Panels/Background/{backgroundPanel}"), parent.transform) : null;
            Transform title = null;
            if (panelBackground != null) title = panelBackground.transform.Find(TITLE_BACKGROUND_GAMEOBJECT_PATH);

            bool isTitleGiven = !string.IsNullOrEmpty(titleTranslatedJson);
            if (isTitleGiven) {
                // Finds the title directly on panelBackground; a non-empty title with
                // Background.SimpleTransparent leaves panelBackground null, so a title must only
                // be given with a framed background.
                Transform titleCheckTransform = panelBackground.transform.Find(TITLE_GAMEOBJECT_PATH);
                if (titleCheckTransform != null)
                    titleCheckTransform.GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation(titleTranslatedJson);
            }
            // The title section is hidden when no title key is given, so an empty title bar is
            // never shown.
            if (title != null) title.gameObject.SetActive(isTitleGiven);

            if (backgroundPanel != Background.SimpleTransparent) {
                // With the pulse object in place the close button is hidden and gets no listener,
                // so that panel cannot be closed through it.
                Button closeButton = panelBackground.transform.Find(CLOSE_BUTTON_GAMEOBJECT_PATH).GetComponent<Button>();
                if (hasPlaceBehindTitleBarForPulseNotLoopObject)
                    closeButton.gameObject.SetActive(false);
                else
                    closeButton.onClick.AddListener(() => RemovePanelAndItsBackground(panelToShow));
            }

            // Panel.Hidden creates no panel object, so panel stays null; beforeShowingPanelAction
            // receives null and alphaCanvasGroupIsLow must not be set for it, since AddComponent
            // is then called on null.
            GameObject panel = panelToShow != Panel.Hidden ? (GameObject)Instantiate(Resources.Load($"Panels/{panelToGameObjectName[panelToShow]}"), parent.transform) : null;

            // An existing container of the same type is reused, so its type, objects and actions
            // are overwritten below rather than duplicated.
            PanelContainer panelContainerOpenedPanel = activePanelContainers.Any(panelContainer => panelContainer.type == panelToShow) ? 
                activePanelContainers.First(panelContainer => panelContainer.type == panelToShow) : new PanelContainer();
            panelContainerOpenedPanel.type = panelToShow;
            panelContainerOpenedPanel.panelGameObjectsContainer.backgroundBehindPanel = backgroundBehindPanel;
            panelContainerOpenedPanel.panelGameObjectsContainer.panelBackground = panelBackground;
            panelContainerOpenedPanel.panelGameObjectsContainer.panel = panel;
            panelContainerOpenedPanel.refreshPanel = refreshPanelAction;
            panelContainerOpenedPanel.refreshInformationInPanel = refreshInformationInPanelAction;
            panelContainerOpenedPanel.onClosePanel = onClosePanelAction;

            // Removes the earlier entry of the same type (or nothing, when FirstOrDefault returns
            // null) and re-adds it at the end, so the list keeps one entry per type and the newest
            // panel is always last.
            activePanelContainers.Remove(activePanelContainers.FirstOrDefault(panelContainer => panelContainer.type == panelContainerOpenedPanel.type));
            activePanelContainers.Add(panelContainerOpenedPanel);

            UpdateBackgroundsForPanel();
            #endregion

            #region After creation setup
            if (beforeShowingPanelAction != null) beforeShowingPanelAction.Invoke(panel);
            if (alphaCanvasGroupIsLow) {
                CanvasGroup alphaCanvasGroupPanel = panel.AddComponent<CanvasGroup>();
                alphaCanvasGroupPanel.alpha = 0;
            }
            if (hasSlideAnimation) StartCoroutine(PanelAnimation.Instance.Animation(panelBackground, panel, animationDirection, showingPanelAnimationEndedAction));
            #region Analytic
            // Map scrolling and the parking progress bar button are disabled while any panel is
            // open.
            ToggleScrollingScreenAndParkingProgressbarButton(false);
            // Hidden panels and the crystal purchase panel are never logged; the logged name comes
            // from the enum text, e.g. "BuyingCrystals" becomes "Buying crystals".
            if (trackingPanelWasShown && panelToShow != Panel.Hidden && panelToShow != Panel.BuyingCrystals)
                AnalyticsEvents.EventsManagerMethods.OnPanelWasShown(CamelCaseToNormalText(panelToShow.ToString()));
            #endregion
            #endregion
        }
    }
    #endregion
    #endregion

    #region Private
    /// <summary>
    /// Refreshes sorting layer order, after scrolling has started. It means that panelCanvas setting with override sorting is turned off.
    /// It allows moving objects in the gap between ScrollRect and Graphic Raycaster.
    /// </summary>
    /// <param name="scrollRectToRefresh">Scroll rect to refresh.</param>
    /// <param name="delayInSeconds">Delay in seconds.</param>
    public IEnumerator SetScrollRect(ScrollRect scrollRectToRefresh, float delayInSeconds) {
        Canvas panelCanvas = scrollRectToRefresh.GetComponentInParent<Canvas>();
        // Override sorting is switched off for the delay and switched back on afterwards, so the
        // canvas always ends with overrideSorting set to true.
        panelCanvas.overrideSorting = false;
        yield return new WaitForSeconds(delayInSeconds);
        panelCanvas.overrideSorting = true;
    }
    #endregion
}
