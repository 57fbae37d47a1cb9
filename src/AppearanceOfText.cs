/*
 * Restyles lists of UI text elements by recoloring them orange, optionally growing their rect
 * heights and, for legacy text, assigning the shared font. A coroutine fixes a TextMeshPro label's
 * auto-sized font size.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class AppearanceOfText : Singleton<AppearanceOfText>
{
	private static Font legacyFont;

	private static TMP_FontAsset tmpFontAsset;

	public void Color(List<Text> cMons)
	{
		foreach (Text c in cMons)
		{
			c.color = SharedData.ORANGE;
		}
	}

	[DebuggerHidden]
	public IEnumerator DisableAutoSize(TextMeshProUGUI text)
	{
		// Waits one frame so auto-sizing has already chosen a size before it is frozen.
		yield return null;
		text.enableAutoSizing = false;
		float fontSize = text.fontSize;
		// Drops the fraction, then subtracts 2, so 17.8 becomes 15.
		text.fontSize = (int)Math.Truncate(fontSize) - 2;
		text.enableWordWrapping = false;
	}

	public void ResizeAndColor(List<Text> cMons, List<TextMeshProUGUI> bMons)
	{
		// Added to each element's sizeDelta height, widening nothing.
		float addedHeight = 7.5f;
		foreach (Text cMon in cMons)
		{
			cMon.color = SharedData.ORANGE;
			cMon.GetComponent<RectTransform>().sizeDelta += new Vector2(0f, addedHeight);
			cMon.font = legacyFont;
		}
		foreach (TextMeshProUGUI bMon in bMons)
		{
			bMon.color = SharedData.ORANGE;
			bMon.GetComponent<RectTransform>().sizeDelta += new Vector2(0f, addedHeight);
		}
	}
}
