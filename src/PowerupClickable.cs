/*
 * Passes a click on a powerup's child object to the DefaultPowerup on its parent, then counts it
 * toward the powerup achievement.
 */
using UnityEngine;

public class PowerupClickable : MonoBehaviour
{
    private DefaultPowerup myPowerup;

    void Awake()
    {
        this.myPowerup = base.transform.parent.GetComponent<DefaultPowerup>();
    }

    public void Click()
    {
        // Planes flagged as one of many handle their own click instead of raising the shared
        // event.
        if ((this.myPowerup is PlanePowerup) && ((PlanePowerup)this.myPowerup).isOneOfManyPlanes)
        {
            ((PlanePowerup)this.myPowerup).OnClick();
        }
        else
        {
            EventManager.TriggerEvent("powerupClicked", this.myPowerup.powerupName, this.myPowerup.powerupId);
        }
        Singleton<Achievements>.Instance.AddAmountToAchievement(1, AchievementType.PowerUp);
    }
}
