/*
 * Holds the crystal label and purchase button that PiggyBankPanel fills and listens to.
 */
using UnityEngine;
using TMPro;
using UnityEngine.Purchasing;
using UnityEngine.UI;
public class PiggyBankPanelUI : MonoBehaviour
{
  public TextMeshProUGUI amountOfCrystals;
  public IAPButton buy;
}
