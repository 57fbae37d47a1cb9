/*
 * Shows the bankruptcy panel through the panel manager, and in the callback wires its New game
 * button to start a new game and its Close button to close it.
 */
using UnityEngine;

public class BankruptcyPanel : Singleton<BankruptcyPanel>
{
    public void Show()
    {
        Singleton<PanelManager>.Instance.ShowPanel(base.gameObject, "Upadłość", Background.Large, Panel.Bankruptcy, true, Direction.Left, (e) =>
        {
            e.transform.Find("New game").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
            {
                // The coroutine runs on this panel's component, so it stops if this object is
                // disabled or destroyed.
                StartCoroutine(Bankruptcy.Instance.NewGame());
            });

            e.transform.Find("Close").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
            {
                PanelManager.Instance.TryToClosePanel(Panel.Bankruptcy);
            });
        });
    }
}
