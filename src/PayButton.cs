/*
 * Enables or disables a button by whether the player can afford its price in money or crystals,
 * refreshing either on the matching amount-changed event or by polling in a coroutine. Each
 * refresh also asks a QuickButtons component on the parent, when present, to update.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PayButton : MonoBehaviour, IPointerDownHandler
{
	[HideInInspector]
	public ulong price;

	private PayButtonType type;

	private Button button;

	/// <summary>
	/// Fetches and caches the Button component on first access.
	/// </summary>
	public Button Button
	{
		get
		{
            if (this.button == null)
            {
                this.button = base.GetComponent<Button>();
            }
            return this.button;
		}
	}

	public void SetTypeAndPrice(PayButtonType type, long price)
	{
		this.type = type;
        // A negative price makes Convert throw here, after the type is set but before any listener
        // is added.
        this.price = Convert.ToUInt64(price);
		this.SetInteractable();
        // The listener is taken off before it is added, so repeated calls keep one per currency;
        // SetInteractable checks the currency the button was last set to.
        string eventName = (this.type == PayButtonType.Money) ? "moneyAmountChanged" : "crystalsAmountChanged";
        EventManager.RemoveListener(eventName, this.SetInteractable);
        EventManager.AddListener(eventName, this.SetInteractable);
	}

	private void OnDestroy()
	{
		// Both are removed because the button may have been set to either currency.
		EventManager.RemoveListener("moneyAmountChanged", this.SetInteractable);
		EventManager.RemoveListener("crystalsAmountChanged", this.SetInteractable);
	}

	public void SetInteractable()
	{
		bool interactable;
        if (this.type == PayButtonType.Money)
		{
            interactable = Player.HasEnoughMoney(this.price);
		}
		else
		{
            interactable = Player.HasEnoughCrystals(Convert.ToInt64(this.price));
		}
        this.Button.interactable = interactable;
        QuickButtons quickButtons = this.transform.parent.GetComponent<QuickButtons>();
		if (quickButtons != null)
		{
            quickButtons.UpdateButtons(false);
		}
	}

	public IEnumerator UpdateSetInteractable(PayButtonType type, float delay)
	{
		this.type = type;
		// Unity's overloaded null check ends the loop once this component is destroyed.
		while (this != null)
		{
			this.SetInteractable();
			yield return new WaitForSeconds(delay);
		}
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		// Pointer-down still arrives on a non-interactable button, so an unaffordable crystal
		// price opens the buying panel.
		if (this.type == PayButtonType.Crystals && !this.Button.interactable)
		{
			Singleton<BuyingCrystalsPanel>.Instance.Show();
		}
	}
}
