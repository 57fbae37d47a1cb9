/*
 * Pooled UI image whose sprite can be swapped; the Image is fetched lazily and cached on first
 * access.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class CurrencyAnimationImage : PooledObject
{
    Image currencyImage;
    /// <summary>
    /// RequireComponent ensures GetComponent finds an Image, so the cached value is non-null after
    /// first use.
    /// </summary>
    public Image CurrencyImage { get => currencyImage == null ? (currencyImage = GetComponent<Image>()) : currencyImage; private set => currencyImage = value; }


    public void SetSprite(Sprite sprite)
    {
        CurrencyImage.sprite = sprite;
    }


    public override void ResetObject()
    {
        base.ResetObject();
    }

}
