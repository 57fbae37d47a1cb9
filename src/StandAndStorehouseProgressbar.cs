/*
 * Drives a UI progress bar. SetValue shows a 0–100 value as the fill and a percent label.
 * StartAnimation spawns a smoke effect under the container for 2 seconds and shows the pressed
 * sprites; a coroutine restores the normal sprites after 0.125 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class StandAndStorehouseProgressbar : MonoBehaviour
{
    public Image fillImage;
    public Image buttonImage;
    public TextMeshProUGUI percentText;
    
    public Sprite fillSpriteNormal;
    public Sprite fillSpritePressed;
    public Sprite buttonSpriteNormal;
    public Sprite buttonSpritePressed;
    
    public GameObject animationsContainer;
    
    public void NormalSprites()
    {
        fillImage.sprite = fillSpriteNormal;
        buttonImage.sprite = buttonSpriteNormal;
    }
    public void StartAnimation()
    {
        GameObject animation =  Instantiate(Resources.Load("Animations/Smoke"), animationsContainer.transform) as GameObject;
        float animationTime = 2f;
        float spriteChangeTime = 0.125f;
        fillImage.sprite = fillSpritePressed;
        buttonImage.sprite = buttonSpritePressed;
        // The pressed sprites set above stay only until this coroutine waits 0.125 seconds and
        // calls NormalSprites.
        StartCoroutine(ChangeSprites(spriteChangeTime));
        Destroy(animation, animationTime);
    }

    public void SetValue(float value, bool percentIncreaseMode = false)
    {
        // Value is on a 0–100 scale, so 45 gives a fill of 0.45.
        fillImage.fillAmount = value / 100f;
        // Increase mode keeps one decimal with no cap (12.34 shows "12.3%"); otherwise the value
        // is rounded and capped at 100 (100.6 shows "100%").
        percentText.text = percentIncreaseMode ? value.ToString("0.0") + "%" : Mathf.Min(100, Mathf.RoundToInt(value)) + "%";
    }

    IEnumerator ChangeSprites(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        NormalSprites();
    }
}
