using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Панель для анимирования панелей магазина.
/// </summary>
public class PanelAnimation : Singleton<PanelAnimation>
{
    /// <summary>
    /// Дистанция, на которое будет перемещаться панель.
    /// </summary>>
    public float distance = 1200f;

    /// <summary>
    /// Скорость передвижения панели.
    /// </summary>
    public float speed = 2.3f;

    
    /// <summary>
    /// Анимация перемещения панелей.
    /// </summary>>
    /// <param name="exitPanel">Панель, которую нужно закрыть.</param>
    /// <param name="showedPanel">Панель, которую нужно открыть.</param>
    /// <param name="direction">Направление сдвига. Если Null - слайд вверх.</param>
    /// <param name="callback">Дейстиве, вызываемое по окончании перемещения панели.</param>
    /// <returns>Течение времени</returns>
    public IEnumerator Animation(GameObject exitPanel, GameObject showedPanel, Direction? direction, UnityAction callback = null)
    {
        RectTransform exitPanelRectTransform = exitPanel.GetComponent<RectTransform>();
        RectTransform showedPanelRectTransform = showedPanel.GetComponent<RectTransform>();

        // Один из горизонтальных сдвигов
        bool isHorizontalShift = direction == Direction.Left || direction == Direction.Right;

        // Смещение панели
        float distance = this.distance;

        // Сдвиг вверх меньше
        if (!isHorizontalShift)
        {
            // An upward slide covers half the distance. With 1200 the panels start at y = -600 and
            // end at y = 0.
            distance /= 2;
        }

        // Панели смещаются в начальную позицию
        if (isHorizontalShift)
        { 
            float directionMultiplier = direction == Direction.Left ? -1 : 1;

            // Both panels start from the same point and get the same position every frame, so the
            // exit panel moves with the shown one. For Right with distance 1200 both start at x =
            // 1200 and end at x = 0. For Left they start at x = -1200 and end at x = 0.
            exitPanelRectTransform.anchoredPosition = new Vector2(directionMultiplier * distance,
                showedPanelRectTransform.anchoredPosition.y);
            
            showedPanelRectTransform.anchoredPosition = new Vector2(directionMultiplier * distance,
                showedPanelRectTransform.anchoredPosition.y);
        }
        else
        {
            exitPanelRectTransform.anchoredPosition = new Vector2(showedPanelRectTransform.anchoredPosition.x,
                -distance);
            
            showedPanelRectTransform.anchoredPosition = new Vector2(showedPanelRectTransform.anchoredPosition.x,
                -distance);
        }
        
        
        // Позиция выдвигаемой панели
        Vector2 exitendingPosition = showedPanelRectTransform.anchoredPosition;
        
        // Конечная позиция открытой панели
        Vector2 endingPosition = showedPanelRectTransform.anchoredPosition +
                                 (isHorizontalShift
                                     ? new Vector2((direction == Direction.Left ? 1 : -1) * distance, 0)
                                     : new Vector2(0, distance));

        float timeCounter = 0;

        while (timeCounter <= 1)
        {
            // If the shown panel is destroyed mid-way, the coroutine stops here and the callback
            // is never invoked.
            if (WasPanelClosed(showedPanelRectTransform)) yield break;
            
            // Плавно перемещаем панели
            Vector2 positionToSet = Vector2.Lerp(exitendingPosition, endingPosition, timeCounter);

            exitPanelRectTransform.anchoredPosition = positionToSet;
            showedPanelRectTransform.anchoredPosition = positionToSet;

            yield return null;

            // This is added after the frame yield, so with speed 2.3 the slide lasts about 0.43 s
            // whatever the frame rate.
            timeCounter += Time.deltaTime * speed;
        }

        // The loop exits once the counter passes 1, so its last Lerp may stop short of the end.
        // This snaps both panels exactly into place.
        if (!WasPanelClosed(showedPanelRectTransform))
        {
            Vector2 positionToSet = endingPosition;
            
            exitPanelRectTransform.anchoredPosition = positionToSet;
            showedPanelRectTransform.anchoredPosition = positionToSet;
        }

        // This runs after the loop finishes normally, even if the panel was destroyed after the
        // last check inside the loop.
        callback?.Invoke();
    }

    /// <summary>
    /// Проверка, была ли панель закрыта (уничтожена).
    /// </summary>
    /// <param name="rectTransform">Трансформ панели.</param>
    /// <returns>True, если панели больше нет.</returns>
    private bool WasPanelClosed(RectTransform rectTransform)
    {
        // Unity's overloaded == also returns true for a destroyed object, not only for a null
        // reference.
        return rectTransform == null;
    }
}
