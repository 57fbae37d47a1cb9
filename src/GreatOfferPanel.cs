/*
 * Opens the offer panel through PanelManager and fills its UI once the panel is created. The old
 * price is the sum of the two price labels, and the box count depends on the RawMaterials state. A
 * completed purchase goes to GreatOffer, and the panel closes one frame later.
 */
using DG.Tweening;
using System.Collections;
using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;

public class GreatOfferPanel : MonoBehaviour
{
    private const string _testPrice = "10,00 zł";

    public void ShowPanel()
    {
        Singleton<PanelManager>.Instance.ShowPanel(gameObject, "Super oferta", Background.MediumWithLines, Panel.GreatOffer, true, Direction.Left, delegate (GameObject go)
        {
            GreatOfferPanelUI offerUI = go.GetComponent<GreatOfferPanelUI>();
            // In the Windows editor both labels parse as 10, so the old price shows 20.
            offerUI.oldPrice.text = DisplayedAmount.Get(GetPrice(offerUI.priceCrystals.text) + GetPrice(offerUI.priceBoxes.text));
            // Shows 9 boxes when the state is 0, otherwise 8.
            offerUI.amountOfBoxes.text = (9 - ((Singleton<RawMaterials>.Instance.GetState() != 0) ? 1 : 0)).ToString();
            ((UnityEngine.Events.UnityEvent<Product>)(object)offerUI.buy.onPurchaseComplete).AddListener(delegate (Product product)
            {
                Singleton<GreatOffer>.Instance.Buy(product);
                StartCoroutine(Close());
            });
        }, null, null, null, null, false, false, false, true);
    }

    private float GetPrice(string textPrice)
    {
        // In the Windows editor the label text is ignored and the constant is parsed instead.
        string priceText = ((Application.platform == RuntimePlatform.WindowsEditor) ? _testPrice : textPrice);
        priceText = priceText.Trim();
        for (int i = 0; i < priceText.Length; i++)
        {
            if (!IsCharPartOfPrice(priceText[i]))
            {
                priceText = priceText.Remove(i, 1);
                // Stepping back rechecks the character that shifted into position i.
                i--;
            }
        }
        // "10,00 zł" becomes "10,00", then "10.00", which parses as 10 under the invariant
        // culture.
        return float.Parse(priceText.Replace(",", "."), CultureInfo.InvariantCulture);
    }

    private bool IsCharPartOfPrice(char c)
    {
        // Punctuation keeps decimal commas and dots, while letters, spaces and currency symbols
        // are removed.
        return char.IsDigit(c) || char.IsPunctuation(c);
    }

    private IEnumerator Close()
    {
        // Waiting one frame lets the purchase callback finish before the panel closes.
        yield return null;
        Singleton<PanelManager>.Instance.TryToClosePanel(Panel.GreatOffer);
    }
}
