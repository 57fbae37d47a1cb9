/*
 * Opens a confirmation panel on Escape; its Yes button pauses music, runs the sounds' quit
 * handler, sets the static flag and quits, while No just closes the panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LeavingGame : MonoBehaviour {

	/// <summary>
	/// Static, so it is shared by every instance; only the Yes handler sets it, just before
	/// quitting.
	/// </summary>
	public static bool gameWasClosed;

	// gets the escape keydown and shows the escape menu, provided the panel's not already open
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape) && !Singleton<PanelManager>.Instance.IsPanelVisible (Panel.LeavingGame)) {
			ShowPanel ();
		}
	}

	public void ShowPanel() {
		Singleton<PanelManager>.Instance.ShowPanel(gameObject, string.Empty, Background.White, Panel.LeavingGame, true, Direction.Right, delegate(GameObject panel){
			// Buttons are found by child name, so renaming "Yes" or "No" breaks this wiring.
			panel.transform.Find("Yes").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(()=>{
				ANAMusic.OnApplicationPause(true);
				Singleton<Sounds>.Instance.OnApplicationQuit();
				gameWasClosed = true;
				Application.Quit();
			});
			panel.transform.Find("No").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(()=>{
				Singleton<PanelManager>.Instance.TryToClosePanel (Panel.LeavingGame);
			});
		}, null, null, null, null, false, false, false, true);
	}
}
