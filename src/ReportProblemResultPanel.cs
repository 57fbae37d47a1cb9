/*
 * Shows the report-problem result panel through PanelManager, showing either a thank-you or an
 * error message by the success flag and wiring its Close button, while a later callback also
 * closes the report-problem panel on success.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReportProblemResultPanel : Singleton<ReportProblemResultPanel>
{
    public void ShowPanel(bool success)
    {
        Singleton<PanelManager>.Instance.ShowPanel(base.gameObject, string.Empty, Background.MediumOrange, Panel.ReportProblemResult, false, null, delegate(GameObject panel)
        {
            // Exactly one of the two messages is active, since the second takes the negation of
            // success.
            panel.transform.Find("Thank you information").gameObject.SetActive(success);
            panel.transform.Find("Something went wrong information").gameObject.SetActive(!success);
            panel.transform.Find("Close").GetComponent<Button>().onClick.AddListener(delegate
            {
                Singleton<PanelManager>.Instance.TryToClosePanel(Panel.ReportProblemResult);
            });
        }, null, null, null, delegate
        {
            // Only on success is the ReportProblem panel closed as well; after a failure it is
            // left open.
            if (success)
            {
                Singleton<PanelManager>.Instance.TryToClosePanel(Panel.ReportProblem);
            }
        }, false, false, false, true);
    }
}
