/*
 * Holds serialized references to a free-text container, an ad crystals offer and its wait-time
 * label.
 */
using UnityEngine;
using TMPro;

public class BuyingCrystalsPanelUI : MonoBehaviour {
    public GameObject freeTextContainer;
    public CrystalsOfferUI adOffer;
    public TextMeshProUGUI adOfferWaitTime;
}
