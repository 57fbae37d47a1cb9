/*
 * Maps a world-space position linearly onto a RectTransform position. Start places the horizontal
 * bounds of both spaces according to where the screen aspect falls between the CameraSettings
 * minimum and maximum. GetRectTransformPosition then converts a point through the 0-to-1 fractions
 * from GetX and GetY. Results are valid only after Start has set the bounds, since the widths are
 * zero until then.
 */
using UnityEngine;

public class TransformWorldPositionToRectTransformPosition : Singleton<TransformWorldPositionToRectTransformPosition> {

    [HideInInspector]
    public float aspectDiffrence;


    float worldHeight;


    float worldMinY;


    float worldMinX;


    float worldWidth;


    float rectMinX;


    float rectWidth;


    float rectMinY;


    float rectHeight;


    float GetX(Vector3 worldPosition) {

        return (worldPosition.x - worldMinX) / worldWidth;

    }


    void Start() {

        float screenAspect = (float)Screen.width / (float)Screen.height;

        float worldMinXAtMinAspect = -6.7f;

        float worldMinXAtMaxAspect = -8.9f;

        float worldMinXRange = worldMinXAtMaxAspect - worldMinXAtMinAspect;

        float aspectRange = CameraSettings.maxScreenAspect - CameraSettings.minScreenAspect;

        // This is 0 at the minimum aspect and 1 at the maximum, and it is not clamped, so other
        // aspects extrapolate. For example, 0.5 gives worldMinX = -6.7 + 0.5 × -2.2 = -7.8.
        aspectDiffrence = (screenAspect - CameraSettings.minScreenAspect) / aspectRange;

        worldMinX = worldMinXAtMinAspect + aspectDiffrence * worldMinXRange;

        // Both spaces are symmetric about zero, so each extent is twice the minimum's magnitude.
        worldWidth = Mathf.Abs(worldMinX) * 2f;

        worldMinY = -5f;

        worldHeight = Mathf.Abs(worldMinY) * 2f;

        float rectMinXAtMinAspect = -332f;

        float rectMinXAtMaxAspect = -465f;

        float rectMinXRange = rectMinXAtMaxAspect - rectMinXAtMinAspect;

        rectMinX = rectMinXAtMinAspect + aspectDiffrence * rectMinXRange;

        rectWidth = Mathf.Abs(rectMinX) * 2f;

        rectMinY = -281f;

        rectHeight = Mathf.Abs(rectMinY) * 2f;

    }


    public Vector3 GetRectTransformPosition(Vector3 worldPosition) {

        float x = rectMinX + GetX(worldPosition) * rectWidth;

        float y = rectMinY + GetY(worldPosition) * rectHeight;

        return new Vector3(x, y, 0f);

    }


    float GetY(Vector3 worldPosition) {

        return (worldPosition.y - worldMinY) / worldHeight;

    }

}
