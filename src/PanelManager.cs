/*
 * Manages UI panels through a shared list of active panel containers. A visible panel can be
 * refreshed through its stored callback, and a new panel can wait until no other panel is visible
 * and a fixed delay has passed. Level scrolling and progress-bar tapping are switched on and off
 * together, and an animator flag can be pulsed for one frame.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using AnalyticsEvents;
using DG.Tweening;
using I2.Loc;
using JetBrains.Annotations;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public partial class PanelManager : Singleton<PanelManager>
{
    public const string TITLE_GAMEOBJECT_PATH = "Panel/TitleBackground/Title";
    public const string CLOSE_BUTTON_GAMEOBJECT_PATH = "Panel/Close button";
    private const string TITLE_BACKGROUND_GAMEOBJECT_PATH = "Panel/TitleBackground";
    private const string PULSE_NOT_LOOP = "Pulse not loop";
    private const string CLOSE_BUTTON_NAME = "Close button";
    /// <summary>
    /// Seconds to wait after the last visible panel goes away before the queued panel opens.
    /// </summary>
    private const float TIME_BEFORE_OPENING_ANOTHER_PANEL = 2f;

    /// <summary>
    /// One record per opened panel; it holds the panel's type, its GameObjects and its callbacks.
    /// </summary>
    private List<PanelContainer> activePanelContainers = new();
    private Dictionary<Panel, string> panelToGameObjectName = new();

    #region UI Closing & Refreshing Panel Methods

    public void TryToRefreshPanel(Panel panelToRefresh)
    {
        if (IsPanelVisible(panelToRefresh))
        {
            // Refreshes only the first container whose type matches; a null refresh callback is
            // skipped.
            var container = activePanelContainers.First(panelContainer => panelContainer.type == panelToRefresh);

            container.refreshPanel?.Invoke(container.panelGameObjectsContainer.panel);
        }
    }

    #endregion

    #region General Methods

    private bool IsAnyPanelVisible()
    {
        // Uses Unity's implicit bool on the background reference, so a destroyed or unassigned
        // background does not count as visible.
        return activePanelContainers.Any(container => container.panelGameObjectsContainer.panelBackground);
    }

    #endregion

    #region ToggleScrollingScreenAndParkingProgressbarButton methods

    private void ToggleScrollingScreenAndParkingProgressbarButton(bool toggle)
    {
        CameraSettings.canScroll = toggle; //can scroll between levels
        ParkingProgressbar.canTap = toggle;
    }

    #endregion

    public IEnumerator StartPulseNotLoopAnimation(Animator animator)
    {
        // The flag stays true for exactly one frame, so the animator sees a single pulse rather
        // than a loop.
        animator.SetBool(PULSE_NOT_LOOP, true);
        yield return null; //waits for the frame to show motion
        animator.SetBool(PULSE_NOT_LOOP, false);
    }

    private IEnumerator ShowPanelWhenNoOtherPanelIsVisible(GameObject panelsHolder, string headerTextKey, Background background,
        Panel panelToOpen, bool showHeader, [CanBeNull] Direction? transition,
        UnityAction<GameObject> afterPanelActivated = null,
        UnityAction<GameObject> refreshInformationInPanel = null,
        UnityAction<GameObject> refreshPanel = null,
        UnityAction setAsNewParentParent = null,
        UnityAction onClosePanel = null, bool tutorial = false,
        bool noCloseButton = false, bool duringLoading = false, bool logEvent = true)
    {
        // Polls once per frame until no container reports a visible background.
        while (IsAnyPanelVisible())
            yield return null;

        yield return new WaitForSeconds(TIME_BEFORE_OPENING_ANOTHER_PANEL);

        // Rebuilds the list from containers whose background reference is not null before the new
        // panel is added.
        activePanelContainers = Enumerable.Where(activePanelContainers, container => container.panelGameObjectsContainer.panelBackground is not null).ToList();

        ShowPanel(panelsHolder, headerTextKey, background, panelToOpen, showHeader, transition,
            afterPanelActivated, refreshInformationInPanel,
            refreshPanel, setAsNewParentParent,
            onClosePanel, tutorial,
            noCloseButton, false, logEvent);
    }
}
