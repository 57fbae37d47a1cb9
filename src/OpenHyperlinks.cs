/*
 * Builds underlined TextMeshPro link markup and, on a click, opens the URL stored as the ID of the
 * link under the mouse.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

public class OpenHyperlinks : MonoBehaviour, IPointerClickHandler
{
    public static string termsAndConditionsUrl = "http://studio.example/terms";

    public static string privacyPolicyUrl = "http://studio.example/privacy_policy";

    public static string GetLink(string linkUrl, string name)
    {
        // The URL itself becomes the link ID, which OnPointerClick later hands to
        // Application.OpenURL.
        return "<u><link=\"" + linkUrl + "\">" + name + "</link></u>";
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        int linkIndex = TMP_TextUtilities.FindIntersectingLink(GetComponent<TextMeshProUGUI>(), Input.mousePosition, null);
        // -1 means the pointer hit no link, so clicks on plain text are ignored.
        if (linkIndex != -1)
        {
            TMP_LinkInfo linkInfo = GetComponent<TMP_Text>().textInfo.linkInfo[linkIndex];
            Application.OpenURL(linkInfo.GetLinkID());
        }
    }
}
