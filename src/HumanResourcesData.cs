using System;
using System.Collections.Generic;

/// <summary>
/// Класс должен потом сохраняться/загружаться в Json, поэтому не допускается использовать static методы и прочие методы/поля для работы (инициализация полей допускается)
/// Часть игровых данных, связанных с сотрудниками
/// </summary>
public class HumanResourcesData
{
    /// <summary>
    /// работники, которые нанялись в компанию
    /// </summary>
    public List<Worker> employedWorkers = new List<Worker>();

    /// <summary>
    /// Сколько уже выплачено заработной платы
    /// </summary>
    public ulong alreadyPaidWages;
    /// <summary>
    /// Работники, которые могут наняться в компанию
    /// </summary>
    public List<Worker> notEmployedWorkers = new List<Worker>();

    /// <summary>
    /// для анимации с индикатором (когда оповещаем о появлении новых работников)
    /// </summary>
    public List<int> workersForWhomFlashAnimationWasShown = new List<int>(); // коллекция с ID работников, которым была показана анимация 

    /// <summary>
    /// время, когда появится оповещение о возможном найме новых работников
    /// </summary>
    public DateTime timeWhenNewWorkerOffersWillAppear = new DateTime(); // время, когда появятся новые офферы
}
