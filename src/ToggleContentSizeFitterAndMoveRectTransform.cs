using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
[RequireComponent(typeof(ContentSizeFitter))]
[RequireComponent(typeof(VerticalLayoutGroup))]
public class ToggleContentSizeFitterAndMoveRectTransform : MonoBehaviour
{
    public bool contentSizeFitterEnabled;

    private void Start()
    {
        // Start the coroutine when the script starts running
        StartCoroutine(ToggleAndMove());
    }

    IEnumerator ToggleAndMove()
    {
        // Wait one frame
        yield return null;

        // Toggle the Content Size Fitter
        bool pageFull = IsPageFull();
        // When the items don't fill the parent, the fitter stays on only if
        // contentSizeFitterEnabled is set in the Inspector.
        GetComponent<ContentSizeFitter>().enabled = pageFull || contentSizeFitterEnabled;

        if (!pageFull)
        {
            // Move the Rect Transform
            MoveRectTransformToTop(GetComponent<RectTransform>());
        }


    }
    bool IsPageFull()
    {
        // Calculate the total height of the content
        float spacing = GetComponent<VerticalLayoutGroup>().spacing;
        float contentHeight = 0f;
        // Spacing is added once per child, so the total is one spacing larger than the real gaps
        // between items. Inactive children are counted too.
        foreach (Transform child in transform)
        {
            contentHeight += child.GetComponent<RectTransform>().sizeDelta.y;
            contentHeight += spacing;  // Add the spacing between each child
        }

        // Check if the height of the parent is less than or equal to the content height
        return transform.parent.GetComponent<RectTransform>().rect.height <= contentHeight;
    }

    /// <summary>
    /// Only anchors and pivot change. anchoredPosition is left as it was.
    /// </summary>
    void MoveRectTransformToTop(RectTransform rectTransform)
    {
        // Set the Rect Transform's position to the top of the parent
        rectTransform.anchorMin = new Vector2(0.5f, 1);
        rectTransform.anchorMax = new Vector2(0.5f, 1);
        rectTransform.pivot = new Vector2(0.5f, 1);
    }
}
