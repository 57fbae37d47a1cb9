/*
 * Exposes the watch-ad button that ExpressLinePanel wires to play an ad.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ExpressLinePanelUI : MonoBehaviour
{
    public Button watchAd;
}
