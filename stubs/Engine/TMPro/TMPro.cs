// Stand-in for TextMesh Pro (namespace TMPro): TMP_Text with its text and the font settings the
// game sets, TextMeshProUGUI, TMP_InputField (text, characterLimit, onEndEdit), TMP_FontAsset,
// and the link lookup: textInfo.linkInfo lists the <link="id"> tags of the text, and
// TMP_TextUtilities.FindIntersectingLink finds the link under a screen point, the text being
// laid out on one line across its RectTransform (no glyphs are measured: nothing is drawn).
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_FontAsset : ScriptableObject { }

    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField] protected string m_text = "";

        public virtual string text
        {
            get => m_text;
            set => m_text = value ?? "";
        }

        public TMP_FontAsset font { get; set; }

        public float fontSize { get; set; } = 36f;

        public bool enableAutoSizing { get; set; }

        public bool enableWordWrapping { get; set; } = true;

        /// <summary>What the text holds once its tags are read: the links and the visible characters.</summary>
        public TMP_TextInfo textInfo => TMP_TextInfo.Parse(m_text);
    }

    public class TextMeshProUGUI : TMP_Text { }

    public struct TMP_LinkInfo
    {
        public TMP_Text textComponent;
        public int hashCode;
        public int linkIdFirstCharacterIndex;
        public int linkIdLength;
        public int linkTextfirstCharacterIndex;
        public int linkTextLength;
        internal string linkId;
        internal string linkText;

        public string GetLinkID() => linkId ?? "";

    }

    public class TMP_TextInfo
    {
        private static readonly Regex Tag = new Regex("<(/?)([a-zA-Z]+)(?:=(?:\"([^\"]*)\"|([^>]*)))?[^>]*>");

        public TMP_LinkInfo[] linkInfo = Array.Empty<TMP_LinkInfo>();

        public int linkCount;

        public int characterCount;

        /// <summary>Reads the rich-text tags: visible characters are counted, links recorded.</summary>
        internal static TMP_TextInfo Parse(string text)
        {
            var info = new TMP_TextInfo();
            var links = new List<TMP_LinkInfo>();
            var visible = new StringBuilder();
            int pos = 0, openLink = -1;
            foreach (Match m in Tag.Matches(text ?? ""))
            {
                visible.Append(text, pos, m.Index - pos);
                pos = m.Index + m.Length;
                if (!m.Groups[2].Value.Equals("link", StringComparison.OrdinalIgnoreCase)) continue;
                if (m.Groups[1].Value.Length == 0)
                {
                    string id = m.Groups[3].Success ? m.Groups[3].Value : m.Groups[4].Value;
                    links.Add(new TMP_LinkInfo
                    {
                        linkId = id,
                        hashCode = id.GetHashCode(),
                        linkIdFirstCharacterIndex = m.Index + m.Value.IndexOf(id, StringComparison.Ordinal),
                        linkIdLength = id.Length,
                        linkTextfirstCharacterIndex = visible.Length,
                    });
                    openLink = links.Count - 1;
                }
                else if (openLink >= 0)
                {
                    TMP_LinkInfo l = links[openLink];
                    l.linkTextLength = visible.Length - l.linkTextfirstCharacterIndex;
                    l.linkText = visible.ToString(l.linkTextfirstCharacterIndex, l.linkTextLength);
                    links[openLink] = l;
                    openLink = -1;
                }
            }
            if (text != null) visible.Append(text, pos, text.Length - pos);
            if (openLink >= 0)
            {
                TMP_LinkInfo l = links[openLink];
                l.linkTextLength = visible.Length - l.linkTextfirstCharacterIndex;
                l.linkText = visible.ToString(l.linkTextfirstCharacterIndex, l.linkTextLength);
                links[openLink] = l;
            }
            info.linkInfo = links.ToArray();
            info.linkCount = links.Count;
            info.characterCount = visible.Length;
            return info;
        }
    }

    public static class TMP_TextUtilities
    {
        /// <summary>
        /// The index in textInfo.linkInfo of the link under the screen point, or -1. The visible
        /// characters share the text's rectangle evenly on one line (a Screen Space Overlay canvas
        /// when the camera is null: world positions are screen pixels).
        /// </summary>
        public static int FindIntersectingLink(TMP_Text text, Vector3 position, Camera camera)
        {
            TMP_TextInfo info = text.textInfo;
            if (info.linkCount == 0 || info.characterCount == 0) return -1;
            RectTransform rt = text.rectTransform;
            Rect r = rt.rect;
            Vector3 min = rt.position + new Vector3(r.x, r.y, 0f);
            Vector3 max = rt.position + new Vector3(r.x + r.width, r.y + r.height, 0f);
            if (camera != null)
            {
                min = camera.WorldToScreenPoint(min);
                max = camera.WorldToScreenPoint(max);
            }
            if (position.x < min.x || position.x >= max.x || position.y < min.y || position.y >= max.y) return -1;
            int character = (int)((position.x - min.x) / (max.x - min.x) * info.characterCount);
            for (int i = 0; i < info.linkCount; i++)
            {
                TMP_LinkInfo l = info.linkInfo[i];
                if (character >= l.linkTextfirstCharacterIndex && character < l.linkTextfirstCharacterIndex + l.linkTextLength)
                    return i;
            }
            return -1;
        }
    }

    public class TMP_InputField : Selectable
    {
        public class SubmitEvent : UnityEvent<string> { }

        [SerializeField] protected string m_Text = "";
        [SerializeField] private int m_CharacterLimit;
        [SerializeField] private SubmitEvent m_OnEndEdit = new SubmitEvent();

        public int characterLimit
        {
            get => m_CharacterLimit;
            set { m_CharacterLimit = Math.Max(0, value); text = m_Text; }
        }

        public string text
        {
            get => m_Text;
            set
            {
                string v = value ?? "";
                if (m_CharacterLimit > 0 && v.Length > m_CharacterLimit) v = v.Substring(0, m_CharacterLimit);
                m_Text = v;
            }
        }

        public SubmitEvent onEndEdit { get => m_OnEndEdit; set => m_OnEndEdit = value; }
    }
}
