/*
 * Holds public references to an image, text labels, a progress slider and a buy button, with no
 * logic of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuickUpgradeUI : MonoBehaviour
{
    public Image image;
    public TMPro.TextMeshProUGUI title;
    public Slider progress;
    public GameObject progressRightEnd;
    public TMPro.TextMeshProUGUI progressDescription;
    public UnityEngine.UI.Button buy;
    public TMPro.TextMeshProUGUI buyText;
}
