/*
 * Once at startup, scales the attached GridLayoutGroup's cell width (and optionally its spacing
 * and cell height) by the factor from CameraSettings.GetAspectAbsoluteRange.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;
using System;
using Random = UnityEngine.Random;

[RequireComponent(typeof(GridLayoutGroup))]
public class ChangeCellSizeInGridLayout : MonoBehaviour
{

    public bool changeSpacing;
    public bool changeCellYSize;

    void Start()
    {
        GridLayoutGroup glg = GetComponent<GridLayoutGroup>();

        float d = CameraSettings.GetAspectAbsoluteRange();

        if (changeSpacing)
        {
            glg.spacing *= d;
        }

        float x = glg.cellSize.x * d;
        // Height stays unscaled unless changeCellYSize is set; with factor 1.2, a 100x50 cell
        // becomes 120x50.
        float y = glg.cellSize.y * (changeCellYSize ? d : 1); 

        GetComponent<GridLayoutGroup>().cellSize = new Vector2(x, y);
    }

}
