/*
 * Shows and hides loading overlays through PanelManager. On Start, unless the static flag was
 * cleared beforehand, it hides the rails and shows a scene-loading panel, then closes the panel
 * and shows the rails one frame later. The waiting panel stores its request URL and closes only
 * for a response carrying that same URL.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class Loading : Singleton<Loading> {

	public GameObject rails;

    [HideInInspector] public string waitingForServerResponseUrl;
	[HideInInspector] public static bool showPanelInStartFunction = true;

	void Start () {

		if (showPanelInStartFunction) {
			rails.SetActive (false);
			ShowSceneLoadingPanel ();

			StartCoroutine (HidePanelAndShowRailsInNextFrame ());
		}
		// Resetting here means clearing the flag skips the panel for just one scene start.
		showPanelInStartFunction = true;
	}

	public void ShowSceneLoadingPanel()
	{
		PanelManager.Instance.ShowPanel (gameObject, string.Empty, Background.Large, Panel.SceneLoading, false, null, null, null, null, null, null, false, true, false, true);
	}

	IEnumerator HidePanelAndShowRailsInNextFrame(){
		// Yielding null resumes on the next frame, so the panel is up for one frame.
		yield return null;
		PanelManager.Instance.TryToClosePanel (Panel.SceneLoading);
		rails.SetActive (true);
	}

	public void ShowWaitingForServerResponsePanel(string url)
	{
		waitingForServerResponseUrl = url;
		PanelManager.Instance.ShowPanel(gameObject, string.Empty, Background.Large, Panel.WaitingForServerResponse, false, null, WaitingForServerResponseAnimation, null, null, null, null, false, true, false, true);
	}

	static void WaitingForServerResponseAnimation(GameObject panel)
	{
		panel.transform.Find ("Loading").GetComponent<Animator> ().SetBool ("Slow pulse", true);
	}

	public void TryToHideWaitingForServerResponsePanel(string urlFromResponse)
	{
		// A response for any other URL leaves the panel open.
		if (string.Equals(waitingForServerResponseUrl, urlFromResponse)) {
			PanelManager.Instance.TryToClosePanel (Panel.WaitingForServerResponse);
            waitingForServerResponseUrl = string.Empty;
        }
	}
}
