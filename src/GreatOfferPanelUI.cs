/*
 * Holds public, Unity-serialized references to an offer panel's texts and purchase button;
 * contains no logic.
 */
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using TMPro;

public class GreatOfferPanelUI : MonoBehaviour
{
    public Text priceCrystals;
    public Text priceBoxes;
    public TextMeshProUGUI amountOfBoxes;
    public TextMeshProUGUI oldPrice;
    public IAPButton buy;
}
