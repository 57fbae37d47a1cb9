namespace AnalyticsEvents
{
	/// <summary>
	/// Values are positional, so inserting a member shifts the integer value of every later one.
	/// </summary>
	public enum Building {Stand1, Stand2, Stand3, Stand4, Stand5}
}
