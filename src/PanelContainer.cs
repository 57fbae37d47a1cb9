using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Контейнер для панели.
/// </summary>
[Serializable]
public class PanelContainer
{
    // Тип панели
    public Panel type;

    // Контейнер объектов панели
    public PanelGameObjectsContainer panelGameObjectsContainer;

    // Скролл панели
    public UnityEngine.UI.ScrollRect scrollRect;

    // Обновление данных в панели
    public UnityAction<GameObject> refreshPanel;
    
    // Обновление информации в панели
    public UnityAction<GameObject> refreshInformationInPanel;
    
    // Действие, вызываемое при закрытии панели
    public UnityAction onClosePanel;

    // Вертикальная позиция нормализации скрола в панели
    public float verticalNormalizedPosition = 1;
}
