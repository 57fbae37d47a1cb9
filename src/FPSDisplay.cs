/*
 * Smooths unscaled frame time and, every tenth frame, writes a frames-per-second label to the Text
 * on the assigned object; debug mode shows the running average instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPSDisplay : MonoBehaviour
{
    float deltaTime = 0.0f;

    public GameObject fpsPlaceholder;
    string text;
    Text cart;
    float fps;

    bool debugDisplay = false;
    long sample = 0;
    double sampleTotal = 0;

#region Inherited Monobehaviour Functions
void Update()
{
// Each frame moves the average a tenth toward the new time: 0.020 s, then a 0.030 s frame, gives
// 0.021 s.
deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;

        fps = 1.0f / deltaTime;

                sample++;

        if (debugDisplay && deltaTime != 0 ) {
            sampleTotal += fps;
        }

        if ( sample%10 == 0 ) {
            if (debugDisplay)
            {
                text = string.Format("{0:0.0} fps", sampleTotal/sample);
            }
            else
            {
                text = string.Format("{0:0.0} fps", fps);
            }
            cart.text = text;
        }
}

void Start()
{
cart = fpsPlaceholder.GetComponent<Text>();
}
#endregion
}
