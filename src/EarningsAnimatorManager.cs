/*
 * Turns a currency amount into a staggered stream of pooled icons that fly along a curved path to
 * a destination set for each currency type, and credits tap bonuses as money. A public call starts
 * a coroutine that looks up the animation data for the currency type and asks it how many icons
 * the amount needs. The coroutine then spawns one icon every 0.1 seconds. Each icon's old tweens
 * are stopped when it is taken from the pool, and it returns itself to the pool when its
 * 1.5-second path finishes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class EarningsAnimatorManager : Singleton<EarningsAnimatorManager> {
    [SerializeField] private CurrencyAnimationImage _currencyAnimationImagePrefab;
    [SerializeField] private List<CurrencyAnimData>_currencyAnimDataList;

    /// <summary>
    /// Scales prices down to income, so a price of 25000 yields 250.
    /// </summary>
    private readonly float _priceMultiplier = 0.01f;
    private readonly float _animationDuration = 1.5f;
    private readonly WaitForSeconds _distBetweenIcons = new WaitForSeconds(0.1f);
    private readonly float _startXOffsetDelta = 75f;

    private CurrencyAnimationImage GetCurrencyAnimationImageFromPool(Vector2 startPos, Sprite sprite, CanvasType canvasType) {
        CurrencyAnimationImage   image = _currencyAnimationImagePrefab.GetPooledInstance<CurrencyAnimationImage>(canvasType);
        image.transform.position = startPos;
        image.SetSprite(sprite);
        // Stops tweens still running on a reused pooled instance, so they don't fight the new
        // path.
        image.transform.DOKill();
        return image;
    }

    public void PlayCurrencyEarnAnimation(long currencyIncome, Vector2 startPos, CurrencyAnimType currencyType, CanvasType canvasType) {
        StartCoroutine(AnimateCurrency(currencyIncome, startPos, currencyType, canvasType));
    }
    
    public void AddTapBonusIncome(long afkIncomeCrystals) {
        // Convert.ToInt64 rounds to the nearest whole number, so a price of 12345 scaled to 123.45
        // gives 123.
        var calculatedAfkIncomeCrystals = Convert.ToInt64(Singleton<CarSeller>.Instance.GetCarOrSubassemblyPrice(afkIncomeCrystals) * _priceMultiplier);
        Player.AddMoney(calculatedAfkIncomeCrystals, _startXOffsetDelta);
        PlayCurrencyEarnAnimation(calculatedAfkIncomeCrystals, PositionsConverter.GetMousePosition(),CurrencyAnimType.Money, CanvasType.BelowUI);
    }

    public long GetDefaultIncome() {
        return Convert.ToInt64(Singleton<Production>.Instance.currentlyManufacturedCar.MinPrice() * _priceMultiplier);
    }

    private IEnumerator AnimateCurrency(long currencyIncome, Vector2 startPos, CurrencyAnimType currencyType, CanvasType canvasType) {
        var data = GetCurrencyData(currencyType);
        var numberOfImages = data.GetAnimationImagesCount(currencyIncome);
        for (int i = 0; i < numberOfImages; i++) {
            SpawnCurrencyIcon(startPos, data, canvasType);
            yield return _distBetweenIcons;
        }
    }

    private void SpawnCurrencyIcon(Vector2 startPos, CurrencyAnimData data, CanvasType canvasType)
    {
        var image = GetCurrencyAnimationImageFromPool(startPos, data.sprite, canvasType);
        CurvedPathAnimation.Animate(image.transform, data.animationDestination, 
            _animationDuration, image.ReturnToPool, 0.2f, Ease.InOutCubic);
         
    }

    /// <summary>
    /// If several entries share a type, the first one in the serialized list wins.
    /// </summary>
    private CurrencyAnimData GetCurrencyData(CurrencyAnimType typeOfAnimation) => 
        _currencyAnimDataList.Where(data => data.typeOfAnimation == typeOfAnimation).FirstOrDefault();
}
