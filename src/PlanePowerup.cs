/*
 * A clickable plane powerup that enters at a random screen edge, flies straight to a point on the
 * opposite edge, and pays money when clicked. SetRandomPosition chooses the start and target
 * points and tilts and flips the sprite to match the path. The WaitToHide coroutine then moves the
 * plane toward that target each frame. A click runs OnActivateBonus, which pays the current car's
 * max price scaled by the multiplier and combo, and for the fast variant by an upgrade. A plane
 * with isOneOfManyPlanes set only hides; otherwise PrepareNext is called after a click or once the
 * plane arrives.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class PlanePowerup : DefaultPowerup
{
    public const int minBonusMultiplier = 2;
    public const int maxBonusMultiplier = 15;
    public const float chancesForNotSuperPlaneInManyPlanes = 0.75f;

    private const float planeFlySpeed = 5f;
    private const float superPlaneFlySpeed = 10f;

    /// <summary>
    /// Decides whether this plane calls PrepareNext when it is done, or only hides.
    /// </summary>
    public bool isOneOfManyPlanes;
    
    [SerializeField] private int _bonusMultiplier;
    [SerializeField] private bool _isFastPlane;

    private Vector3 _targetPos;
    private float _flySpeed;

    private void Awake()
    {
        // Name and speed are fixed here from the serialized flag, so changing _isFastPlane after
        // Awake does not change the speed.
        powerupName = _isFastPlane ? "Fast plane" : "Plane";
        _flySpeed = _isFastPlane ? superPlaneFlySpeed : planeFlySpeed;
    }

    protected override void SetRandomPosition()
    {
        // The int overload excludes the max, so this yields 1, 2 or 3. Mapping 1 to 0 leaves 0
        // (left edge), 2 (right edge) or 3 (bottom edge, handled by default), so case 1 is never
        // reached.
        int r = Random.Range(1, 4);
        r = r == 1 ? 0 : r;

        var minX = -11f;
        var maxX = 11f;
        var minY = -8f;
        var maxY = 7f;
        float x, y, targetX, targetY;
        
        switch (r)
        {
            case 0:
                x = minX;
                y = Random.Range(minY, maxY);
                targetX = maxX;
                // The fraction is measured down from the top edge, and the target is picked in the
                // other vertical half. For y = -5 it is 12/15 = 0.8, so targetY falls in [0, 7).
                float distance = (float)(maxY - y) / (maxY - minY);
                if (distance >= 0.5)
                    targetY = Random.Range(0, maxY);
                else
                    targetY = Random.Range(minY, 0);
                ResetFlip();
                RotateHorizontally(y, targetY);
                break;
            case 1:
                x = Random.Range(minX, maxX);
                y = maxY;
                targetY = minY;
                distance = (float)(maxX - x) / (maxX - minX);
                if (distance >= 0.5)
                    targetX = Random.Range(0, maxX);
                else
                    targetX = Random.Range(minX, 0);
                break;
            case 2:
                x = maxX;
                y = Random.Range(minY, maxY);
                targetX = minX;
                distance = (float)(maxY - y) / (maxY - minY);
                if (distance >= 0.5)
                    targetY = Random.Range(0, maxY);
                else
                    targetY = Random.Range(minY, 0);
                FlipHorizontally();
                RotateHorizontally(y, targetY, true);
                break;
            default:
                x = Random.Range(minX, maxX);
                y = minY;
                targetY = maxY;
                // This is the same half-swap applied to x. A start in the left half gets a target
                // in the right half with an unflipped sprite, and the reverse case gets a flipped
                // sprite.
                distance = (float)(maxX - x) / (maxX - minX);
                if (distance >= 0.5)
                {
                    targetX = Random.Range(0, maxX);
                    ResetFlip();
                }
                else
                {
                    targetX = Random.Range(minX, 0);
                    FlipHorizontally();
                }

                RotateVertically(x, targetX);
                break;
        }

        transform.position = new Vector3(x, y);
        _targetPos = new Vector3(targetX, targetY);
    }

    private void RotateVertically(float currentPos, float nextPos, bool reverse = false)
    {
        var upwards = nextPos >= currentPos;
        var minY = -8f;
        var maxY = 7f;
        
        var startRotation = upwards ? -46 : 46;
        int sign;
        if (upwards)
            sign = reverse ? -1 : 1;
        else
            sign = reverse ? 1 : -1;

        var vector = transform.eulerAngles;
        // The tilt is offset from ±46 by the angle whose sides are the full 15-unit height and the
        // horizontal travel. For a travel of 11 that angle is about 53.7°, giving z ≈ 7.7 when
        // nextPos is not below currentPos.
        vector.z = startRotation + sign * (float)(System.Math.Atan2(System.Math.Abs(maxY - minY), System.Math.Abs(nextPos - currentPos)) * 180.0 / System.Math.PI);
        transform.rotation = Quaternion.Euler(vector);
    }
    private void RotateHorizontally(float currentPos, float nextPos, bool reverse = false)
    {
        var forward = nextPos >= currentPos;
        var minX = -11f;
        var maxX = 11f;
        var startRotation = reverse ? 40 : -40;
        int sign;
        if (forward)
            sign = reverse ? -1 : 1;
        else
            sign = reverse ? 1 : -1;

        var vector = transform.eulerAngles;
        // Example on the left edge, going from y = -5 to 5: atan2(10, 22) ≈ 24.4°, so z ≈ -40 +
        // 24.4 = -15.6. From the right edge, reverse mirrors this to about 15.6.
        vector.z = startRotation + sign * (float)(System.Math.Atan2(System.Math.Abs(nextPos - currentPos), System.Math.Abs(maxX - minX)) * 180.0 / System.Math.PI);
        transform.rotation = Quaternion.Euler(vector);
    }
    
    private void ResetFlip()
    {
        var renderer = powerupObject.GetComponent<SpriteRenderer>();
        renderer.flipX = false;
        renderer.flipY = false;
    }

    private void FlipHorizontally()
    {
        var renderer = powerupObject.GetComponent<SpriteRenderer>();
        renderer.flipX = true;
        renderer.flipY = false;
    }

    protected override void OnActivateBonus()
    {
        var carMaxPrice = Production.Instance.currentlyManufacturedCar.MaxPrice();
        
        long addMoney = System.Convert.ToInt64(carMaxPrice * _bonusMultiplier * Combo.Instance.GetMultiplier());

        if (_isFastPlane)
        {
            // The fast plane's payout is scaled again by the SuperPlaneMoney quick upgrade.
            addMoney = System.Convert.ToInt64(addMoney * QuickUpgrades.Instance.GetUpgrade(QuickUpgradeType.SuperPlaneMoney));
        }
        
        Player.AddMoney(addMoney);
        
        EarningsAnimatorManager.Instance.PlayCurrencyEarnAnimation(addMoney, PositionsConverter.GetMousePosition(), CurrencyAnimType.Money, CanvasType.BelowUI);

        if (!isOneOfManyPlanes)
            PrepareNext();
        else
            Hide();

        Sounds.Instance.PlaySound(SoundName.PowerUp);
    }
    
    public void OnClick()
    {
        OnActivateBonus();
    }

    protected override IEnumerator WaitToHide()
    {
        // MoveTowards lands exactly on the target once it is within one step, so this loop ends.
        // At a speed of 5, a 22-unit crossing takes about 4.4 s.
        while (gameObject.transform.position != _targetPos)
        {
            gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, 
                _targetPos, _flySpeed * Time.deltaTime);
            yield return null;
        }

        // On arrival the plane hides first and then a lone plane prepares the next one. The click
        // path calls PrepareNext without Hide.
        Hide();

        if (!isOneOfManyPlanes)
            PrepareNext();
    }
}
