/*
 * Opens the perks explanation panel through PanelManager, then sets up its scroll rect and
 * rewrites the Information text of each entry under Mask/Content. Each non-empty line is looked up
 * for translation with its first integer swapped for a /1/ placeholder. The number is then put
 * back, and the line is prefixed with a dash. Each entry is padded to at least four lines.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using I2.Loc;

public class ExplanationOfPerksPanel : Singleton<ExplanationOfPerksPanel>
{
    public void ShowPanel()
    {
        PanelManager.Instance.ShowPanel(gameObject, "", Background.MediumToLarge, Panel.ExplanationOfPerks,
            false, null,
            delegate (GameObject panelTmp)
            {
                // Scroll rect & container
                StartCoroutine(PanelManager.Instance.SetScrollRect(Panel.ExplanationOfPerks, panelTmp.transform.Find("Mask").GetComponent<ScrollRect>(), false, false));

                foreach (Transform achievement in panelTmp.transform.Find("Mask/Content"))
                {
                    // Text
                    TextMeshProUGUI information = achievement.transform.Find("Information").GetComponent<TextMeshProUGUI>();

                    // RemoveEmptyEntries drops blank lines, so the padding loop below counts only
                    // lines that hold text.
                    var split = information.text.Split(new char[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
                    var sumTranslation = string.Empty;
                    foreach (var key in split)
                    {
                        int number = 0;

                        // Get the word with the number and convert it into an int
                        var value = key.Split(new char[] { ' ' });
                        bool success = false;
                        foreach (var singleValue in value)
                        {
                            // Only the first space-separated token that parses as an int is used,
                            // so "Gain 5 gold" yields 5 and the lookup key "Gain /1/ gold".
                            success = int.TryParse(singleValue, out number);
                            if (success) { break; }
                        }

                        // Get the translation and replace number with /1/
                        var translation = success ? key.Replace(number.ToString(), "/1/") : key;

                        // Replace /1/ with the number
                        sumTranslation += "- " + LocalizationManager.GetTextTranslation(translation).Replace("/1/", number.ToString()) + "\n";
                    }

                    // Pads short entries with empty lines, so two text lines get two extra
                    // newlines, while four or more get none.
                    for (var i = split.Length; i < 4; i++)
                    {
                        sumTranslation += "\n";
                    }

                    information.text = sumTranslation;
                }
            }, null, null, null, null, false, false, false, true);
    }
}
