using UnityEngine;

public class KitePowerup : DefaultPowerup
{
	public Sprite icon;

	public int duration;

	public string bonusDescription;

	public KitePowerupType kitePowerupType;

	public float bonusFactor;

	/// <summary>
	/// Static, so one flag is shared by every kite instance rather than held per kite.
	/// </summary>
	public static bool cheaperRawMaterialsPowerupIsOn = false;

	public static bool cheaperBuildingsUpgradePowerupIsOn = false;

	public static bool higherTapPowerPowerupIsOn = false;

	private void Awake()
	{
		powerupName = "Kite";
		// Assigned in Awake so the kite position set is in place before other components read spawnPoints
		// in Start or later.
		spawnPoints = PowerupsController.kitePositions;
	}

	protected override void OnActivateBonus()
	{
		Singleton<PowerupBonuses>.Instance.ActivateKiteBonus(this);
		Singleton<Sounds>.Instance.PlaySound(SoundName.PowerUp);
	}
}
