/*
 * Fills an info panel with a kite or roe powerup's icon and translated bonus text, then shows it.
 * The isOpened flag keeps a later Show from overwriting it until Close clears the flag. Disabling
 * the panel destroys its object.
 */
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PowerupInfoPanel : MonoBehaviour
{
    public Image currentIcon;
    public TextMeshProUGUI bonus;
    private bool isOpened;
    public void Show(KitePowerup powerup)
    {
        if (this.isOpened)
        {
            return;
        }
        this.isOpened = true;
        this.currentIcon.sprite = powerup.icon;
        this.bonus.text = LocalizationManager.GetTextTranslation(powerup.bonusDescription);
        base.gameObject.SetActive(true);
    }

    public void Show(RoePowerup powerup)
    {
        if (this.isOpened)
        {
            return;
        }
        this.isOpened = true;
        this.currentIcon.sprite = powerup.icon;
        this.bonus.text = LocalizationManager.GetTextTranslation(powerup.bonusDescription);
        base.gameObject.SetActive(true);
    }

    public void Close()
    {
        // Only clears the flag; it neither hides nor destroys the panel.
        this.isOpened = false;
    }

    private void OnDisable()
    {
        Destroy(base.gameObject);
    }
}
