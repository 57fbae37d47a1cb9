/*
 * Shows a fill-bar image with its time background and hour text, setting how full the bar is.
 */
using UnityEngine.UI;
using UnityEngine;
public class BoxUI : MonoBehaviour
{
    public Image box;
    public GameObject timeBackground;
    public GameObject hourText;

    public void Show(float value = 1f)
    {
        box.gameObject.SetActive(true);
        // The default of 1 draws the bar full; Unity keeps fillAmount between 0 and 1.
        box.fillAmount = value;
        timeBackground.SetActive(true);
        hourText.SetActive(true);
    }
}
