using System.Collections.Generic;

public class QuickUpgradesData {
    public int collectedReward;
    public int collectedCrystals;
    public bool isInited;

    /// <summary>
    /// Starts as an empty list rather than null.
    /// </summary>
    public List <QuickUpgradeData> upgrades = new List <QuickUpgradeData> ();

    /// <summary>
    /// Stores the crystal count and sets isInited; collectedReward and upgrades keep their current
    /// values.
    /// </summary>
    public void Init (int collectedCrystals) {
        this.collectedCrystals = collectedCrystals;
        
        this.isInited = true;
    }
}
