/*
 * Shows the aquarium screen for the currently selected map. It lays out up to twelve fish cards in
 * two staggered columns over a scroll view. It renders each fish's 3D model through a dedicated
 * camera into a RenderTexture behind the cards, and it drives a points progress bar whose reward
 * can be claimed. Awake wires scene references and the render target, and Start fills everything
 * from the map data. Picking a card tweens the camera toward that fish and swaps to a detail view;
 * closing the detail reverses every tween. Loaded prefabs, tweens tagged with DotweenId, the
 * RenderTexture and the fog setting are all released or restored in OnDestroy.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using asap.core;
using cfg;
using DG.Tweening;
using Game;
using game;
using GameCore;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using TMPro;

/// <summary>
/// Lifetime is tied to the UI object: it publishes InGradeAquariumEvent with the default type on
/// Awake and with type 1 on destroy, so listeners can pair the two.
/// </summary>
public class PlayerGradeAquariumPanel : MonoBehaviour
{
    /// <summary>
    /// Every prefab loaded through Addressables is kept here so OnDestroy can release each one
    /// exactly once.
    /// </summary>
    private List<GameObject> fishPrefab = new List<GameObject>();
    /// <summary>
    /// Awake overwrites both RenderTexture dimensions with the RawImage rect size, so camera pixels
    /// and RawImage UI units match one to one.
    /// </summary>
    private int rtWidth = 2048;
    private int rtHeight = 4096;
    public int fieldOfView = 60;
    /// <summary>
    /// Depth at which UIToWorldPoint unprojects card positions, so every fish model sits this far
    /// in front of the camera.
    /// </summary>
    public int fishPosZ = 50;
    /// <summary>
    /// Camera Z used while a fish detail is open; the gap to fishPosZ drives the sideways offset
    /// computed in PlayDetail.
    /// </summary>
    public int fishPosZ2 = 20;
    public float inTime = 0.7f, outTime = 0.7f, rewImageDOFadeTime = 0.7f;
    /// <summary>
    /// Top offset of the first card in the left and right columns; the different values stagger the
    /// two columns.
    /// </summary>
    public float leftHeight = 217, rightHeight = 437;
    /// <summary>
    /// Vertical slot height per fish quality, indexed by Quality - 1; any quality above the array
    /// length uses the last entry.
    /// </summary>
    public float[] heights = new[] {400.00f, 450.00f, 500.00f, 550.00f, 600.00f};
    /// <summary>
    /// Horizontal slide distances for the other fish when a detail opens, swapped by column so each
    /// fish leaves one way and returns from the other.
    /// </summary>
    public float moveXLeft = 20, moveXRight = 40;
    /// <summary>
    /// Upper bound of the random start delay given to each fish tween, so the fish do not move in
    /// lockstep.
    /// </summary>
    public float randomTime = 0.5f;
    /// <summary>
    /// Camera yaw in degrees applied when a fish detail opens.
    /// </summary>
    public float rotateY = 25;
    
    /// <summary>
    /// Ratio that turns content scroll position into camera Y; InitCameraPos recomputes it.
    /// </summary>
    private float scale = 0.5f;
    private IUIService uiService;
    private Transform bg;
    private Transform bgbg;
    private Button btn_close;
    private Button btn_location;

    private Animation root_aquarium;
    private CanvasGroup root_aquarium_canvasGroup;
    private Animation root_fish;
    private Transform iconRoot;


    private TMP_Text bg_title;
    private Button btn_questionmark_reward;
    private Button btn_questionmark;
    private GameObject info_tips;
    private TMP_Text text_pts;
    private Image bar;
    private GameObject effect_jiman;
    private RewardItemNew rewardItemNew;
    private Transform claim;
    private Button btn_claim;
    private MapData mapData;
    private GetCurSelectMapEvent getCurSelectMapEvent;

    /// <summary>
    /// Tag set on every fish slide tween so OnDestroy can kill them all together.
    /// </summary>
    private string DotweenId = "PlayerGradeAquariumPanel";

    private PlayerFishData playerFishData;

//根节点
    private ScrollRect scrollRect;
    private Transform content;
    private RectTransform viewport;
    /// <summary>
    /// Card slots Item1 to Item12 in scene order; the index of a card in this list is also the
    /// index of its fish in mapData.FishList.
    /// </summary>
    private List<GradeAquariumFishUI> gradeAquariumFishUIs;
    private GradeAquariumFishUI curAquariumFishUI;

//avatarrender
    private Camera _camera;
    private Transform avatar;
    private RenderTexture rt;
    private UIDrag uiDrag;
    private RawImage rawImage;
    private CanvasGroup rawImageGroup;

    private Transform model;

//详情节点
    private Image icon_rate;
    private TMP_Text text_name;
    private TMP_Text info_text_weight, info_text_pts;
    private TMP_Text text_tag1, text_tag2, text_detail;

    /// <summary>
    /// AllPTS is the map's total points, read once in Start; progress is the index of the current
    /// tier in PointsRequire and PointsReward.
    /// </summary>
    private int AllPTS, progress;

    /// <summary>
    /// Running bottom edge of each column during layout; the larger one becomes the content height.
    /// </summary>
    private float leftAllHeight, rightAllHeight;
    /// <summary>
    /// Transform of the fish shown in detail, or null when no detail is open or the model has not
    /// loaded; drag rotation applies only to it.
    /// </summary>
    private Transform curFishTran;
    private FishData curFishData;

    /// <summary>
    /// Reads every scene reference once by path, then builds the RenderTexture before Start needs
    /// rawImage2Size and the camera.
    /// </summary>
    private void Awake()
    {
        uiService = GContext.container.Resolve<IUIService>();
        playerFishData = GContext.container.Resolve<PlayerFishData>();

        btn_questionmark = transform.Find("root/title/btn_questionmark").GetComponent<Button>();
        bg = transform.Find("bg");
        btn_close = transform.Find("root/btn_close").GetComponent<Button>();
        btn_location = transform.Find("root/title/btn_location").GetComponent<Button>();


        root_aquarium = transform.Find("root/root_aquarium").GetComponent<Animation>();
        root_aquarium_canvasGroup = root_aquarium.GetComponent<CanvasGroup>();
        root_fish = transform.Find("root/root_fish").GetComponent<Animation>();


        bg_title = transform.Find("root/title/text_title").GetComponent<TMP_Text>();
        btn_questionmark_reward = transform.Find("root/root_aquarium/reward/btn_questionmark")
            .GetComponent<Button>();
        info_tips = transform.Find("root/root_aquarium/reward/info_tips").gameObject;
        text_pts = transform.Find("root/root_aquarium/reward/text_pts").GetComponent<TMP_Text>();
        bar = transform.Find("root/root_aquarium/reward/bg_bar/bar").GetComponent<Image>();
        effect_jiman = transform.Find("root/root_aquarium/reward/bg_bar/effect_jiman").gameObject;
        rewardItemNew = transform.Find("root/root_aquarium/reward/reward").GetComponent<RewardItemNew>();
        claim = transform.Find("root/root_aquarium/reward/reward/claim");
        btn_claim = claim.Find("effect_up_loop/claim/btn_common_green_c/btn_green_c").GetComponent<Button>();
        scrollRect = transform.Find("root/root_aquarium/ScrollView").GetComponent<ScrollRect>();
        viewport = transform.Find("root/root_aquarium/ScrollView/Viewport").GetComponent<RectTransform>();
        content = transform.Find("root/root_aquarium/ScrollView/Viewport/Content");
        gradeAquariumFishUIs = new List<GradeAquariumFishUI>();

        // Exactly twelve slots exist, so a map's FishList must not hold more than twelve ids or
        // layout would index past this list.
        for (int i = 1; i < 13; i++)
        {
            gradeAquariumFishUIs.Add(content.Find($"Item{i}").GetComponent<GradeAquariumFishUI>());
        }

        model = transform.Find("root/ScrollView/Viewport/model");

        icon_rate = transform.Find("root/root_fish/icon_rate").GetComponent<Image>();
        text_name = transform.Find("root/root_fish/text_name").GetComponent<TMP_Text>();
        info_text_weight = transform.Find("root/root_fish/info/text_weight").GetComponent<TMP_Text>();
        info_text_pts = transform.Find("root/root_fish/info/text_pts").GetComponent<TMP_Text>();
        text_tag1 = transform.Find("root/root_fish/layout_tag/tag1/text_tag1").GetComponent<TMP_Text>();
        text_tag2 = transform.Find("root/root_fish/layout_tag/tag2/text_tag2").GetComponent<TMP_Text>();
        text_detail = transform.Find("root/root_fish/text_detail").GetComponent<TMP_Text>();

        rawImage = transform.Find("root/Viewport/RawImage").GetComponent<RawImage>();
        uiDrag = rawImage.transform.GetComponent<UIDrag>();
        rawImageGroup = rawImage.GetComponent<CanvasGroup>();
        // Cached before the camera is configured, because UIToWorldPoint uses it to move
        // centre-relative UI positions into camera screen space.
        rawImage2Size = rawImage.rectTransform.rect.size;

        rtWidth = (int) rawImage2Size.x;
        rtHeight = (int) rawImage2Size.y;

        iconRoot = transform.Find("IconRoot");
        avatar = transform.Find("IconRoot/Avatar");
        _camera = transform.Find("IconRoot/Camera").GetComponent<Camera>();
        //创建RenderTexture
        rt = new RenderTexture(rtWidth, rtHeight, 24, RenderTextureFormat.Default);
        _camera.targetTexture = rt;
        // Rendering once right away fills the new texture before the RawImage first shows it.
        _camera.Render();
        rawImage.texture = rt;
        // The previous fog state is kept so OnDestroy turns fog back on only if it was on before
        // this panel opened.
        enableFog = RenderSettings.fog;
        RenderSettings.fog = false;
        GContext.Publish<InGradeAquariumEvent>(new InGradeAquariumEvent());
    }

    /// <summary>
    /// Runs after Awake. It resolves the selected map through a published event, then lays out
    /// fish, loads models and sets up the bar, in that order.
    /// </summary>
    private void Start()
    {
        _camera.fieldOfView = fieldOfView;
        root_aquarium.gameObject.SetActive(true);
        root_fish.gameObject.SetActive(false);
        info_tips.SetActive(false);

        getCurSelectMapEvent = new GetCurSelectMapEvent();
        getCurSelectMapEvent.type = 0;
        // The event is filled in by its handler during Publish; selectMap is read right after, and
        // the same instance is reused with type 1 on close.
        GContext.Publish(getCurSelectMapEvent);
        mapData = getCurSelectMapEvent.selectMap;
        // Background children are named by the map's AquariumBg value; the matching one is
        // activated and later tweened in detail view.
        bgbg = bg.Find("" + mapData.AquariumBg);
        bgbg.gameObject.SetActive(true);
        AllPTS = playerFishData.GetAllPTSByMap(mapData.ID);

        InitFishAvatar();
        InitBar();

        // Title shows the last two digits of the map id before the name, for example ID 1203 gives
        // "3.Name".
        bg_title.text = $"{mapData.ID % 100}.{LocalizationMgr.GetText(mapData.Name_l10n_key)}";
        btn_questionmark.onClick.AddListener(OpenQuestionmark);
        btn_close.onClick.AddListener((OnClickClose));
        btn_location.onClick.AddListener((OnClickClose));
        btn_claim.onClick.AddListener(OnClickClaim);
        btn_questionmark_reward.onClick.AddListener((() => { info_tips.SetActive(!info_tips.activeSelf); }));
        rewardItemNew.btn_click.onClick.AddListener(HideTips);
        uiDrag.OnDragCall += OnDragFishing;
        // The model image starts transparent and fades in over rewImageDOFadeTime.
        rawImageGroup.alpha = 0;
        rawImageGroup.DOFade(1, rewImageDOFadeTime);
    }

    /// <summary>
    /// Opens the info panel and passes it the map's first reward id.
    /// </summary>
    async void OpenQuestionmark()
    {
        var ui = await UIManager.Instance.ShowUI(UITypes.PlayerGradeAquariumInfoPanel);
        var info_BaseUI = ui.GetComponent<PlayerGradeAquariumInfoPanel>();
        int pts = mapData.PointsReward[0];
        info_BaseUI.Init(pts);
    }


    /// <summary>
    /// Converts a point 1000 UI units above the image centre to world space at fish depth, and
    /// stores the negated world Y per UI unit as scale. The camera then follows every scroll
    /// change.
    /// </summary>
    private void InitCameraPos()
    {
        Vector3 vector2 = UIToWorldPoint(new Vector3(0, 1000), rawImage2Size);
        scale = -vector2.y / 1000;
        SetCameraPos();
        scrollRect.onValueChanged.AddListener((v) => { SetCameraPos(); });
    }

    /// <summary>
    /// Moves the camera vertically in proportion to the content's scroll offset, so the 3D models
    /// stay under their cards.
    /// </summary>
    private void SetCameraPos()
    {
        _camera.transform.position = new Vector3(0, scale * content.localPosition.y, 0);
    }

    /// <summary>
    /// Spins the selected fish around world up by half the horizontal drag; a 40 pixel drag to the
    /// right turns it by -20 degrees.
    /// </summary>
    private void OnDragFishing(PointerEventData eventData)
    {
        if (curFishTran != null)
        {
            curFishTran.Rotate(Vector3.up, -eventData.delta.x * 0.5f);
        }
    }

    /// <summary>
    /// Places each card by fish quality and column, sizes the scroll content to the taller column,
    /// starts one model load per fish, then sets up the camera.
    /// </summary>
    private void InitFishAvatar()
    {
        // Divides by the current world scale so that, starting from unit local scale, the 3D root
        // ends at world scale 1 under the scaled canvas. Its origin is moved to world zero.
        iconRoot.localScale = Vector3.one / iconRoot.lossyScale.x;
        iconRoot.position = new Vector3(0, 0, 0);
        // Centre pivots make content and viewport positions measure from the middle, matching the
        // centre-relative math in UIToWorldPoint.
        viewport.pivot = new Vector2(0.5f, 0.5f);
        RectTransform contentRectTransform = content.GetComponent<RectTransform>();
        contentRectTransform.pivot = new Vector2(0.5f, 0.5f);


        List<int> fishIds = mapData.FishList;
        int count = fishIds.Count;
        var cfgt = GContext.container.Resolve<Tables>();
        bool isLeft = false, isRight = false;
        float height = 0;
        for (int i = 0; i < count; i++)
        {
            var fishData = cfgt.TbFishData.GetOrDefault(fishIds[i]);
            gradeAquariumFishUIs[i].SetData(fishData, i);

            // Quality picks the slot height; for example quality 2 gives heights[1], which is 450
            // by default.
            if (fishData.Quality > heights.Length)
            {
                height = heights[heights.Length - 1];
            }
            else
            {
                height = heights[fishData.Quality - 1];
            }

            RectTransform gradeAquariumFishUIRT;
            gradeAquariumFishUIRT = gradeAquariumFishUIs[i].GetComponent<RectTransform>();
            float preX = gradeAquariumFishUIRT.anchoredPosition.x;
            // The first card in a column is centred at its top offset, and each later card is
            // centred half its height below the column's running bottom. Example with defaults: a
            // quality 2 left card sits at -217 and the bottom becomes 442; a following quality 1
            // left card sits at -642 and the bottom becomes 842.
            if (gradeAquariumFishUIs[i].fishDirection == GradeAquariumFishUI.FishDirection.Left)
            {
                if (!isLeft)
                {
                    isLeft = true;
                    gradeAquariumFishUIRT.anchoredPosition = new Vector2(preX, -leftHeight);
                    leftAllHeight = leftHeight + height / 2;
                }
                else
                {
                    gradeAquariumFishUIRT.anchoredPosition = new Vector2(preX, -leftAllHeight - height / 2);
                    leftAllHeight += height;
                }
            }
            else
            {
                if (!isRight)
                {
                    isRight = true;
                    gradeAquariumFishUIRT.anchoredPosition = new Vector2(preX, -rightHeight);
                    rightAllHeight = rightHeight + height / 2;
                }
                else
                {
                    gradeAquariumFishUIRT.anchoredPosition = new Vector2(preX, -rightAllHeight - height / 2);
                    rightAllHeight += height;
                }
            }

            // The loop variable is copied so each click handler keeps its own index.
            int index = i;
            gradeAquariumFishUIs[i].button.onClick.AddListener(() =>
            {
                HideTips();
                SetFishDetail(index);
            });
        }

        contentRectTransform.sizeDelta =
            new Vector2(contentRectTransform.sizeDelta.x, Mathf.Max(leftAllHeight, rightAllHeight));
        //scrollrect定位到顶部
        scrollRect.verticalNormalizedPosition = 1;
        // Loads run after layout because LoadAvatar reads each card's final model position.
        for (int i = 0; i < count; i++)
        {
            LoadAvatar(gradeAquariumFishUIs[i]);
        }


        // Runs after the loads have started. Each LoadAvatar computes its world position before
        // its first await, so every fish is placed while the camera is still at its starting
        // position.
        InitCameraPos();
    }

    /// <summary>
    /// Fills the detail panel from the chosen card and starts the transition. Close listeners are
    /// cleared first, so the close button does nothing until PlayDetail rebinds it after the
    /// animation.
    /// </summary>
    private void SetFishDetail(int index)
    {
        btn_close.onClick.RemoveAllListeners();
        curAquariumFishUI = gradeAquariumFishUIs[index];
        curFishData = curAquariumFishUI.fishData;
        text_name.text = curAquariumFishUI.text_name.text;
        info_text_weight.text = curAquariumFishUI.text_weight.text;
        info_text_pts.text = curAquariumFishUI.text_pts.text;
        text_detail.text = LocalizationMgr.GetText(curFishData.Story_l10n_key);
        text_tag1.text = LocalizationMgr.GetText(curFishData.VerticalDistribution.ToString());
        text_tag2.text = LocalizationMgr.GetText(curFishData.Categories.ToString());
        uiService.SetImageSprite(icon_rate, $"icon_fish_rate_tag_{curFishData.Quality}", BasePanel.PanelName);
        PlayDetail();
    }

    /// <summary>
    /// Tweens into detail view over inTime. The other fish slide away, scrolling and card clicks
    /// are blocked, and the camera moves to fishPosZ2 and turns toward the chosen fish.
    /// </summary>
    async void PlayDetail()
    {
        ShowFish(true);
        scrollRect.enabled = false;
        var pos = curAquariumFishUI.AvatarPos.localPosition;
        var modelPos = curAquariumFishUI.model.position;

        root_fish.gameObject.SetActive(true);
        root_aquarium_canvasGroup.blocksRaycasts = false;
        root_aquarium.Play("root_out");
        root_fish.Play("root_show");
        // With the camera at fishPosZ2 and the fish at fishPosZ, yawing by rotateY shifts the line
        // of sight by tan(rotateY) times the depth gap. With defaults: 30 times tan(25 degrees),
        // about 14 units. Offsetting the camera by that amount in the other direction keeps the
        // fish centred.
        var a = fishPosZ - fishPosZ2;
        var d = Mathf.Tan(rotateY * Mathf.Deg2Rad) * a;
        if (curAquariumFishUI.fishDirection == GradeAquariumFishUI.FishDirection.Left)
        {
            pos.x += d;
            _camera.transform.DOLocalRotate(new Vector3(0, -rotateY, 0), inTime).SetEase(Ease.OutCubic);
        }
        else
        {
            pos.x -= d;
            _camera.transform.DOLocalRotate(new Vector3(0, rotateY, 0), inTime).SetEase(Ease.OutCubic);
    
        }

        _camera.transform.DOLocalMove(new Vector3(pos.x, pos.y, fishPosZ2), inTime).SetEase(Ease.OutCubic);

        bg.transform.DOScale(Vector3.one * 1.5f, inTime).SetEase(Ease.OutCubic);
        // The selected map background moves by the offset between the background and the fish
        // model, while the parent background scales to 1.5.
        bgbg.transform.DOLocalMove(bg.position - modelPos, inTime).SetEase(Ease.OutCubic);
        await new WaitForSeconds(inTime);
        root_aquarium.gameObject.SetActive(false);
        btn_close.onClick.AddListener(CloseDetail);
        // Drag rotation is only enabled once the model exists; a fish still loading leaves
        // curFishTran null.
        if (curAquariumFishUI.FishGo)
        {
            curFishTran = curAquariumFishUI.FishGo.transform;
        }
        else
        {
            curFishTran = null;
        }
    }

    /// <summary>
    /// Slides every fish except the selected one: out when isOut is true, back to its rest position
    /// otherwise. Each tween plays a whoosh sound and is tagged with DotweenId.
    /// </summary>
    private void ShowFish(bool isOut)
    {
        int index = curAquariumFishUI.index;
        if (isOut)
        {
            GContext.Publish(new EventUISound("audio_ui_whoosh_in"));
            for (int i = 0; i < gradeAquariumFishUIs.Count; i++)
            {
                if (i != index)
                {
                    Transform fishTrans;
                    var gradeAquariumFishUI = gradeAquariumFishUIs[i];
                    var flag = (gradeAquariumFishUI.fishDirection == GradeAquariumFishUI.FishDirection.Left);
                    float moveX = flag ? moveXLeft : moveXRight;
                    float moveX2 = flag ? moveXRight : moveXLeft;
                    if (gradeAquariumFishUI.FishGo != null)
                    {
                        fishTrans = gradeAquariumFishUI.FishGo.transform;
                        // After sliding out, the fish jumps to the far side, so the return tween
                        // enters from there. With defaults, a left card goes to -20 and then jumps
                        // to 40; a right card goes to -40 and then jumps to 20.
                        fishTrans.DOLocalMoveX(-moveX, inTime).OnComplete(() => { fishTrans.localPosition = Vector3.right * moveX2; }).SetEase(Ease.OutSine)
                            .SetDelay(UnityEngine.Random.Range(0, randomTime)).SetId(DotweenId);
                        // Only full models swim; silhouettes have their animator stopped in
                        // LoadAvatar.
                        if (gradeAquariumFishUI.isAvatar)
                        {
                            gradeAquariumFishUI.FishGo.animator.SetTrigger("Swim01");
                        }
                    }
                }
            }
        }
        else
        {
            GContext.Publish(new EventUISound("audio_ui_whoosh_out"));
            for (int i = 0; i < gradeAquariumFishUIs.Count; i++)
            {
                if (i != index)
                {
                    GradeAquariumFishUI gradeAquariumFishUI = gradeAquariumFishUIs[i];
                    if (gradeAquariumFishUI.FishGo != null)
                    {
                        gradeAquariumFishUI.FishGo.transform.DOLocalMoveX(0, outTime)
                            .OnComplete(() =>
                            {
                                if (gradeAquariumFishUI.isAvatar)
                                {
                                    gradeAquariumFishUI.FishGo.animator.SetTrigger("Show01");
                                }
                            }).SetEase(Ease.OutSine)
                            .SetDelay(UnityEngine.Random.Range(0, randomTime)).SetId(DotweenId);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reverses PlayDetail over outTime. The fish goes back to its tank rotation, the camera
    /// returns to the spot matching the current scroll, and the backgrounds reset. Once the wait
    /// ends, scrolling, card clicks and the normal close action come back.
    /// </summary>
    async void CloseDetail()
    {
        ShowFish(false);

        var rotation = Quaternion.Euler(curFishData.TankRotation[0], curFishData.TankRotation[1],
            curFishData.TankRotation[2]);
        if (curFishTran != null)
        {
            curFishTran.DORotateQuaternion(rotation, outTime);
            curFishTran = null;
        }

        root_aquarium.gameObject.SetActive(true);
        btn_close.onClick.RemoveAllListeners();
        _camera.transform.DOLocalRotate(Vector3.zero, outTime, RotateMode.Fast).SetEase(Ease.OutCubic);
        _camera.transform.DOLocalMove(new Vector3(0, scale * content.localPosition.y, 0), outTime)
            .SetEase(Ease.OutCubic);
        bg.transform.DOScale(Vector3.one, outTime).SetEase(Ease.OutCubic);
        bgbg.transform.DOLocalMove(Vector3.zero, outTime).SetEase(Ease.OutCubic);
        root_aquarium.Play("root_show");
        root_fish.Play("root_out");

        await new WaitForSeconds(outTime);
        root_fish.gameObject.SetActive(false);
        btn_close.onClick.AddListener(OnClickClose);
        scrollRect.enabled = true;
        curAquariumFishUI = null;

        root_aquarium_canvasGroup.blocksRaycasts = true;
    }

    /// <summary>
    /// Creates an anchor under Avatar at the card's world position plus the fish's tank offset,
    /// then loads the prefab asynchronously. If the panel was destroyed during the load (rt is
    /// null), the prefab is released at once; otherwise it is instantiated, tracked for release and
    /// slid in.
    /// </summary>
    private async void LoadAvatar(GradeAquariumFishUI gradeAquariumFishUI)
    {
        var fishData = gradeAquariumFishUI.fishData;
        // Read before the await so the entry animation and the silhouette choice use the flag as
        // it was when loading began.
        var preIsAvatar = gradeAquariumFishUI.isAvatar;
        var pos = gradeAquariumFishUI.FishModelPos();
        var pos2 = UIToWorldPoint(pos, rawImage2Size);
        GameObject avatarObj = new GameObject(fishData.Fbx);
        Transform avatarPos = avatarObj.transform;
        avatarPos.SetParent(avatar);
        pos2.x += fishData.TankPosition[0];
        pos2.y += fishData.TankPosition[1];
        pos2.z += fishData.TankPosition[2];
        avatarPos.localPosition = pos2;
        avatarPos.localScale = Vector3.one;
        avatarPos.localRotation = Quaternion.identity;
        // Stored before the load finishes, so PlayDetail can aim the camera even at a fish whose
        // model is still loading.
        gradeAquariumFishUI.AvatarPos = avatarPos;
        GameObject prefab = await Addressables.LoadAssetAsync<GameObject>(fishData.Fbx).Task;
        if (rt == null)
        {
            Addressables.Release(prefab);
        }
        else if (prefab != null)
        {
            fishPrefab.Add(prefab);
            var fishAvatar = Object.Instantiate(prefab, avatarPos);
            var fish = fishAvatar.GetComponent<Fish>();
            fish.animator.transform.localPosition = Vector3.zero;
            fishAvatar.transform.rotation = Quaternion.Euler(fishData.TankRotation[0], fishData.TankRotation[1],
                fishData.TankRotation[2]);
            fishAvatar.transform.localScale = Vector3.one * fishData.TankScale;
            gradeAquariumFishUI.loading.SetActive(false);
            gradeAquariumFishUI.FishGo = fish;
            // The card becomes clickable once its model has been instantiated.
            gradeAquariumFishUI.button.enabled = true;

            //播放模型进场
            float moveX2 = gradeAquariumFishUI.fishDirection == GradeAquariumFishUI.FishDirection.Left
                ? moveXRight
                : moveXLeft;

            fishAvatar.transform.localPosition = Vector3.right * moveX2;
            fishAvatar.transform.DOLocalMoveX(0, outTime).OnComplete(() =>
                {
                    if (preIsAvatar)
                    {
                        fish.animator.SetTrigger("Show01");
                    }
                }).SetEase(Ease.OutSine)
                .SetDelay(UnityEngine.Random.Range(0, randomTime)).SetId(DotweenId);

            // Fish without isAvatar are drawn as a frozen black silhouette. The animator is
            // stopped, and the first renderer gets black, non-glossy copies of its materials.
            if (!preIsAvatar)
            {
                fish.animator.speed = 0;
                var rs = fishAvatar.GetComponentsInChildren<Renderer>();
                if (rs != null && rs.Length!=0)
                {
                    var r=rs[0];
                    var materials = r.materials;
                    for (int i = 0; i < materials.Length; i++)
                    {
                        var material=new Material(materials[i]);
                        material.SetColor("_BaseColor",Color.black);
                        material.SetFloat("_Smoothness",0);
                        materials[i] = material;
                    }

                    r.materials = materials;
                }
            }
        }
    }

    /// <summary>
    /// Shifts a UI position measured from the image centre by half the image size to get a camera
    /// screen point, then unprojects it at fishPosZ. This works because the RenderTexture matches
    /// the RawImage size.
    /// </summary>
    private Vector3 UIToWorldPoint(Vector3 pos, Vector3 pos2)
    {
        pos.x += pos2.x * 0.5f;
        pos.y += pos2.y * 0.5f;
        pos.z = fishPosZ;
        return _camera.ScreenToWorldPoint(pos);
    }

    private Vector3 rawImage2Size;

    /// <summary>
    /// Picks between the normal tier view and the completed view, based on whether progress has
    /// passed the last tier.
    /// </summary>
    private void InitBar()
    {
        progress = playerFishData.GetMapProgress(mapData.ID);
        if (progress >= mapData.PointsRequire.Count)
        {
            OnProgressMax();
            return;
        }

        OnProgress();
    }

    /// <summary>
    /// Shows the current tier. For example, 30 points against a requirement of 120 fills the bar to
    /// 0.25 and shows "30/120". Reaching the requirement fills the bar and reveals the claim
    /// button.
    /// </summary>
    private void OnProgress()
    {
        int require = mapData.PointsRequire[progress];
        claim.gameObject.SetActive(AllPTS >= require);
        text_pts.text = $"{AllPTS}/{require}";
        if (AllPTS >= require)
        {
            bar.fillAmount = 1;
        }
        else
        {
            bar.fillAmount = (float)AllPTS / require;
        }

        int pts = mapData.PointsReward[progress];
        var itemData = GContext.container.Resolve<PlayerItemData>().GetItemDataOne(pts);
        rewardItemNew.SetData(itemData, true, false, false);
    }

    /// <summary>
    /// Every tier is claimed, so the last requirement is shown as full, the claim button is hidden,
    /// and the last reward stays on display.
    /// </summary>
    private void OnProgressMax()
    {
        int require = mapData.PointsRequire[mapData.PointsRequire.Count - 1];
        claim.gameObject.SetActive(false);
        text_pts.text = $"{require}/{require}";
        bar.fillAmount = 1;
        int pts = mapData.PointsReward[mapData.PointsReward.Count - 1];
        var itemData = GContext.container.Resolve<PlayerItemData>().GetItemDataOne(pts);
        rewardItemNew.SetData(itemData, true, false, false);
    }

    private void HideTips()
    {
        info_tips.SetActive(false);
    }

    /// <summary>
    /// Grants the tier reward, plays the reward fly-off, then advances the bar. Closing is disabled
    /// for the whole sequence so the panel is not destroyed mid-await.
    /// </summary>
    private async void OnClickClaim()
    {
        HideTips();
        playerFishData.GetMapProgressReward(mapData);
        claim.gameObject.SetActive(false);
        effect_jiman.gameObject.SetActive(false);
        btn_close.enabled = false;
        await rewardItemNew.ParticleAttractor(false);
        GContext.Publish(new ShowData());
        await SetBarUp();
        btn_close.enabled = true;
    }

    /// <summary>
    /// Re-reads progress after the claim, resets the bar to zero and animates it to the next tier
    /// over 0.5 seconds. effect_jiman turns on when the next tier is already reached, and the claim
    /// button reappears after the animation.
    /// </summary>
    private async Task SetBarUp()
    {
        progress = playerFishData.GetMapProgress(mapData.ID);
        if (progress >= mapData.PointsRequire.Count)
        {
            OnProgressMax();
            return;
        }

        int require = mapData.PointsRequire[progress];
        int pts = mapData.PointsReward[progress];
        var itemData = GContext.container.Resolve<PlayerItemData>().GetItemDataOne(pts);
        rewardItemNew.SetData(itemData, true, false, false);
        bar.DOKill();
        bar.fillAmount = 0;
        text_pts.text = $"{AllPTS}/{require}";
        if (AllPTS >= require)
        {
            bar.DOFillAmount(1, 0.5f);
            effect_jiman.gameObject.SetActive(true);
        }
        else
        {
            bar.DOFillAmount((float)AllPTS / require, 0.5f);
        }

        await new WaitForSeconds(0.5f);
        claim.gameObject.SetActive(AllPTS >= require);
    }

    /// <summary>
    /// Stops the bar tween, tells listeners through the reused map event with type 1, then destroys
    /// the panel, which triggers OnDestroy.
    /// </summary>
    private void OnClickClose()
    {
        bar.DOKill();
        getCurSelectMapEvent.type = 1;
        GContext.Publish(getCurSelectMapEvent);
        UIManager.Instance.DestroyUI(UITypes.PlayerGradeAquariumPanel);
    }

    private bool enableFog;

    /// <summary>
    /// Kills the tagged tweens and restores fog if it was on. Releasing the RenderTexture and
    /// setting rt to null makes any load still in flight release its prefab instead of
    /// instantiating it.
    /// </summary>
    private void OnDestroy()
    {
        DOTween.Kill(DotweenId);
        if (enableFog)
        {
            RenderSettings.fog = true;
        }

        GContext.Publish(new InGradeAquariumEvent() {type = 1});
        if (rt != null)
        {
            rt.Release();
            Destroy(rt);
            rt = null;
        }

        for (int i = 0; i < fishPrefab.Count; i++)
        {
            Addressables.Release(fishPrefab[i]);
        }
    }
}
