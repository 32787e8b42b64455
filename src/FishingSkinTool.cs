/*
 * Builds the player's fishing rig by loading the glove hand, the rod skin and the bait bag through
 * Addressables, and reloads the hand or rod when a glove or skin is selected. Whichever of the
 * hand and rod finishes loading second connects the hand IK to the rod's targets. The fishing line
 * is redrawn every LateUpdate from the rod's line points to the bait, and OnDestroy releases the
 * loaded assets.
 */
using asap.core;
using cfg;
using GameCore;
using System;
using UniRx;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;

/// <summary>
/// This component subscribes only to SelectGloveEvent and SelectSkinEvent among these payloads.
/// </summary>
public struct ChangeSkinEvent
{
    public RodSkinType Type;
    public ChangeSkinEvent(RodSkinType Type)
    {
        this.Type = Type;
    }
}

public struct SelectSkinEvent
{
    public int ID;
    public SelectSkinEvent(int ID)
    {
        this.ID = ID;
    }
}

public struct SelectGloveEvent
{
    public int ID;
    public SelectGloveEvent(int ID)
    {
        this.ID = ID;
    }
}

public struct SelectAccessoriesEvent
{
    public int ID;
    public SelectAccessoriesEvent(int ID)
    {
        this.ID = ID;
    }
}
public class FishingSkinTool : MonoBehaviour
{
    Tables _tables;
    public GameObject _bait;//饵袋
    GameObject baitAB;

    public Animator _cameraAnimator;
    
    //香蕉鱼鱼竿把手
    public GameObject _fishingRodHandle;

    public Vector2 _lineResolution;
    Animator rodHandleAni;

    Vector3 _targetPos;

    Animator fishingRodAnimator;//鱼竿动画

    Rod RodBehaviour;
    GameObject rodPrefab;

    HandController HandController;
    GameObject handAB;

    CompositeDisposable disposables = new CompositeDisposable();

    PlayerData playerData;
    PlayerFishData playerFishData;

    void Awake()
    {
        _tables = GContext.container.Resolve<Tables>();
        playerData = GContext.container.Resolve<PlayerData>();
        playerFishData = GContext.container.Resolve<PlayerFishData>();
        // Both subscriptions are kept in disposables, which OnDestroy disposes.
        GContext.OnEvent<SelectGloveEvent>().Subscribe(OnSelectGloveEvent).AddTo(disposables);
        GContext.OnEvent<SelectSkinEvent>().Subscribe(OnSelectSkinEvent).AddTo(disposables);

    }
    void Start()
    {

        LoadHand();
        LoadFishRod();
        LoadBait();
    }

    #region 装备套装位置

    void LoadHand()
    {
        var gloveData = playerFishData.GetGloveData;
        InitRodHandAsync(gloveData);
    }

    void OnSelectGloveEvent(SelectGloveEvent e)
    {
        var gloveData = _tables.TbGloveData[e.ID];
        InitRodHandAsync(gloveData);
    }

    string _glovePath;
    /// <summary>
    /// _glovePath is set before the await, so a later call supersedes an earlier one; the old hand
    /// is released up front, and a result that arrives for an outdated path is released instead of
    /// used.
    /// </summary>
    public async void InitRodHandAsync(GloveData gloveData)
    {
        if(gloveData == null)
        {
            Debug.LogError("gloveData is null");
            return;
        }
        var loc = gloveData.Fbx;
        
        if (_glovePath == loc)
        {
            return;
        }
        _glovePath = loc;

        if(handAB != null)
            Addressables.ReleaseInstance(handAB);

        // The hand is parented here with local coordinates kept.
        var go = await Addressables.InstantiateAsync(loc, transform,false).Task;
        
        if (go != null)
        {
            if (loc != _glovePath)
            {
                Addressables.ReleaseInstance(go);
                return;
            }
            handAB = go;
            HandController = handAB.GetComponent<HandController>();
            // When the rod is already present the hand is hooked up now; otherwise
            // LoadFishRodAsync does it once the rod arrives.
            if(RodBehaviour != null)
            {
                HandController.SetHandTargets(RodBehaviour.RightHandTargets, RodBehaviour.LeftHandTargets, RodBehaviour.BodyTargets);
            }
        }
    }

    #endregion

    #region 饵袋

    async void LoadBait()
    {
        // The bait root is parented under _bait and reset to a zero local position, identity
        // rotation and unit scale.
        var go = await Addressables.InstantiateAsync("BaitRoot", _bait.transform, false).Task;
        baitAB = go;
        baitAB.transform.localPosition = Vector3.zero;
        baitAB.transform.localRotation = Quaternion.identity;
        baitAB.transform.localScale = Vector3.one;
    }

    #endregion

    #region 装备鱼竿
    void LoadFishRod()
    {
        // Loads the rod for the equipped rod ID from the player data.
        int fishRodID = (int)playerData.equipRodID;

        RodData fishRodData = _tables.TbRodData[fishRodID];
        InitFishRodAsync(fishRodData);
    }

    public void InitFishRodAsync(RodData fishRodData)
    {
        // A skin ID of 0 or a skin missing from the table leaves the rod unloaded.
        var skinID = playerFishData.GetRodSkin(fishRodData.ID);
        if (skinID > 0)
        {
            var skin = _tables.TbRodSkinData.GetOrDefault(skinID);
            if (skin != null)
            {
                // FishingScale is read after the await in LoadFishRodAsync, so it must be set
                // before the load starts.
                FishingScale = skin.FishingScale;
                LoadFishRodAsync(skin.Fbx);
            }
        }
    }

    void OnSelectSkinEvent(SelectSkinEvent e)
    {
        var skinID = e.ID;
        if (skinID > 0)
        {
            var skin = _tables.TbRodSkinData.GetOrDefault(skinID);
            if (skin != null)
            {
                FishingScale = skin.FishingScale;
                LoadFishRodAsync(skin.Fbx);
            }
        }
    }

    string _rodSkinPath;
    private float FishingScale = 1;

    /// <summary>
    /// Loads the prefab asset rather than an instance and guards it by path like the glove load;
    /// the prefab handle is kept in rodPrefab so the previous one can be released.
    /// </summary>
    async void LoadFishRodAsync(string path)
    {
        if (_rodSkinPath == path)
        {
            return;
        }
        _rodSkinPath = path;

        GameObject go = await Addressables.LoadAssetAsync<GameObject>(path).Task;
        if (path != _rodSkinPath)
        {
            if (go != null)
                Addressables.Release(go);
            return;
        }
        // The bait is moved out of the old rod first, so destroying that rod below does not
        // destroy the bait with it.
        _bait.transform.SetParent(transform);
        if (go != null)
        {
            if (rodPrefab)
            {
                // The previous prefab is released only after a new one has loaded.
                Addressables.Release(rodPrefab);
            }
            rodPrefab = go;

            GameObject fishingRodGo = Instantiate(go, transform.Find("FishingRodHandle"));
            fishingRodGo.transform.localPosition = Vector3.zero;
            fishingRodGo.transform.localScale = Vector3.one *FishingScale;
            if (RodBehaviour != null)
            {
                DestroyImmediate(RodBehaviour.gameObject);
            }
            RodBehaviour = fishingRodGo.GetComponent<Rod>();
            fishingRodAnimator = RodBehaviour.rod.GetComponent<Animator>();
            if (HandController != null)
            {
                HandController.SetHandTargets(RodBehaviour.RightHandTargets, RodBehaviour.LeftHandTargets, RodBehaviour.BodyTargets);
            }
                
            // CCDIK on the rod is turned off when present.
            if(RodBehaviour.cCDIK != null)
                RodBehaviour.cCDIK.enabled = false;
            _bait.transform.SetParent(RodBehaviour.Bait);
            _bait.transform.localPosition = Vector3.zero;
            // The bait sits at the rod's Bait point, turned 90 degrees about z.
            _bait.transform.localRotation = Quaternion.Euler(Vector3.forward * 90);
        }
    }
    #endregion

    private void LateUpdate()
    {
        DrawFishingLine();
    }

    void DrawFishingLine()
    {
        if (RodBehaviour == null) return;
        // Line order is LineHole, EndLine, each LineList joint, TopLine, then the bait, so three
        // joints give 7 points.
        int lineNum = RodBehaviour.LineList.Count + 4;
        Vector3[] points = new Vector3[lineNum];

        points[0] = RodBehaviour.LineHole.position;
        points[1] = RodBehaviour.EndLine.position;
        for (int i = 0; i < RodBehaviour.LineList.Count; i++)
        {
            points[i+2] = RodBehaviour.LineList[i].position;
        }

        points[lineNum - 2] = RodBehaviour.TopLine.position;
        points[lineNum - 1] = _bait.transform.position;

        RodBehaviour.fishingLineRenderer.positionCount = lineNum;
        RodBehaviour.fishingLineRenderer.SetPositions(points);
    }

    // 计算绳子的线段分辨率
    private float CalculateSegmetLenght(float distance, Vector2 lineResolution)
    {
        float t = Mathf.InverseLerp(1f, 50, distance);
        return Mathf.Lerp(lineResolution.x, lineResolution.y, t);
    }

    private void OnDestroy()
    {
        disposables?.Dispose();
        disposables = null;
        // Releases the rod prefab, bait instance and hand instance that the loaders stored.
        Addressables.Release(rodPrefab);
        Addressables.ReleaseInstance(baitAB);
        Addressables.ReleaseInstance(handAB);
    }
}
