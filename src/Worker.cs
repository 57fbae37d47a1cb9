/*
 * Models one hired worker. The constructor draws name, perk, training allowance and base wage from
 * the HumanResources singleton, then derives characteristic caps from the perk. CanTrain compares
 * current characteristics with those caps, and Wages scales the base wage by the characteristics.
 * Ids come from a static counter shared by all workers.
 */
using System;
using Newtonsoft.Json;

public class Worker
{

	public int id;
	public string name;
	public int availableTraining;
	public int wages;
	public Perks perk;
	public WorkInformation workInformation;
	public Characteristics characteristics;
	public Training trainingInformation;
	public Dates dates;
	public bool trains;
	public bool hiredByPayingCrystals;
	private static int nextId;
	/// <summary>
	/// Absolute characteristic ceiling. Each perk cap is either this or half of it (10), except
	/// Retiree strength, which is 0.
	/// </summary>
	private static int maxCharacteristic = 20;
	
	/// <summary>
	/// Reads SpeedAtOneShift back as the value (Perks)5 and is excluded from JSON, so only the raw
	/// perk field is saved.
	/// </summary>
	[JsonIgnore]
	public Perks Perk
	{
		get
		{
			return (perk != Perks.SpeedAtOneShift) ? perk : (Perks)5;
		}
		set
		{
			perk = value;
		}
	}

	/// <summary>
	/// Tests against the absolute ceiling, not the per-perk caps that CanTrain uses.
	/// </summary>
	public bool IsIdeal()
	{
		return this.characteristics.accuracy == maxCharacteristic && this.characteristics.speed == maxCharacteristic && this.characteristics.strength == maxCharacteristic;
	}

	public bool CanTrain()
	{
		return this.characteristics.accuracy < this.characteristics.maxAccuracy || this.characteristics.speed < this.characteristics.maxSpeed || this.characteristics.strength < this.characteristics.maxStrength;
	}

	public void SetMaxCharacteristics()
	{
		// Perk values that match no branch leave the caps unchanged.
		if (this.Perk == Perks.Retiree)
		{
			this.characteristics.maxAccuracy = maxCharacteristic/2;
			this.characteristics.maxSpeed = maxCharacteristic/2;
			this.characteristics.maxStrength = 0;
		}
		else if (this.Perk == Perks.Loyalty)
		{
			this.characteristics.maxAccuracy = maxCharacteristic/2;
			this.characteristics.maxSpeed = maxCharacteristic/2;
			this.characteristics.maxStrength = maxCharacteristic/2;
		}
		else if (this.Perk == Perks.Accuracy)
		{
			this.characteristics.maxAccuracy = maxCharacteristic;
			this.characteristics.maxSpeed = maxCharacteristic/2;
			this.characteristics.maxStrength = maxCharacteristic/2;
		}
		else if (this.Perk == (Perks)0)
		{
			this.characteristics.maxAccuracy = maxCharacteristic/2;
			this.characteristics.maxSpeed = maxCharacteristic;
			this.characteristics.maxStrength = maxCharacteristic/2;
		}
		else if (this.Perk == Perks.Strength)
		{
			this.characteristics.maxAccuracy = maxCharacteristic/2;
			this.characteristics.maxSpeed = maxCharacteristic/2;
			this.characteristics.maxStrength = maxCharacteristic;
		}
		else if (this.Perk == Perks.Outstanding)
		{
			this.characteristics.maxAccuracy = maxCharacteristic;
			this.characteristics.maxSpeed = maxCharacteristic;
			this.characteristics.maxStrength = maxCharacteristic;
		}
	}

	/// <summary>
	/// Loyalty or all-zero characteristics keep the base wage. Otherwise the wage grows by base ×
	/// product of (each value + 1) × 0.056, so base 100 with 2, 3, 4 gives 100 + 336 = 436.
	/// </summary>
	public int Wages()
	{
		int a = this.characteristics.accuracy + this.characteristics.speed + this.characteristics.strength;
		int b = (this.characteristics.accuracy + 1) * (this.characteristics.speed + 1) * (this.characteristics.strength + 1);
		float d = 0.056f;
		return (this.Perk == Perks.Loyalty || a == 0) ? this.wages : (this.wages + Convert.ToInt32(this.wages * b * d));
	}

	public Worker(string standName, bool hiredByPayingCrystals)
	{
		this.workInformation.standName = standName;
		this.id = nextId++;
		this.name = Singleton<HumanResources>.Instance.GetRandomName(standName != "Konserwator");
		// Perk must be set before SetMaxCharacteristics below, which reads it.
		this.Perk = Singleton<HumanResources>.Instance.GetPerk(hiredByPayingCrystals);
		this.availableTraining = Singleton<HumanResources>.Instance.GetAvailableTraining(hiredByPayingCrystals);
		this.wages = Singleton<HumanResources>.Instance.GetWages();
		this.SetMaxCharacteristics();
		this.hiredByPayingCrystals = hiredByPayingCrystals;
	}

	public Worker()
	{
	}

	public bool IsMaintenancePerson()
	{
		return this.workInformation.standName == "Konserwator";
	}
}
