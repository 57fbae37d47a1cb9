/*
 * Turns the content size fitter on at start only when the children, stacked one cell height each,
 * reach or exceed the parent's height.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(GridLayoutGroup))]
[RequireComponent(typeof(ContentSizeFitter))]
[RequireComponent(typeof(RectTransform))]
public class ToggleContentSizeFitter : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Example: with cells 50 high and 4 children the total is 200, and a parent 180 tall means
        // the fitter is enabled.
        GetComponent<ContentSizeFitter>().enabled = GetComponent<GridLayoutGroup>().cellSize.y * transform.childCount >= Mathf.Abs(transform.parent.GetComponent<RectTransform>().rect.height);
    }
}
