/*
 * Keeps the player's achievement progress. Start takes the data held by Player, or builds the
 * default list when it has none, removes four achievement types and works out which rewards can be
 * collected. Progress comes in through AddAmountToAchievement or SetAmountForAchievement, which
 * both go to AddOrSetAmountForAchievement. That method records the achievement's amount, level and
 * collectable flag, applies the change, passes the earlier values to AchievementsPanel and asks
 * for a save. Save skips any call made within five seconds of the last write.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class Achievements : Singleton<Achievements> {

	[HideInInspector]
	public AchievementsData data;

	#region Achievements functions

	/// <summary>
	/// Starts at its default DateTime value, so the first Save falls far outside the five-second
	/// window and writes.
	/// </summary>
	private DateTime savedTime;
	const double SECONDS_TO_NEXT_SAVE = 5;

	/// <summary>
	/// A skipped call is not queued, so a change is stored only by a later call outside the window.
	/// For example, with a write at 0s, a call at 3s is dropped and a call at 6s writes.
	/// </summary>
	public void Save () {
		if((Player.DateTimeUtcNow()-savedTime).TotalSeconds < SECONDS_TO_NEXT_SAVE)
			return;
		savedTime = Player.DateTimeUtcNow();
		Singleton<Player>.Instance.SaveAchievements(data);
	}
	
	/// <summary>
	/// Returns early once data is set, so AddOrSetAmountForAchievement can call this again without
	/// reloading.
	/// </summary>
	void Start () {
		if(data != null)
			return; 
		data = Singleton<Player>.Instance.achievementsData; 
		if(Singleton<Player>.Instance.achievementsData == null)
			data = new AchievementsData();
		// Data without a list is replaced by the full default list, which is pruned and saved at
		// once.
		if(data.achievements == null) {
			data = GetAchievementsData();
			RemoveSomeAchievements();
			Save();
		} else {
			// Loaded data is pruned as well, so the four types are dropped whichever way the list
			// was obtained.
			RemoveSomeAchievements();
			for(int i = 0; i < data.achievements.Count; i++)
				data.achievements[i].UpdateRewardCanBeCollected();
			// A reward that is already waiting starts the menu pulse animation on the panel.
			if( data.achievements.Any(entry=>entry.rewardCanBeCollected == true) )
				Singleton<AchievementsPanel>.Instance.StartOrStopMenuPulseAnimation (true);
		} 
	}

	/// <summary>
	/// Runs on both Start paths, so these four types are removed even though GetAchievementsData
	/// still creates them.
	/// </summary>
	void RemoveSomeAchievements () {
		RemoveAchievement (AchievementType.JoinCompany);
		RemoveAchievement (AchievementType.Chat);
		RemoveAchievement (AchievementType.CompanyTask);
		RemoveAchievement (AchievementType.Fans);
	}

	/// <summary>
	/// The Any check keeps First from throwing when the type is absent. Only one matching entry is
	/// removed, so a duplicated type would leave one copy behind.
	/// </summary>
	private void RemoveAchievement(AchievementType type) {
		if(data.achievements.Any(entry=>entry.type == type))
			data.achievements.Remove(data.achievements.First(entry=>entry.type == type));
	}	

	/// <summary>
	/// Adds the amount of every entry as a long; an empty list gives 0.
	/// </summary>
	private long GetSumOfAmounts() {
		return data.achievements.Sum(entry=>entry.amount);
	}

	public void AddAmountToAchievement(long amount, AchievementType type) {
		AddOrSetAmountForAchievement(amount, type, true);
	}
	
	/// <summary>
	/// Calls Start when data is still null, so progress can be reported before Unity has run Start.
	/// </summary>
	public void AddOrSetAmountForAchievement(long amount, AchievementType type, bool withOutAction = true) {
		if(data == null)
			Start();
		Achievement achievement = data.achievements.FirstOrDefault(entry=>entry.type == type);
		// These values are taken before the change so the panel can compare the old state with the
		// new one.
		long amountBefore = achievement.amount;
		long levelBefore = achievement.level;
		bool canBeCollectedBefore = achievement.rewardCanBeCollected;
		// withOutAction is passed through unchanged; AddAmountToAchievement sends true and
		// SetAmountForAchievement sends false.
		achievement.AddOrSetAmount(amount, withOutAction);
		Singleton<AchievementsPanel>.Instance.OnAddOrSetAmountForAchievement(amountBefore, levelBefore, achievement, canBeCollectedBefore);
		Save();
	}

	public void SetAmountForAchievement(long amount, AchievementType type) {
		AddOrSetAmountForAchievement(amount, type, false);
	}

	#endregion

	#region Get Data

	/// <summary>
	/// Builds a new default list on each call. In every entry the threshold list and the reward
	/// list have the same length, such as six and six for Tap.
	/// </summary>
	public static AchievementsData GetAchievementsData() {
		AchievementsData data = new AchievementsData ();
		data.achievements = new List<Achievement> ();


		data.achievements.Add(new Achievement(AchievementType.Tap, "Tapnij x razy", new List<long> () {200, 1000, 5000, 25000, 75000, 200000}, new List<int>() {5,10,15,20,30,40}, true, 0));
		// Thresholds such as 10000000000 are larger than the int range, which is why the
		// thresholds are held as long while the rewards stay int.
		data.achievements.Add(new Achievement(AchievementType.Money, "Zbierz x pieniędzy", new List<long> () {100000, 3000000,30000000, 300000000, 10000000000, 100000000000, 1000000000000}, new List<int>() {5,10,15,20,25, 30, 35}, true, 0));
		data.achievements.Add(new Achievement(AchievementType.Fans, "Zbierz x fanów", new List<long> () {200, 3000,20000,250000,1500000,10000000}, new List<int>() {5,10,15,20,25,35}, true, 0));
		data.achievements.Add(new Achievement(AchievementType.Crystals, "Zbierz x kryształów", new List<long> () {100,500,2500,10000,50000,250000}, new List<int>() {5,6,7,8,9,10}, true, 0));
		data.achievements.Add(new Achievement(AchievementType.Achievement, "Zdobądź x osiągnięć", new List<long> () { 5,25,45,70,100,150}, new List<int>() {5,7,10,12,15,20}, true, 0));
		// Ten thresholds of 1, each with a reward of 5.
		data.achievements.Add(new Achievement(AchievementType.Prestige, "Zrób prestiż x razy", new List<long> () {1,1,1,1,1,1,1,1,1,1}, new List<int>() {5,5,5,5,5,5,5,5,5,5}, true, 0));
		data.achievements.Add(new Achievement(AchievementType.DailyLogin, "Odbierz nagrodę dzienną x razy", new List<long> () {1,3,5,7,10,14}, new List<int>() {5,7,10,12,15,20}, true, 0));
		data.achievements.Add(new Achievement(AchievementType.Task, "Wykonaj x zadań", new List<long> () {1,5, 15,35,50,100}, new List<int>() {5,7,10,12,15,20}, true, 0));
		data.achievements.Add(new Achievement(AchievementType.SellCar, "Sprzedaj x samochodów", new List<long> () {10, 200,1000,10000,50000,200000}, new List<int>() {5,10,15,20,30,40}, true, 0));
		data.achievements.Add(new Achievement(AchievementType.PowerUp, "Kliknij x power upów", new List<long> () {5,50,250,500,1000,5000}, new List<int>() {5,10,15,20,30,40}, true, 0));

		// JoinCompany, Chat and CompanyTask, along with Fans above, are built here but removed
		// again by RemoveSomeAchievements.
		data.achievements.Add(new Achievement(AchievementType.JoinCompany, "Dołącz do spółki", new List<long> (){1}, new List<int>() {5}  , true, 0)); 
		data.achievements.Add(new Achievement(AchievementType.Chat, "Napisz coś na czacie", new List<long> () {1}, new List<int>() {1} , true, 0)); 
		data.achievements.Add(new Achievement(AchievementType.IdealWorker, "Wymaksuj pracownika wybitnego", new List<long> () {1} , new List<int>() {15} , true, 0)); 
		data.achievements.Add(new Achievement(AchievementType.IdealCar, "Wyprodukuj idealny samochód", new List<long> () {1}, new List<int>() {10} , true, 0)); 
		data.achievements.Add(new Achievement(AchievementType.DismissWorker, "Zwolnij pracownika", new List<long> () {1}, new List<int>() {1} , true, 0)); 
		data.achievements.Add(new Achievement(AchievementType.EmployWorker, "Posiadaj x pracowników", new List<long> () {15}, new List<int>() {5} , true, 0)); 
		data.achievements.Add(new Achievement(AchievementType.ProductionLine, "Wybuduj całą linię produkcyjną", new List<long> () {5} , new List<int>() {5} , true, 0)); 
		data.achievements.Add(new Achievement(AchievementType.BuildCar, "Zbuduj x samochodów", new List<long> () {20,400,2000,20000,100000,400000}, new List<int>() {5,10,15,20,30,40} , true, 0)); 
		// Storehouse, Stand and Parking are the only entries built with false and 1 instead of
		// true and 0.
		data.achievements.Add(new Achievement(AchievementType.Storehouse, "Posiadaj magazyn na x poziomie", new List<long> () {5,10,20,30,40,49} , new List<int>() {5,10,15,20,30,40} , false, 1)); 
		data.achievements.Add(new Achievement(AchievementType.Stand, "Posiadaj stanowisko na x poziomie", new List<long> () { 2,6,10,15,20,24} , new List<int>() {5,10,15,20,30,40} , false, 1)); 
		data.achievements.Add(new Achievement(AchievementType.Parking, "Posiadaj parking na x poziomie", new List<long> () {5,10,20,30,40,49} , new List<int>() {5,10,15,20,30,40} , false, 1)); 
		data.achievements.Add(new Achievement(AchievementType.CompanyTask, "Weź udział w x zadaniach spółki", new List<long> () {3, 10,30,100,250,1000}, new List<int>() {5,10,15,20,30,40} , true, 0)); 
		data.achievements.Add(new Achievement(AchievementType.TrainingOfWorker, "Przeszkól pracownika x razy", new List<long> () {5,15,20,25,35,40} , new List<int>() {5,7,10,12,15,20} , true, 0)); 
		data.achievements.Add(new Achievement(AchievementType.Days, "Graj x dni (czasu w grze)", new List<long> () { 2,10,25,65,120,365} , new List<int>() {5,10,15,20,30,40} , true, 0)); 
		data.achievements.Add(new Achievement(AchievementType.Salary, "Wydaj na pensję x pieniędzy", new List<long> () {5000, 50000,150000, 300000, 500000, 1000000}, new List<int>() {5,10,15,20,30,40} , true, 0)); 

		return data;
	}

	#endregion	

}
