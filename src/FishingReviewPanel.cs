/*
 * Shows newly obtained rods one at a time as a rotating 3D preview. Awake makes a render texture
 * that the preview camera draws into and the RawImage shows. ShowNewRod sorts the rod ids and
 * shows the first. It gives ReviewNewRod the NextNewRod callback, which shows the next id or, when
 * none remain, destroys the panel and publishes a ShowData event. Each model is loaded once per
 * FBX key, cached as a hidden instance, placed by its skin data and spun by a DOTween loop.
 */
using System.Collections.Generic;
using GameCore;
using TMPro;
using cfg;
using asap.core;


using System;
using DG.Tweening; // 引入 DOTween 命名空间
using game;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.Serialization;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class FishingReviewPanel : MonoBehaviour
{
    private Tables _tables;
    private List<GameObject> bg_quality = new List<GameObject>(); // 品质背景
    private Transform icon_rod; // 渔具图标
    private RawImage rawImageRod;
    private GameObject loading;
    private Camera _camera; // 预览图摄像机
    private RenderTexture rt; // 预览图渲染对象
    private UIDrag uiDrag; // 拖拽
    private Transform avatar; // 渔具克隆对象

    private RodData config;//渔具配置表
    private RodSkinData skin;//渔具Avatar配置表
    private GameObject currentRod;//当前展示的渔具
    private Rod RodBehaviour;//当前展示的渔具
    float speed = 0.5f; // 物体移动速度 (单位/秒)
    private ReviewNewRod reviewNewRod; // 新渔具展示面板

    /// <summary>
    /// Cached instances keyed by FBX address, all children of avatar; a rod is shown again by
    /// reactivating its instance, not by reloading it.
    /// </summary>
    private Dictionary<string, GameObject> rodAvatar = new Dictionary<string, GameObject>();
    /// <summary>
    /// Loaded prefab assets whose Addressables handles OnDestroy releases.
    /// </summary>
    List<GameObject> rodPrefab = new List<GameObject>();
    private Transform _rotateTarget;

    //初始化
    void Awake()
    {
        //触发引导
        var guideDataCenter = GContext.container.Resolve<GuideDataCenter>();
        guideDataCenter.InspectTriggerGuide("FishingReviewPanel", "", "");
        
        _tables = GContext.container.Resolve<Tables>();
        loading = transform.Find("root/loading").gameObject;
        rawImageRod = transform.Find("root/RawImageRod").GetComponent<RawImage>();
        // Below, dividing by the world x scale cancels the canvas scale (lossyScale 0.01 gives
        // localScale 100). The rig and its child camera are then moved 10000 units along x.
        icon_rod = this.transform.Find("root/icon_rod");
        //根据UI缩放调整渔具图标缩放
        icon_rod.localScale = Vector3.one / icon_rod.lossyScale.x;
        //渔具位置刷新
        icon_rod.position = new Vector3(10000, 0, 0);
        //品质背景 添加 2、3、4
        bg_quality.Add(transform.Find("root/icon_rod/Camera/bg_quality_2").gameObject);
        // List index 0, 1 and 2 hold the backgrounds for quality 2, 3 and 4.
        bg_quality.Add(transform.Find("root/icon_rod/Camera/bg_quality_3").gameObject);
        bg_quality.Add(transform.Find("root/icon_rod/Camera/bg_quality_4").gameObject);

        uiDrag = rawImageRod.transform.GetComponent<UIDrag>(); // 拖拽UI
        _camera = transform.Find("root/icon_rod/Camera").GetComponent<Camera>(); // 摄像机
        avatar = this.transform.Find("root/icon_rod/Avatar").GetComponent<Transform>();
        reviewNewRod = transform.Find("root/new_rod").GetComponent<ReviewNewRod>(); // 新渔具

        // 使用当前组件持有 RenderTexture 引用以便释放
        RectTransform rawImageTransform = rawImageRod.GetComponent<RectTransform>();
        // Size is the RawImage rect truncated to int, with a 24-bit depth buffer.
        rt = new RenderTexture((int)rawImageTransform.rect.width, (int)rawImageTransform.rect.height, 24, RenderTextureFormat.ARGB32);

        // 将摄像机的渲染目标设置为创建的 RenderTexture
        _camera.targetTexture = rt;

        // 强制手动触发一次渲染
        _camera.Render();

        // 将创建的 RenderTexture 赋给 RawImage 以显示
        rawImageRod.texture = rt;
    }

    // 添加新渔具
    private List<int> rodIds;

    /// <summary>
    /// Needs at least one item, since rodIds[0] is read. Ids are sorted ascending: 305, 102 and 210
    /// become 102, 210 and 305. Rod 102 is shown now and the rest wait for NextNewRod. The skin row
    /// is looked up by the rod's ID.
    /// </summary>
    public void ShowNewRod(List<ItemData> itemDatas)
    {
        rodIds = new List<int>();
        foreach (var item in itemDatas)
        {
            rodIds.Add(item.id);
        }

        rodIds.Sort(); // 排序

        int rod = rodIds[0];
        rodIds.RemoveAt(0);
        config = _tables.TbRodData.GetOrDefault(rod);
        skin = _tables.TbRodSkinData.GetOrDefault(config.ID);
        reviewNewRod.SetCurData(config, NextNewRod);
        LoadRodAsync(skin.Fbx);
    }

    /// <summary>
    /// 下一个新渔具
    /// </summary>
    public void NextNewRod()
    {
        // 列表已经为空
        if (rodIds.Count == 0)
        {
            UIManager.Instance.DestroyUI(UITypes.FishingReviewPanel, 0);
            // 请求展示
            GContext.Publish(new ShowData(RewardType.Destroy, 0, ""));
            return;
        }

        int rod = rodIds[0];
        rodIds.RemoveAt(0);
        config = _tables.TbRodData.GetOrDefault(rod);
        skin = _tables.TbRodSkinData.GetOrDefault(config.ID);

        // 打开新渔具动画界面
        reviewNewRod.gameObject.SetActive(true);
        reviewNewRod.SetCurData(config);
        LoadRodAsync(skin.Fbx);
    }


    /// <summary>
    /// Loads can overlap when rods are advanced quickly. So after the await the code checks the
    /// cache again, and also whether this component was destroyed (Unity's == null). In either case
    /// it releases the extra asset and uses any cached instance.
    /// </summary>
    private async void LoadRodAsync(string fbx)
    {
        GameObject _currentRod = null;
        // 检查字典中是否已经有加载过的渔具模型
        if (rodAvatar.ContainsKey(fbx))
        {
            // 如果已经加载过，直接拿缓存的模型使用
            _currentRod = rodAvatar[fbx];
        }
        else
        {
            // 使用 Addressables 异步加载渔具模型
            GameObject obj2 = await Addressables.LoadAssetAsync<GameObject>(fbx).Task;
            if (rodAvatar.ContainsKey(fbx) || this == null)
            {
                Addressables.Release(obj2);
                rodAvatar.TryGetValue(fbx, out _currentRod);
            }
            else
            {
                // 检查是否成功加载到渔具模型
                if (obj2 != null)
                {
                    rodPrefab.Add(obj2);
                    // 克隆实例
                    GameObject _rod = Object.Instantiate(obj2, avatar);
                    // 存储到 rodAvatar 字典中，以便下次使用时不再重新加载
                    rodAvatar.Add(fbx, _rod);
                    _rod.SetActive(false);
                    // 关闭 CCDIK
                    _rod.GetComponent<Rod>().cCDIK.enabled = false;
                    _currentRod = _rod;
                }
            }
        }

        // 确保加载的渔具模型与当前皮肤FBX一致
        if (fbx == skin.Fbx && _currentRod != null)
        {
            // If skin has moved on to another rod during the load, the model is not shown, so a
            // late load never replaces the current model.
            InitRod(_currentRod, fbx);
        }
    }

    /// <summary>
    /// Shows loading over a hidden avatar root. Then, if the model still matches the skin, it hides
    /// the previous rod and places the new one. It uses the skin's display position, Euler rotation
    /// and uniform scale. DisplayPosition and DisplayRotation need three entries each.
    /// </summary>
    private void InitRod(GameObject _currentRod, string fbx)
    {
        avatar.gameObject.SetActive(false);
        loading.SetActive(true);
        // 如果渔具模型已经加载，并且与当前的皮肤匹配，更新渔具显示
        if (fbx == skin.Fbx && _currentRod != null)
        {
            // 如果已经有当前显示的渔具模型，则隐藏它
            if (currentRod != null)
            {
                currentRod.SetActive(false);
            }

            loading.SetActive(false);
            avatar.gameObject.SetActive(true);
            // 设置当前显示的渔具模型
            currentRod = _currentRod;
            // 设置渔具模型的位置和旋转
            currentRod.transform.localPosition = new Vector3(skin.DisplayPosition[0], skin.DisplayPosition[1],
                skin.DisplayPosition[2]);
            currentRod.transform.localRotation = Quaternion.Euler(skin.DisplayRotation[0], skin.DisplayRotation[1],
                skin.DisplayRotation[2]);
            // 设置渔具模型的缩放
            currentRod.transform.localScale = Vector3.one * skin.DisplayScale;
            // 显示当前的渔具模型
            currentRod.SetActive(true);
            RodBehaviour = currentRod.GetComponent<Rod>();
            RodBehaviour.rod.GetComponent<Animator>().Play("Show01");
            StartDoRotate();
        }
    }


    /// <summary>
    /// Turns the rod's first child one full turn every 10 seconds, looping forever. Killing the old
    /// target's tweens first stops a hidden rod from spinning on. A start y of 30 degrees targets
    /// 390, and FastBeyond360 keeps the whole turn.
    /// </summary>
    private void StartDoRotate()
    {
        if (currentRod is null)
        {
            Debug.Log("<color=#9858ad>Empty rod. No rod to rotate.</color>");
            return;
        }

        // 如果已经存在旋转动画，停止它
        if (this._rotateTarget != null)
        {
            this._rotateTarget.DOKill();
        }

        // 开始旋转动画
        this._rotateTarget = currentRod.transform.GetChild(0);

        // 计算目标旋转角度：旋转10秒，旋转360度
        Vector3 currentRotation = this._rotateTarget.localRotation.eulerAngles;
        Vector3 targetRotation = currentRotation + new Vector3(0, 360, 0); // 每次旋转增加360度

        // 停止旋转动画（如果已有）
        this._rotateTarget.DOKill();

        // 执行旋转动画，使用线性曲线
        this._rotateTarget.DOLocalRotate(targetRotation, 10f, RotateMode.FastBeyond360)
            .SetEase(Ease.Linear)
            .SetLoops(-1); // -1 表示无限循环
    }


    /// <summary>
    /// Releasing each prefab balances its LoadAssetAsync. Cached instances are children of this
    /// object, so they are destroyed with it.
    /// </summary>
    protected void OnDestroy()
    {
        if (rt != null)
        {
            rt.Release(); // 释放资源
            Destroy(rt);
            rt = null; // 防止悬空引用
        }

        for (int i = 0; i < rodPrefab.Count; i++)
        {
            Addressables.Release(rodPrefab[i]);
        }
    }
}
