/*
 * Keeps a last-in first-out stack of copies of one PooledObject prefab and hands them out onto one
 * of two screen canvases that the pool builds for itself. The static GetPool factories find or
 * create a GameObject that persists across scene loads, attach the pool and store the prefab. A
 * getter pops the newest idle instance, or clones the prefab when too few are idle, then reparents
 * it under the canvas for the requested CanvasType, puts it last among siblings and resets it.
 * AddObject stops its tweens, deactivates it and pushes it back. Awake must have filled the canvas
 * dictionary before any getter runs, and each later scene load re-points camera-less canvases to
 * Camera.main.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class ObjectPool : MonoBehaviour
{
    /// <summary>
    /// Design size the canvas scalers compare the screen against. It is static readonly, so every
    /// pool and every scaler uses the same 800 by 600 reference.
    /// </summary>
    private readonly static Vector2 ReferenceResolution = new Vector2(800, 600);
    /// <summary>
    /// Prefab cloned whenever a getter finds too few idle instances. Only the GetPool factories set
    /// it, after AddComponent has already run Awake.
    /// </summary>
    private PooledObject pooledObject;

    /// <summary>
    /// Idle instances. AddObject appends at the end and the getters take from the end, so RemoveAt
    /// never shifts elements and the most recently returned object is reused first.
    /// </summary>
    private List<PooledObject> pooledObjects = new List<PooledObject>();

    /// <summary>
    /// In the editor, reuses an active object named after the prefab plus " Pool" if it carries an
    /// ObjectPool; for a prefab named Coin that is "Coin Pool". A pool found this way keeps its own
    /// stored prefab, and the argument is not applied to it. In a player build, or when nothing
    /// matches, a new pool object is always created.
    /// </summary>
    public static ObjectPool GetPool(PooledObject _pooledObject)
    {
        if (Application.isEditor)
        {
            GameObject tempGameObject = GameObject.Find(_pooledObject.name + " Pool");
            if (tempGameObject)
            {
                ObjectPool tempObjectPool = tempGameObject.GetComponent<ObjectPool>();
                if (tempObjectPool)
                    return tempObjectPool;
            }
        }

        GameObject newGameObject = new GameObject(_pooledObject.name + " Pool");
        // Keeps the pool, its child canvases and every instance parented under them alive across
        // scene loads, which is why the scene-load handler has to re-link the canvases to the new
        // scene's camera.
        DontDestroyOnLoad(newGameObject);
        // AddComponent on this active new object runs Awake at once, so the canvases already exist
        // when the prefab is assigned on the next line and the pool is returned.
        ObjectPool newObjectPool = newGameObject.AddComponent<ObjectPool>();
        newObjectPool.pooledObject = _pooledObject;
        return newObjectPool;
    }

    /// <summary>
    /// Same find-or-create flow as GetPool. The suffix it searches for differs from the suffix it
    /// gives the new object, so a later editor lookup matches only an object that carries the
    /// search suffix.
    /// </summary>
    public static ObjectPool GetPool1(PooledObject _pooledObject)
    {
        if (Application.isEditor)
        {
            GameObject tempGameObject = GameObject.Find(_pooledObject.name + "reconnect");
            if (tempGameObject)
            {
                ObjectPool tempObjectPool = tempGameObject.GetComponent<ObjectPool>();
                if (tempObjectPool)
                    return tempObjectPool;
            }
        }

        GameObject newGameObject = new GameObject(_pooledObject.name + "Image/Mask/Worker image");
        DontDestroyOnLoad(newGameObject);
        ObjectPool newObjectPool = newGameObject.AddComponent<ObjectPool>();
        newObjectPool.pooledObject = _pooledObject;
        return newObjectPool;
    }

    /// <summary>
    /// Same find-or-create flow as GetPool, with its own pair of search and creation suffixes.
    /// </summary>
    public static ObjectPool GetPool2(PooledObject _pooledObject)
    {
        if (Application.isEditor)
        {
            GameObject tempGameObject = GameObject.Find(_pooledObject.name + "obj");
            if (tempGameObject)
            {
                ObjectPool tempObjectPool = tempGameObject.GetComponent<ObjectPool>();
                if (tempObjectPool)
                    return tempObjectPool;
            }
        }

        GameObject newGameObject = new GameObject(_pooledObject.name + "Gomez");
        DontDestroyOnLoad(newGameObject);
        ObjectPool newObjectPool = newGameObject.AddComponent<ObjectPool>();
        newObjectPool.pooledObject = _pooledObject;
        return newObjectPool;
    }

    /// <summary>
    /// Same find-or-create flow as GetPool. The suffixes are used only as text appended to the
    /// prefab name.
    /// </summary>
    public static ObjectPool GetPool3(PooledObject _pooledObject)
    {
        if (Application.isEditor)
        {
            GameObject tempGameObject = GameObject.Find(_pooledObject.name + "Code: {0} Message: \"{1}\"");
            if (tempGameObject)
            {
                ObjectPool tempObjectPool = tempGameObject.GetComponent<ObjectPool>();
                if (tempObjectPool)
                    return tempObjectPool;
            }
        }

        GameObject newGameObject = new GameObject(_pooledObject.name + "SecP192K1Field");
        DontDestroyOnLoad(newGameObject);
        ObjectPool newObjectPool = newGameObject.AddComponent<ObjectPool>();
        newObjectPool.pooledObject = _pooledObject;
        return newObjectPool;
    }

    /// <summary>
    /// Same find-or-create flow as GetPool, with a different search suffix and creation suffix.
    /// </summary>
    public static ObjectPool GetPool4(PooledObject _pooledObject)
    {
        if (Application.isEditor)
        {
            GameObject tempGameObject = GameObject.Find(_pooledObject.name + "BER");
            if (tempGameObject)
            {
                ObjectPool tempObjectPool = tempGameObject.GetComponent<ObjectPool>();
                if (tempObjectPool)
                    return tempObjectPool;
            }
        }

        GameObject newGameObject = new GameObject(_pooledObject.name + "com/google/android/gms/games/stats/PlayerStats");
        DontDestroyOnLoad(newGameObject);
        ObjectPool newObjectPool = newGameObject.AddComponent<ObjectPool>();
        newObjectPool.pooledObject = _pooledObject;
        return newObjectPool;
    }

    /// <summary>
    /// Same find-or-create flow as GetPool, with a different search suffix and creation suffix.
    /// </summary>
    public static ObjectPool GetPool5(PooledObject _pooledObject)
    {
        if (Application.isEditor)
        {
            GameObject tempGameObject = GameObject.Find(_pooledObject.name + "output buffer too short");
            if (tempGameObject)
            {
                ObjectPool tempObjectPool = tempGameObject.GetComponent<ObjectPool>();
                if (tempObjectPool)
                    return tempObjectPool;
            }
        }

        GameObject newGameObject = new GameObject(_pooledObject.name + "md5");
        DontDestroyOnLoad(newGameObject);
        ObjectPool newObjectPool = newGameObject.AddComponent<ObjectPool>();
        newObjectPool.pooledObject = _pooledObject;
        return newObjectPool;
    }

    /// <summary>
    /// Same find-or-create flow as GetPool, with a different search suffix and creation suffix.
    /// </summary>
    public static ObjectPool GetPool6(PooledObject _pooledObject)
    {
        if (Application.isEditor)
        {
            GameObject tempGameObject = GameObject.Find(_pooledObject.name + "CancelNotification");
            if (tempGameObject)
            {
                ObjectPool tempObjectPool = tempGameObject.GetComponent<ObjectPool>();
                if (tempObjectPool)
                    return tempObjectPool;
            }
        }

        GameObject newGameObject = new GameObject(_pooledObject.name + "isPlaying");
        DontDestroyOnLoad(newGameObject);
        ObjectPool newObjectPool = newGameObject.AddComponent<ObjectPool>();
        newObjectPool.pooledObject = _pooledObject;
        return newObjectPool;
    }

    /// <summary>
    /// Reuses an idle instance whenever at least one exists and otherwise clones the prefab. It
    /// then places the instance on the canvas for canvasType, keeping its local layout values. The
    /// object is not reactivated here, so a reused instance stays inactive unless ResetObject or
    /// the caller enables it.
    /// </summary>
    public PooledObject GetObject(CanvasType canvasType)
    {
        PooledObject tempPooledObject;
        // The index is -1 for an empty list, so the check below means at least one idle instance.
        int lastObject = pooledObjects.Count - 1;
        if (lastObject >= 0)
        {
            tempPooledObject = pooledObjects[lastObject];
            pooledObjects.RemoveAt(lastObject);
        }
        else
        {
            // A fresh clone is parented under the pool and given a reference back to it. Reused
            // instances already carry that reference.
            tempPooledObject = Instantiate(pooledObject);
            tempPooledObject.transform.SetParent(transform, false);
            tempPooledObject.Pool = this;
        }
        // The dictionary indexer throws KeyNotFoundException for a type with no canvas, and Awake
        // registers only BelowUI and AboveUI. Passing false keeps the instance's local position,
        // rotation and scale relative to the canvas instead of preserving its world pose.
        tempPooledObject.transform.SetParent(canvases[canvasType].transform, false);
        // Within one canvas, later siblings draw over earlier ones, so the object just handed out
        // appears above its siblings.
        tempPooledObject.transform.SetAsLastSibling();
        tempPooledObject.ResetObject();
        return tempPooledObject;
    }

    /// <summary>
    /// Reuses only when at least two instances are idle. With three idle, index 2 is taken; with
    /// exactly one, lastObject is 0, a new clone is made and the idle one stays in the list.
    /// Passing true to the canvas reparent keeps the instance's world pose and recomputes its local
    /// values.
    /// </summary>
    public PooledObject GetObject1(CanvasType canvasType)
    {
        PooledObject tempPooledObject;
        int lastObject = pooledObjects.Count - 1;
        if (lastObject >= 1)
        {
            tempPooledObject = pooledObjects[lastObject];
            pooledObjects.RemoveAt(lastObject);
        }
        else
        {
            tempPooledObject = Instantiate(pooledObject);
            tempPooledObject.transform.SetParent(transform, false);
            tempPooledObject.Pool = this;
        }
        tempPooledObject.transform.SetParent(canvases[canvasType].transform, true);
        tempPooledObject.transform.SetAsLastSibling();
        tempPooledObject.ResetObject();
        return tempPooledObject;
    }

    /// <summary>
    /// Same as GetObject, except that it reuses only when at least two instances are idle. With one
    /// idle instance it clones the prefab instead.
    /// </summary>
    public PooledObject GetObject3(CanvasType canvasType)
    {
        PooledObject tempPooledObject;
        int lastObject = pooledObjects.Count - 1;
        if (lastObject >= 1)
        {
            tempPooledObject = pooledObjects[lastObject];
            pooledObjects.RemoveAt(lastObject);
        }
        else
        {
            tempPooledObject = Instantiate(pooledObject);
            tempPooledObject.transform.SetParent(transform, false);
            tempPooledObject.Pool = this;
        }
        tempPooledObject.transform.SetParent(canvases[canvasType].transform, false);
        tempPooledObject.transform.SetAsLastSibling();
        tempPooledObject.ResetObject();
        return tempPooledObject;
    }

    /// <summary>
    /// Reuses only when two or more are idle. A new clone is first parented to the pool keeping its
    /// world pose, and the local values that step produces are then kept unchanged under the
    /// canvas.
    /// </summary>
    public PooledObject GetObject4(CanvasType canvasType)
    {
        PooledObject tempPooledObject;
        int lastObject = pooledObjects.Count - 1;
        if (lastObject >= 1)
        {
            tempPooledObject = pooledObjects[lastObject];
            pooledObjects.RemoveAt(lastObject);
        }
        else
        {
            tempPooledObject = Instantiate(pooledObject);
            tempPooledObject.transform.SetParent(transform, true);
            tempPooledObject.Pool = this;
        }
        tempPooledObject.transform.SetParent(canvases[canvasType].transform, false);
        tempPooledObject.transform.SetAsLastSibling();
        tempPooledObject.ResetObject();
        return tempPooledObject;
    }

    /// <summary>
    /// Same steps as GetObject3: the two-idle threshold, with local values kept on both reparents.
    /// </summary>
    public PooledObject GetObject5(CanvasType canvasType)
    {
        PooledObject tempPooledObject;
        int lastObject = pooledObjects.Count - 1;
        if (lastObject >= 1)
        {
            tempPooledObject = pooledObjects[lastObject];
            pooledObjects.RemoveAt(lastObject);
        }
        else
        {
            tempPooledObject = Instantiate(pooledObject);
            tempPooledObject.transform.SetParent(transform, false);
            tempPooledObject.Pool = this;
        }
        tempPooledObject.transform.SetParent(canvases[canvasType].transform, false);
        tempPooledObject.transform.SetAsLastSibling();
        tempPooledObject.ResetObject();
        return tempPooledObject;
    }

    /// <summary>
    /// Two-idle threshold. Both reparents keep the world pose, so a clone ends up wherever the
    /// prefab's world placement puts it on the canvas.
    /// </summary>
    public PooledObject GetObject6(CanvasType canvasType)
    {
        PooledObject tempPooledObject;
        int lastObject = pooledObjects.Count - 1;
        if (lastObject >= 1)
        {
            tempPooledObject = pooledObjects[lastObject];
            pooledObjects.RemoveAt(lastObject);
        }
        else
        {
            tempPooledObject = Instantiate(pooledObject);
            tempPooledObject.transform.SetParent(transform, true);
            tempPooledObject.Pool = this;
        }
        tempPooledObject.transform.SetParent(canvases[canvasType].transform, true);
        tempPooledObject.transform.SetAsLastSibling();
        tempPooledObject.ResetObject();
        return tempPooledObject;
    }

    /// <summary>
    /// Same steps as GetObject4: the two-idle threshold, world pose kept under the pool and local
    /// values kept under the canvas.
    /// </summary>
    public PooledObject GetObject9(CanvasType canvasType)
    {
        PooledObject tempPooledObject;
        int lastObject = pooledObjects.Count - 1;
        if (lastObject >= 1)
        {
            tempPooledObject = pooledObjects[lastObject];
            pooledObjects.RemoveAt(lastObject);
        }
        else
        {
            tempPooledObject = Instantiate(pooledObject);
            tempPooledObject.transform.SetParent(transform, true);
            tempPooledObject.Pool = this;
        }
        tempPooledObject.transform.SetParent(canvases[canvasType].transform, false);
        tempPooledObject.transform.SetAsLastSibling();
        tempPooledObject.ResetObject();
        return tempPooledObject;
    }

    /// <summary>
    /// Same steps as GetObject3 and GetObject5.
    /// </summary>
    public PooledObject GetObject10(CanvasType canvasType)
    {
        PooledObject tempPooledObject;
        int lastObject = pooledObjects.Count - 1;
        if (lastObject >= 1)
        {
            tempPooledObject = pooledObjects[lastObject];
            pooledObjects.RemoveAt(lastObject);
        }
        else
        {
            tempPooledObject = Instantiate(pooledObject);
            tempPooledObject.transform.SetParent(transform, false);
            tempPooledObject.Pool = this;
        }
        tempPooledObject.transform.SetParent(canvases[canvasType].transform, false);
        tempPooledObject.transform.SetAsLastSibling();
        tempPooledObject.ResetObject();
        return tempPooledObject;
    }

    /// <summary>
    /// Two-idle threshold. A clone takes local values under the pool, then keeps its world pose
    /// when moved to the canvas.
    /// </summary>
    public PooledObject GetObject11(CanvasType canvasType)
    {
        PooledObject tempPooledObject;
        int lastObject = pooledObjects.Count - 1;
        if (lastObject >= 1)
        {
            tempPooledObject = pooledObjects[lastObject];
            pooledObjects.RemoveAt(lastObject);
        }
        else
        {
            tempPooledObject = Instantiate(pooledObject);
            tempPooledObject.transform.SetParent(transform, false);
            tempPooledObject.Pool = this;
        }
        tempPooledObject.transform.SetParent(canvases[canvasType].transform, true);
        tempPooledObject.transform.SetAsLastSibling();
        tempPooledObject.ResetObject();
        return tempPooledObject;
    }

    /// <summary>
    /// Reuses any single idle instance, as GetObject does, but keeps the world pose when moving the
    /// instance to the canvas.
    /// </summary>
    public PooledObject GetObject12(CanvasType canvasType)
    {
        PooledObject tempPooledObject;
        int lastObject = pooledObjects.Count - 1;
        if (lastObject >= 0)
        {
            tempPooledObject = pooledObjects[lastObject];
            pooledObjects.RemoveAt(lastObject);
        }
        else
        {
            tempPooledObject = Instantiate(pooledObject);
            tempPooledObject.transform.SetParent(transform, false);
            tempPooledObject.Pool = this;
        }
        tempPooledObject.transform.SetParent(canvases[canvasType].transform, true);
        tempPooledObject.transform.SetAsLastSibling();
        tempPooledObject.ResetObject();
        return tempPooledObject;
    }

    /// <summary>
    /// DOKill(false) stops every DOTween tween targeting this component without snapping it to its
    /// end values, so nothing keeps animating an idle object. The instance stays under its canvas
    /// while inactive. There is no duplicate check: adding the same instance twice lets two later
    /// gets return the same object.
    /// </summary>
    public void AddObject(PooledObject _pooledObject)
    {
        _pooledObject.DOKill(false);
        _pooledObject.gameObject.SetActive(false);
        pooledObjects.Add(_pooledObject);
    }

    /// <summary>
    /// Identical steps to AddObject.
    /// </summary>
    public void AddObject1(PooledObject _pooledObject)
    {
        _pooledObject.DOKill(false);
        _pooledObject.gameObject.SetActive(false);
        pooledObjects.Add(_pooledObject);
    }

    /// <summary>
    /// One canvas per CanvasType, filled once at startup. Dictionary.Add throws ArgumentException
    /// for a key that is already present, so a second fill on the same pool fails at its first Add.
    /// </summary>
    Dictionary<CanvasType, Canvas> canvases = new Dictionary<CanvasType, Canvas>();
    /// <summary>
    /// The subscribed lambda reapplies the main camera after every scene load. That is needed
    /// because Camera.main may be missing during Awake, and the old scene's camera is destroyed on
    /// load while the pool survives.
    /// </summary>
    void Awake()
    {
        SceneManager.sceneLoaded += (a, b) => { SetCameraToTheCanvases(); };
        AddCanvasComponents();
    }

    /// <summary>
    /// Alternate setup using a named handler and AddCanvasComponents5. If Awake has already filled
    /// the dictionary, the first Add in that method throws, so this path suits only a pool whose
    /// dictionary is still empty.
    /// </summary>
    void Initialize()
    {
        SceneManager.sceneLoaded += OnNewSceneLoaded1;
        AddCanvasComponents5();
    }

    /// <summary>
    /// Builds two overlay canvases under the pool. Sorting orders -1 and 1 place them behind and in
    /// front of overlay canvases left at the default order of 0, which is what separates BelowUI
    /// from AboveUI.
    /// </summary>
    void AddCanvasComponents()
    {
        Canvas newCanvas = CreateNewCanvas();
        newCanvas.sortingOrder = -1;
        newCanvas.name = "BelowUI Canvas Pool";
        canvases.Add(CanvasType.BelowUI, newCanvas);
        Canvas newCanvas1 = CreateNewCanvas();
        newCanvas1.sortingOrder = 1;
        newCanvas1.name = "AboveUI Canvas Pool";
        canvases.Add(CanvasType.AboveUI, newCanvas1);
        // Camera.main may be null this early. In that case worldCamera stays unset until a scene
        // load runs the handler.
        SetCameraToTheCanvases();
        // ScaleWithScreenSize with Expand uses the smaller of the two screen-to-reference ratios.
        // At 1600 by 900 that is min(1600/800, 900/600) = min(2, 1.5) = 1.5, so the whole 800 by
        // 600 reference area always fits on screen.
        foreach (KeyValuePair<CanvasType, Canvas> item in canvases)
        {
            CanvasScaler tempCanvasScaler = item.Value.gameObject.AddComponent<CanvasScaler>();
            tempCanvasScaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
            tempCanvasScaler.referenceResolution = ReferenceResolution;
            tempCanvasScaler.screenMatchMode = CanvasScaler.ScreenMatchMode.Expand;
        }
    }

    /// <summary>
    /// Under ConstantPixelSize, the scaler ignores the reference resolution and match mode set in
    /// the loop and applies only its scaleFactor, which defaults to 1. UI units therefore equal
    /// screen pixels.
    /// </summary>
    void AddCanvasComponents1()
    {
        Canvas newCanvas = CreateNewCanvas5();
        newCanvas.sortingOrder = -1;
        newCanvas.name = "Konserwator";
        canvases.Add(CanvasType.BelowUI, newCanvas);
        Canvas newCanvas1 = CreateNewCanvas();
        newCanvas1.sortingOrder = 1;
        newCanvas1.name = "Work station inspection/Handle";
        canvases.Add(CanvasType.BelowUI, newCanvas1);
        SetCameraToTheCanvases8();
        foreach (KeyValuePair<CanvasType, Canvas> item in canvases)
        {
            CanvasScaler tempCanvasScaler = item.Value.gameObject.AddComponent<CanvasScaler>();
            tempCanvasScaler.uiScaleMode = CanvasScaler.ScaleMode.ConstantPixelSize;
            tempCanvasScaler.referenceResolution = ReferenceResolution;
            tempCanvasScaler.screenMatchMode = CanvasScaler.ScreenMatchMode.MatchWidthOrHeight;
        }
    }

    /// <summary>
    /// Uses the same ScaleWithScreenSize and Expand settings as AddCanvasComponents, with one
    /// canvas created in each render mode.
    /// </summary>
    void AddCanvasComponents2()
    {
        Canvas newCanvas = CreateNewCanvas6();
        newCanvas.sortingOrder = -1;
        newCanvas.name = "HandleEvents - OnClosed";
        canvases.Add(CanvasType.BelowUI, newCanvas);
        Canvas newCanvas1 = CreateNewCanvas5();
        newCanvas1.sortingOrder = 1;
        newCanvas1.name = @"\";
        canvases.Add(CanvasType.BelowUI, newCanvas1);
        SetCameraToTheCanvases6();
        foreach (KeyValuePair<CanvasType, Canvas> item in canvases)
        {
            CanvasScaler tempCanvasScaler = item.Value.gameObject.AddComponent<CanvasScaler>();
            tempCanvasScaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
            tempCanvasScaler.referenceResolution = ReferenceResolution;
            tempCanvasScaler.screenMatchMode = CanvasScaler.ScreenMatchMode.Expand;
        }
    }

    /// <summary>
    /// Both canvases come from factories whose last assignment is ScreenSpaceCamera, so they render
    /// through worldCamera once one is assigned. The upper canvas uses sorting order 0 rather than
    /// 1.
    /// </summary>
    void AddCanvasComponents3()
    {
        Canvas newCanvas = CreateNewCanvas7();
        newCanvas.sortingOrder = -1;
        newCanvas.name = "wss";
        canvases.Add(CanvasType.BelowUI, newCanvas);
        Canvas newCanvas1 = CreateNewCanvas1();
        newCanvas1.sortingOrder = 0;
        newCanvas1.name = "Stanley";
        canvases.Add(CanvasType.AboveUI, newCanvas1);
        SetCameraToTheCanvases6();
        foreach (KeyValuePair<CanvasType, Canvas> item in canvases)
        {
            CanvasScaler tempCanvasScaler = item.Value.gameObject.AddComponent<CanvasScaler>();
            tempCanvasScaler.uiScaleMode = CanvasScaler.ScaleMode.ConstantPixelSize;
            tempCanvasScaler.referenceResolution = ReferenceResolution;
            tempCanvasScaler.screenMatchMode = CanvasScaler.ScreenMatchMode.Expand;
        }
    }

    /// <summary>
    /// MatchWidthOrHeight with the scaler's default match weight of 0 scales by width alone. A
    /// 1600-pixel-wide screen gives a factor of 1600/800 = 2 whatever its height.
    /// </summary>
    void AddCanvasComponents4()
    {
        Canvas newCanvas = CreateNewCanvas2();
        newCanvas.sortingOrder = -1;
        newCanvas.name = "Urdu";
        canvases.Add(CanvasType.BelowUI, newCanvas);
        Canvas newCanvas1 = CreateNewCanvas();
        newCanvas1.sortingOrder = 0;
        newCanvas1.name = "content-type";
        canvases.Add(CanvasType.BelowUI, newCanvas1);
        SetCameraToTheCanvases1();
        foreach (KeyValuePair<CanvasType, Canvas> item in canvases)
        {
            CanvasScaler tempCanvasScaler = item.Value.gameObject.AddComponent<CanvasScaler>();
            tempCanvasScaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
            tempCanvasScaler.referenceResolution = ReferenceResolution;
            tempCanvasScaler.screenMatchMode = CanvasScaler.ScreenMatchMode.MatchWidthOrHeight;
        }
    }

    /// <summary>
    /// Both canvases end in ScreenSpaceCamera mode, and both use a constant pixel size.
    /// </summary>
    void AddCanvasComponents5()
    {
        Canvas newCanvas = CreateNewCanvas1();
        newCanvas.sortingOrder = -1;
        newCanvas.name = "Webb";
        canvases.Add(CanvasType.BelowUI, newCanvas);
        Canvas newCanvas1 = CreateNewCanvas4();
        newCanvas1.sortingOrder = 1;
        newCanvas1.name = "\n";
        canvases.Add(CanvasType.AboveUI, newCanvas1);
        SetCameraToTheCanvases();
        foreach (KeyValuePair<CanvasType, Canvas> item in canvases)
        {
            CanvasScaler tempCanvasScaler = item.Value.gameObject.AddComponent<CanvasScaler>();
            tempCanvasScaler.uiScaleMode = CanvasScaler.ScaleMode.ConstantPixelSize;
            tempCanvasScaler.referenceResolution = ReferenceResolution;
            tempCanvasScaler.screenMatchMode = CanvasScaler.ScreenMatchMode.MatchWidthOrHeight;
        }
    }

    /// <summary>
    /// Fills worldCamera only where it is unset. Unity's bool conversion treats a destroyed camera
    /// as false, so after a scene load the canvases pick up the new Camera.main. If no camera is
    /// tagged MainCamera, Camera.main is null and the canvas stays unset until the next call.
    /// </summary>
    void SetCameraToTheCanvases()
    {
        foreach (KeyValuePair<CanvasType, Canvas> item in canvases)
            if (item.Value && !item.Value.worldCamera)
                item.Value.worldCamera = Camera.main;
    }

    /// <summary>
    /// Same body as SetCameraToTheCanvases.
    /// </summary>
    void SetCameraToTheCanvases1()
    {
        foreach (KeyValuePair<CanvasType, Canvas> item in canvases)
            if (item.Value && !item.Value.worldCamera)
                item.Value.worldCamera = Camera.main;
    }

    /// <summary>
    /// Same body as SetCameraToTheCanvases.
    /// </summary>
    void SetCameraToTheCanvases2()
    {
        foreach (KeyValuePair<CanvasType, Canvas> item in canvases)
            if (item.Value && !item.Value.worldCamera)
                item.Value.worldCamera = Camera.main;
    }

    /// <summary>
    /// Same body as SetCameraToTheCanvases.
    /// </summary>
    void SetCameraToTheCanvases3()
    {
        foreach (KeyValuePair<CanvasType, Canvas> item in canvases)
            if (item.Value && !item.Value.worldCamera)
                item.Value.worldCamera = Camera.main;
    }

    /// <summary>
    /// Same body as SetCameraToTheCanvases.
    /// </summary>
    void SetCameraToTheCanvases4()
    {
        foreach (KeyValuePair<CanvasType, Canvas> item in canvases)
            if (item.Value && !item.Value.worldCamera)
                item.Value.worldCamera = Camera.main;
    }

    /// <summary>
    /// Same body as SetCameraToTheCanvases.
    /// </summary>
    void SetCameraToTheCanvases5()
    {
        foreach (KeyValuePair<CanvasType, Canvas> item in canvases)
            if (item.Value && !item.Value.worldCamera)
                item.Value.worldCamera = Camera.main;
    }

    /// <summary>
    /// Same body as SetCameraToTheCanvases.
    /// </summary>
    void SetCameraToTheCanvases6()
    {
        foreach (KeyValuePair<CanvasType, Canvas> item in canvases)
            if (item.Value && !item.Value.worldCamera)
                item.Value.worldCamera = Camera.main;
    }

    /// <summary>
    /// Same body as SetCameraToTheCanvases.
    /// </summary>
    void SetCameraToTheCanvases7()
    {
        foreach (KeyValuePair<CanvasType, Canvas> item in canvases)
            if (item.Value && !item.Value.worldCamera)
                item.Value.worldCamera = Camera.main;
    }

    /// <summary>
    /// Same body as SetCameraToTheCanvases.
    /// </summary>
    void SetCameraToTheCanvases8()
    {
        foreach (KeyValuePair<CanvasType, Canvas> item in canvases)
            if (item.Value && !item.Value.worldCamera)
                item.Value.worldCamera = Camera.main;
    }

    /// <summary>
    /// Same body as SetCameraToTheCanvases.
    /// </summary>
    void SetCameraToTheCanvases9()
    {
        foreach (KeyValuePair<CanvasType, Canvas> item in canvases)
            if (item.Value && !item.Value.worldCamera)
                item.Value.worldCamera = Camera.main;
    }

    /// <summary>
    /// The new GameObject starts at the scene root and is parented under the pool, so it shares the
    /// pool's survival across scene loads. An overlay canvas draws over the screen directly and
    /// does not use the worldCamera assigned later.
    /// </summary>
    Canvas CreateNewCanvas()
    {
        Canvas canvas = new GameObject().AddComponent<Canvas>();
        canvas.renderMode = RenderMode.ScreenSpaceOverlay;
        canvas.renderMode = RenderMode.ScreenSpaceOverlay;
        canvas.transform.SetParent(transform);
        return canvas;
    }

    /// <summary>
    /// A ScreenSpaceCamera canvas renders through its worldCamera once one is assigned, which
    /// SetCameraToTheCanvases supplies.
    /// </summary>
    Canvas CreateNewCanvas1()
    {
        Canvas canvas = new GameObject().AddComponent<Canvas>();
        canvas.renderMode = RenderMode.ScreenSpaceCamera;
        canvas.renderMode = RenderMode.ScreenSpaceCamera;
        canvas.transform.SetParent(transform);
        return canvas;
    }

    /// <summary>
    /// Same result as CreateNewCanvas: an overlay canvas under the pool.
    /// </summary>
    Canvas CreateNewCanvas2()
    {
        Canvas canvas = new GameObject().AddComponent<Canvas>();
        canvas.renderMode = RenderMode.ScreenSpaceOverlay;
        canvas.renderMode = RenderMode.ScreenSpaceOverlay;
        canvas.transform.SetParent(transform);
        return canvas;
    }

    /// <summary>
    /// The second assignment wins, so the canvas ends in ScreenSpaceCamera mode. CreateNewCanvas4,
    /// 5, 7 and 8 end the same way.
    /// </summary>
    Canvas CreateNewCanvas3()
    {
        Canvas canvas = new GameObject().AddComponent<Canvas>();
        canvas.renderMode = RenderMode.ScreenSpaceOverlay;
        canvas.renderMode = RenderMode.ScreenSpaceCamera;
        canvas.transform.SetParent(transform);
        return canvas;
    }

    Canvas CreateNewCanvas4()
    {
        Canvas canvas = new GameObject().AddComponent<Canvas>();
        canvas.renderMode = RenderMode.ScreenSpaceOverlay;
        canvas.renderMode = RenderMode.ScreenSpaceCamera;
        canvas.transform.SetParent(transform);
        return canvas;
    }

    Canvas CreateNewCanvas5()
    {
        Canvas canvas = new GameObject().AddComponent<Canvas>();
        canvas.renderMode = RenderMode.ScreenSpaceOverlay;
        canvas.renderMode = RenderMode.ScreenSpaceCamera;
        canvas.transform.SetParent(transform);
        return canvas;
    }

    /// <summary>
    /// Same result as CreateNewCanvas: an overlay canvas under the pool.
    /// </summary>
    Canvas CreateNewCanvas6()
    {
        Canvas canvas = new GameObject().AddComponent<Canvas>();
        canvas.renderMode = RenderMode.ScreenSpaceOverlay;
        canvas.renderMode = RenderMode.ScreenSpaceOverlay;
        canvas.transform.SetParent(transform);
        return canvas;
    }

    Canvas CreateNewCanvas7()
    {
        Canvas canvas = new GameObject().AddComponent<Canvas>();
        canvas.renderMode = RenderMode.ScreenSpaceOverlay;
        canvas.renderMode = RenderMode.ScreenSpaceCamera;
        canvas.transform.SetParent(transform);
        return canvas;
    }

    Canvas CreateNewCanvas8()
    {
        Canvas canvas = new GameObject().AddComponent<Canvas>();
        canvas.renderMode = RenderMode.ScreenSpaceOverlay;
        canvas.renderMode = RenderMode.ScreenSpaceCamera;
        canvas.transform.SetParent(transform);
        return canvas;
    }

    /// <summary>
    /// The signature matches SceneManager.sceneLoaded. The scene and mode arguments are ignored,
    /// and each of these handlers only reapplies the main camera to the canvases.
    /// </summary>
    void OnNewSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        SetCameraToTheCanvases8();
    }

    /// <summary>
    /// The handler that Initialize subscribes.
    /// </summary>
    void OnNewSceneLoaded1(Scene scene, LoadSceneMode mode)
    {
        SetCameraToTheCanvases2();
    }

    void OnNewSceneLoaded2(Scene scene, LoadSceneMode mode)
    {
        SetCameraToTheCanvases3();
    }

    void OnNewSceneLoaded3(Scene scene, LoadSceneMode mode)
    {
        SetCameraToTheCanvases2();
    }
}
