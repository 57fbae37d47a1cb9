/// <summary>
/// Keys of the server's JSON replies read in more than one place.
/// </summary>
public static class GeneralJSON
{
	public const string serverTime = "server_time";
	public const string serverDateTime = "server_datetime";
}
