/*
 * Plays a press sound when the button's onClick fires, and a disabled-button sound when a pointer
 * click lands on it while it is not interactable. A flag set on onClick and cleared 0.2 seconds
 * later or on enable keeps a click that just went through from also playing the disabled sound.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;

[RequireComponent(typeof(Button), typeof(EventTrigger))]
public class ButtonSound : MonoBehaviour
{
	Button button;
	EventTrigger pointerEvents;
	bool isFuckingShit;
	void Start()
	{
		AddButtonOnClickListener ();
		pointerEvents = GetComponent<EventTrigger>();
		var entryPointerClick = new EventTrigger.Entry { eventID = EventTriggerType.PointerClick, callback = new EventTrigger.TriggerEvent() };
		entryPointerClick.callback.AddListener(OnClick);
		pointerEvents.triggers.Add(entryPointerClick);
	}

	void OnEnable(){
		isFuckingShit = false;
	}

	public void AddButtonOnClickListener(){
		button = GetComponent<Button> ();
		button.onClick.AddListener (FuckingMegaButtonClick);
	}

	void FuckingMegaButtonClick(){
		isFuckingShit = true;
		// An object named "Close button" plays the third sound; any other name plays the second.
		Sounds.Instance.PlaySound (gameObject.name != "Close button" ? SoundName.SecondButtonPressed : SoundName.ThirdButtonPressed);
		// Coroutines cannot start on an inactive object, so if the click deactivated it the flag
		// stays set until OnEnable clears it.
		if( gameObject.activeInHierarchy)
			StartCoroutine(EnableOnClick(0.2f));
	}

	IEnumerator EnableOnClick(float time){
		yield return new WaitForSeconds (time);
		isFuckingShit = false;
	}

	void OnClick(BaseEventData data)
	{
		if (!button.interactable && !isFuckingShit) {
			Sounds.Instance.PlaySound (SoundName.DisabledButtonPressed);
		}
	}
}
