/*
 * Abstract Unity component declaring what a concrete powerup must supply. Only Prepare is public;
 * the show, hide, positioning, timing and animation steps are protected abstract hooks for
 * subclasses to implement.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class Powerup : MonoBehaviour {
    /// <summary>
    /// Stays public for code but is hidden from the Inspector.
    /// </summary>
    [HideInInspector]
    public string powerupName;
    public string powerupId;

    /// <summary>
    /// These protected fields can still be set in the Inspector because of SerializeField.
    /// </summary>
    [SerializeField]
    protected int displayDuration;
    [SerializeField]
    protected int frequencyMin;
    [SerializeField]
    protected int frequencyMax;

    public abstract void Prepare();

    protected abstract void OnActivateBonus();
    protected abstract void SetRandomPosition();
    protected abstract void OnAboutToHide();
    protected abstract void OnHidden();
    protected abstract void PrepareNext();
    protected abstract void Show();
    protected abstract void Hide();
    protected abstract void LoadAnimation();
    protected abstract void UnloadAnimation();
    protected abstract float RandomizeTimeout();
    /// <summary>
    /// These return IEnumerator so they can run as coroutines, and their enumerators fit the
    /// showRoutine and hideRoutine fields.
    /// </summary>
    protected abstract IEnumerator WaitToShow();
    protected abstract IEnumerator WaitToHide();

    protected GameObject powerupObject;

    protected IEnumerator showRoutine;

    protected IEnumerator hideRoutine;

    protected List<Transform> spawnPoints;
}
