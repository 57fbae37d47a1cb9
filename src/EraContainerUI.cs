/*
 * Groups an era text label with a list of QuickUpgradeUI entries.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using TMPro;

public class EraContainerUI : MonoBehaviour
{
    public TextMeshProUGUI era;
    public List<QuickUpgradeUI> upgrades;
}
