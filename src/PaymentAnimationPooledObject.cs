/*
 * Pooled object that sets a child text label's string and color, reusing the base pooled reset
 * unchanged.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PaymentAnimationPooledObject : PooledObject
{
    public TextMeshProUGUI Text
    {
        get
        {
            // Searches children on first access, or again if the cached component has been
            // destroyed.
            if (cachedText == null)
            {
                cachedText = GetComponentInChildren<TextMeshProUGUI>();
            }
            return cachedText;
        }
        private set { cachedText = value; }
    }

    private TextMeshProUGUI cachedText;

    public void SetText(string text, Color color)
    {
        Text.text = text;
        Text.color = color;
    }

    public override void ResetObject()
    {
        base.ResetObject();
    }
}
