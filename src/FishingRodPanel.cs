/*
 * Drives the rod screen. It builds a looping carousel with one entry per rod in the config table,
 * sorted by level. When an item is centred, it loads that rod's model through Addressables and a
 * dedicated camera renders it into a RenderTexture shown on a RawImage. The same step refreshes
 * the info, level-up and enhance tabs, the stars, the radar chart and the buff timer. Selection
 * runs OnClickItem, then a content tween, then OnSwich, while LoadRodAsync and InitRod wait on the
 * waitShow task so the model only appears after OnSwich has applied the new rod's data. Loaded
 * prefabs and the RenderTexture belong to this panel and are released in OnDestroy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using cfg;
using DG.Tweening;
using GameCore;
using Game;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.AddressableAssets;
using TMPro;
using System.Threading.Tasks;

public class FishingRodPanel : BasePanel
{

    /// <summary>
    /// Radar chart radius in UI units for a stat ratio of 1; SetStrengVector multiplies each ratio
    /// by it, so with 140 a ratio of 0.5 draws an axis 70 long.
    /// </summary>
    public float strengthLength = 140f;
    private Tables _tables;

    private Transform icon_rod;
    private RawImage rawImageRod;
    private GameObject loading;
    private Image mask_bottom, mask_top;
    private UIDrag uiDrag;
    private Camera _camera;
    /// <summary>
    /// Instantiated rod models keyed by skin Fbx address, so showing the same skin again reuses the
    /// existing child of avatar instead of instantiating another.
    /// </summary>
    private Dictionary<string, GameObject> rodAvatar = new();
    /// <summary>
    /// Prefab assets obtained from Addressables for the models in rodAvatar; each one is released
    /// in OnDestroy.
    /// </summary>
    private List<GameObject> rodPrefab = new();
    public Transform avatar;

    private Button btn_questionmark_special, btn_questionmark_enhance;

    /// <summary>
    /// Background objects for qualities 2, 3 and 4; OnSwich chooses among them by object name, not
    /// by list position.
    /// </summary>
    private List<GameObject> bg_quality = new();

    /// <summary>
    /// Model currently displayed under avatar; InitRod hides the previous one before replacing it.
    /// </summary>
    private GameObject currentRod;
    private Rod RodBehaviour;

    //--性能--
    private TMP_Text text_damage_num, text_info;
    //--可升档
    private GameObject effect_yugan_shengji;
    private Button btn_limit;
    //渔乱Buff---
    private Button btn_buff_fishing_duel;
    private TMP_Text text_time_buff_fishing;
    private Image buff_icon;
    private TMP_Text text_time;
    // 图标---
    private Image icon_tag1, icon_tag2, icon_tag3;
    //渔具名字
    private Image title_image1, title_image2, title_image3;
    private TMP_Text text_name1, text_name2, text_name3;
    //升档
    private Button btn_improve;
    private TMP_Text btn_improve_text;
    private Image image_improve;

    // 升档7天功能---
    private Timer showTimerC;
    /// <summary>
    /// Time left on the rod buff, recomputed on every tick of showTimerC.
    /// </summary>
    private TimeSpan timeSpan;

    //限定标签提示
    private GameObject limit_tips;
    private TMP_Text limit_tips_text;

    //星星
    private List<StarItem> starList = new();
    /// <summary>
    /// Both empty-star lists and starList are filled with five entries in Awake and handed to
    /// PlayerFishData.SetRodStar together.
    /// </summary>
    private List<GameObject> star_empty_list;
    private List<Image> star_empty_image;
    private Button btn_review;
    private Button btn_appearance;

    private Button btn_close;

    private List<Toggle> toggleList;
    /// <summary>
    /// Lock overlays exist only for tabs 2 and 3, so locked_tab[0] pairs with toggleList[1]
    /// (level-up) and locked_tab[1] with toggleList[2] (enhance).
    /// </summary>
    private List<GameObject> locked_tab;
    private List<GameObject> selected_tab;
    /// <summary>
    /// Tab pages in the same order as toggleList: info, level-up, enhance.
    /// </summary>
    private List<GameObject> tabList;

    //tips提示框
    public GameObject perk_tips;
    private attributes_tips attributes_tips;
    private perk_tips_2 perk_tips_2;
    private attributes_tips2 attributes_Tips2;
    public Button BtnCloseTips;

    [Space(10)]
    private RodInfo rodInfo;

    private RodEnhance rodEnhance;
    private RodLevelUpPanel rodLevelUp;

    [Space(10)]
    public PanelScroll scrollRect;
    /// <summary>
    /// Item views returned by scrollRect.Init; SetItemLevelRod walks all of them.
    /// </summary>
    private List<RodItem> rodItems;
    public RectTransform rodContent;
    public Button btn_slider_right, btn_slider_left;
    private GameObject rodItem;
    /// <summary>
    /// One entry per row of TbRodData, sorted in InitRodList; each entry's sort field is its
    /// carousel position.
    /// </summary>
    private List<RodItemData> rodItemDatas = new();
    public float speed = .5f;
    /// <summary>
    /// Width of the template item, read in Start and passed to scrollRect.Init as the spacing.
    /// </summary>
    private float itemWidth;

    private int curTab;
    RenderTexture rt;

    /// <summary>
    /// Data of the rod the player has equipped; its ID is published when the panel closes.
    /// </summary>
    public RodItemData currentEquipedData;
    private RodItem currentRodItem;
    /// <summary>
    /// Rod the player last selected. It changes as soon as an item is clicked, before the centring
    /// tween ends, and most refresh methods read it.
    /// </summary>
    private RodItemData currentRodItemData;
    RodEnhancement curRodEnhancement;
    /// <summary>
    /// Rod whose data the panel currently shows. It is set only in OnSwich and compared against the
    /// selection to skip a redundant refresh.
    /// </summary>
    private RodData config;
    RodSkinData skin;

    /// <summary>
    /// The four sprite-name arrays are indexed by Quality - 1, so qualities 1 and 2 get the same
    /// title and mask sprites; Quality must lie in 1 to 4.
    /// </summary>
    private string[] sp_rod_title = { "sp_rod_title_blue", "sp_rod_title_blue", "sp_rod_title_purple", "sp_rod_title_yellow" };
    private string[] sp_rod_bottom_mask = { "sp_rod_bottom_mask_blue", "sp_rod_bottom_mask_blue", "sp_rod_bottom_mask_purple", "sp_rod_bottom_mask_yellow" };
    private string[] sp_rod_top_mask = { "sp_rod_top_mask_blue", "sp_rod_top_mask_blue", "sp_rod_top_mask_purple", "sp_rod_top_mask_yellow" };
    /// <summary>
    /// Unlike the arrays above, this one has a separate sprite for each of the four qualities; it
    /// is used for perk tips and passed to the tab panels.
    /// </summary>
    private string[] peak_bg = { "sp_rod_buff_white", "sp_rod_buff_blue", "sp_rod_buff_purple", "sp_rod_buff_yellow" };

    /// <summary>
    /// Completed by OnSwich (true after a switch, false when the rod did not change). InitRod
    /// awaits it so a model loaded early is not shown before the panel data is updated.
    /// </summary>
    TaskCompletionSource<bool> waitShow;

    private FishingRodReviewPanel fishingRodReviewPanel;
    /// <summary>
    /// Copied from PlayerFishData in Awake; the close button republishes the home UI event only
    /// when it is true.
    /// </summary>
    private bool isShowHome = true;
    private void Awake()
    {
        _tables = GContext.Resolve<Tables>();
        // Level thresholds for the overall rod score, read by InitLevel.
        dataList = _tables.TbRodLevelupStats.DataList;

        loading = transform.Find("root/loading").gameObject;
        playerFishData = GContext.Resolve<PlayerFishData>();

        rodInfo = transform.Find("root/info").GetComponent<RodInfo>();
        // The three tab panels get a reference back to this panel, which lets them call its public
        // methods such as OnClickUpgrade, OnClickLevelUp, ShowPerk and ShowAttributes.
        rodInfo.InitPanel(this, loading);
        rodLevelUp = transform.Find("root/level_up").GetComponent<RodLevelUpPanel>();
        rodLevelUp.InitPanel(this);
        rodEnhance = transform.Find("root/enhance").GetComponent<RodEnhance>();
        rodEnhance.InitPanel(this);

        toggleList = new();
        locked_tab = new();
        selected_tab = new();
        tabList = new();

        star_empty_list = new();
        star_empty_image = new();

        rawImageRod = transform.Find("root/RawImageRod").GetComponent<RawImage>();
        mask_bottom = transform.Find("root/mask_bottom").GetComponent<Image>();
        mask_top = transform.Find("root/mask_top").GetComponent<Image>();

        icon_rod = transform.Find("root/icon_rod");
        // Dividing by the current world scale cancels the parent's scaling, so the camera rig
        // under icon_rod ends up at world scale 1, assuming uniform scaling; it is then moved to
        // the world origin.
        icon_rod.localScale = Vector3.one / icon_rod.lossyScale.x;
        icon_rod.position = new Vector3(0, 0, 0);
        bg_quality.Add(transform.Find("root/icon_rod/Camera/bg_quality_2").gameObject);
        bg_quality.Add(transform.Find("root/icon_rod/Camera/bg_quality_3").gameObject);
        bg_quality.Add(transform.Find("root/icon_rod/Camera/bg_quality_4").gameObject);

        uiDrag = rawImageRod.transform.GetComponent<UIDrag>();
        _camera = transform.Find("root/icon_rod/Camera").GetComponent<Camera>();
        avatar = transform.Find("root/icon_rod/Avatar").GetComponent<Transform>();
        text_damage_num = transform.Find("root/damage/text_num").GetComponent<TMP_Text>();
        text_info = transform.Find("root/damage/text_info").GetComponent<TMP_Text>();
        effect_yugan_shengji = transform.Find("root/effect_yugan_shengji").gameObject;
        btn_buff_fishing_duel = transform.Find("root/title/btn_buff_fishing_duel").GetComponent<Button>();
        text_time_buff_fishing = transform.Find("root/title/btn_buff_fishing_duel/bg_time/text_time").GetComponent<TMP_Text>();
        buff_icon = transform.Find("root/title/btn_buff_fishing_duel/icon_limit").GetComponent<Image>();
        btn_limit = transform.Find("root/title/btn_limit").GetComponent<Button>();
        text_time = transform.Find("root/title/btn_limit/bg_time/text_time").GetComponent<TMP_Text>();
        title_image1 = transform.Find("root/info/bg_name").GetComponent<Image>();
        title_image2 = transform.Find("root/level_up/bg_name").GetComponent<Image>();
        title_image3 = transform.Find("root/enhance/bg_name").GetComponent<Image>();

        icon_tag1 = transform.Find("root/info/icon_tag").GetComponent<Image>();
        icon_tag2 = transform.Find("root/level_up/icon_tag").GetComponent<Image>();
        icon_tag3 = transform.Find("root/enhance/icon_tag").GetComponent<Image>();

        text_name1 = transform.Find("root/info/text_name").GetComponent<TMP_Text>();
        text_name2 = transform.Find("root/level_up/text_name").GetComponent<TMP_Text>();
        text_name3 = transform.Find("root/enhance/text_name").GetComponent<TMP_Text>();
        btn_improve = transform.Find("root/title/btn_improve").GetComponent<Button>();
        btn_improve_text = transform.Find("root/title/btn_improve/text_level").GetComponent<TMP_Text>();
        up_bar = transform.Find("root/title/btn_improve/bar").GetComponent<Image>();

        limit_tips = transform.Find("root/limit_tips").gameObject;
        limit_tips_text = transform.Find("root/limit_tips/bg/text_info").GetComponent<TMP_Text>();

        // Stars are numbered 1 to 5 in the hierarchy, so list index i holds star i + 1.
        for (int i = 1; i <= 5; i++)
        {
            starList.Add(transform.Find(string.Format("root/star/star/star{0}", i)).GetComponent<StarItem>());

            star_empty_list.Add(transform.Find(string.Format("root/star/star_empty/star{0}", i)).gameObject);
            star_empty_image.Add(transform.Find(string.Format("root/star/star_empty/star{0}/star", i)).GetComponent<Image>());
        }

        btn_review = transform.Find("root/btn_review").GetComponent<Button>();
        btn_appearance = transform.Find("root/btn_appearance").GetComponent<Button>();


        rodItem = transform.Find("root/Scroll_item/Viewport/item").gameObject;

        for (int i = 1; i <= 3; i++)
        {
            toggleList.Add(transform.Find(string.Format("root/tab/text_tab{0}", i)).GetComponent<Toggle>());
            selected_tab.Add(transform.Find(string.Format("root/tab/selected_tab{0}", i)).gameObject);
        }

        // Only tabs 2 and 3 can be locked; the info tab is always available.
        for (int i = 2; i <= 3; i++)
        {
            locked_tab.Add(transform.Find(string.Format("root/tab/locked_tab{0}", i)).gameObject);
        }

        tabList.Add(transform.Find("root/info").gameObject);
        tabList.Add(transform.Find("root/level_up").gameObject);
        tabList.Add(transform.Find("root/enhance").gameObject);

        scrollRect = transform.Find("root/Scroll_item").GetComponent<PanelScroll>();
        rodContent = transform.Find("root/Scroll_item/Viewport/Content").GetComponent<RectTransform>();

        btn_close = transform.Find("root/btn_close").GetComponent<Button>();

        btn_questionmark_special = transform.Find("root/info/text_special_perks/btn_questionmark").GetComponent<Button>();
        btn_questionmark_enhance = transform.Find("root/enhance/text_special_perks/btn_questionmark").GetComponent<Button>();
        BtnCloseTips = transform.Find("root/BtnCloseTips").GetComponent<Button>();
        perk_tips_2 = transform.Find("root/perk_tips_2").GetComponent<perk_tips_2>();

        perk_tips = transform.Find("root/perk_tips").gameObject;
        attributes_tips = transform.Find("root/attributes_tips").GetComponent<attributes_tips>();
        attributes_tips.Init();
        attributes_Tips2 = transform.Find("root/attributes_tips2").GetComponent<attributes_tips2>();

        particle = transform.Find("root/title/btn_improve/particle").gameObject;

        isShowHome = playerFishData.isReShowHome;
    }

    /// <summary>
    /// Publishes the aquarium check, lays out the scroll and tabs for the screen aspect, creates
    /// the render target, wires buttons, drag and tab toggles, then builds the carousel and shows
    /// the selected rod. InitRodList must run before OnSwich because it sets currentRodItemData.
    /// </summary>
    protected override void Start()
    {
        GContext.Publish(new InGradeAquariumEvent()); // 离开鱼缸时，重新检查鱼缸等级[解锁相关]
        base.Start();

        // Offset grows from 0 at 16:9 to about 0.177 at 2.16. For example, a 1080x2340 portrait
        // screen has h/w about 2.167, clamps to 2.16 and gives (2.16 - 1.778) / 2.16 = 0.177, so
        // the scroll sits at y 367.7 instead of 350 and the tabs at 617.7 instead of 600.
        float ratio = 16 / 9.0f;
        float maxRatio = 2.16f;
        float value = (Math.Clamp((float)Screen.height / Screen.width, ratio, maxRatio) - 16 / 9.0f) / maxRatio;

        var rect = scrollRect.GetComponent<RectTransform>();
        var position = rect.anchoredPosition;
        rect.anchoredPosition = new Vector2(position.x, 350 + value * 100);

        rect = transform.Find("root/tab").GetComponent<RectTransform>();
        position = rect.anchoredPosition;
        rect.anchoredPosition = new Vector2(position.x, 600 + value * 100);

        rect = rawImageRod.GetComponent<RectTransform>();
        // The render target matches the RawImage rect with a 24-bit depth buffer; the rod camera
        // draws into it and the texture is released in OnDestroy.
        rt = new RenderTexture((int)rect.rect.width, (int)rect.rect.height, 24, RenderTextureFormat.ARGB32);
        _camera.targetTexture = rt;
        _camera.Render();
        rawImageRod.texture = rt;
        rawImageRod.gameObject.SetActive(true);

        itemWidth = rodItem.GetComponent<RectTransform>().sizeDelta.x;

        // Closing destroys this panel, optionally restores the home UI, and always publishes the
        // equipped rod ID, so currentEquipedData must have been found in InitRodList.
        btn_close.onClick.AddListener(() =>
        {
            UIManager.Instance.DestroyUI(UITypes.FishingRodPanel);
            if(isShowHome)
            {
                GContext.Publish(new RestartShowHomeUIEvent());
            }
            GContext.Publish(new ActChangeRodDataEvent(currentEquipedData.config.ID));//通知调整鱼竿
        });
        BtnCloseTips.onClick.AddListener(HideAllTips);
        btn_buff_fishing_duel.onClick.AddListener(OnClickBuff);

        btn_improve.onClick.AddListener(() =>
        {
            UIManager.Instance.ShowUI(UITypes.FishingRodRewardPopupPanel);
        });

        btn_review.onClick.AddListener(ShowFishingRodReviewPanel);

        btn_appearance.onClick.AddListener(ShowAppearance);

        // Both question-mark buttons open the same perk tip together with the full-screen button
        // that HideAllTips uses to dismiss it.
        btn_questionmark_enhance.onClick.AddListener(() =>
        {
            BtnCloseTips.gameObject.SetActive(true);
            perk_tips.gameObject.SetActive(true);
        });
        btn_questionmark_special.onClick.AddListener(() =>
        {
            BtnCloseTips.gameObject.SetActive(true);
            perk_tips.gameObject.SetActive(true);
        });

        // Drag stops the idle spin, rotates the model by hand, and restarts the spin when the drag
        // ends.
        uiDrag.OnBeginDragCall += OnBeginDragCall;
        uiDrag.OnDragCall += OnDragRod;
        uiDrag.OnEndDragCall += StartDoRotate;

        // index is copied per iteration so each listener captures its own tab; only tab 0 starts
        // visible, and turning a toggle on records it in curTab.
        for (int i = 0; i < 3; i++)
        {
            int index = i;
            tabList[index].SetActive(index == 0);
            selected_tab[index].SetActive(index == 0);
            toggleList[i].onValueChanged.AddListener(isOn =>
            {
                tabList[index].SetActive(isOn);
                selected_tab[index].SetActive(isOn);
                if (isOn)
                {
                    curTab = index;
                }
            });
        }

        InitRodList();
        OnSwich();

        HideAllTips();
        // Stars animate in one after another while the rest of the panel is already live.
        StartCoroutine(ShowStar());
        //--升档
        InitLevel();

    }

    /// <summary>
    /// Opens the review panel and passes it the current skin, the rotating model, the shared
    /// RenderTexture and whether the model is still loading. The button is disabled across the
    /// await so a second tap cannot open it twice; loading later reports to this panel through
    /// fishingRodReviewPanel.
    /// </summary>
    private async void ShowFishingRodReviewPanel()
    {
        btn_review.enabled = false;
        var go = await UIManager.Instance.ShowUI(UITypes.FishingRodReviewPanel);
        fishingRodReviewPanel = go.GetComponent<FishingRodReviewPanel>();
        int rodSkin = playerFishData.GetRodSkin(currentRodItemData.config.ID);
        RodSkinData skin = _tables.TbRodSkinData.GetOrDefault(rodSkin);
        fishingRodReviewPanel.Show(skin, currentRodItemData.config, avatar, _rotateTarget, rt, loading.activeSelf);

        btn_review.enabled = true;
    }

    /// <summary>
    /// Opens the appearance panel, tells it where it was opened from, then destroys this panel and
    /// shows the map again.
    /// </summary>
    private async void ShowAppearance()
    {
        var go = await UIManager.Instance.ShowUI(UITypes.AppearancePanel);
        var view = go.GetComponent<AppearancePanel>();
        view.appearanceOpenType = AppearanceOpenType.FishingRodPanel;

        UIManager.Instance.DestroyUI(UITypes.FishingRodPanel);
        GContext.Publish(new MapShowEvent() { isShow = true });
    }

    //钓技Buff相关
    private async void OnClickBuff()
    {
        // Builds buff info for the popup. Quality 4 rods use buff ID 1001 and all others 1002; the
        // end time is one day after the date GetDateTimeSunDay returns for the current offset
        // time, matching the countdown built in OnSwich.
        FishBuffTimeData buffTimeData = new FishBuffTimeData();
        buffTimeData.buffID = 1002;
        if(currentRodItemData.config.Quality == 4)
        {
            buffTimeData.buffID = 1001;
        }
        buffTimeData.buffEndTime = ConvertTools.GetDateTimeSunDay(ZZTimeHelper.UtcNow().UtcNowOffset()).AddDays(1);
        var go = await UIManager.Instance.ShowUI(UITypes.FishingBuffInfoPopupPanel);
        var view = go.GetComponent<FishingBuffInfoPopupPanel>();
        view.InitPanel(buffTimeData);
    }

    private void ShowLimitTips()
    {
        RodData config = currentRodItemData.config;
        limit_tips_text.text = LocalizationMgr.GetText("UI_FishingRodPanel_Advanced_22");
    }

    /// <summary>
    /// Plays each star's show animation 0.15 seconds apart, so with five stars the last one starts
    /// 0.6 seconds after the first.
    /// </summary>
    IEnumerator ShowStar()
    {
        for (int i = 0; i < starList.Count; i++)
        {
            starList[i].PlayShow();
            yield return new WaitForSeconds(.15f);
        }
    }

    /// <summary>
    /// Hides every tip popup and the full-screen close button that sits behind them.
    /// </summary>
    private void HideAllTips()
    {
        perk_tips.gameObject.SetActive(false);
        limit_tips.SetActive(false);
        attributes_Tips2.gameObject.SetActive(false);
        attributes_tips.gameObject.SetActive(false);
        perk_tips_2.gameObject.SetActive(false);
        BtnCloseTips.gameObject.SetActive(false);
    }

    //--升档
    private List<RodLevelupStats> dataList;
    private GameObject particle;
    private PlayerFishData playerFishData;
    private Image up_bar;


    /// <summary>
    /// Finds the first threshold the total rod score has not reached. Its position is the displayed
    /// level and the bar fill is score / threshold. With thresholds 10, 30, 60 and score 25, index
    /// is 1 and fill is 0.83; with score 70 no threshold is above it, so index is 3 and the bar is
    /// full. The fill is measured from zero, not from the previous threshold.
    /// </summary>
    private async void InitLevel(bool play = false)
    {
        int cur = playerFishData.GetRodAllScore();
        int max = dataList.Count;
        RodLevelupStats rodLevelupStats = dataList[^1];
        int index = max;
        for (int i = 0; i < max; i++)
        {

            if (cur < dataList[i].Count)
            {
                rodLevelupStats = dataList[i];
                index = i;
                break;
            }
        }

        float fillNum;
        if (index == max)
        {
            up_bar.fillAmount = 1;
        }
        else
        {
            fillNum = cur / (float)rodLevelupStats.Count;
            // When animating a gain, waits one second so the upgrade effect plays first, then
            // tweens the bar over 0.5 seconds. A lower value, such as after a level change wraps
            // the bar, is set at once.
            if (play)
            {
                if (fillNum > up_bar.fillAmount)
                {
                    await Awaiters.Seconds(1);
                    up_bar.DOKill();
                    up_bar.DOFillAmount(fillNum, 0.5f);
                }
                else
                {
                    up_bar.fillAmount = fillNum;
                }
            }
            else
            {
                up_bar.fillAmount = fillNum;
            }
        }
        btn_improve_text.text = LocalizationMgr.GetFormatTextValue("UI_PlayerGradePopupPanel_1", index);
    }

    int curCenterIndex = 0;
    /// <summary>
    /// Passed to every RodItemData; plays the carousel sound only when the centred index actually
    /// changes, so repeated reports of the same item stay silent.
    /// </summary>
    private void ChangeIndex(int index)
    {
        if (curCenterIndex != index)
        {
            curCenterIndex = index;
            GContext.Publish(new EventUISound(SoundType.audio_ui_fishingmap));
        }
    }

    /// <summary>
    /// Builds one RodItemData per configured rod from player progress, sorts them, then picks the
    /// starting item. The starting item is the equipped rod, overridden by the first red-point rod
    /// during the Rod_02 guide, and finally by the rod selected in the pack when its ID is above
    /// zero.
    /// </summary>
    private void InitRodList()
    {
        List<RodData> rodDatas = _tables.TbRodData.DataList;
        var count = rodDatas.Count;
        PlayerFishData playerFishData = GContext.Resolve<PlayerFishData>();
        for (var i = 0; i < count; i++)
        {
            RodData config = rodDatas[i]; ;
            RodEnhancement enhancement = _tables.TbRodEnhancement.GetOrDefault(config.EnhancementID);
            bool isLock = playerFishData.NotRod(rodDatas[i].ID);
            // Enhancement level comes from the piece count stored under the rod's own ID, with -1
            // for a rod not owned. level + 1 then indexes EnhancementTransformed, so index 0 is
            // the unlock cost.
            int level = isLock ? -1 : playerFishData.GetRodPiece(config.ID);
            int piece = playerFishData.GetRodPiece(enhancement.FragmentID);
            int rodLevel = playerFishData.GetRodLevel(config.ID);
            // When isMax is true, each ternary and the && below short-circuits, so
            // EnhancementTransformed is never indexed past the maximum level.
            bool isMax = level >= enhancement.MaxEnhancement;
            // Example: level 2, 15 fragments and EnhancementTransformed[3] = 20 give progress
            // 0.75, text "15/20" and no red point; 20 or more fragments would set the red point.
            // The displayed level is the stored rod level plus one.
            RodItemData rodItemData = new()
            {
                config = rodDatas[i],
                index = i,
                isLock = isLock,
                level = rodLevel + 1,
                isEquiped = rodDatas[i].ID == GContext.Resolve<PlayerData>().equipRodID,
                isNew = GContext.Resolve<PlayerData>().IsNewRod(rodDatas[i].ID),
                progress = isMax ? 1 : (float)piece / enhancement.EnhancementTransformed[level + 1],
                isRedPoint = !isMax && !(piece < enhancement.EnhancementTransformed[level + 1]),//鱼竿升级是否红点
                progressText = isMax ? LocalizationMgr.GetText("UI_FishingPanel_Advanced_101008") : $"{piece}/{enhancement.EnhancementTransformed[level + 1]}",
                isMax = isMax,
                isBuffDuel = playerFishData.GetIsRodBuff(config.ID,config.Quality),
                ChangeIndex = ChangeIndex,
            };
            int rodSkin = playerFishData.GetRodSkin(config.ID);
            rodItemData.skin = _tables.TbRodSkinData.GetOrDefault(rodSkin);
            if (rodItemData.isBuffDuel)
            {
                // The null-conditional leaves buffIcon null when no buff exists for this quality.
                rodItemData.buffIcon = playerFishData.GetRodBuffByQuality(config.Quality)?.Icon;
            }
                rodItemDatas.Add(rodItemData);
            if (rodItemData.isEquiped)
            {
                currentEquipedData = rodItemData;
                currentRodItemData = rodItemData;

            }
        }
        // Descending by rod level, with locked rods counted as -1 so they sort last. Rods of equal
        // level are ordered with red-point rods first, by comparing 0 against -1.
        rodItemDatas.Sort((a, b) =>
        {
            int prevLevel = a.isLock ? -1 : playerFishData.GetRodLevel(a.config.ID);
            int newLevel = b.isLock ? -1 : playerFishData.GetRodLevel(b.config.ID);
            if (prevLevel == newLevel)
            {
                prevLevel = a.isRedPoint ? 0 : -1;
                newLevel = b.isRedPoint ? 0 : -1;
            }
            return Comparer<int>.Default.Compare(newLevel, prevLevel);
        });
        //排序 定中心停靠物
        for (int i = 0; i < rodItemDatas.Count; i++)
        {
            rodItemDatas[i].sort = i;
        }

        int curItem = currentEquipedData.sort;

        GuideDataCenter guideDataCenter = GContext.Resolve<GuideDataCenter>();
        bool phase = guideDataCenter.InspectTriggerGuide("FishingRodPanel_Advanced");
        if (phase && guideDataCenter.curGroupDefine.groupName == GroupName.Rod_02)
        {
            for (int i = 0; i < rodItemDatas.Count; i++)
            {
                if (phase && rodItemDatas[i].isRedPoint)
                {
                    curItem = rodItemDatas[i].sort;
                    break;
                }
            }
        }

        int selectedRod = playerFishData.RodSelectedInPack;
        if (selectedRod > 0)
        {
            for (int i = 0; i < rodItemDatas.Count; i++)
            {
                if (rodItemDatas[i].config.ID == selectedRod)
                {
                    curItem = rodItemDatas[i].sort;
                    break;
                }
            }
        }

        scrollRect.loop = true;
        // Loops the carousel, centres it on curItem and routes clicks to OnClickItem.
        rodItems = scrollRect.Init<RodItem, RodItemData>(itemWidth, rodItem, OnClickItem, rodItemDatas, true, curItem, 2);
    }


    private Transform _rotateTarget;
    /// <summary>
    /// Spins the model's first child one full turn every 10 seconds, linearly and without end,
    /// starting from its current angle. Any existing tween on it is killed first so a drag or rod
    /// switch never stacks two spins.
    /// </summary>
    private void StartDoRotate()
    {
        if (currentRod == null)
        {
            Debug.Log("<color=#9858ad>Empty rod. No rod to rotate.</color>");
            return;
        }
        _rotateTarget = currentRod.transform.GetChild(0);
        var rotateTo = _rotateTarget.localRotation.eulerAngles + new Vector3(0, 360, 0);
        DOTween.Kill(_rotateTarget);
        _rotateTarget.DOLocalRotate(rotateTo, 10, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1);
    }

    /// <summary>
    /// Rotation is opposite to the horizontal drag: with speed 0.5, dragging 100 pixels right turns
    /// the model -50 degrees about Y.
    /// </summary>
    private void OnDragRod(PointerEventData eventData)
    {
        _rotateTarget.Rotate(Vector3.up, -eventData.delta.x * speed);
    }


    private void OnBeginDragCall()
    {
        DOTween.Kill(_rotateTarget);
    }

    /// <summary>
    /// Restarts the upgrade effect by toggling it off and on, raises the displayed level of the
    /// selected rod, then refreshes the panel, every carousel item and the score bar.
    /// </summary>
    public void OnClickLevelUp()
    {
        effect_yugan_shengji.SetActive(false);
        effect_yugan_shengji.SetActive(true);

        currentRodItemData.level++;
        currentRodItem.SetLevel();
        SetPanelData();
        SetItemLevelRod();
        PlayUpAni();
    }

    public void SetItemLevelRod()
    {
        for (var i = 0; i < rodItems.Count; i++)
        {
            rodItems[i].SetLevelRod();
        }
    }

    private void PlayUpAni()
    {
        particle.SetActive(false);
        particle.SetActive(true);
        InitLevel(true);
    }

    /// <summary>
    /// Enhances the selected rod when its fragment count covers the next cost; for an unowned rod
    /// cur is -1, so the unlock cost at index 0 is checked. On success, progress is recomputed with
    /// the same formula as InitRodList, the tabs are unlocked if the rod was new, stars animate and
    /// the method returns true. Otherwise it shows a toast and returns false.
    /// </summary>
    public bool OnClickUpgrade()
    {
        RodEnhancement enhancement = _tables.TbRodEnhancement.GetOrDefault(currentRodItemData.config.EnhancementID);
        bool isNotRod = GContext.Resolve<PlayerFishData>().NotRod(currentRodItemData.config.ID);
        int cur = isNotRod ? -1 : GContext.Resolve<PlayerFishData>().GetRodPiece(currentRodItemData.config.ID);

        if (GContext.Resolve<PlayerFishData>().GetRodPiece(enhancement.FragmentID) >= enhancement.EnhancementTransformed[cur + 1])
        {
            GContext.Publish(new VibrationData(HapticTypes.Selection));
            GContext.Resolve<PlayerFishData>().EnhanceRod(currentRodItemData.config.ID);

            //刷新
            cur = GContext.Resolve<PlayerFishData>().GetRodPiece(currentRodItemData.config.ID);
            int piece = GContext.Resolve<PlayerFishData>().GetRodPiece(enhancement.FragmentID);

            if (isNotRod)
            {
                currentRodItemData.isLock = false;
                toggleList[1].gameObject.SetActive(!currentRodItemData.isLock);
                toggleList[2].gameObject.SetActive(!currentRodItemData.isLock);

                locked_tab[0].SetActive(currentRodItemData.isLock);
                locked_tab[1].SetActive(currentRodItemData.isLock);
            }

            bool isMax = cur >= enhancement.MaxEnhancement;
            currentRodItemData.progress = isMax ? 1 : (float)piece / enhancement.EnhancementTransformed[cur + 1];
            currentRodItemData.isRedPoint = !isMax && !(piece < enhancement.EnhancementTransformed[cur + 1]);//鱼竿升级是否红点
            currentRodItemData.progressText =
                isMax ? LocalizationMgr.GetText("UI_FishingPanel_Advanced_101008") : $"{piece}/{enhancement.EnhancementTransformed[cur + 1]}";
            currentRodItemData.isMax = isMax;
            currentRodItem.OnProgress();
            SetStar(true);
            effect_yugan_shengji.SetActive(false);
            effect_yugan_shengji.SetActive(true);
            SetPanelData();
            PlayUpAni();
            return true;
        }
        GContext.Publish(new VibrationData(HapticTypes.Failure));
        ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_12"));
        return false;
    }

    /// <summary>
    /// Shows the perk tip for the perk at index. The value comes from the row for the perk's level,
    /// and a level of 0 previews the first row. The tip moves to the perk's height while keeping
    /// its own x.
    /// </summary>
    public void ShowPerk(int index, Perk perk)
    {
        int perkID = perk.id;
        int level = perk.level;

        RodEnhancePerk rodEnhancePerk = _tables.TbRodEnhancePerk.GetOrDefault(perkID);

        string value;
        if (level > 0)
        {
            value = curRodEnhancement.PerkDataList[index][level - 1];
        }
        else
        {
            value = curRodEnhancement.PerkDataList[index][0];
        }

        var newPos = perk.transform.position;
        newPos.x = perk_tips_2.transform.position.x;
        perk_tips_2.transform.position = newPos;
        perk_tips_2.gameObject.SetActive(true);
        BtnCloseTips.gameObject.SetActive(true);
        perk_tips_2.lockIcon.SetActive(level == 0);
        if (perk.unlockLevel > 1)
        {
            perk_tips_2.text_lock.text = LocalizationMgr.GetFormatTextValue("UI_FishingRodPanel_Advanced_36",perk.unlockLevel);
        }
        else
        {
            perk_tips_2.text_lock.text = LocalizationMgr.GetFormatTextValue("UI_FishingRodPanel_Advanced_19",perk.unlockLevel);
        }
    
        var uiService = GContext.Resolve<IUIService>();
        uiService.SetImageSprite(perk_tips_2.icon, rodEnhancePerk.Icon, PanelName);
        // config is the rod shown by OnSwich, so the tip background follows the displayed rod's
        // quality.
        string bgName = peak_bg[config.Quality - 1];
        uiService.SetImageSprite(perk_tips_2.bg, bgName, PanelName);

        // Plain numbers are parsed with the invariant culture and shown as percentages; values
        // containing "|" are inserted into the text unchanged.
        if (!value.Contains("|"))
        {
            float.TryParse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var percent);
            value = percent.ToPercentageString();
        }
        perk_tips_2.text_info.text = LocalizationMgr.GetFormatTextValue(rodEnhancePerk.Desc_l10n_key, value);
    }

    /// <summary>
    /// Copies row index of the full attribute list into the small tip and places it at the clicked
    /// row's height, keeping the tip's x.
    /// </summary>
    public void ShowAttributes(int index, Transform trans)
    {
        var newPos = trans.position;
        newPos.x = attributes_Tips2.transform.position.x;
        attributes_Tips2.transform.position = newPos;
        BtnCloseTips.gameObject.SetActive(true);
        attributes_Tips2.gameObject.SetActive(true);
        attributes_Tips2.tips.text_info.text = attributes_tips.tips[index].text_info.text;
        attributes_Tips2.tips.text_name.text = attributes_tips.tips[index].text_name.text;
        attributes_Tips2.tips.icon.sprite = attributes_tips.tips[index].icon.sprite;
        attributes_Tips2.tips.curValue.text = attributes_tips.tips[index].curValue.text;
        attributes_Tips2.tips.max.text = attributes_tips.tips[index].max.text;
    }

    /// <summary>
    /// Refreshes the damage readout, the radar chart and the two red points for the selected rod.
    /// The damage number is DisplayDamageSpeed times the enhanced first attribute, rounded to a
    /// whole number by F0, and red points stay off for locked rods.
    /// </summary>
    private void SetPanelData()
    {
        curRodEnhancement = _tables.TbRodEnhancement.GetOrDefault(currentRodItemData.config.EnhancementID);
        TbRodOperatingStats operatingStats = _tables.TbRodOperatingStats;
        List<int> srcDamageSpeed = playerFishData.GetRodAttribute(currentRodItemData.config.ID);
        float speed = currentRodItemData.config.DisplayDamageSpeed * playerFishData.GetEnhancedValue(srcDamageSpeed[0], operatingStats.MaxDrawingHP);
        text_damage_num.text = speed.ToString("F0");
        text_info.text = LocalizationMgr.GetFormatTextValue("UI_FishingRodPanel_Advanced_29", currentRodItemData.config.DisplayDamageSpeed);

        SetStrength();
        RedPointManager.Instance.SetRedPointState("RodUp", currentRodItemData.isRedPoint && !currentRodItemData.isLock);
        bool upItemLevel = playerFishData.CheckRodUpLevelByID(currentRodItemData.config.ID);
        RedPointManager.Instance.SetRedPointState("RodLevelUp", upItemLevel &&  !currentRodItemData.isLock);
    }

    /// <summary>
    /// Star count is derived from the rod's enhancement level, the piece count under its own ID,
    /// against curRodEnhancement.MaxEnhancement, so curRodEnhancement must already belong to this
    /// rod.
    /// </summary>
    private void SetStar(bool isUp)
    {
        RodData config = currentRodItemData.config;
        int piece = GContext.Resolve<PlayerFishData>().GetRodPiece(config.ID);
        toggleList[2].gameObject.SetActive(!currentRodItemData.isLock);
        locked_tab[1].SetActive(currentRodItemData.isLock);

        PlayerFishData.SetRodStar(piece, curRodEnhancement.MaxEnhancement, star_empty_list, star_empty_image, starList, isUp);
    }


    public void ShowTips1()
    {
        BtnCloseTips.gameObject.SetActive(true);
        attributes_tips.gameObject.SetActive(true);
    }

    /// <summary>
    /// Fills the current radar chart and value lists from the rod's attributes. One entry is read
    /// per TbRodBasicStats row, so the attribute list must have at least that many values. ints
    /// keeps table order for the tips, while curNums and the vectors are placed by the 1-based
    /// DisplayOrder.
    /// </summary>
    private void SetStrength()
    {
        var playData = GContext.Resolve<PlayerFishData>();
        RodData data = currentRodItemData.config;
        List<int> nums = playData.GetRodAttribute(data.ID);
        List<RodBasicStats> rodBasicStats = _tables.TbRodBasicStats.DataList;
        Vector2[] vectors = new Vector2[nums.Count];
        int[] ints = new int[nums.Count];
        int[] curNums = new int[nums.Count];
        for (int i = 0; i < rodBasicStats.Count; i++)
        {
            float num = nums[i];
            ints[i] = Mathf.RoundToInt(num);
            curNums[rodBasicStats[i].DisplayOrder - 1] = ints[i];
            // Attributes 0 and 2 are scaled by the rod's DisplayDamageSpeed before being
            // normalised between the row's Min and Max; the raw value shown in text stays
            // unscaled.
            if (i == 0 || i == 2)
            {
                num *= data.DisplayDamageSpeed;
            }
            float value = playData.GetEnhancedValueRatio(num, rodBasicStats[i].Min, rodBasicStats[i].Max);
            SetStrengVector(ref vectors, rodBasicStats[i].DisplayOrder - 1, value);
        }

        attributes_tips.SetData(ints);
        rodInfo.SetCurValue(vectors, curNums);
    }

    /// <summary>
    /// Places each stat on an axis 60 degrees clockwise from straight up, so six positions fill a
    /// full turn. Example: index 1 and value 0.5 give length 70 at 60 degrees, so x = sin 60 * 70 ≈
    /// 60.6 and y = cos 60 * 70 = 35.
    /// </summary>
    private void SetStrengVector(ref Vector2[] vectors, int index, float value)
    {
        var length = value * strengthLength;
        var angle = index * 60;
        var x = Mathf.Sin(angle * Mathf.Deg2Rad) * length;
        var y = Mathf.Cos(angle * Mathf.Deg2Rad) * length;
        vectors[index] = new Vector2(x, y);
    }

    /// <summary>
    /// Selects the clicked item and clears its new flag. If the rod differs from the one shown, it
    /// prepares a fresh waitShow and starts loading the model at once. Then it slides the content
    /// so the item is centred in 0.2 seconds and only afterwards lets OnSwich apply the data.
    /// </summary>
    private void OnClickItem(RodItem rodItem)
    {
        currentRodItem = rodItem;
        currentRodItemData = rodItem.data;
        if (rodItem.data.isNew)
        {
            rodItem.data.isNew = false;
            GContext.Resolve<PlayerData>().RewardNewRod(rodItem.data.config.ID);
            rodItem.SetIsNew();
        }

        if (config == null || config.ID != currentRodItemData.config.ID)
        {
            waitShow = new TaskCompletionSource<bool>();
            LoadRodAsync(currentRodItemData.skin.Fbx);
            int piece = GContext.Resolve<PlayerFishData>().GetRodPiece(currentRodItemData.config.ID);
            curRodEnhancement = _tables.TbRodEnhancement.GetOrDefault(currentRodItemData.config.EnhancementID);
        }

        //平移矫正
        rodContent.DOLocalMoveX(-rodItem.transform.localPosition.x, 0.2f).OnComplete(() =>
        {
            OnSwich();
        });
    }

    /// <summary>
    /// Applies the selected rod to the whole panel. When the rod is unchanged it only completes
    /// waitShow with false and returns. Otherwise it sets config and skin, rebuilds the buff
    /// countdown, names, quality sprites, tab locks, stats and stars, shows the loading state and
    /// releases InitRod through waitShow.
    /// </summary>
    private void OnSwich()
    {
        if (config != null && config.ID == currentRodItemData.config.ID)
        {
            waitShow.SetResult(false);
            return;
        }
        GContext.Publish(new VibrationData(HapticTypes.Selection));

        config = currentRodItemData.config;
        this.skin = currentRodItemData.skin;
        btn_limit.gameObject.SetActive(false);

        btn_buff_fishing_duel.gameObject.SetActive(currentRodItemData.isBuffDuel);
        // Any countdown left from the previous rod is cancelled before a new one may start, so two
        // timers never drive the same label.
        showTimerC?.Cancel();
        showTimerC = null;
        var uiService = GContext.Resolve<IUIService>();
        if(currentRodItemData.isBuffDuel)
        {
            uiService.SetImageSprite(buff_icon, currentRodItemData.buffIcon, PanelName);
            DateTime endTime = ConvertTools.GetDateTimeSunDay(ZZTimeHelper.UtcNow().UtcNowOffset()).AddDays(1);
            timeSpan = endTime - ZZTimeHelper.UtcNow().UtcNowOffset();
            double restTime = timeSpan.TotalSeconds;
            // The countdown runs only when more than one second remains. Each tick recomputes the
            // time left from the end time, and on completion the buff button hides.
            if (restTime > 1)
            {
                text_time_buff_fishing.text = ConvertTools.ConvertTime2(timeSpan.Days, timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
                btn_buff_fishing_duel.gameObject.SetActive(true);
                showTimerC = this.AttachTimer((float)restTime, () =>
                {
                    showTimerC?.Cancel();
                    showTimerC = null;
                    btn_buff_fishing_duel.gameObject.SetActive(false);
                }, elapsed =>
                {
                    timeSpan = endTime - ZZTimeHelper.UtcNow().UtcNowOffset();
                    text_time_buff_fishing.text = ConvertTools.ConvertTime2(timeSpan.Days, timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
                });
            }
        }

        int rodSkin = playerFishData.GetRodSkin(config.ID);
        RodSkinData skin = _tables.TbRodSkinData.GetOrDefault(rodSkin);
        if (skin != null)
        {
            // Chained assignment writes the same localised skin name to the name labels of all
            // three tabs.
            var value = text_name1.text = 
            text_name2.text = 
            text_name3.text = LocalizationMgr.GetText(skin.Name_l10n_key);
        }
        
        uiService.SetImageSprite(title_image1, sp_rod_title[config.Quality - 1], PanelName);
        uiService.SetImageSprite(title_image2, sp_rod_title[config.Quality - 1], PanelName);
        uiService.SetImageSprite(title_image3, sp_rod_title[config.Quality - 1], PanelName);

        uiService.SetImageSprite(icon_tag1, string.Format("icon_rod_tag_{0}", config.Quality - 1), PanelName);
        uiService.SetImageSprite(icon_tag2, string.Format("icon_rod_tag_{0}", config.Quality - 1), PanelName);
        uiService.SetImageSprite(icon_tag3, string.Format("icon_rod_tag_{0}", config.Quality - 1), PanelName);

        // A locked rod forces the info tab on, because the other two tabs are hidden for it.
        if (currentRodItemData.isLock)
        {
            toggleList[0].isOn = true;
        }
        toggleList[1].gameObject.SetActive(!currentRodItemData.isLock);
        locked_tab[0].SetActive(currentRodItemData.isLock);

        StartDoRotate();
        SetPanelData();
        SetStar(false);
        SetMaxStrength();
        avatar.gameObject.SetActive(false);
        // The model stays hidden behind the loading indicator until InitRod swaps it in.
        loading.SetActive(true);

        waitShow.SetResult(true);
        string maskBg = peak_bg[config.Quality - 1];
        rodInfo.SetCurData(currentRodItemData, maskBg);
        rodEnhance.SetCurData(currentRodItemData, maskBg);
        rodLevelUp.SetCurData(currentRodItemData);
        uiService.SetImageSprite(mask_bottom, sp_rod_bottom_mask[config.Quality - 1], PanelName);
        uiService.SetImageSprite(mask_top, sp_rod_top_mask[config.Quality - 1], PanelName);

        // Shows only the background whose name ends in this quality. Quality 1 has no such object,
        // so all three are hidden for it.
        for (int i = 0; i < bg_quality.Count; i++)
        {
            bg_quality[i].SetActive(bg_quality[i].name == string.Format("bg_quality_{0}", config.Quality));
        }
    }

    /// <summary>
    /// Runs after OnSwich has completed waitShow and shows the model only if its Fbx still matches
    /// the selected skin, so a load that finishes after the player moved on is ignored. It applies
    /// the skin's display position, rotation and scale from the skin stored by OnSwich, plays
    /// Show01 and restarts the spin.
    /// </summary>
    private async void InitRod(GameObject _currentRod, string fbx)
    {
        await waitShow.Task;
        if (fbx == currentRodItemData.skin.Fbx && _currentRod != null)
        {
            if (currentRod != null)
            {
                currentRod.SetActive(false);
            }

            if(fishingRodReviewPanel != null)
            {
                fishingRodReviewPanel.SetLoading(false);
            }

            loading.SetActive(false);
            avatar.gameObject.SetActive(true);
            currentRod = _currentRod;

            currentRod.transform.localPosition = new Vector3(skin.DisplayPosition[0], skin.DisplayPosition[1], skin.DisplayPosition[2]);
            currentRod.transform.localRotation = Quaternion.Euler(skin.DisplayRotation[0], skin.DisplayRotation[1], skin.DisplayRotation[2]);
            currentRod.transform.localScale = Vector3.one * skin.DisplayScale;

            currentRod.SetActive(true);
            RodBehaviour = currentRod.GetComponent<Rod>();
            RodBehaviour.rod.GetComponent<Animator>().Play("Show01");
            StartDoRotate();
        }
    }

    /// <summary>
    /// Returns the cached instance for this Fbx or loads and instantiates it under avatar, hidden
    /// and with cCDIK disabled. After the await, if another load stored the key first or Unity
    /// reports this panel destroyed, the new asset is released and the cached instance used
    /// instead.
    /// </summary>
    private async void LoadRodAsync(string fbx)
    {
        GameObject _currentRod = null;
        if (rodAvatar.ContainsKey(fbx))
        {
            _currentRod = rodAvatar[fbx];
        }
        else
        {
            var asset = Addressables.LoadAssetAsync<GameObject>(fbx);
            GameObject go = await asset.Task;
            if (rodAvatar.ContainsKey(fbx) || this == null) // 这个值被赋过
            {
                Addressables.Release(go);
                rodAvatar.TryGetValue(fbx, out _currentRod);
            }
            else
            {
                if (go != null)
                {
                    rodPrefab.Add(go);
                    var value = Instantiate(go, avatar);
                    rodAvatar.Add(fbx, value);
                    value.SetActive(false);
                    value.GetComponent<Rod>().cCDIK.enabled = false;
                    _currentRod = value;
                }
            }
        }

        // Only a model for the skin still selected is handed on to InitRod.
        if (fbx == currentRodItemData.skin.Fbx && _currentRod != null)
        {
            InitRod(_currentRod, fbx);
        }
    }

    /// <summary>
    /// Same mapping as SetStrength but with the rod's maximum attributes, feeding the outline of
    /// the radar chart and the max column of the tips; the ints stay in table order.
    /// </summary>
    private void SetMaxStrength()
    {
        var playData = GContext.Resolve<PlayerFishData>();
        RodData data = currentRodItemData.config;
        List<int> nums = playData.GetRodAttribute(data.ID, true);
        List<RodBasicStats> rodBasicStats = _tables.TbRodBasicStats.DataList;
        Vector2[] vectors = new Vector2[nums.Count];
        int[] ints = new int[nums.Count];
        for (int i = 0; i < rodBasicStats.Count; i++)
        {
            float num = nums[i];
            ints[i] = Mathf.RoundToInt(num);
            if (i == 0 || i == 2)
            {
                num *= data.DisplayDamageSpeed;
            }
            float value = playData.GetEnhancedValueRatio(num, rodBasicStats[i].Min, rodBasicStats[i].Max);
            SetStrengVector(ref vectors, rodBasicStats[i].DisplayOrder - 1, value);
        }
        attributes_tips.SetMaxData(ints);
        rodInfo.SetMaxStrength(vectors);
    }

    /// <summary>
    /// Frees the render target and every loaded prefab, destroys the popups this panel may have
    /// opened, and publishes the aquarium event with type 1, unlike the default one sent in Start.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (rt != null)
        {
            rt.Release();
            Destroy(rt);
            rt = null;
        }
        
        for (int i = 0; i < rodPrefab.Count; i++)
        {
            Addressables.Release(rodPrefab[i]);
        }

        UIManager.Instance.DestroyUI(UITypes.FishingRodRewardPopupPanel);
        UIManager.Instance.DestroyUI(UITypes.FishingRodReviewPanel);
        GContext.Publish(new InGradeAquariumEvent() { type = 1 });
    }
}
