/*
 * Shows three quick-buy buttons for a stand's materials. One buys exactly what the stand still
 * lacks to build a subassembly, one buys five times the requirement, and one buys fifteen times.
 * Each refresh recomputes the amounts and prices from the storehouse and rewires the click
 * handlers, and the panel hides itself once nothing is missing.
 */
using UnityEngine;
using UnityEngine.UI;
public class QuickButtons : MonoBehaviour {
	public Button buttonLow;
	public Button buttonMedium;
	public Button buttonHigh;
	public Text buttonLowText;
	public Text buttonMediumText;
	public Text buttonHighText;
	public Stand stand;

	public void UpdateButtons (bool showPrices) {
		// Inactive panels are skipped, which is why Show activates the object before updating.
		if (gameObject.activeInHierarchy) {
			int materialsOnStand = Storehouse.Instance.GetMaterialsOnStand (stand.number);
			int missingMaterials = stand.materialsRequiredToBuildSubassembly - materialsOnStand;
			if (missingMaterials <= 0)
				Hide ();
			else {
				// For example, with a requirement of 4 and 1 already on the stand, the buttons
				// offer 3, 20 and 60.
				int mediumAmount = stand.materialsRequiredToBuildSubassembly * 5;
				int highAmount = mediumAmount * 3;
				UpdateButton (missingMaterials, buttonLow, buttonLowText, showPrices);
				UpdateButton (mediumAmount, buttonMedium, buttonMediumText, showPrices);
				UpdateButton (highAmount, buttonHigh, buttonHighText, showPrices);
			}
		}
	}

	public void Hide () {
		gameObject.SetActive (false);
	}

	public void Show () {
		gameObject.SetActive (true);
		UpdateButtons (true);
	}

	private void UpdateButton (int amount, Button button, Text buttonText, bool showPrice) {
		var materialsAmount = amount;
		buttonText.text = materialsAmount.ToString ();
		// Clearing the listeners first stops repeated updates from stacking several purchases on
		// one click.
		button.onClick.RemoveAllListeners ();
		int price = Storehouse.Instance.GetPriceForBuyingMaterials (stand.number, materialsAmount, false);
		if (showPrice) {
			PayButton payButton = button.gameObject.GetComponent<PayButton> ();
			if (payButton == null)
				payButton = button.gameObject.AddComponent<PayButton> ();
			payButton.SetTypeAndPrice (PayButtonType.Money, price);
		}
		button.onClick.AddListener (() => {
			// A static storehouse flag gates each purchase, and the price captured when the button
			// was updated is the one charged.
			if (Storehouse.canAddMaterialsWithQuickButton) {
				Storehouse.Instance.StartUpdateCanAddMaterialsWitQuickButton ();
				Storehouse.Instance.AddRawMaterialsToStand (stand.number, materialsAmount, price);
				Tutorial.Instance.TryToHide (TutorialStep.BuildingOfStand1);
			}
		});
	}
}
