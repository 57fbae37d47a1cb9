using System.Collections.Generic;

/// <summary>
/// The player's messages, newest first.
/// </summary>
public class MailboxData
{
	public List<Mail> messages = new List<Mail>();
}
