/*
 * Holds scene references for a quick upgrade panel and picks the era container prefab that fits an
 * era's upgrade count.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class QuickUpgradePanelUI : MonoBehaviour
{
	public Button piggybank;
	public TextMeshProUGUI piggybankText;
	public GameObject eraContainer4UpgradesPrefab;
	public GameObject eraContainer5UpgradesPrefab;
	public GameObject eraContainer6UpgradesPrefab;
	public GameObject eraContainersParent;
	public ScrollRect scrollRect;
	public GameObject safe;

	public GameObject GetEraContainer(int upgradesCount)
	{
		switch(upgradesCount)
		{
			case 4:
				return eraContainer4UpgradesPrefab;
			case 5:
				return eraContainer5UpgradesPrefab;
			case 6:
				return eraContainer6UpgradesPrefab;
		}

		// Only counts of 4, 5 or 6 have a prefab; any other count, including zero, throws.
		throw new Exception("Correct era container was not found.");
	}
}
