/*
 * Turns vSync off so the 60 fps target takes effect.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPSInit : MonoBehaviour
{
void Start()
{
QualitySettings.vSyncCount = 0; Application.targetFrameRate = 60;
}
}
