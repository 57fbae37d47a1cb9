/*
 * Shows a congratulations panel through PanelManager, filling its Information text by
 * CongratulationsType and wiring its OK button to close that panel. The text is built inside the
 * setup callback given to PanelManager, which also receives the optional close handler, and a
 * sound plays once the panel is requested.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using I2.Loc;
using Utils;
using TMPro;
using UnityEngine.UI;

/// <summary>
/// Всевозможные поздравления с разными событиями, выдачей бонусов и т.п.
/// </summary>
public class Congratulations : Singleton<Congratulations>
{
    public void ShowPanel(CongratulationsType type, UnityAction onClose = null, UnityAction onClick = null,
        bool fromRight = false)
    {
        var panel = Panel.Congratulations;

        PanelManager.Instance.ShowPanel(gameObject, string.Empty, Background.MediumOrange, panel,
            true, Direction.Left, o =>
            {
                // Any type without a case leaves the Information text empty.
                var text = string.Empty;

                switch (type)
                {
                    case CongratulationsType.WholeProductionLine:
                        text = LocalizationManager.GetTextTranslation("Wybudowałeś całą linię produkcyjną!");
                        break;
                    case CongratulationsType.CompanyWasEstablished:
                        text = LocalizationManager.GetTextTranslation("Gratuluje, właśnie założyłeś spółkę!");
                        break;
                    case CongratulationsType.ReceivedMoneyAndCrystals:
                        // onClick runs while the text is set up, and only for the two reward
                        // types, not from the OK button.
                        if (onClick != null)
                        {
                            onClick();
                        }
                        // Placeholders are replaced after translation, so each translation must
                        // keep /1/ and /2/; the amounts are fixed at 500000 money and 200
                        // crystals.
                        text = LocalizationManager.GetTextTranslation("Otrzymałeś /1/ oraz /2/").Replace("/1/", 500000L.GetDisplayedAmount() + " " + Sprites.moneySprite).Replace("/2/", 200L.GetDisplayedAmount() + " " + Sprites.crystalsSprite);
                        break;
                    case CongratulationsType.ReceivedCrystals:
                        if (onClick != null)
                        {
                            onClick();
                        }
                        // The amount comes from Notifications and is cast to long to use the same
                        // display formatting.
                        text = LocalizationManager.GetTextTranslation("Otrzymałeś /1/ kryształów").Replace("/1/", (((long) Singleton<Notifications>.Instance.freeCrystalsReward)).GetDisplayedAmount());
                        break;
                }

                o.transform.Find("Information").GetComponent<TextMeshProUGUI>().text = text;

                o.transform.Find("OK button").GetComponent<Button>().onClick.AddListener(() =>
                {
                    Singleton<PanelManager>.Instance.TryToClosePanel(Panel.Congratulations);
                });
            }, null, null, null, () =>
            {
                // The null check lets callers omit onClose.
                if (onClose != null)
                {
                    onClose();
                }
            }, false, false, fromRight, true);

        // The sound plays every time this method runs.
        Singleton<Sounds>.Instance.PlaySound(SoundName.CongratulationsAndAchievement);
    }
}
