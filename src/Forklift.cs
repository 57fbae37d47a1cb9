/*
 * Drives a forklift from its start point to a route end chosen by storehouse level, drops a box
 * there and lowers it, then reverses home and swaps the boxes back. TryToDrive starts the trip,
 * whose tween completion calls ReachedStorehouse, and DriveBackward's tween ends in
 * HideCarriedBox. Start must capture the box's offset before routeEnd is first moved.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class Forklift : Singleton<Forklift>
{
    public GameObject boxcarriedByForklift;
    public GameObject leftBox;
    public GameObject routeEnd;
    public GameObject routeEndStorehouseLevelLowerThan20;
    public GameObject routeEndStorehouseLevelLowerThan40;
    public GameObject routeEndStorehouseGreaterEqual40;
    private Vector3 startPosition;
    private Vector3 leftBoxPosition;
    private Vector3 leftBoxLoweredPosition;
    private Vector3 leftBoxOffsetFromRouteEnd;
    /// <summary>
    /// Set in DriveForward and cleared only by HideCarriedBox, so calls during a whole round trip
    /// are ignored.
    /// </summary>
    private bool isDriving;
    private float driveSpeed = 0.85f;
    /// <summary>
    /// With SetSpeedBased, 0.03125 units at 0.05 units per second takes 0.625 s, so reversing
    /// (after 0.4 s) starts before lowering ends.
    /// </summary>
    private Vector3 lowerOffset = new Vector3(0f, 0.03125f, 0f);
    private float lowerSpeed = 0.05f;

    private void LowerBox()
    {
        // Snaps back to the raised spot so every drop lowers from the same height.
        leftBox.transform.position = leftBoxPosition;
        leftBox.transform.DOMove(leftBoxLoweredPosition, lowerSpeed).SetSpeedBased().SetEase(Ease.Linear);
        float wait = 0.4f;
        StartCoroutine(DriveBackward(wait));
    }

    private IEnumerator DriveBackward(float wait)
    {
        yield return new WaitForSeconds(wait);
        base.transform.DOMove(startPosition, driveSpeed).SetSpeedBased().SetEase(Ease.InCubic).OnComplete(new TweenCallback(HideCarriedBox));
    }

    public void UpdateRouteEndAndLeftBoxPosition()
    {
        // Uses level + 1: level 18 picks the first end, 19 the second, 39 the third.
        if ((double)Singleton<Storehouse>.Instance.level + 1.0 < 20.0)
        {
            routeEnd.transform.position = routeEndStorehouseLevelLowerThan20.transform.position;
        }
        else if ((double)Singleton<Storehouse>.Instance.level + 1.0 < 40.0)
        {
            routeEnd.transform.position = routeEndStorehouseLevelLowerThan40.transform.position;
        }
        else
        {
            routeEnd.transform.position = routeEndStorehouseGreaterEqual40.transform.position;
        }

        // Keeps the box at the same offset from whichever route end is active.
        leftBoxPosition = routeEnd.transform.position + leftBoxOffsetFromRouteEnd;
        leftBoxLoweredPosition = leftBoxPosition - lowerOffset;
    }

    private void ReachedStorehouse()
    {
        LeaveBox();
        LowerBox();
    }
    private void LeaveBox()
    {
        boxcarriedByForklift.SetActive(false);
        leftBox.SetActive(true);
    }

    private void HideCarriedBox()
    {
        isDriving = false;
        leftBox.SetActive(false);
        boxcarriedByForklift.SetActive(true);
    }
    public void TryToDrive()
    {
        if (!isDriving)
        {
            DriveForward();
        }
    }
    private void DriveForward()
    {
        isDriving = true;
        base.transform.DOMove(routeEnd.transform.position, driveSpeed).SetSpeedBased().SetEase(Ease.OutCubic).OnComplete(new TweenCallback(ReachedStorehouse));
    }
    private void Start()
    {
        startPosition = base.transform.position;
        leftBoxPosition = leftBox.transform.position;
        leftBoxLoweredPosition = leftBoxPosition - lowerOffset;
        // Measured against routeEnd's scene position, before the next call moves it.
        leftBoxOffsetFromRouteEnd = leftBoxPosition - routeEnd.transform.position;
        UpdateRouteEndAndLeftBoxPosition();
    }
}
