/*
 * Keeps the saved list of in-progress subassemblies in step with objects spawned in the scene. On
 * start, it walks the saved entries. Skipped entries are paid out if still unpaid and then
 * dropped, built ones become parked cars, and the rest are respawned. A coroutine counts down
 * raw-material preparation in the storehouse, saving the remaining time on each tick so it can
 * resume later. When the countdown ends, it spawns a new subassembly whose id comes from a running
 * counter. Scene objects are keyed by that id so RemoveSubassembly can destroy them.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Production_line;
using UnityEngine;

public class Subassemblies : Singleton<Subassemblies>
{
	public SubassembliesData data;
	public GameObject subassemblyPrefab;
	public Dictionary<int, GameObject> subassembliesGameObjects = new Dictionary<int, GameObject>();
	public Transform subassembliesContainer;
	[HideInInspector] public bool upgradingIsInProgress = false;

	public const float startTimeOfPreparingRawMaterial = 5f;

	private void Start()
	{
		data = Singleton<Player>.Instance.subassembliesData;

		for (int i = 0; i < Singleton<Player>.Instance.subassembliesData.subassemblies.Count; i++)
		{
			SubassemblyData subassembly = data.subassemblies[i];
			subassembly.carInformation = Singleton<Production>.Instance.GetCarInformation(subassembly.carInformation.id);
			if (subassembly.skipRestOfStands)
			{
				if (!subassembly.wasPaid) {
					Singleton<PaymentAnimation>.Instance.DoNotShowNextAnimation();
					Player.AddMoney(subassembly.GetPrice(), 0f);
				}
				// Stepping i back after RemoveAt stops the loop from skipping the entry that
				// shifts into index i.
				data.subassemblies.RemoveAt(i);
				i--;
			}
			else if (subassembly.WasBuilt())
			{
				Singleton<Parking>.Instance.CreateParkingCar(subassembly, false);
				data.subassemblies.RemoveAt(i);
				i--;
			}
			else
			{
				CreateSubassembly(subassembly);
			}
		}

		// A positive timeLeft means a saved countdown was interrupted, so it resumes after half a
		// second.
		if (data.timeLeft > 0f) StartCoroutine(CreateNewSubassembly(0.5f));
	}

	public float GetTimeOfPreparingRawMaterial()
	{
		float t = startTimeOfPreparingRawMaterial;

		// Each storehouse level multiplies the base 5 seconds by 0.98, so level 2 gives 5 × 0.98 ×
		// 0.98 = 4.802 seconds.
		for (int i = 0; i < Singleton<Storehouse>.Instance.level; i++)
		{
			t *= 0.98f;
		}

		return t;
	}

	public IEnumerator CreateNewSubassembly(float waitingTime = 0f)
	{
		if (Singleton<Storehouse>.Instance.appearance.storehouseProgressbar.gameObject.activeInHierarchy)
			yield break;

		if (Singleton<Storehouse>.Instance.upgradingInProgress)
		{
			// The storehouse upgrade only sets this flag and ends the coroutine, so no countdown
			// starts.
			upgradingIsInProgress = true;
			yield break;
		}

		if (waitingTime > 0f) {
			yield return new WaitForSeconds(waitingTime);
		}
		upgradingIsInProgress = false;
		Singleton<ProductionController>.Instance.stands[0].ChangeState(StandState.Production);
		Singleton<Storehouse>.Instance.appearance.CreateNewSubassemblyStarted();
		float time = 0.05f;
		float timeToEnd = GetTimeOfPreparingRawMaterial()
						/ OfflineIncomeManager.timeScale
						* Singleton<Bonuses>.Instance.GetReduceTimeOfProductPreparationInStorehouse()
						* Singleton<QuickUpgrades>.Instance.GetUpgrade(QuickUpgradeType.StorehouseWorkTime, false, false);
		// Only a fresh countdown takes the full duration; a resumed one keeps its saved remainder,
		// while progress is still measured against the newly computed timeToEnd.
		if (data.timeLeft <= 0f)
			data.timeLeft = timeToEnd;
		while (data.timeLeft >= 0f)
		{
			// Each 0.05-second tick subtracts 0.05 × timeScale. The loop exits only once timeLeft
			// drops below zero, which lets the next call start fresh.
			data.timeLeft -= time * OfflineIncomeManager.timeScale;
			float progressPercent = (timeToEnd - data.timeLeft) / timeToEnd * 100f;
			Singleton<Storehouse>.Instance.appearance.storehouseProgressbar.SetValue(progressPercent, false);
			Singleton<Player>.Instance.SaveSubassemblies(data);
			yield return new WaitForSeconds(time);
		}
		Singleton<Storehouse>.Instance.appearance.CreateNewSubassemblyFinished();
		CreateSubassembly();
	}

	private void CreateSubassembly()
	{
		GameObject subassembly = Object.Instantiate(subassemblyPrefab, subassemblyPrefab.transform.position, Quaternion.identity);
		subassembly.transform.SetParent(subassembliesContainer);
		Subassembly subassemblyScript = subassembly.GetComponent<Subassembly>();
		subassemblyScript.data.carInformation = Singleton<Production>.Instance.currentlyManufacturedCar;
		subassemblyScript.MoveToNextWaypoint(false);
		// The counter is saved with the data, so ids stay unique across reloads.
		subassemblyScript.data.id = data.numberOfCreatedSubassemblies;
		data.numberOfCreatedSubassemblies++;
		data.subassemblies.Add(subassemblyScript.data);
		Singleton<Player>.Instance.SaveSubassemblies(data);
		subassembliesGameObjects.Add(subassemblyScript.data.id, subassembly);
	}

	private void CreateSubassembly(SubassemblyData data)
	{
		GameObject subassembly = Instantiate(subassemblyPrefab, subassemblyPrefab.transform.position, Quaternion.identity);
		subassembly.transform.SetParent(subassembliesContainer);
		Subassembly subassemblyScript = subassembly.GetComponent<Subassembly>();
		data.targetWaypoint--;
		subassemblyScript.data = data;
		subassemblyScript.data.carInformation = Singleton<Production>.Instance.GetCarInformation(subassemblyScript.data.carInformation.id);
		subassemblyScript.MoveToNextWaypoint(true);
		subassemblyScript.UpdateSavedAppearanceFullUpgrade();
		subassembliesGameObjects.Add(data.id, subassembly);
	}

	public void RemoveSubassembly(int id)
	{
		// The dictionary indexer throws KeyNotFoundException for an id that was never added or was
		// already removed.
		Object.Destroy(subassembliesGameObjects[id]);
		subassembliesGameObjects.Remove(id);
	}

	public void Save()
	{
		Singleton<Player>.Instance.SaveSubassemblies(data);
	}
}
