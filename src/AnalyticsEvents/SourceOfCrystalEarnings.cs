namespace AnalyticsEvents
{
	/// <summary>
	/// Where crystals came from, passed along with every crystal payment.
	/// </summary>
	public enum SourceOfCrystalEarnings
	{
		Achievements,
		Ad,
		Bought,
		Box,
		DailyLogin,
		DownloadOurGame,
		GreatOffer,
		Notification,
		PowerUp,
		Prestige,
		RedeemCode,
		RefundFromApi,
		Tasks,
		Testing
	}
}
