/*
 * Builds and refreshes the training panel for one worker. ShowPanel passes InformationInPanel to
 * PanelManager as the fill callback, plus a callback that closes the panel and reopens it for the
 * same worker without animation. InformationInPanel finds child objects by path, fills the worker
 * details and three characteristic bars, and caches arrows, locks and training widgets in fields.
 * It then branches on worker.trains: during training a coroutine refreshes the progress text, the
 * bar and the crystal skip price. Otherwise a Train button is set up. The helpers that read the
 * cached fields only work after InformationInPanel has set them.
 */
using System;
using System.Collections;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TrainingPanel : Singleton<TrainingPanel>
{
	[HideInInspector]
	public int crystalsForSkip;

	private Worker worker;

	private GameObject wagesArrow;

	private GameObject accuracyArrow;

	private GameObject speedArrow;

	private GameObject strengthArrow;

	private GameObject accuracyLockAtStart;

	private GameObject accuracyLockAtHalf;

	private GameObject speedLockAtStart;

	private GameObject speedLockAtHalf;

	private GameObject strengthLockAtStart;

	private GameObject strengthLockAtHalf;

	private GameObject trainingInProgress;

	private GameObject trainingNotInProgress;

	private TextMeshProUGUI trainingProgress;

	private Slider trainingProgressbar;

	private Button watchAd;

	/// <summary>
	/// Full skip price, fetched when the panel is filled during training; it is the upper bound of
	/// crystalsForSkip.
	/// </summary>
	private int skipTrainingCrystals;

	private TextMeshProUGUI currencyButtonText;

	private PayButton currencyPayButton;

	[HideInInspector]
	public float updateTrainingFrequency = 1f;

	public void ShowPanel(Worker worker, bool showAnimation)
	{
		this.worker = worker;
		// The second delegate closes the training panel and reopens it for the stored worker
		// without animation, so the contents are rebuilt.
		Singleton<PanelManager>.Instance.ShowPanel(gameObject, "Szkolenie", Background.Large, Panel.Training, showAnimation, Direction.Left, InformationInPanel, delegate
		{
			Singleton<PanelManager>.Instance.TryToClosePanel(Panel.Training);
			ShowPanel(this.worker, false);
		});
	}

	private void SetSkipCrystalsButtonText(float trainingProgressInPercent)
	{
		// The price scales with the remaining fraction, is rounded up, and is clamped to the range
		// 1 to full price. For example, with 10 crystals and progress 0.25, ceil(7.5) gives 8.
		// Progress 0.99 gives 1, and progress 1 gives 0, which the clamp raises to 1.
		crystalsForSkip = Convert.ToInt32(Mathf.Clamp(Mathf.CeilToInt((1f - trainingProgressInPercent) * (float)skipTrainingCrystals), 1, skipTrainingCrystals));
		currencyButtonText.text = crystalsForSkip + " " + Sprites.crystalsSprite;
		// Keeps the PayButton price equal to the shown amount, so its affordability check matches
		// the label.
		currencyPayButton.price = (ulong)crystalsForSkip;
	}

	private void ShowArrows()
	{
		wagesArrow.SetActive(worker.trainingInformation.trainingEffects.willWagesIncrease);
		accuracyArrow.SetActive(worker.trainingInformation.trainingEffects.willAccuracyIncrease);
		speedArrow.SetActive(worker.trainingInformation.trainingEffects.willSpeedIncrease);
		strengthArrow.SetActive(worker.trainingInformation.trainingEffects.willStrengthIncrease);
	}

	private void HideArrows()
	{
		wagesArrow.SetActive(false);
		accuracyArrow.SetActive(false);
		speedArrow.SetActive(false);
		strengthArrow.SetActive(false);
	}

	/// <summary>
	/// At 0 only the half lock is hidden, at half of the maximum only the start lock, and at the
	/// maximum both. Any other value leaves both locks as they are.
	/// </summary>
	private void HideLocksForCharacteristic(int characteristic, GameObject lockAtStart, GameObject lockAtHalf)
	{
		if (characteristic == 0)
		{
			lockAtHalf.SetActive(false);
		}
		else if (characteristic == Singleton<HumanResources>.Instance.maxTrainingCharacteristicsValue / 2)
		{
			lockAtStart.SetActive(false);
		}
		else if (characteristic == Singleton<HumanResources>.Instance.maxTrainingCharacteristicsValue)
		{
			lockAtHalf.SetActive(false);
			lockAtStart.SetActive(false);
		}
	}

	private void HideLocks()
	{
		HideLocksForCharacteristic(worker.characteristics.maxAccuracy, accuracyLockAtStart, accuracyLockAtHalf);
		HideLocksForCharacteristic(worker.characteristics.maxSpeed, speedLockAtStart, speedLockAtHalf);
		HideLocksForCharacteristic(worker.characteristics.maxStrength, strengthLockAtStart, strengthLockAtHalf);
	}

	private void UpdateProgressbar(GameObject statistics, int characteristic)
	{
		Slider progressbar = statistics.transform.Find("Progressbar").GetComponent<Slider>();
		progressbar.value = (float)characteristic;
		// The End marker is only ever hidden here, so it stays visible only when the bar is full.
		if (progressbar.normalizedValue != 1f)
		{
			progressbar.transform.Find("End").gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// The ref parameters let one lookup fill any of the three arrow and lock field triples.
	/// </summary>
	private void SetFields(GameObject statistics, ref GameObject arrow, ref GameObject lockAtStart, ref GameObject lockAtHalf)
	{
		arrow = statistics.transform.Find("Arrow").gameObject;
		lockAtStart = statistics.transform.Find("Progressbar/Lock at start").gameObject;
		lockAtHalf = statistics.transform.Find("Progressbar/Lock at half").gameObject;
	}

	private void InformationInPanel(GameObject panel)
	{
		panel.transform.Find("Image/Worker image").GetComponent<Image>().sprite = Singleton<HumanResources>.Instance.GetWorkerSprite(worker);
		GameObject workerInformation = panel.transform.Find("Worker information").gameObject;
		workerInformation.transform.Find("Name").GetComponent<Text>().text = worker.name;
		workerInformation.transform.Find("Available training").GetComponent<TextMeshProUGUI>().text = Singleton<HumanResources>.Instance.GetTrainingInformation(worker);
		workerInformation.transform.Find("Perk").GetComponent<TextMeshProUGUI>().text = Singleton<HumanResources>.Instance.GetPerkInformation(worker);
		workerInformation.transform.Find("Wages").GetComponent<TextMeshProUGUI>().text = Singleton<HumanResources>.Instance.GetWagesInformation(worker, false);
		wagesArrow = workerInformation.transform.Find("Arrow").gameObject;
		GameObject accuracy = panel.transform.Find("Accuracy").gameObject;
		UpdateProgressbar(accuracy, worker.characteristics.accuracy);
		SetFields(accuracy, ref accuracyArrow, ref accuracyLockAtStart, ref accuracyLockAtHalf);
		GameObject speed = panel.transform.Find("Speed").gameObject;
		UpdateProgressbar(speed, worker.characteristics.speed);
		SetFields(speed, ref speedArrow, ref speedLockAtStart, ref speedLockAtHalf);
		GameObject strength = panel.transform.Find("Strength").gameObject;
		UpdateProgressbar(strength, worker.characteristics.strength);
		SetFields(strength, ref strengthArrow, ref strengthLockAtStart, ref strengthLockAtHalf);
		trainingInProgress = panel.transform.Find("Training in progress").gameObject;
		trainingProgress = trainingInProgress.transform.Find("Training progress").GetComponent<TextMeshProUGUI>();
		trainingProgressbar = panel.transform.Find("Training in progress/Training progressbar").GetComponent<Slider>();
		trainingNotInProgress = panel.transform.Find("Training not in progress").gameObject;
		// Must run after the three SetFields calls, because it uses the lock fields they assign.
		HideLocks();
		if (worker.trains)
		{
			trainingInProgress.SetActive(true);
			trainingNotInProgress.SetActive(false);
			watchAd = trainingInProgress.transform.Find("Watch ad").GetComponent<Button>();
			watchAd.onClick.AddListener(delegate
			{
				// The ad callback skips the training and reports that an ad was watched.
				Singleton<Ads>.Instance.ShowAd(delegate
				{
					Singleton<HumanResources>.Instance.SkipTrainingWatchAd(worker);
					AnalyticsEvents.EventsManagerMethods.OnAdWasWatched("Zakładka pracownicy - Pomiń szkolenie");
				}, true);
			});
			Button currency = trainingInProgress.transform.Find("Currency").GetComponent<Button>();
			// The skip price depends on how many trainings the worker has already completed.
			skipTrainingCrystals = Singleton<HumanResources>.Instance.GetSkipTrainingPriceInCrystals(worker.trainingInformation.amountOfTrainingCompleted);
			currency.onClick.AddListener(delegate
			{
				Singleton<HumanResources>.Instance.SkipTrainingCrystals(worker);
			});
			currencyButtonText = currency.transform.Find("Text").GetComponent<TextMeshProUGUI>();
			currencyButtonText.text = skipTrainingCrystals + " " + Sprites.crystalsSprite;
			currencyPayButton = currency.gameObject.AddComponent<PayButton>();
			// With progress 0 this sets the full price on both the label and the PayButton before
			// the interactable coroutine starts.
			SetSkipCrystalsButtonText(0f);
			StartCoroutine(currencyPayButton.UpdateSetInteractable(PayButtonType.Crystals, updateTrainingFrequency));
			ShowArrows();
			StartCoroutine(UpdateTrainingProgress());
		}
		else
		{
			HideArrows();
			if (!worker.CanTrain())
			{
				// If the worker cannot train, the whole not-in-progress block is hidden, so no
				// Train button appears.
				trainingNotInProgress.SetActive(false);
			}
			else
			{
				Button train = trainingNotInProgress.transform.Find("Train").GetComponent<Button>();
				train.onClick.AddListener(delegate
				{
					Singleton<HumanResources>.Instance.StartTraining(worker);
				});
				// The label combines the translated text with the duration of the next training in
				// square brackets.
				train.transform.Find("Text").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation("Szkól") + " " + DisplayedLeftTime.WithSquareBrackets(Singleton<HumanResources>.Instance.GetTrainingTime(worker.trainingInformation.amountOfTrainingCompleted));
				// The button is enabled only while the worker still has available training and can
				// train.
				train.interactable = worker.availableTraining > 0 && worker.CanTrain();
			}
		}
	}

	private IEnumerator UpdateTrainingProgress()
	{
		// The loop ends, and the coroutine with it, once worker.trains turns false.
		while (worker.trains)
		{
			float trainingTime = (float)(worker.trainingInformation.endDate - worker.trainingInformation.startDate).TotalSeconds;
			float trainingTimeLeft = Singleton<HumanResources>.Instance.GetTrainingTimeLeft(worker);
			trainingProgress.text = Singleton<HumanResources>.Instance.GetTrainingText(trainingTimeLeft);
			// Fraction of the training already done. For example, a 600-second training with 150
			// seconds left gives (600 - 150) / 600 = 0.75.
			float trainingProgressInPercent = (trainingTime - trainingTimeLeft) / trainingTime;
			SetSkipCrystalsButtonText(trainingProgressInPercent);
			trainingProgressbar.value = trainingProgressInPercent;
			// Waits updateTrainingFrequency seconds before the next refresh.
			yield return new WaitForSeconds(updateTrainingFrequency);
		}
	}
}
