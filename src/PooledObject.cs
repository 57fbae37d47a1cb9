using System;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.SceneManagement;
using Debug = UnityEngine.Debug;

public class PooledObject : MonoBehaviour
{
    public ObjectPool Pool { get; set; }

    [NonSerialized]
    private ObjectPool B;

    private Vector3 AB = Vector3.one;

    private void Awake()
    {
        // Every scene load sends this object back to its pool, or destroys it when no pool is set.
        SceneManager.sceneLoaded += OnSceneLoaded;
        // The scale from first creation is kept so each reuse restores it.
        AB = transform.localScale;
    }

    private void OnDestroy()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    private void OnSceneLoaded(Scene A, LoadSceneMode C)
    {
        ReturnToPool();
    }

    public T GetPooledInstance<T>(CanvasType A) where T : PooledObject
    {
        // The pool is looked up once per prefab and cached for later requests.
        if (!B)
        {
            B = ObjectPool.GetPool(this);
        }

        return (T)B.GetObject(A);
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
        transform.localScale = AB;
        gameObject.SetActive(true);
    }

    #endregion
}
