using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Panel poczty: lista wiadomosci od najnowszej
/// </summary>
public class MailboxPanel : Singleton<MailboxPanel>
{
    public void Show(bool isSidePanel)
    {
        PanelManager.Instance.ShowPanel(gameObject, "Poczta", Background.Large, Panel.Mailbox, isSidePanel, Direction.Right, InformationInPanel,
            (panel) =>
            {
                // A refresh closes the panel and opens it again, so the list is built anew.
                PanelManager.Instance.TryToClosePanel(Panel.Mailbox);
                Show(false);
            },
            null, null, null, false, false, false, true);
    }

    private void InformationInPanel(GameObject panel)
    {
        StartCoroutine(PanelManager.Instance.SetScrollRect(Panel.Mailbox, panel.transform.Find("Scroll rect").GetComponent<ScrollRect>(), false, false));
        var template = panel.transform.Find("Scroll rect/Mask/Content/Message container").gameObject;

        foreach (var mail in Player.Instance.mailboxData.messages)
        {
            var container = Instantiate(template, template.transform.parent);
            container.transform.Find("Message").GetComponent<TextMeshProUGUI>().text = mail.message;
            container.transform.Find("Date").GetComponent<TextMeshProUGUI>().text = mail.date.ToLocalTime().ToString("dd.MM.yyyy HH:mm");
        }

        panel.transform.Find("No messages").GetComponent<TextMeshProUGUI>().text =
            Player.Instance.mailboxData.messages.Count == 0 ? LocalizationManager.GetTextTranslation("Brak wiadomości") : string.Empty;

        // Remove the template only after every clone is made from it.
        Destroy(template);
    }
}
