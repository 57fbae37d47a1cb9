/*
 * Tracks a combo bonus that rises five percent per AddPercent call, up to an upgrade- and
 * bonus-dependent cap, and exposes it as a multiplier. A coroutine polls every 0.05 seconds,
 * draining a fill bar over stepTime seconds and resetting the percent once that long passes
 * without AddPercent.
 */
using System;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Combo : Singleton<Combo>
{
	[SerializeField]
	private Image timeLeft;

	[SerializeField]
	private TextMeshProUGUI percentText;

	private int percent;

	private DateTime lastTime;

	private readonly WaitForSeconds wait = new WaitForSeconds(0.05f);

	private const int stepPercent = 5;

	private float stepTime
	{
		get
		{
			return 60f + Singleton<QuickUpgrades>.Instance.GetUpgrade(QuickUpgradeType.ComboTime, false, false);
		}
	}

	private int maxPercent
	{
		get
		{
			// With zero upgrade and bonus values the cap is 250, giving a multiplier of 3.5.
			return Convert.ToInt32(250f + Singleton<QuickUpgrades>.Instance.GetUpgrade(QuickUpgradeType.ComboMultiplier, false, false)) + Singleton<Bonuses>.Instance.GetComboMultiplier();
		}
	}

	private void Start()
	{
		StartCoroutine(UpdateTimeLeft());
	}

	private float GetPercent()
	{
		if (percent > maxPercent)
		{
			return maxPercent;
		}
		return percent;
	}

	public float GetMultiplier()
	{
		return 1f + GetPercent() / 100f;
	}

	public void UpdatePercent()
	{
		percentText.text = ((percent > 0) ? GetPercent().ToString() : "0") + "%";
	}

	public void AddPercent()
	{
		// The timer restarts even at the cap, so capped combos stay alive.
		lastTime = Player.DateTimeUtcNow();
		if (percent >= maxPercent)
		{
			return;
		}
		// A cap not divisible by five can be overshot; GetPercent clamps what is reported.
		percent += stepPercent;
		UpdatePercent();
	}

	private IEnumerator UpdateTimeLeft()
	{
		while (true)
		{
			float num = (float)(Player.DateTimeUtcNow() - lastTime).TotalSeconds;
			timeLeft.fillAmount = 1f - num / stepTime;
			if (num >= stepTime)
			{
				percent = 0;
				UpdatePercent();
			}
			yield return wait;
		}
	}
}
