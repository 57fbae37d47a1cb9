/*
 * Shows a floating amount label at the mouse position when money is spent or received, taking an
 * instance from a pool on the above-UI canvas. A one-shot flag lets a caller suppress exactly the
 * next call.
 */
using UnityEngine;

public class PaymentAnimation : Singleton<PaymentAnimation> {
	[SerializeField]
	private PaymentAnimationPooledObject _paymentAnimationPrefab;

	private bool _doNotShowNextAnimation;

	Color _spentMoneyColor = Color.red;
	Color _receivedMoneyColor = Color.green;

	public void Show(long amount, string currency, bool spent, float yOffset = 0.0f) {
		// The flag is cleared here, so one DoNotShowNextAnimation call skips only one Show.
		if (_doNotShowNextAnimation) {
			_doNotShowNextAnimation = false;
			return;
		}

		PaymentAnimationPooledObject paymentAnimationPooledObject = _paymentAnimationPrefab.GetPooledInstance<PaymentAnimationPooledObject>(CanvasType.AboveUI);
		Vector3 position = PositionsConverter.GetMousePosition();
		position.y += yOffset;
		paymentAnimationPooledObject.transform.position = position;

		Color color = spent ? _spentMoneyColor : _receivedMoneyColor;

		string amountString = DisplayedAmount.GetDisplayedAmount(amount) + currency;

		paymentAnimationPooledObject.SetText(amountString, color);
	}

	public void DoNotShowNextAnimation() {
		_doNotShowNextAnimation = true;
	}
}
