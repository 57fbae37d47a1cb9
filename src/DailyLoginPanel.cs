/*
 * Keeps the daily-login reward panel in step with the DailyLogin singleton. Show refreshes the
 * reward data and gives PanelManager two callbacks: FillFilledPanel binds each reward to its slot
 * and wires the collect button, and ReopenPanel closes the panel and shows it again. Refresh runs
 * once from Start. FillFilledPanel stores the countdown text that UpdateAppearance then rewrites
 * every interval.
 */
using System.Collections;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class DailyLoginPanel : Singleton<DailyLoginPanel>
{
	public Animator menuPulseAnimator;

	private TextMeshProUGUI infoText;

	/// <summary>
	/// Seconds between countdown text updates in UpdateAppearance.
	/// </summary>
	private float checkForCollectButtonAppearanceInterval = 1f;

	private Animator collectAnimator;

	/// <summary>
	/// Bool parameter name used by both the menu animator and the collect button animator.
	/// </summary>
	private string animationName = "Pulse";

	private void StartOrStopMenuPulseAnimation(bool animated)
	{
		menuPulseAnimator.SetBool(animationName, animated);
	}

	private void StartOrStopCollectButtonPulseAnimation(bool animated)
	{
		collectAnimator.SetBool(animationName, animated);
	}

	public void Show(bool soundEffect, bool toggleSwitch = false)
	{
		Singleton<DailyLogin>.Instance.UpdateDataInRewardsTable();
		Singleton<PanelManager>.Instance.ShowPanel(base.gameObject, "Codzienne logowanie", Background.MediumNavyBlue, Panel.DailyLogin, soundEffect, Direction.Right, FillFilledPanel, ReopenPanel, null, null, null, false, true, toggleSwitch, soundEffect);
		// Opening the panel always turns the menu pulse off.
		StartOrStopMenuPulseAnimation(false);
	}

	private void ReopenPanel(GameObject panel)
	{
		Singleton<PanelManager>.Instance.TryToClosePanel(Panel.DailyLogin);
		Show(false, false);
	}

	private void FillFilledPanel(GameObject panel)
	{
		DailyLoginReward[] rewards = Singleton<DailyLogin>.Instance.rewards;
		// Rewards are matched to children of "Rewards" by index, so that object needs at least as
		// many children as the array has entries, or GetChild throws.
		for (int i = 0; i < rewards.Length; i++)
		{
			rewards[i].frame = panel.transform.Find("Rewards").GetChild(i).Find("Frame")
				.gameObject;
			rewards[i].tick = panel.transform.Find("Rewards").GetChild(i).Find("Collected")
				.gameObject;
			if (rewards[i].IsRewardMoney())
			{
				panel.transform.Find("Rewards").GetChild(i).Find("Reward")
					.GetComponent<TextMeshProUGUI>()
					.text = DisplayedAmount.GetDisplayedAmount(rewards[i].Money());
			}
			rewards[i].UpdateAppearance();
		}
		infoText = panel.transform.Find("Time to collection").GetComponent<TextMeshProUGUI>();
		Button collectButton = panel.transform.Find("Collect").GetComponent<Button>();
		bool canCollect = Singleton<DailyLogin>.Instance.CanRewardBeCollected();
		collectButton.interactable = canCollect;
		// The listener is taken off before it is added, since Refresh and ReopenPanel both lead
		// back here.
		collectButton.onClick.RemoveListener(Singleton<DailyLogin>.Instance.CollectReward);
		collectButton.onClick.AddListener(Singleton<DailyLogin>.Instance.CollectReward);
		collectAnimator = collectButton.GetComponent<Animator>();
		// The button pulses only while it is interactable.
		StartOrStopCollectButtonPulseAnimation(canCollect);
		Singleton<DailyLogin>.Instance.UpdateNearestTimeAfterPlayerCanAcceptReward(true);
		StartCoroutine(UpdateAppearance());
	}

	private void Start()
	{
		StartCoroutine(Refresh(0f));
	}

	public IEnumerator Refresh(float checkingIntrvalInSeconds)
	{
		yield return new WaitForSeconds(checkingIntrvalInSeconds);
		Singleton<DailyLogin>.Instance.UpdateDataInRewardsTable();
		// A visible panel is refreshed in place; a hidden one opens by itself, with sound, only
		// when a reward can be collected.
		if (Singleton<PanelManager>.Instance.IsPanelVisible(Panel.DailyLogin))
		{
			Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.DailyLogin);
		}
		else if (Singleton<DailyLogin>.Instance.CanRewardBeCollected() && !Singleton<PanelManager>.Instance.IsPanelVisible(Panel.DailyLogin))
		{
			Show(true, true);
		}
	}

	private IEnumerator UpdateAppearance()
	{
		// Unity objects compare equal to null once destroyed, so the loop also ends when the
		// panel's text is destroyed.
		while (infoText != null)
		{
			// The remaining time is the gap to the next collectable moment, in seconds: a moment
			// 90 seconds ahead passes 90 to the formatter.
			infoText.text = LocalizationManager.GetTextTranslation("Czas do odbioru:") + " " + DisplayedLeftTime.WithoutSquareBracketsAndWithoutZeros((float)(Singleton<DailyLogin>.Instance.nearestTimeWhenPlayerCanCollectReward - Player.DateTimeUtcNow()).TotalSeconds);
			yield return new WaitForSeconds(checkForCollectButtonAppearanceInterval);
		}
	}
}
