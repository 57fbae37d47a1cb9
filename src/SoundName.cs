/// <summary>
/// Each name is also the file name of its sound (StreamingAssets/Sounds/&lt;name&gt;.mp3); every
/// value is preloaded.
/// </summary>
public enum SoundName
{
	Bankrupt,
	BuildingOrUpgradingFinished,
	BuildingOrUpgradingStarted,
	ButtonPressed,
	CarSold,
	CongratulationsAndAchievement,
	DisabledButtonPressed,
	GnomePowerup,
	Merchant,
	OfflineIncomeCounting,
	PanelClosed,
	PlanePowerUp,
	PowerUp,
	PrestigeAccepted,
	PrestigeOffer,
	SecondButtonPressed,
	TaskCompleted,
	TaskFailed,
	ThirdButtonPressed
}
