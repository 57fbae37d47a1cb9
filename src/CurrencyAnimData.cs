/*
 * Works out how many currency images to animate for an amount, either at random or by counting
 * doubling steps.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class CurrencyAnimData
{
    public CurrencyAnimType typeOfAnimation;
    public Sprite sprite;
    public Transform animationDestination;

    public int currencyPerStep;
    public bool hasConstantCurrencyPerStepAmount;
    public int maxCurrencyImages;

    public int GetAnimationImagesCount(long amount)
    {
        if (hasConstantCurrencyPerStepAmount)
        {
            // Unity's integer Range excludes the upper bound, so maxCurrencyImages itself is never
            // returned.
            return Random.Range(currencyPerStep, maxCurrencyImages);
        }

        const int MAX_CURRENCY_ANIMATION_AMOUNT = 1000000;
        amount = Math.Min(amount, MAX_CURRENCY_ANIMATION_AMOUNT);

        int res = 0;
        int perStep = currencyPerStep;
        // With currencyPerStep 10 and amount 70, the steps leave 60, 40, then 0, giving three
        // images.
        while (amount > 0)
        {
            amount -= perStep;
            perStep *= 2;
            res++;

            if (res == maxCurrencyImages)
            {
                return maxCurrencyImages;
            }
        }

        return res;
    }
}
