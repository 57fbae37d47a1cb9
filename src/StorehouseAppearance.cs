/*
 * Controls how the storehouse looks on screen: its sprite and visible elements for each level, and
 * the temporary UI shown while an upgrade runs. OnStartUpgrading hides the normal graphics and
 * adds an animation. It also starts a coroutine that builds a timer panel and refreshes the
 * remaining time and skip price about once a second until passed time reaches the total.
 * OnFinishUpgrading removes the timer and animation, then restores the graphics for the new level.
 * The timer setup writes skipCrystalsMaxPrice and payButton onto the shared storehouse object,
 * which the pricing code reads afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using AnalyticsEvents;
using I2.Loc;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;

public class StorehouseAppearance : MonoBehaviour
{
	public Storehouse storehouse;

	public GameObject upgradeButton;

	public SpriteRenderer graphicsContainer;

	public GameObject upgradingContainer;

	public GameObject timer;

	public GameObject upgradesContainer;

	public StandAndStorehouseProgressbar storehouseProgressbar;

	public List<GameObject> storehouseElements;

	[HideInInspector]
	public GameObject timerContainer;

	private Text timeLeft;

	private TextMeshProUGUI skipCrystalsText;

	private List<Sprite> storehouseSprites;

	private float refreshInterval = 1f;

	private void Start()
	{
		// Sprites are indexed by level in the order LoadAll returns them, so they must be loaded
		// before any appearance update.
		storehouseSprites = Resources.LoadAll<Sprite>("Sprites/WarehouseMiniatures").ToList();
	}

	private void ShowStorehouseElements()
	{
		for (int i = 0; i < storehouseElements.Count; i++)
		{
			// Elements up to and including the current level are shown: at level 2, indices 0, 1
			// and 2 are active.
			storehouseElements[i].SetActive(i <= storehouse.level);
		}
	}

	public Sprite GetStorehouseSprite(int level)
	{
		// Levels past the loaded sprites reuse the last sprite.
		if (level < storehouseSprites.Count)
		{
			return storehouseSprites[level];
		}
		return storehouseSprites.Last();
	}

	public void UpdateAppearance()
	{
		graphicsContainer.sprite = GetStorehouseSprite(storehouse.level);
		ShowStorehouseElements();
	}

	private IEnumerator UpdateUpgradingUI()
	{
		upgradeButton.SetActive(false);
		InstantiateTimer();
		UpdateUpgradingTimeLeft();
		// After the immediate first refresh, the loop starts half an interval later, then ticks
		// every full interval.
		yield return new WaitForSeconds(refreshInterval / 2f);
		while (storehouse.upgradingTimePassed < storehouse.upgradingTimeInSeconds)
		{
			UpdateUpgradingTimeLeft();
			// Progress is the fraction of upgrade time already passed, from 0 to 1.
			SetSkipCrystalsButtonText(storehouse.upgradingTimePassed / storehouse.upgradingTimeInSeconds);
			yield return new WaitForSeconds(refreshInterval);
		}
	}

	private void InstantiateTimer()
	{
		timerContainer = Object.Instantiate((GameObject)Resources.Load("Build or upgrade timer"), timer.transform);
		TextMeshProUGUI inProgressText = timerContainer.transform.Find("Frame/In progress").GetComponent<TextMeshProUGUI>();
		inProgressText.text = LocalizationManager.GetTextTranslation("Trwa modernizacja:");
		timeLeft = timerContainer.transform.Find("Frame/Time").GetComponent<Text>();
		Button skipButton = timerContainer.transform.Find("Skip currency button").GetComponent<Button>();
		skipButton.onClick.AddListener(storehouse.SkipUpgradeTime);
		skipCrystalsText = skipButton.transform.Find("Skip").GetComponent<TextMeshProUGUI>();
		// The maximum skip price is fixed here from the level at the moment the timer is created.
		storehouse.skipCrystalsMaxPrice = UpgradeTimeAndPrice.Instance.AmountOfCrystalsToSkipUpgradeOfParkingOrStorehouse(storehouse.level + 2);
		// The PayButton is added at runtime, so SetSkipCrystalsButtonText can only run after this
		// line.
		storehouse.payButton = skipButton.gameObject.AddComponent<PayButton>();
		SetSkipCrystalsButtonText(0f);
		StartCoroutine(storehouse.payButton.UpdateSetInteractable(PayButtonType.Crystals, refreshInterval));
		timerContainer.transform.Find("Reduce by 45% button").GetComponent<Button>().onClick.AddListener(delegate
		{
			Ads.Instance.ShowAd(delegate
			{
				storehouse.ReduceUpgradeTime();
				EventsManagerMethods.OnAdWasWatched("Budowanie/rozbudowa magazynu - skróć");
			}, true);
		});
	}

	private void SetSkipCrystalsButtonText(float progress)
	{
		// The price falls linearly with progress and never drops below 1. With a max of 10 and
		// progress 0.25: ceil(0.75 × 10) = 8.
		storehouse.payButton.price = System.Convert.ToUInt64(Mathf.Clamp(Mathf.CeilToInt((1f - progress) * storehouse.skipCrystalsMaxPrice), 1, storehouse.skipCrystalsMaxPrice));
		skipCrystalsText.text = LocalizationManager.GetTextTranslation("Pomiń") + " " + storehouse.payButton.price.ToString() + " " + Sprites.crystalsSprite;
	}

	public void UpdateUpgradingTimeLeft()
	{
		float time = storehouse.upgradingTimeInSeconds - storehouse.upgradingTimePassed;
		// timeLeft stays null until the timer panel exists, so calls made before an upgrade starts
		// do nothing.
		if (timeLeft != null)
		{
			timeLeft.text = DisplayedLeftTime.WithoutSquareBrackets(time);
		}
	}

	public void OnStartUpgrading()
	{
		// StartCoroutine runs the coroutine up to its first yield immediately, so the timer panel
		// exists once this returns.
		StartCoroutine(UpdateUpgradingUI());
		graphicsContainer.gameObject.SetActive(false);
		upgradesContainer.SetActive(false);
		Object.Instantiate((GameObject)Resources.Load("Animations/Upgrading storehouse"), upgradingContainer.transform);
	}

	public void OnFinishUpgrading()
	{
		Object.Destroy(timerContainer);
		graphicsContainer.gameObject.SetActive(true);
		upgradesContainer.SetActive(true);
		UpdateAppearance();
		upgradeButton.SetActive(true);
		// Only the first child is removed; it is the animation added in OnStartUpgrading.
		if (upgradingContainer.transform.childCount > 0)
		{
			Object.Destroy(upgradingContainer.transform.GetChild(0).gameObject);
		}
	}

	public void CreateNewSubassemblyStarted()
	{
		upgradeButton.SetActive(false);
		storehouseProgressbar.gameObject.SetActive(true);
	}

	public void CreateNewSubassemblyFinished()
	{
		// The bar is reset before it is hidden, so the next subassembly starts from zero.
		storehouseProgressbar.SetValue(0f, false);
		storehouseProgressbar.gameObject.SetActive(false);
		upgradeButton.SetActive(true);
	}
}
