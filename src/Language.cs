using I2.Loc;

/// <summary>
/// A language the player can pick: the country whose flag shows it, and its own name.
/// </summary>
public class Language
{
	public string countryCode;
	public string name;

	public Language(string countryCode, string name)
	{
		this.countryCode = countryCode;
		this.name = name;
	}

	/// <summary>
	/// The text in the current language.
	/// </summary>
	public static string Get(string text)
	{
		return LocalizationManager.GetTextTranslation(text);
	}
}
