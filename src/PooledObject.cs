/*
 * Base for pooled Unity objects: a prefab lazily finds and caches its pool to hand out copies, and
 * a copy returns to its assigned pool, or is destroyed without one.
 */
using System;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.SceneManagement;
using Debug = UnityEngine.Debug;

public class PooledObject : MonoBehaviour
{
    public ObjectPool Pool { get; set; }

    [NonSerialized]
    private ObjectPool prefabPool;

    private Vector3 originalScale = Vector3.one;

    private void Awake()
    {
        SceneManager.sceneLoaded += OnSceneLoaded;
        // Captured once at creation so ResetObject can restore the scale after a use changes it.
        originalScale = transform.localScale;
    }

    private void OnDestroy()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    /// <summary>
    /// Every live instance subscribes in Awake, so each scene load sends all of them back.
    /// </summary>
    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        ReturnToPool();
    }

    public T GetPooledInstance<T>(CanvasType canvasType) where T : PooledObject
    {
        if (!prefabPool)
        {
            prefabPool = ObjectPool.GetPool(this);
        }

        return (T)prefabPool.GetObject(canvasType);
    }

    public void ReturnToPool()
    {
        if (Pool)
        {
            Pool.AddObject(this);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    #region Reset Objects

    public virtual void ResetObject()
    {
        transform.localScale = originalScale;
        gameObject.SetActive(true);
    }

    #endregion
}
