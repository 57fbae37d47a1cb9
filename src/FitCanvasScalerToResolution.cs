/*
 * Once, at Start, sets the canvas scaler's width/height match from the screen's aspect ratio
 * relative to 16:9, clamped to 0.85–1.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(CanvasScaler))]
public class FitCanvasScalerToResolution : MonoBehaviour
{
    private CanvasScaler thisCanvasScaler;
    float min = 0.85f;
    float max = 1;
    float autoX = (16.0f / 9.0f);

    void Start()
    {
        thisCanvasScaler = GetComponent<CanvasScaler>();
        float deviceWidth = (float)Screen.width / Screen.height;
        // For example, 16:9 gives 1.0, so the match is 1. A 4:3 screen gives 0.75, which is
        // clamped to 0.85.
        float coefficient = deviceWidth / autoX;
        thisCanvasScaler.matchWidthOrHeight = Mathf.Clamp(coefficient, min, max);
    }
}
