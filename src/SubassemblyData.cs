using System;

[Serializable]
public class SubassemblyData
{
	public int id;

	public SubassemblyState state;

	public int upgradeLevel;

	public CarInformation carInformation;

	public int idealPoints;

	public int targetWaypoint;

	public bool skipRestOfStands;

	public bool wasPaid;

	public long priceOfMaterials;

	public bool materialsWereSubtracted;

	public int howManyTimesMaterialsWereSubtracted;

	public bool WasBuilt()
	{
		// Only an upgrade level of exactly 5 counts as built.
		return upgradeLevel == 5;
	}

	public long GetPrice()
	{
		// The price is twice the material cost, so 150 in materials gives 300.
		return UnityEngine.Mathf.RoundToInt((float)(priceOfMaterials * 2));
	}

	public void OnMaterialsWereSubtracted()
	{
		// The flag stays set after the first call, while the counter records every later call too.
		materialsWereSubtracted = true;
		howManyTimesMaterialsWereSubtracted++;
	}
}
