/*
 * Makes an orthographic camera show exactly UnitsForWidth world units across, and marks that view
 * in the Scene view. On Awake, which also runs in edit mode, it sets the camera's orthographic
 * size from its aspect ratio. It then stores the view's size and nine reference points.
 * OnDrawGizmos later draws those stored points and a green outline through the corners.
 */
using System;
using UnityEngine;


[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
public sealed class CameraFit : MonoBehaviour
{
    /// <summary>
    /// Set by ComputeResolution; the nine points are the view's corners, edge midpoints and centre,
    /// all at z = 0.
    /// </summary>
    private float width;
    private float height;
    private Vector3 bottomLeft;
    private Vector3 bottomCenter;
    private Vector3 bottomRight;
    private Vector3 middleLeft;
    private Vector3 middleCenter;
    private Vector3 middleRight;
    private Vector3 topLeft;
    private Vector3 topCenter;
    private Vector3 topRight;

    private void Update()
    {
    }

    /// <summary>
    /// Target visible width in world units; it is only applied when ComputeResolution runs from
    /// Awake.
    /// </summary>
    public float UnitsForWidth = 1f;

    public CameraFit()
    {
    }

    private void OnDrawGizmos()
    {
        if (GetComponent<Camera>().orthographic)
        {
            DrawGizmos();
        }
    }

    private void ComputeResolution()
    {
        // Example: UnitsForWidth 10 at aspect 16:9 gives size 10 / 1.778 / 2 = 2.8125, so height =
        // 5.625 and width = 5.625 * 1.778 = 10.
        GetComponent<Camera>().orthographicSize = (1f / GetComponent<Camera>().aspect) * UnitsForWidth / 2f;

        height = 2f * GetComponent<Camera>().orthographicSize;
        width = height * GetComponent<Camera>().aspect;

        // The points are fixed around the camera's x and y at this moment, so later camera moves
        // leave them unchanged.
        float posX = GetComponent<Camera>().transform.position.x;
        float posY = GetComponent<Camera>().transform.position.y;

        float left = posX - width / 2f;
        float right = posX + width / 2f;
        float top = posY + height / 2f;
        float bottom = posY - height / 2f;

        bottomLeft = new Vector3(left, bottom, 0f);
        bottomCenter = new Vector3(posX, bottom, 0f);
        bottomRight = new Vector3(right, bottom, 0f);
        middleLeft = new Vector3(left, posY, 0f);
        middleCenter = new Vector3(posX, posY, 0f);
        middleRight = new Vector3(right, posY, 0f);
        topLeft = new Vector3(left, top, 0f);
        topCenter = new Vector3(posX, top, 0f);
        topRight = new Vector3(right, top, 0f);
    }

    private void Awake()
    {
        try
        {
            // Perspective cameras are left untouched. Any exception is logged with this component
            // as context instead of propagating.
            if (GetComponent<Camera>() && GetComponent<Camera>().orthographic)
            {
                ComputeResolution();
            }
        }
        catch (Exception e)
        {
            Debug.LogException(e, this);
        }
    }

    private void DrawGizmos()
    {
        // Uses the points from the last ComputeResolution call, or zero vectors if it has not run.
        Gizmos.DrawIcon(bottomLeft, "point.png", false);
        Gizmos.DrawIcon(bottomCenter, "point.png", false);
        Gizmos.DrawIcon(bottomRight, "point.png", false);
        Gizmos.DrawIcon(middleLeft, "point.png", false);
        Gizmos.DrawIcon(middleCenter, "point.png", false);
        Gizmos.DrawIcon(middleRight, "point.png", false);
        Gizmos.DrawIcon(topLeft, "point.png", false);
        Gizmos.DrawIcon(topCenter, "point.png", false);
        Gizmos.DrawIcon(topRight, "point.png", false);

        Gizmos.color = Color.green;
        Gizmos.DrawLine(bottomLeft, bottomRight);
        Gizmos.DrawLine(bottomRight, topRight);
        Gizmos.DrawLine(topRight, topLeft);
        Gizmos.DrawLine(topLeft, bottomLeft);
    }
}
