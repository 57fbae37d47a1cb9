/// <summary>
/// Poczta: wiadomosci dla gracza, zapisywane w danych gracza (MailboxData)
/// </summary>
public class Mailbox : Singleton<Mailbox>
{
    /// <summary>
    /// The newest message goes first, as the imported messages are kept.
    /// </summary>
    public void AddMessage(string message)
    {
        MailboxData mailboxData = Singleton<Player>.Instance.mailboxData;
        mailboxData.messages.Insert(0, new Mail(message, Player.DateTimeUtcNow()));
        Singleton<Player>.Instance.SaveMailbox(mailboxData);

        Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.Mailbox);
    }
}
