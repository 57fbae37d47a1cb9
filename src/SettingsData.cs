public class SettingsData
{
	public bool isSoundOn = true;
	public bool isMusicOn = true;
}
