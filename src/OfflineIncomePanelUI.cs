using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds only scene references for the offline income panel; it has no logic, so whatever drives it
/// must assign the button listeners and fill in the money text.
/// </summary>
public class OfflineIncomePanelUI : MonoBehaviour
{
    public GameObject time;                 // Текст времени
    public TextMeshProUGUI money;           // Текст денег
    public Button take;                     // Кнопка забрать
    public Button takeX2;                   // Кнопка умножить на 2
    public List<BoxUI> boxes;
}
