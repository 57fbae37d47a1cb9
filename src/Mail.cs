using System;

public class Mail
{
	public string message;
	/// <summary>
	/// The date is kept as given. MailboxPanel converts it to local time for display.
	/// </summary>
	public DateTime date;

	public Mail(string message, DateTime date)
	{
		this.message = message;
		this.date = date;
	}
}
