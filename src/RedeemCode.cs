/*
 * Runs a promo-code panel. When the panel manager shows it, the setup callback finds the child
 * widgets by name and wires up the input field and the confirm button. Confirming compares the
 * typed text exactly against a fixed code. A match grants crystals, swaps the input for a
 * confirmation message, plays a sound and saves the reward as collected in the player's code data
 * loaded in Start. A mismatch shows a red localized error.
 */
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RedeemCode : Singleton<RedeemCode>
{
	private TextMeshProUGUI _wrongCodeText;

	private TMP_InputField _inputField;

	private Button _confirmButton;

	private TextMeshProUGUI _confirmationText;

	private bool _isInputFieldEmpty;

	private const int _crystalAmount = 1000;

	private const string _correctCode = "PGA2018";

	private RedeemCodeData _codeData;

	/// <summary>
	/// Passed to PanelManager.ShowPanel as the setup callback. Child names must match the panel
	/// hierarchy exactly, or Find returns null and GetComponent fails.
	/// </summary>
	private void SetupRedeemCodePanel(GameObject panel)
	{
		_wrongCodeText = panel.transform.Find("Enter code").GetComponent<TextMeshProUGUI>();
		_inputField = panel.transform.Find("InputField").GetComponent<TMP_InputField>();
		_inputField.onEndEdit.AddListener(delegate(string arg0)
		{
			OnInputFieldValueChanged(arg0);
		});
		_confirmButton = panel.transform.Find("Confirm").GetComponent<Button>();
		_confirmButton.onClick.AddListener(delegate
		{
			Confirm();
		});
		_confirmationText = panel.transform.Find("You have received crystals").GetComponent<TextMeshProUGUI>();
	}

	private void OnInputFieldValueChanged(string text)
	{
		// The flag is only set after a failed confirm, so once an error has shown, finishing any
		// later edit clears it.
		if (_isInputFieldEmpty)
		{
			_wrongCodeText.text = string.Empty;
		}
	}

	private void Start()
	{
		_codeData = Singleton<Player>.Instance.redeemCodeData;
	}

	private void Confirm()
	{
		// string.Equals here is ordinal and case-sensitive, so a lower-case or space-padded entry
		// fails.
		if (_inputField.text.Equals(_correctCode))
		{
			OnCodeIsCorrect();
			return;
		}
		_isInputFieldEmpty = true;
		_wrongCodeText.text = LocalizationManager.GetTextTranslation("Kod jest nieprawidłowy") + ".";
		_wrongCodeText.color = Color.red;
	}

	private void OnCodeIsCorrect()
	{
		Player.AddCrystals(1000L, AnalyticsEvents.SourceOfCrystalEarnings.RedeemCode);
		_wrongCodeText.gameObject.SetActive(value: false);
		_confirmationText.gameObject.SetActive(value: true);
		// The /1/ placeholder becomes a line break plus the amount, with 1000 formatted using
		// space grouping.
		_confirmationText.text = LocalizationManager.GetTextTranslation("Otrzymałeś /1/ kryształów").Replace("/1/", "\n" + DisplayedAmount.GetDisplayedAmountWithSpaces(1000L));
		_inputField.gameObject.SetActive(value: false);
		_confirmButton.gameObject.SetActive(value: false);
		Singleton<Sounds>.Instance.PlaySound(SoundName.CongratulationsAndAchievement);
		// _codeData must already have been filled by Start before a code is confirmed.
		_codeData.rewardWasCollected = true;
		Singleton<Player>.Instance.SaveRedeemCode(_codeData);
		// Tells the crystal purchase panel that the code reward can no longer be collected.
		Singleton<BuyingCrystalsPanel>.Instance.OnCodeRewardCannotBeCollected();
	}

	public void ShowPanel()
	{
		Singleton<PanelManager>.Instance.ShowPanel(base.gameObject, string.Empty, Background.SmallRectangular, Panel.RedeemCode, false, null, SetupRedeemCodePanel, null, null, null, null, false, false, false, true);
	}

	public bool CanRewardBeCollected()
	{
		return false;
	}
}
