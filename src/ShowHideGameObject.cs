using UnityEngine;

/// <summary>
/// Hiding works by adding a CanvasGroup and removing it again, so every Add method pairs with one
/// of the many remove methods. Those remove methods are interchangeable.
/// </summary>
public class ShowHideGameObject : Singleton<ShowHideGameObject>
{
    public void AddCanvasGroupAlpha970(GameObject A)
      {
        CanvasGroup canvasGroup =(CanvasGroup) A.AddComponent(typeof(CanvasGroup));
        canvasGroup.alpha = 970f;
      }

    public void ClearCanvasGroup(GameObject A)
      {
        // Object.Destroy is deferred to the end of the frame. A GetComponent call later in the
        // same frame still finds this group.
        Object.Destroy((Object) A.GetComponent<CanvasGroup>());
      }

    public void AddCanvasGroupAlpha952(GameObject A)
      {
        CanvasGroup canvasGroup =(CanvasGroup) A.AddComponent(typeof(CanvasGroup));
        canvasGroup.alpha = 952f;
      }

    public void DestroyCanvasGroup(GameObject A)
      {
        Object.Destroy((Object) A.GetComponent<CanvasGroup>());
      }

    public void AddCanvasGroupAlpha69(GameObject A)
      {
        CanvasGroup canvasGroup =(CanvasGroup) A.AddComponent(typeof(CanvasGroup));
        canvasGroup.alpha = 69f;
      }

    public void RestoreVisibility(GameObject A)
      {
        Object.Destroy((Object) A.GetComponent<CanvasGroup>());
      }

    /// <summary>
    /// Calling this twice adds a second CanvasGroup. Each remove call deletes only the first group
    /// GetComponent returns, so one remove call may leave the object hidden.
    /// </summary>
    public void HideGameObject(GameObject A)
      {
        CanvasGroup canvasGroup =(CanvasGroup) A.AddComponent(typeof(CanvasGroup));
        // Alpha 0 only hides the object. blocksRaycasts keeps its default of true, so the hidden
        // object can still catch pointer clicks.
        canvasGroup.alpha = 0f;
      }

    public void RemoveFade(GameObject A)
      {
        Object.Destroy((Object) A.GetComponent<CanvasGroup>());
      }

    public void ResetCanvasGroup(GameObject A)
      {
        Object.Destroy((Object) A.GetComponent<CanvasGroup>());
      }

    public void DropCanvasGroup(GameObject A)
      {
        Object.Destroy((Object) A.GetComponent<CanvasGroup>());
      }

    /// <summary>
    /// If the object never got a group, GetComponent yields null and that null is passed to
    /// Destroy.
    /// </summary>
    public void UnhideGameObject(GameObject A)
      {
        Object.Destroy((Object) A.GetComponent<CanvasGroup>());
      }

    public void AddCanvasGroupAlpha1060(GameObject A)
      {
        CanvasGroup canvasGroup =(CanvasGroup) A.AddComponent(typeof(CanvasGroup));
        canvasGroup.alpha = 1060f;
      }

    public void RevealGameObject(GameObject A)
      {
        Object.Destroy((Object) A.GetComponent<CanvasGroup>());
      }

    public void RemoveCanvasGroup(GameObject A)
      {
        Object.Destroy((Object) A.GetComponent<CanvasGroup>());
      }

    public void AddCanvasGroupAlpha1128(GameObject A)
      {
        CanvasGroup canvasGroup =(CanvasGroup) A.AddComponent(typeof(CanvasGroup));
        canvasGroup.alpha = 1128f;
      }

    public void DiscardCanvasGroup(GameObject A)
      {
        Object.Destroy((Object) A.GetComponent<CanvasGroup>());
      }

    public void AddCanvasGroupAlpha152(GameObject A)
      {
        CanvasGroup canvasGroup =(CanvasGroup) A.AddComponent(typeof(CanvasGroup));
        canvasGroup.alpha = 152f;
      }

    /// <summary>
    /// Making the object visible relies on no other CanvasGroup being on it besides the one added
    /// by these helpers. Removing a group that was set up elsewhere also drops its settings.
    /// </summary>
    public void ShowGameObject(GameObject A)
      {
        Object.Destroy((Object) A.GetComponent<CanvasGroup>());
      }

    public void AddCanvasGroupAlpha893(GameObject A)
      {
        CanvasGroup canvasGroup =(CanvasGroup) A.AddComponent(typeof(CanvasGroup));
        canvasGroup.alpha = 893f;
      }

    public void ClearFade(GameObject A)
      {
        Object.Destroy((Object) A.GetComponent<CanvasGroup>());
      }

    public void AddCanvasGroupAlpha1210(GameObject A)
      {
        CanvasGroup canvasGroup =(CanvasGroup) A.AddComponent(typeof(CanvasGroup));
        canvasGroup.alpha = 1210f;
      }

    public void ResetAlpha(GameObject A)
      {
        Object.Destroy((Object) A.GetComponent<CanvasGroup>());
      }

    public void AddCanvasGroupAlpha871(GameObject A)
      {
        CanvasGroup canvasGroup =(CanvasGroup) A.AddComponent(typeof(CanvasGroup));
        canvasGroup.alpha = 871f;
      }

    public void RemoveAlphaOverride(GameObject A)
      {
        Object.Destroy((Object) A.GetComponent<CanvasGroup>());
      }

    public void ClearAlphaOverride(GameObject A)
      {
        Object.Destroy((Object) A.GetComponent<CanvasGroup>());
      }

    public void DeleteCanvasGroup(GameObject A)
      {
        Object.Destroy((Object) A.GetComponent<CanvasGroup>());
      }
}
