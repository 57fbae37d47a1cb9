/*
 * When its bonus activates, this powerup either sells cars at once and calls PrepareNext, or hands
 * itself to PowerupBonuses. The powerup sound plays in both cases. Awake sets its name and spawn
 * points.
 */
using UnityEngine;

public class RoePowerup : DefaultPowerup
{
    public static bool fasterCarsSellingPowerupIsOn;
    public static bool moreExpensiveCarsPowerupIsOn;
    public static bool fasterCarsProductionPowerupIsOn = false;

    public Sprite icon;
    public int duration;
    public string bonusDescription;
    public RoePowerupType roePowerupType;
    public float bonusFactor;

    private const float MinPrice = 0.1f;
    private const float MaxPrice = 0.3f;

    private void Awake()
    {
        powerupName = "Roe";
        spawnPoints = PowerupsController.roePositions;
    }

    protected override void OnActivateBonus()
    {
        if (roePowerupType == RoePowerupType.InstantSellCars)
        {
            // Unity's float Random.Range includes both ends, so the factor lies between 0.1 and
            // 0.3.
            Singleton<CarSeller>.Instance.SellCars(Random.Range(MinPrice, MaxPrice));
            PrepareNext();
        }
        else
        {
            Singleton<PowerupBonuses>.Instance.ActivateRoeBonus(this);
        }
        Singleton<Sounds>.Instance.PlaySound(SoundName.PowerUp);
    }
}
