/*
 * Keeps a six-slot daily reward table in the player's saved data, with slot times set one offset
 * apart, starting from the evening time that PeriodOfTime gives. Start loads the saved table, or
 * builds a new one if none exists or the last slot's time is a day or more past. CollectReward
 * collects the first collectable slot, starts a fresh table once the final slot is collected, and
 * then refreshes slot states, rebuilding the table when more than one slot is collectable. Each
 * rebuild and state update is saved through Player.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class DailyLogin : Singleton<DailyLogin> {

	[HideInInspector]
	public DateTime nearestTimeWhenPlayerCanCollectReward;

	private DailyLoginData data;

	/// <summary>
	/// Must stay 6, since SetPrices writes indices 0 to 5.
	/// </summary>
	private int rewardsCount = 6;
	private readonly WaitForSeconds waitForClosePanel = new WaitForSeconds(3.5f);
	/// <summary>
	/// Spacing in days between slots: 1 normally, or 0.00075 when the Testing flag is set.
	/// </summary>
	private double daysOffset;

	private void Start() {
		if (Singleton<Player>.Instance.dailyLoginData == null) {
			AddNewDataToRewardsTable(false);
		} else {
			data = Singleton<Player>.Instance.dailyLoginData;

			// The table is stale once its last slot's time is a full day past, so it is rebuilt
			// with slot 0 one offset earlier.
			if ((Player.DateTimeUtcNow() - data.rewards.Last().nearestTimeWhenPlayerCanCollectReward).TotalDays >= 1) {
				AddNewDataToRewardsTable(true);
			}
		}

		UpdateNearestTimeAfterPlayerCanAcceptReward();
	}

	public void UpdateNearestTimeAfterPlayerCanAcceptReward(bool refreshPanel = true) {
		// Picks the first slot where WillCanCollect is true, then the first slot already in
		// CanCollect, and falls back to slot 0.
		var desiredReward = rewards[0];

		if (rewards.Any(r => r.WillCanCollect())) {
			DailyLoginReward firstRewardThatWillCanCollect = rewards.First(r => r.WillCanCollect());
			desiredReward = firstRewardThatWillCanCollect;
		} else if (rewards.Any(r => r.state == RewardState.CanCollect)) {
			DailyLoginReward firstRewardWithStateCanCollect = rewards.First(r => r.state == RewardState.CanCollect);	
			desiredReward = firstRewardWithStateCanCollect;
		}

		nearestTimeWhenPlayerCanCollectReward = desiredReward.nearestTimeWhenPlayerCanCollectReward;

		// A time that has already passed moves one day ahead, so the panel countdown gets a later
		// time.
		if (nearestTimeWhenPlayerCanCollectReward < Player.DateTimeUtcNow()) {
			nearestTimeWhenPlayerCanCollectReward = nearestTimeWhenPlayerCanCollectReward.AddDays(1);
		}

		if (refreshPanel) {
			StartCoroutine(Singleton<DailyLoginPanel>.Instance.Refresh((float)((nearestTimeWhenPlayerCanCollectReward - Player.DateTimeUtcNow()).TotalSeconds)));
		}
	}

	public double GetTimeInSecondsWhenPlayerCanCollectReward() {
		// Recomputes the time without starting a panel refresh.
		UpdateNearestTimeAfterPlayerCanAcceptReward(false);

		return (nearestTimeWhenPlayerCanCollectReward - Player.DateTimeUtcNow()).TotalSeconds;
	}

	public void AddNewDataToRewardsTable(bool shiftRewardsTableBy1Day, DateTime timeWhenToShowAllTicks = new DateTime()) {
		daysOffset = 1;

		if (Singleton<Testing>.Instance != null && Singleton<Testing>.Instance.dailyLoginShorterTime) {
			daysOffset = 0.00075;
		}

		this.data = new DailyLoginData() { 
			rewards = new DailyLoginReward[rewardsCount], 
			timeWhenToShowAllTicks = timeWhenToShowAllTicks
		};

		// Slot i is slot 0 plus i offsets, so with offset 1, slot 5 falls five days after slot 0.
		for (int i = 0; i < rewardsCount; ++i) {
			rewards[i] = new DailyLoginReward();

			if (i == 0) {
				rewards[i].nearestTimeWhenPlayerCanCollectReward = PeriodOfTime.GetEveningDateTime();

				if (shiftRewardsTableBy1Day) {
					rewards[i].nearestTimeWhenPlayerCanCollectReward = rewards[i].nearestTimeWhenPlayerCanCollectReward.AddDays(-daysOffset);
				}
			} else {
				rewards[i].nearestTimeWhenPlayerCanCollectReward = rewards[i-1].nearestTimeWhenPlayerCanCollectReward.AddDays(daysOffset);
			}
		}

		SetPrices(rewards);

		Singleton<Player>.Instance.SaveDailyLogin(this.data);
	}

	public void CollectReward() {
		foreach (var reward in rewards) {
			if (reward.state == RewardState.CanCollect) {
				reward.Collect();
				StartCoroutine(ClosePanel());
				break;
			}
		}

		// After the final slot is collected, a fresh table starts, and AllRewardsWereCollected
		// stays true until one day after the old last slot.
		if (FinalRewardWasCollected()) {
			var last = rewards.Last();
			AddNewDataToRewardsTable(false, last.nearestTimeWhenPlayerCanCollectReward.AddDays(1));
		}

		UpdateDataInRewardsTable();
		Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.DailyLogin);
	}

	private IEnumerator ClosePanel() {
		yield return waitForClosePanel;

		Singleton<PanelManager>.Instance.TryToClosePanel(Panel.DailyLogin);
	}

	public void UpdateDataInRewardsTable() {
		for (int i = 0; i < rewardsCount; ++i) {
			if (rewards[i].CanCollect()) {
				rewards[i].SetState(RewardState.CanCollect);
			}
		}

		// More than one collectable slot means a day was skipped, so the cycle restarts with slot
		// 0 collectable.
		if (RewardWasNotCollectedInTime()) {
			AddNewDataToRewardsTable(true);
			rewards[0].SetState(RewardState.CanCollect);
		}

		Singleton<Player>.Instance.SaveDailyLogin(data);
	}

	public bool CanRewardBeCollected() {
		return rewards.Any((reward) => reward.state == RewardState.CanCollect);
	}

	public bool AllRewardsWereCollected() => data.timeWhenToShowAllTicks > DateTime.UtcNow;

	public bool FinalRewardWasCollected() => rewards[rewards.Length - 1].state == RewardState.Collected;

	public DailyLoginReward[] rewards => data.rewards;

	bool RewardWasNotCollectedInTime() => rewards.Count((reward) => reward.state == RewardState.CanCollect) > 1;

	/// <summary>
	/// Each slot gets one prize, a money multiplier or crystals, set by its index.
	/// </summary>
	public static void SetPrices(DailyLoginReward[] rewards) {
		rewards[0].moneyPrizeMultiplier = 1;
		rewards[1].moneyPrizeMultiplier = 2;
		rewards[2].crystalsPrize = 25;
		rewards[3].moneyPrizeMultiplier = 3;
		rewards[4].moneyPrizeMultiplier = 4;
		rewards[5].crystalsPrize = 100;
	}
}
