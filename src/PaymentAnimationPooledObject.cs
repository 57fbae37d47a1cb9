using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PaymentAnimationPooledObject : PooledObject
{
    public TextMeshProUGUI Text
    {
        get
        {
            // Looks up the child label once and caches it, so the first read needs a
            // TextMeshProUGUI somewhere under this object.
            if (A == null)
            {
                A = GetComponentInChildren<TextMeshProUGUI>();
            }
            return A;
        }
        private set { A = value; }
    }

    private TextMeshProUGUI A;

    /// <summary>
    /// Colour is applied with the text, so a reused label never keeps the previous payment's
    /// colour.
    /// </summary>
    public void SetText(string A, Color B)
    {
        Text.text = A;
        Text.color = B;
    }

    public override void ResetObject()
    {
        base.ResetObject();
    }
}
