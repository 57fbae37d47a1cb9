using UnityEngine;

public static class Constants
{
	/// <summary>
	/// Parameter names of the error report sent to the server.
	/// </summary>
	public static class ApiKeys
	{
		public const string name = "name";
		public const string location = "location";
		public const string description = "description";
		public const string version = "version";
	}

	public static string BuildVersion
	{
		get { return Application.version; }
	}

	/// <summary>
	/// The animator parameter that fades a panel in or out.
	/// </summary>
	public const string ANIM_FADE = "Fade";
}
