/*
 * A gnome powerup whose activation runs a coroutine: it plays a crystal earn animation, spawns
 * copies of the powerup object's first child one at a time, then credits the player with
 * _bonusCrystals before hiding and preparing the next spawn. Awake sets the name and spawn
 * positions used by the base class.
 */
using UnityEngine;
using System.Collections;
using System;
using Random = UnityEngine.Random;

public class GnomePowerup : DefaultPowerup
{
	[SerializeField] private int _bonusCrystals;
	private GameObject _currencyObject;

	private GameObject _currency {
		get {
			// Cached on first access; stays null until powerupObject exists, and then uses powerupObject's first
			// child.
			if (_currencyObject == null && powerupObject != null) {
				_currencyObject = powerupObject.transform.GetChild(0).gameObject;
			}
			return _currencyObject;
		}
	}

	/// <summary>
	/// Clones the cached currency child under the same parent and at the same position, then
	/// activates the clone, so each call shows one more crystal.
	/// </summary>
	private void CurrencyAnimation() {

		GameObject currency = Instantiate(_currency);
		Transform referencePoint = _currency.transform;
		currency.transform.SetParent(referencePoint.parent);
		currency.transform.position = referencePoint.position;
		currency.SetActive(true);
	}

	private void Awake() {
		powerupName = "Gnome";
		spawnPoints = PowerupsController.gnomePositions;
	}

	protected override void OnActivateBonus() {

		StartCoroutine(ActivateBonus());
	}

	protected override void OnAboutToHide() {
	}

	private IEnumerator ActivateBonus() {

		Singleton<EarningsAnimatorManager>.Instance.PlayCurrencyEarnAnimation(_bonusCrystals, PositionsConverter.GetMousePosition(), CurrencyAnimType.Crystals, CanvasType.BelowUI);
		powerupObject.GetComponent<Animator>().SetBool("showCrystal", true);

		// With _bonusCrystals = 5 this spawns 4 clones. Zero or negative values skip the loop.
		for (int i = 0; i < _bonusCrystals - 1; i++) {

			// Mathf.Min caps the factor at 1, so for any positive count each step waits 0.025 s; 5
			// crystals take 0.1 s in total.
			yield return new WaitForSeconds(0.025f * Mathf.Min(1, _bonusCrystals));
			CurrencyAnimation();
		}

		// Crystals are credited only after this 1.1 s pause, and Hide and PrepareNext follow 0.3 s
		// later.
		yield return new WaitForSeconds(1.1f);
		Player.AddCrystals(_bonusCrystals, AnalyticsEvents.SourceOfCrystalEarnings.PowerUp);
		yield return new WaitForSeconds(0.3f);
		Hide();
		PrepareNext();

		Singleton<Sounds>.Instance.PlaySound(SoundName.PowerUp);
	}


}
