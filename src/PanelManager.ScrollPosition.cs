/*
 * Coroutines that set a ScrollRect's vertical scroll position one frame later or at once, either
 * to a given value or to the value stored on the panel's active container, which can first be
 * reset to the top.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public partial class PanelManager : Singleton<PanelManager>
{
	private IEnumerator RestoreScrollPosition(Panel panel, ScrollRect scrollRect, bool waitOneFrame, bool resetPosition)
	{
		// First throws if no active container has this panel type.
		PanelContainer panelContainer = activePanelContainers.First((PanelContainer container) => container.type == panel);
		panelContainer.scrollRect = scrollRect;
		if (waitOneFrame)
		{
			yield return null;
		}
		if (resetPosition)
		{
			// In Unity, a vertical normalized position of 1 is the top.
			panelContainer.verticalNormalizedPosition = 1f;
		}
		scrollRect.verticalNormalizedPosition = panelContainer.verticalNormalizedPosition;
	}

	private IEnumerator ApplyScrollPositionNextFrame(float verticalPosition, ScrollRect scrollRect)
	{
		yield return null;
		scrollRect.verticalNormalizedPosition = verticalPosition;
	}
}
