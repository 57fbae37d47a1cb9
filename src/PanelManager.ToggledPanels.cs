/*
 * Switches the visible UI panel by toggling GameObjects held in panelsContainers, matched by their
 * Panel enum value. ShowPanel first deactivates every registered panel, then turns on each
 * container of the requested type and fires its show event and refresh callback. The delayed
 * ShowPanel overload shows nothing: it only re-runs the refresh callback after the wait, if the
 * panel is still active. HidePanel fires hide events, while HideAllPanels deactivates silently.
 */
using System.Collections;
using System.Linq;
using Newtonsoft.Json;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

public partial class PanelManager : Singleton<PanelManager>
{
    public void ShowPanel(Panel panel)
    {
        // Makes the call exclusive, but the panels closed here get no hidePanelEvents.
        HideAllPanels();
        foreach (var panelContainer in panelsContainers.Where(panelContainer => panelContainer.type == panel))
        {
            panelContainer.panelGameObjectsContainer.panel.SetActive(true);
            // Restores the popup to full size in case it was left at another scale.
            panelContainer.panelGameObjectsContainer.panelPopUp.transform.localScale = Vector3.one;
            foreach (var disableObject in panelContainer.panelGameObjectsContainer.disableObjects)
                disableObject.SetActive(false);

            if (panelContainer.events.showPanelEvents != null) panelContainer.events.showPanelEvents.Invoke();
            if (panelContainer.refreshPanel != null)
                panelContainer.refreshPanel.Invoke(panelContainer.panelGameObjectsContainer.panel);
        }
    }

    /// <summary>
    /// Waits one frame before applying the value; on a ScrollRect, 0 is the bottom and 1 the top.
    /// </summary>
    private IEnumerator setScrollBarValue(float a, ScrollRect scrollBar)
    {
        yield return null;
        scrollBar.verticalNormalizedPosition = a;
    }

    /// <summary>
    /// If the panel is hidden when the delay ends, nothing happens.
    /// </summary>
    public void ShowPanel(Panel panel, float delay)
    {
        StartCoroutine(_showPanel(panel, delay));
    }

    
    IEnumerator _showPanel(Panel panel, float delay)
    {
        yield return new WaitForSeconds(delay);
        if (IsPanelVisible(panel))
        {
            // Takes only the first match, whereas ShowPanel handles every match; First cannot
            // throw here because IsPanelVisible just found one.
            var panelContainer = panelsContainers.First(panelContainer => panelContainer.type == panel);
            if (panelContainer.refreshPanel != null)
                panelContainer.refreshPanel.Invoke(panelContainer.panelGameObjectsContainer.panel);
        }
    }

    public void HidePanel(Panel panel)
    {
        foreach (var panelContainer in panelsContainers.Where(panelContainer => panelContainer.type == panel))
        {
            panelContainer.panelGameObjectsContainer.panel.SetActive(false);
            if (panelContainer.events.hidePanelEvents != null) panelContainer.events.hidePanelEvents.Invoke();
        }
    }

    public void HideAllPanels()
    {
        foreach (var panelContainer in panelsContainers)
            panelContainer.panelGameObjectsContainer.panel.SetActive(false);
    }

    public bool IsPanelVisible(Panel panel)
    {
        // activeInHierarchy is false when any parent is inactive, even if the panel itself is
        // active.
        return panelsContainers.Select(panelContainer => panelContainer)
            .Any(panelContainer =>
                panelContainer.type == panel && panelContainer.panelGameObjectsContainer.panel.activeInHierarchy);
    }

    public enum Panel
    {
        HomePanel,
        ShopPanel,
        ResultPanel,
        DangerPanel,
        StartPanel,
        QualityPanel,
        NotEnoughMoneyPanel,
        RequestReviewPanel,
        RewardedQualityPanel,
        GamePanel,
        SettingsPanel,
        FinalResultPanel,
        RestrictionPanel,
        ConfirmForgetPanel,
        StageResultPanel,
        RealStageResultPanel,
        FailResultPanel
    }

    [Serializable]
    public class PanelContainer : MonoBehaviour
    {
        public Panel type;
        public PanelGameObjectsContainer panelGameObjectsContainer;
        /// <summary>
        /// Receives the panel GameObject so the handler can fill in its content.
        /// </summary>
        public UnityEvent<GameObject> refreshPanel;
        public Events events;
    }

    [Serializable]
    public class PanelGameObjectsContainer
    {
        public GameObject panel;

        public GameObject panelPopUp;
        /// <summary>
        /// ShowPanel deactivates these, and HidePanel does not reactivate them.
        /// </summary>
        public GameObject[] disableObjects;
    }

    [Serializable]
    public class Events
    {
        public UnityEvent showPanelEvents;
        public UnityEvent hidePanelEvents;
    }
}
