/*
 * Pairs a tutorial step with its message text and an extra animation type, all set once through
 * the constructor.
 */
using UnityEngine;

public class TutorialMessageData {
	public TutorialStep name;
	public string message;
	public AdditionalAnimationType additionalAnimationType;

	public TutorialMessageData(TutorialStep stepName, string messageText, AdditionalAnimationType animationType) {
		name = stepName;
		message = messageText;
		additionalAnimationType = animationType;
	}
}
