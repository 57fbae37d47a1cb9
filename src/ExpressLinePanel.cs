/*
 * Shows the express line panel through PanelManager, then wires the spawned panel's watch-ad
 * button. Pressing it plays an ad with ExpressLine's Accelerate as the callback, closes the
 * express line panel, and logs an ad-watched analytics event. The button is found through the
 * ExpressLinePanelUI component on the shown object.
 */
using System;
using DG.Tweening;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class ExpressLinePanel : MonoBehaviour
{
    public void ShowPanel ()
    {
        Singleton<PanelManager>.Instance.ShowPanel(gameObject, "Ekspresowa Linia", (Background)18, (Panel)45, true, Direction.Right,delegate(GameObject go)
        {
            ExpressLinePanelUI panel = go.GetComponent<ExpressLinePanelUI>();
            panel.watchAd.onClick.AddListener(() =>
            {
Singleton<Ads>.Instance.ShowAd(Singleton<ExpressLine>.Instance.Accelerate, true);
        Singleton<PanelManager>.Instance.TryToClosePanel(Panel.ExpressLine);
            AnalyticsEvents.EventsManagerMethods.OnAdWasWatched("Zakładka ekspresowa Linia");
        });
        },null, null,null,null, false, false, false, true);
    }
    public ExpressLinePanel ()
    {
    }
}
