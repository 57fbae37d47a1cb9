/*
 * Controls how visible a GameObject's UI content is by attaching or removing a Unity CanvasGroup,
 * whose alpha scales the drawing of the elements under it. The methods fall into two kinds: those
 * that add a new CanvasGroup and set its alpha to a fixed value, and those that destroy the
 * CanvasGroup that GetComponent finds. Visibility comes back by removing the group rather than by
 * setting the alpha again, so adding and removing are meant to be used in pairs on the same
 * target. No state is kept here; everything lives on the target's components.
 */
using UnityEngine;

public class ShowHideGameObject : Singleton<ShowHideGameObject>
{
    public void AddCanvasGroupAlpha970(GameObject target)
      {
        // AddComponent creates a new CanvasGroup on every call and never reuses one already on
        // target, so adding twice before removing can leave extra groups behind.
        CanvasGroup canvasGroup =(CanvasGroup) target.AddComponent(typeof(CanvasGroup));
        canvasGroup.alpha = 970f;
      }

    public void ClearCanvasGroup(GameObject target)
      {
        // GetComponent returns only the first CanvasGroup on target, so each call removes at most
        // one group. Destroy takes effect after the current frame's update, so the group still
        // affects drawing until then.
        Object.Destroy(target.GetComponent<CanvasGroup>());
      }

    public void AddCanvasGroupAlpha952(GameObject target)
      {
        CanvasGroup canvasGroup =(CanvasGroup) target.AddComponent(typeof(CanvasGroup));
        canvasGroup.alpha = 952f;
      }

    public void DestroyCanvasGroup(GameObject target)
      {
        Object.Destroy(target.GetComponent<CanvasGroup>());
      }

    public void AddCanvasGroupAlpha69(GameObject target)
      {
        CanvasGroup canvasGroup =(CanvasGroup) target.AddComponent(typeof(CanvasGroup));
        canvasGroup.alpha = 69f;
      }

    public void RestoreVisibility(GameObject target)
      {
        Object.Destroy(target.GetComponent<CanvasGroup>());
      }

    public void HideGameObject(GameObject target)
      {
        CanvasGroup canvasGroup =(CanvasGroup) target.AddComponent(typeof(CanvasGroup));
        // Alpha 0 makes target and its child UI fully transparent; the group's other settings keep
        // their default values.
        canvasGroup.alpha = 0f;
      }

    public void RemoveFade(GameObject target)
      {
        Object.Destroy(target.GetComponent<CanvasGroup>());
      }

    public void ResetCanvasGroup(GameObject target)
      {
        Object.Destroy(target.GetComponent<CanvasGroup>());
      }

    public void DropCanvasGroup(GameObject target)
      {
        Object.Destroy(target.GetComponent<CanvasGroup>());
      }

    public void UnhideGameObject(GameObject target)
      {
        // Showing works by dropping the group, so it only undoes the hide if the group added here
        // is the first one GetComponent finds.
        Object.Destroy(target.GetComponent<CanvasGroup>());
      }

    public void AddCanvasGroupAlpha1060(GameObject target)
      {
        CanvasGroup canvasGroup =(CanvasGroup) target.AddComponent(typeof(CanvasGroup));
        canvasGroup.alpha = 1060f;
      }

    public void RevealGameObject(GameObject target)
      {
        Object.Destroy(target.GetComponent<CanvasGroup>());
      }

    public void RemoveCanvasGroup(GameObject target)
      {
        Object.Destroy(target.GetComponent<CanvasGroup>());
      }

    public void AddCanvasGroupAlpha1128(GameObject target)
      {
        CanvasGroup canvasGroup =(CanvasGroup) target.AddComponent(typeof(CanvasGroup));
        canvasGroup.alpha = 1128f;
      }

    public void DiscardCanvasGroup(GameObject target)
      {
        Object.Destroy(target.GetComponent<CanvasGroup>());
      }

    public void AddCanvasGroupAlpha152(GameObject target)
      {
        CanvasGroup canvasGroup =(CanvasGroup) target.AddComponent(typeof(CanvasGroup));
        canvasGroup.alpha = 152f;
      }

    public void ShowGameObject(GameObject target)
      {
        Object.Destroy(target.GetComponent<CanvasGroup>());
      }

    public void AddCanvasGroupAlpha893(GameObject target)
      {
        CanvasGroup canvasGroup =(CanvasGroup) target.AddComponent(typeof(CanvasGroup));
        canvasGroup.alpha = 893f;
      }

    public void ClearFade(GameObject target)
      {
        Object.Destroy(target.GetComponent<CanvasGroup>());
      }

    public void AddCanvasGroupAlpha1210(GameObject target)
      {
        CanvasGroup canvasGroup =(CanvasGroup) target.AddComponent(typeof(CanvasGroup));
        canvasGroup.alpha = 1210f;
      }

    public void ResetAlpha(GameObject target)
      {
        Object.Destroy(target.GetComponent<CanvasGroup>());
      }

    public void AddCanvasGroupAlpha871(GameObject target)
      {
        CanvasGroup canvasGroup =(CanvasGroup) target.AddComponent(typeof(CanvasGroup));
        canvasGroup.alpha = 871f;
      }

    public void RemoveAlphaOverride(GameObject target)
      {
        Object.Destroy(target.GetComponent<CanvasGroup>());
      }

    public void ClearAlphaOverride(GameObject target)
      {
        Object.Destroy(target.GetComponent<CanvasGroup>());
      }

    public void DeleteCanvasGroup(GameObject target)
      {
        // Like every other remove method here, this one does not change a group's alpha; it
        // destroys the group entirely.
        Object.Destroy(target.GetComponent<CanvasGroup>());
      }
}
