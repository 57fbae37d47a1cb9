/*
 * Shows the server-problem panel through PanelManager, skipping the call while it is already
 * visible. A static flag set elsewhere chooses whether the panel's Information text is replaced by
 * a date-check term, and a callback passed to ShowPanel clears that flag again.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class ProblemWithServer : Singleton<ProblemWithServer>
{
    public static bool showWrongDateInformation;

    public void TryToShowPanel()
    {
        // Returning early keeps repeated calls from opening a second copy of the panel.
        if (Singleton<PanelManager>.Instance.IsPanelVisible(Panel.ProblemWithServer)) { return; }

        Singleton<PanelManager>.Instance.ShowPanel(
            base.gameObject,
            string.Empty,
            (Background)6,
            Panel.ProblemWithServer,
            true,
            Direction.Left,
            delegate (GameObject element)
            {
                // Without the flag, the term already on the Information element is left unchanged.
                if (showWrongDateInformation)
                {
                    element.transform.Find("Information").GetComponent<Localize>().Term =
                        LocalizationManager.GetTerm("Wystąpił problem z serwerem. Sprawdź czy data na Twoim urządzeniu jest prawidłowa.");
                }

                element.transform.Find("Close").GetComponent<Button>().onClick.AddListener(
                    delegate
                    {
                        Singleton<PanelManager>.Instance.TryToClosePanel(Panel.ProblemWithServer);
                    });
            },
            null,
            null,
            null,
            delegate
            {
                // Clearing the flag here means the date message covers a single showing, once
                // PanelManager invokes this callback.
                showWrongDateInformation = false;
            },
            false,
            false,
            false,
            true);
    }
}
