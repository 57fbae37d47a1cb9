/*
 * Shows a panel for dismissing a worker, either by paying three times their wages or by watching
 * an ad. ShowPanel stores the worker and wires both buttons. Both routes end in Dismiss, which
 * closes the panel, removes the worker and refreshes the worker list.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class DismissPanel : Singleton<DismissPanel>
{
    /// <summary>
    /// Set by ShowPanel and read later by Dismiss, so calling ShowPanel again before a click
    /// replaces the worker.
    /// </summary>
    private Worker worker;

    private void Dismiss(int money = 0)
    {
        Singleton<PanelManager>.Instance.TryToClosePanel(Panel.Dismiss);
        Singleton<HumanResources>.Instance.DismissWorker(worker);
        Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.AllWorkers);
        // The ad route passes 0, so no money is taken.
        if (money > 0)
        {
            Player.SubtractMoney(money);
        }
    }

    private void Pay(int money)
    {
        Dismiss(money);
    }

    private void Advertisement()
    {
        Singleton<Ads>.Instance.ShowAd(AdWatched, true);
    }

    private void AdWatched()
    {
        Dismiss(0);
        AnalyticsEvents.EventsManagerMethods.OnAdWasWatched("Zakładka pracownicy - Zwolnij");
    }

    public void ShowPanel(Worker worker)
    {
        this.worker = worker;
        Singleton<PanelManager>.Instance.ShowPanel(this.gameObject, string.Empty, Background.Small, Panel.Dismiss, false, null, (panel)
        =>
        {
            // The cost is fixed when the panel is built: wages of 40 give 120, and the Pay
            // listener keeps that value.
            int cost = worker.Wages() * 3;
            Button button = panel.transform.Find("Pay/Button").GetComponent<Button>();
            button.onClick.AddListener(delegate{Pay(cost);});
                
            button.transform.Find("Text").GetComponent<TextMeshProUGUI>().text = cost + " " + Sprites.moneySprite;

            PayButton buyButton = button.gameObject.AddComponent<PayButton>();
            buyButton.SetTypeAndPrice(PayButtonType.Money, cost);

            panel.transform.Find("Advertisement/Button").GetComponent<Button>().onClick.AddListener(Advertisement);
        }, null, null, null, null, false, false, false, true);
    }
}
