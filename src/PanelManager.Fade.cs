using UnityEngine;
using System.Collections;

///Manages panels in the game.
///This class uses a singleton pattern which guarantees it will be recreated when the scene starts without having to be placed manually
public partial class PanelManager : Singleton<PanelManager>
{
    /// <summary>
    /// Fades the panel.
    /// </summary>
    /// <returns>The panel.</returns>
    /// <param name="animator">The animator component on the panel object</param>
    /// <param name="fade">The fade flag; when false, the panel is rescaled between the two animator updates.</param>
    public IEnumerator FadePanel(Animator animator,bool fade)
    {
        // Each step checks for null again because the panel object may be destroyed while the
        // coroutine waits between frames.
        if (animator != null) animator.SetBool(Constants.ANIM_FADE, false);
        // Wait one frame so the animator applies the parameter before the rescale or final update.
        yield return null;
        if(!fade) {
            // Rescaling happens only when not fading, and is followed by one more frame wait.
            if (animator != null) animator.transform.localScale = Vector3.one;
            yield return null;
        }
        if (animator != null) animator.SetBool(Constants.ANIM_FADE, fade);
    }
}
