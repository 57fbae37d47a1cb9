/*
 * Holds one stand's state as plain public fields: build and upgrade progress with their
 * in-progress flags, production taps against a target, level, units produced and minimum
 * durability.
 */
using UnityEngine;

public class StandData
{
    public StandState state;

    public int accuracy;

    public int productionTapsNeeded;

    public int level;

    public float productionTaps = 0.0f;

    public float buildingTimePassed = 0.0f;

    public bool buildingInProgress = false;

    public bool upgradingInProgress = false;

    public float finalBuildingTimeInSeconds;

    public float upgradingTimePassed = 0.0f;

    public float upgradingTimeInSeconds;

    public int unitsProduced;

    /// <summary>
    /// The field initializer copies Stand's static start value when each instance is constructed,
    /// so later changes to that static do not affect existing instances.
    /// </summary>
    public int durablityMin = Stand.startDurabilityMin;
}
