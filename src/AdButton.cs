/*
 * Keeps the button clickable only while an ad is available, rechecking on each availability-change
 * event and disabling itself once clicked until the next event.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class AdButton : MonoBehaviour
{
    private Button adButton;

    // Start is called before the first frame update
    void Start()
    {
        adButton = GetComponent<Button>();

        adButton.onClick.AddListener(DisableButton);
        UpdateButton();

        EventManager.AddListener("adAvailabilityChanged", UpdateButton);
    }

    /// <summary>
    /// Unsubscribing stops the event from calling UpdateButton on a destroyed button.
    /// </summary>
    private void OnDestroy() => EventManager.RemoveListener("adAvailabilityChanged", UpdateButton);

    private void UpdateButton() => adButton.interactable = Singleton<Ads>.Instance.IsAdAvailable();

    private void DisableButton() => adButton.interactable = false;
}
