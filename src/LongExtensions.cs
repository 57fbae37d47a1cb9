namespace Utils
{
	public static class LongExtensions
	{
		/// <summary>
		/// The amount as DisplayedAmount shows it.
		/// </summary>
		public static string GetDisplayedAmount(this long amount)
		{
			return DisplayedAmount.GetDisplayedAmount(amount);
		}
	}
}
