/*
 * Shows the outcome screen after a fishing attempt and applies its rewards. Awake caches child
 * objects by hierarchy path, and Start wires the buttons and drag events before calling OnShow.
 * OnShow loads the grade thresholds, picks the success, target or fail layout, runs Success or
 * OnFail and logs an analytics event. Success works out the score through SetProficiency and the
 * cash, grants both, and animates the counters with DOTween tweens tagged "AddCash"; the photo
 * capture later reads the values it stores (add, _fishScore, medalUrl, extraItem, _newRecord).
 * Fail and close buttons end in OnClosePanel, InHomePanel, OnSucceed or OpenAirdrop, and OnDestroy
 * clears isEnable so pending async work stops.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using asap.core;
using DG.Tweening;
using GameCore;
using cfg;
using System.Linq;
using System;
using game;
using TMPro;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UniRx;
using zzwater;
using Object = UnityEngine.Object;

public class FishingRewardPanel : BasePanel
{
    /// <summary>
    /// Render target for the fish photo: OnCaptureFishPhoto points the capture camera at it and
    /// reads its pixels back. OnDestroy releases it and sets the field to null.
    /// </summary>
    [SerializeField]
    private RenderTexture _rt;

    [SerializeField]
    private List<Transform> _tranMedals = new List<Transform>();

    /// <summary>
    /// Camera prefab created once per photo capture; the copy is destroyed after the image has been
    /// saved.
    /// </summary>
    [SerializeField]
    private GameObject prefab_cameraCapture;
    private Tables _tables;
    /// <summary>
    /// Timings for the reward count-up. AddCash waits waitTime1, then counts up over duration1.
    /// With a multiplier, Success waits waitTime1 + duration1 + waitTime2 (0.2 + 1 + 0.2 = 1.4 s
    /// with these defaults) and then tweens from the base value to the multiplied value over
    /// duration2.
    /// </summary>
    public float waitTime1 = 0.2f, duration1 = 1, waitTime2 = 0.2f, duration2 = 1;

    private CanvasGroup canvasGroup;

    private GameObject root_success, root_target, root_fail;

    #region 成功界面对象

    private GameObject target_info;
    private Image target_info_icon;

    private Button targetBtn, playButton;
    private TMP_Text text_title, text_weight_num, text_pound, txt_magnification;
    private GameObject bonus;
    private RewardItemNew reward_extra;
    private GameObject go_weight;
    private Image img_weighbar, img_fishPhoto;
    private TMP_Text txt_weighScore, txt_weighWeight;
    private RectTransform rect_weighScore;
    private FishingWeighBar _weighBar;

    private float maxFillPoint, maxFillLen;
    private float _reulerSlideSpeed = 650;
    private float _fillSpeed = 650 * 2f / 3;

    private Button btn_captureFishPhoto, btn_closePhoto;
    private GameObject go_fishPhoto, go_info;
    GameObject new_go;
    public float fishRotateSpeed = 8f;
    TMP_Text text_gold_num, text_num_buff, newFish;
    /// <summary>
    /// Maps localization keys to the text fields that show them, so that OnChangeLanguage can
    /// refresh every entry when the language changes.
    /// </summary>
    private Dictionary<string, TMP_Text> LanguageCenter = new Dictionary<string, TMP_Text>();

    /// <summary>
    /// The parameter defaults to null, so the method can be called directly as well as from the
    /// ChangeLanguageEvent subscription made in Start.
    /// </summary>
    private void OnChangeLanguage(ChangeLanguageEvent changeLanguageEvent = null)
    {
        foreach (var tm in LanguageCenter)
        {
            // Each text is fetched again by its key, which replaces whatever the field showed
            // before.
            tm.Value.text = LocalizationMgr.GetText(tm.Key);
        }
    }

    private Image img_fishTag;

    #endregion

    #region 失败界面对象

    GameObject station_powerful, station_weekly, station_nopush, station_more;
    Button info1_btn, info2_btn, info3_btn;

    // 弹窗
    GameObject station_advert;
    Image icon_rate_advert;
    FishIconRT fishIconRT;
    RawImage rawImage;
    public TMP_Text text_info;
    Image image_icon_mark;
    Button btn_green;

    #endregion

    #region 未知
    public Transform icon_rate;
    /// <summary>
    /// Both maps use a medal addressable key as the key and a grade threshold as the value, filled
    /// in order from d up to xxx. SetTextTitleAsync walks them in enumeration order and relies on
    /// the entries coming back in the order they were added.
    /// </summary>
    private Dictionary<string, float> fishingGrade = new Dictionary<string, float>();
    private Dictionary<string, float> fishingSpGrade = new Dictionary<string, float>();
    private Image bg_target;
    /// <summary>
    /// Count of grade thresholds the last score reached, set by SetTextTitleAsync. VibrationData
    /// uses it to index RankVibration.
    /// </summary>
    private int curRateIndex;
    public UIDrag dragImage;
    #endregion

    GameObject btn_discount_go, btn_tryagain_go;
    Button btn_discount;
    TMP_Text text_discount_num, text_old;
    TMP_Text tag_text_num;
    Button btn_tryagain;
    TMP_Text text_tryagain_num1;
    AdvertButton btn_green2;
    Button btn_close;
    FishingRewardSocial fishingRewardSocial;
    Animator anim_panel;

    private ulong curGold;
    private int add;
    /// <summary>
    /// Magnification starts at 1, is read from playerData in Start and is forced back to 1 for
    /// duels in Success. Cash, collecting items, total weight and the photo score are multiplied by
    /// it, and the base values shown first are divided by it.
    /// </summary>
    private int curCollectingID, addCollecting, Magnification = 1;
    private float startWeight, endWeight;
    private bool isSocial;//是否上报微信钓鱼榜

    /// <summary>
    /// Starts as curFishData.ID, but OnShow replaces it with fixedFishList.RealFishID whenever a
    /// fixed fish list is present.
    /// </summary>
    private int fishID;//用来记录钓到的鱼的ID，获得的所有奖励根据这条鱼来判定

    private FishingData fishingData;
    GameObject fx_ui_blingbling_01;
    TMP_Text root_target_text_info;

    IUIService uiService;
    FishingEventData fishingEventData;
    /// <summary>
    /// Extra score bonus returned by fishingEventData.OnFishReward. It is only set when collecting
    /// items were earned, and is otherwise left at 0; Success adds it to the rod's pointRate before
    /// scoring.
    /// </summary>
    private float extraPointEvent;

    /// <summary>
    /// Looks up every widget by its path under this panel. If a child is renamed or moved,
    /// transform.Find returns null and the chained GetComponent call throws a
    /// NullReferenceException, so these paths must match the prefab hierarchy.
    /// </summary>
    void Awake()
    {
        uiService = GContext.Resolve<IUIService>();


        text_info = transform.Find("root_fail/bg_info/text_info").GetComponent<TMP_Text>();

        icon_rate = transform.Find("root_success/info/score/text_weight/fishing_rate");
        dragImage = transform.Find("root_success/UIDrag").GetComponent<UIDrag>();

        canvasGroup = GetComponent<CanvasGroup>();

        root_success = transform.Find("root_success").gameObject;
        img_fishTag = transform.Find("root_success/info/name/icon_tag").GetComponent<Image>();
        anim_panel = GetComponent<Animator>();
        root_target = transform.Find("root_target").gameObject;
        root_target_text_info = transform.Find("root_target/info/text_info").GetComponent<TMP_Text>();
        bg_target = transform.Find("root_success/info/bg/bg_target").GetComponent<Image>();
        bonus = transform.Find("root_success/info/bonus").gameObject;
        reward_extra = transform.Find("root_success/info/bonus/reward").GetComponent<RewardItemNew>();
        text_title = transform.Find("root_success/info/name/text_name").GetComponent<TMP_Text>();
        go_weight = transform.Find("root_success/weight").gameObject;
        img_weighbar = transform.Find("root_success/weight/bar").GetComponent<Image>();
        txt_weighScore = transform.Find("root_success/weight/bar/point/text_point").GetComponent<TMP_Text>();
        txt_weighWeight = transform.Find("root_success/weight/bg_weight/text_num").GetComponent<TMP_Text>();
        rect_weighScore = transform.Find("root_success/weight/bar/point").GetComponent<RectTransform>();

        _weighBar = transform.Find("root_success/weight").GetComponent<FishingWeighBar>();

        text_weight_num = transform.Find("root_success/info/score/text_point").GetComponent<TMP_Text>();
        text_pound = transform.Find("root_success/info/score/text_weight").GetComponent<TMP_Text>();
        new_go = transform.Find("root_success/info/tag/bg").gameObject;
        newFish = transform.Find("root_success/info/tag/bg/text").GetComponent<TMP_Text>();
        txt_magnification = transform.Find("root_success/info/text_beilv").GetComponent<TMP_Text>();
        go_info = transform.Find("root_success/info").gameObject;
        btn_captureFishPhoto = transform.Find("root_success/info/btn_photo").GetComponent<Button>();
        playButton = transform.Find("root_success/info/btn_play/btn_green").GetComponent<Button>();
        targetBtn = transform.Find("root_target/reward/btn_play/btn_green").GetComponent<Button>();
        text_gold_num = transform.Find("root_success/info/text_num").GetComponent<TMP_Text>();
        text_num_buff = transform.Find("root_success/info/text_num/text_num_buff").GetComponent<TMP_Text>();

        root_fail = transform.Find("root_fail").gameObject;
        target_info = transform.Find("root_fail/station_advert/root_fish/target_info").gameObject;
        target_info_icon = transform.Find("root_fail/station_advert/root_fish/target_info/bonus/reward/icon").GetComponent<Image>();
        station_powerful = transform.Find("root_fail/station_powerful").gameObject;
        station_weekly = transform.Find("root_fail/station_weekly").gameObject;
        station_nopush = transform.Find("root_fail/station_nopush").gameObject;
        station_more = transform.Find("root_fail/station_more").gameObject;
        info1_btn = transform.Find("root_fail/station_more/bg/info/info1/btn_common_green_c/btn_green_c").GetComponent<Button>();
        info2_btn = transform.Find("root_fail/station_more/bg/info/info2/btn_common_green_c/btn_green_c").GetComponent<Button>();
        info3_btn = transform.Find("root_fail/station_more/bg/info/info3/btn_common_green_c/btn_green_c").GetComponent<Button>();
        station_advert = transform.Find("root_fail/station_advert").gameObject;
        icon_rate_advert = transform.Find("root_fail/station_advert/root_fish/icon_rate").GetComponent<Image>();
        fishIconRT = transform.Find("root_fail/station_advert/icon_fish").GetComponent<FishIconRT>();
        rawImage = transform.Find("root_fail/station_advert/root_fish/Viewport/RawImage").GetComponent<RawImage>();
        image_icon_mark = transform.Find("root_fail/icon_fish_empty/icon_mark").GetComponent<Image>();
        btn_green = transform.Find("root_fail/btn_tryagain/btn_green").GetComponent<Button>();

        btn_discount_go = transform.Find("root_fail/station_advert/btn_2/btn_discount").gameObject;
        btn_discount = transform.Find("root_fail/station_advert/btn_2/btn_discount/btn_green").GetComponent<Button>();
        text_discount_num = transform.Find("root_fail/station_advert/btn_2/btn_discount/btn_green/Ani_Container/p_text").GetComponent<TMP_Text>();
        text_old = transform.Find("root_fail/station_advert/btn_2/btn_discount/btn_green/Ani_Container/text_old").GetComponent<TMP_Text>();
        tag_text_num = transform.Find("root_fail/station_advert/btn_2/btn_discount/btn_green/tag/tag_1/text_num").GetComponent<TMP_Text>();
        btn_tryagain_go = transform.Find("root_fail/station_advert/btn_2/btn_tryagain").gameObject;
        btn_tryagain = transform.Find("root_fail/station_advert/btn_2/btn_tryagain/btn_green").GetComponent<Button>();
        text_tryagain_num1 = transform.Find("root_fail/station_advert/btn_2/btn_tryagain/btn_green/Ani_Container/cost/p_text_num").GetComponent<TMP_Text>();
        btn_green2 = transform.Find("root_fail/station_advert/btn_2/btn_tryagain2").GetComponent<AdvertButton>();
        btn_close = transform.Find("root_fail/btn_close").GetComponent<Button>();

        // Tables must be resolved here because Start's OnShow reads the rank, map, drop and energy
        // tables.
        _tables = GContext.Resolve<Tables>();

        fishingRewardSocial = transform.Find("root_success/event_social").GetComponent<FishingRewardSocial>();

        go_fishPhoto = transform.Find("root_photo").gameObject;
        btn_closePhoto = transform.Find("root_photo/btn_close").GetComponent<Button>();

        fx_ui_blingbling_01 = transform.Find("root_success/info/fx_ui_blingbling_01").gameObject;
    }



    PlayerData playerData;
    /// <summary>
    /// Runs after Awake has filled every reference. Start sets up listeners and the rotation
    /// events, then calls OnShow last, once playerData and Magnification are ready.
    /// </summary>
    protected override void Start()
    {
        base.Start();

        playerData = GContext.Resolve<PlayerData>();
        // Read before OnShow so that Success scales rewards by the current multiplier.
        Magnification = playerData.GetMagnification();


        btn_closePhoto.onClick.AddListener(() =>
        {
            go_fishPhoto.SetActive(false);
        });

        playButton.onClick.AddListener(OnClickInHome);
        targetBtn.onClick.AddListener(OnTargetClosePanel);

        // The plain retry button on the fail screen goes straight to OnSucceed and sets no retry
        // flags, unlike the two advert-station buttons below.
        btn_green.onClick.AddListener(OnSucceed);

        btn_tryagain.onClick.AddListener(OnClickPlay);
        // The try-again and discount buttons share one handler. The only difference between them
        // is the cost labels that SetAdvertPanel writes.
        btn_discount.onClick.AddListener(OnClickPlay);

        // The advert button calls OnAdsSucceed after the ad completes, which marks the next
        // attempt as a free retry.
        btn_green2.SetData(OnAdsSucceed, AdvertPopupType.FishingFail);

        info1_btn.onClick.AddListener(InFishRod);
        info2_btn.onClick.AddListener(InMap);
        info3_btn.onClick.AddListener(InInfo);

        btn_captureFishPhoto.onClick.AddListener(OnCaptureFishPhoto);

        // Subscriptions are added to disposables, so they live only as long as this panel.
        GContext.OnEvent<ChangeLanguageEvent>().Subscribe(OnChangeLanguage).AddTo(disposables);
        // When the lack-of-resource popup closes with a request to go to the shop, this panel
        // closes and hides the map.
        GContext.OnEvent<LackOfResourceCloseEvent>().Subscribe(x =>
        {
            if (x.resultToShop)
            {
                ResourceCloseEvent();
            }
        }).AddTo(disposables);

        dragImage.OnPointerDownCall += () =>
        {
            GameEventMgr.Instance.Raise(GameEvents.EventFishingPlay);
        };

        // Drag events publish FishRotateEvent with mode 0 when a drag starts, mode 2 with a speed
        // while dragging, and mode 1 at startup and when a drag ends.
        StartDoRotate();
        dragImage.OnBeginDragCall += OnBeginDragCall;
        dragImage.OnDragCall += OnDragFish;
        dragImage.OnEndDragCall += StartDoRotate;

        OnShow();
    }

    /// <summary>
    /// Cleared in OnDestroy. The await in Success and the Completed callback in MaterialChange
    /// check it so they do not touch the panel once it is destroyed.
    /// </summary>
    bool isEnable = true;

    void StartDoRotate()
    {
        GContext.Publish(new FishRotateEvent(0, 1));
    }

    void OnDragFish(PointerEventData eventData)
    {
        // The speed is the horizontal mouse axis times fishRotateSpeed; for example, an axis value
        // of 0.5 at the default 8 publishes 4.
        GContext.Publish(new FishRotateEvent(Input.GetAxis("Mouse X") * fishRotateSpeed, 2));
    }

    void OnBeginDragCall()
    {
        GContext.Publish(new FishRotateEvent(0, 0));
    }

    /// <summary>
    /// Sets up the whole screen for the result stored in FishingData. Both config rank lists need
    /// at least 13 entries, or the indexing below throws ArgumentOutOfRangeException.
    /// </summary>
    private void OnShow()
    {
        List<float> fishing_rate = _tables.TbGlobalConfig.Rank;
        List<float> fishing_rate_sp = _tables.TbGlobalConfig.RankForSpFish;

        fishingData = GContext.Resolve<FishingData>();

        // The grade keys are also addressable medal keys, and their order here decides the order
        // in which SetTextTitleAsync checks them.
        fishingGrade["fishing_rate_d"] = fishing_rate[0];
        fishingGrade["fishing_rate_c"] = fishing_rate[1];
        fishingGrade["fishing_rate_c+"] = fishing_rate[2];
        fishingGrade["fishing_rate_b"] = fishing_rate[3];
        fishingGrade["fishing_rate_b+"] = fishing_rate[4];
        fishingGrade["fishing_rate_a"] = fishing_rate[5];
        fishingGrade["fishing_rate_a+"] = fishing_rate[6];
        fishingGrade["fishing_rate_s"] = fishing_rate[7];
        fishingGrade["fishing_rate_ss"] = fishing_rate[8];
        fishingGrade["fishing_rate_sss"] = fishing_rate[9];
        fishingGrade["fishing_rate_x"] = fishing_rate[10];
        fishingGrade["fishing_rate_xx"] = fishing_rate[11];
        fishingGrade["fishing_rate_xxx"] = fishing_rate[12];

        fishingSpGrade["fishing_rate_d"] = fishing_rate_sp[0];
        fishingSpGrade["fishing_rate_c"] = fishing_rate_sp[1];
        fishingSpGrade["fishing_rate_c+"] = fishing_rate_sp[2];
        fishingSpGrade["fishing_rate_b"] = fishing_rate_sp[3];
        fishingSpGrade["fishing_rate_b+"] = fishing_rate_sp[4];
        fishingSpGrade["fishing_rate_a"] = fishing_rate_sp[5];
        fishingSpGrade["fishing_rate_a+"] = fishing_rate_sp[6];
        fishingSpGrade["fishing_rate_s"] = fishing_rate_sp[7];
        fishingSpGrade["fishing_rate_ss"] = fishing_rate_sp[8];
        fishingSpGrade["fishing_rate_sss"] = fishing_rate_sp[9];
        fishingSpGrade["fishing_rate_x"] = fishing_rate_sp[10];
        fishingSpGrade["fishing_rate_xx"] = fishing_rate_sp[11];
        fishingSpGrade["fishing_rate_xxx"] = fishing_rate_sp[12];

        fishingEventData = GContext.Resolve<FishingEventData>();

        var _playerFishData = GContext.Resolve<PlayerFishData>();
        curGold = playerData.gold;

        new_go.SetActive(false);
        bonus.SetActive(false);
        // Each new result resets the free flag to match the duel state; OnAdsSucceed can later set
        // it to true for an ad retry.
        fishingData.IsFree = fishingData.IsDuel;

        fishID = fishingData.curFishData.ID;

        if (fishingData.fixedFishList != null)
        {
            fishID = fishingData.fixedFishList.RealFishID;
        }

        addCollecting = 0;
        curCollectingID = 0;
        // Collecting rewards and bot-count updates apply only outside duels, so in a duel
        // curCollectingID and addCollecting stay 0.
        if (!fishingData.IsDuel)
        {
            curCollectingID = fishingEventData.collectingTargetInitTokenID;
            addCollecting = GContext.Resolve<CollectingData>().GetAddCollecting();
            if (fishingData.IsGeneralFish())
            {
                // The bot count is updated only when the player has fished more times than the A/B
                // fixed-fish list has entries, or when the last map is not the first map in
                // TbMapData.
                if (GContext.Resolve<PlayerFishData>().GetAnglingCount() > GContext.Resolve<ABTestService>().FixedFish.Count
                    || playerData.lastMapId != _tables.TbMapData.DataList[0].ID)
                {
                    GContext.Resolve<PlayerFishData>().SetBotCount(fishingData.curFishData.Quality);
                }
            }
        }

        if (fishingData.fishingResult == FishingResult.Success)
        {
            root_fail.SetActive(false);
            // For a success, the general-fish layout and the target layout can each be active or
            // hidden depending on the fish type; the fail layout is always hidden.
            root_success.SetActive(fishingData.IsGeneralFish());
            root_target.SetActive(fishingData.IsKeepsakeFish() || fishingData.IsPackItemFish());

            // Success is async void, so it runs synchronously up to its first await. For general
            // fish this sets add before "reward_cash" is logged below; for other fish, add keeps
            // its earlier value.
            Success();

            string event_name = "go_fishing";
            if (fishingData.IsDuel)
            {
                event_name = "pvp_fishing";
            }

            using (var ge = GEvent.GameEvent(event_name))
            {
                var rodId = playerData.equipRodID;
                var rodLevel = _playerFishData.GetRodLevel((int)rodId);
                var rodStar = _playerFishData.GetRodPiece((int)rodId);

                // The same fields are logged in the fail branch, so analytics can compare success
                // and failure rows. The event name changes to pvp_fishing for duels.
                ge.AddContent("map_id", fishingData.MapId)
                    .AddContent("fishing_state", (int)FishingResultType.Success)
                    .AddContent("fish_id", fishID)
                    .AddContent("fish_count", _playerFishData.GetAnglingCount())
                    .AddContent("fish_time", fishingData.GetFishingTimer())
                    .AddContent("charge_count", GContext.Resolve<PlayerShopData>().GetBuyPaymentAmount())
                    .AddContent("hook_count", playerData.GetEnergyRM())
                    .AddContent("available_hook_num", (int)playerData.Energy)
                    .AddContent("available_cash_num", (float)playerData.gold)
                    .AddContent("jerking_count", fishingData.jerking_count)
                    .AddContent("stickle_state", fishingData.stickle_state)
                    .AddContent("current_rod", (int)playerData.equipRodID)
                    .AddContent("current_rod_level", rodLevel)
                    .AddContent("current_rod_star", rodStar)
                    .AddContent("fish_card_lv", fishingData.CardLevel)
                    .AddContent("reward_cash", add)
                    .AddContent("retry_ways", fishingData.retry_ways)
                    .AddContent("retry", fishingData.IsRetry)
                    ;

                // 钓鱼比赛不需要上传倍率信息
                if (!fishingData.IsDuel)
                {
                    ge.AddContent("fish_multiple", playerData.GetMagnification());
                }

                var clubService = GContext.Resolve<ClubService>();
                // The guild id is logged as 0 when the player has no club.
                if (clubService.myClubInfo != null)
                {
                    ge.AddContent("guild_id", (float)clubService.myClubInfo.id);
                }
                else
                {
                    ge.AddContent("guild_id", 0);
                }
            }

            GContext.Publish(new OnEventTriggerGuide(this.GetType().Name));
        }
        else
        {
            root_success.SetActive(false);
            root_target.SetActive(false);
            root_fail.SetActive(true);

            // Outside duels, a failed attempt that would have earned collecting items refreshes
            // the target guidance.
            string event_name = "go_fishing";
            if (fishingData.IsDuel)
            {
                event_name = "pvp_fishing";
            }
            else if (addCollecting > 0)
            {
                fishingEventData.RefreshTargetGuidance();
            }

            using (var ge = GEvent.GameEvent(event_name))
            {
                var rodId = playerData.equipRodID;
                var rodLevel = _playerFishData.GetRodLevel((int)rodId);
                var rodStar = _playerFishData.GetRodPiece((int)rodId);
                ge.AddContent("map_id", fishingData.MapId)
                    .AddContent("fishing_state", (int)FishingResultType.Fail)
                    .AddContent("fishing_failed_reason", (int)fishingData.fishingResult)
                    .AddContent("fish_id", fishID)
                    .AddContent("fish_count", _playerFishData.GetAnglingCount())
                    .AddContent("fish_time", fishingData.GetFishingTimer())
                    .AddContent("charge_count", GContext.Resolve<PlayerShopData>().GetBuyPaymentAmount())
                    .AddContent("hook_count", playerData.GetEnergyRM())
                    .AddContent("available_hook_num", (int)playerData.Energy)
                    .AddContent("available_cash_num", (float)playerData.gold)
                    .AddContent("jerking_count", fishingData.jerking_count)
                    .AddContent("stickle_state", fishingData.stickle_state)
                    .AddContent("current_rod", (int)playerData.equipRodID)
                    .AddContent("current_rod_level", rodLevel)
                    .AddContent("current_rod_star", rodStar)
                    .AddContent("fish_card_lv", fishingData.CardLevel)
                    .AddContent("retry_ways", fishingData.retry_ways)
                    .AddContent("retry", fishingData.IsRetry)
                    ;

                // 钓鱼比赛不需要上传倍率信息
                if (!fishingData.IsDuel)
                {
                    ge.AddContent("fish_multiple", playerData.GetMagnification());
                }

                var clubService = GContext.Resolve<ClubService>();
                if (clubService.myClubInfo != null)
                {
                    ge.AddContent("guild_id", (float)clubService.myClubInfo.id);
                }
                else
                {
                    ge.AddContent("guild_id", 0);
                }
            }

            OnFail();
        }

        // The retry flag is cleared only after both events have logged it, so only the attempt
        // right after OnClickPlay or OnAdsSucceed reports retry as true.
        fishingData.IsRetry = false;
    }

    /// <summary>
    /// Coroutine that waits the configured blurDelay and then turns on the full-screen blur at the
    /// configured Z distance.
    /// </summary>
    private IEnumerator Blur()
    {
        var time = fishingData.fishingBehaviorConf.blurDelay;
        yield return new WaitForSeconds(time);
        ConvertTools.SetFSBlur(true, fishingData.fishingBehaviorConf.blurDistanceZ);
    }


    /// <summary>
    /// Grants and shows the rewards for a successful catch. Keepsake, piggy-bank and bargain fish
    /// only set the target text and trigger their pack, then return. Non-general fish return before
    /// scoring. General fish get score, cash, weight records, a medal and the count-up animation.
    /// </summary>
    private async void Success()
    {
        go_info.gameObject.SetActive(false);
        GContext.Resolve<PlayerFishData>().SaveFishingFrequency();

        if (!fishingData.IsDuel)
        {
            if (addCollecting > 0)
            {
                // The collecting reward is multiplied, for example 3 tokens at x5 become 15, and
                // granted at once. The full count is stored back in addCollecting, and the bonus
                // widget later divides it again to show the base amount.
                extraPointEvent = fishingEventData.OnFishReward(fishingData.MapId, fishingData.NewIndex, Magnification);
                addCollecting = addCollecting * Magnification;
                GContext.Resolve<PlayerItemData>().AddItemCount(curCollectingID, addCollecting);

                MaterialChange();
            }

            PlayAudioRewardFish();

            GContext.Resolve<BuffDataCenter>().EndCollectionTargetWeight(fishingData.fishItem.ID);

            fishingEventData.AddProgress(fishingData.fishItem.Quality, Magnification);
        }
        else
        {
            // Duels ignore the multiplier; setting it to 1 makes every later multiply and divide
            // by Magnification have no effect.
            Magnification = 1;
        }

        GContext.Resolve<GuideDataCenter>().AddIndex(true);

        // 钥匙钓
        if (fishingData.IsKeepsakeFish())
        {
            root_target_text_info.text = LocalizationMgr.GetText("UI_FishingTargetPopupPanel_Advanced_9");
            return;
        }

        // 小猪
        if (fishingData.IsPiggyBankFish())
        {
            fishingEventData.curActivateItemId = fishingData.fishItem.ID;
            root_target_text_info.text = LocalizationMgr.GetText("UI_GiftPiggyBankPopupPanel_10");
            GContext.Resolve<PiggyBankPackData>().TriggerPack();
            return;
        }

        if (fishingData.IsBarginPackFish())
        {
            fishingEventData.curActivateItemId = fishingData.fishItem.ID;
            root_target_text_info.text = LocalizationMgr.GetText("UI_GiftBargainPopupPanel_7");
            GContext.Resolve<BargainPackData>().TriggerPack();
            return;
        }

        if (!fishingData.IsGeneralFish())
        {
            return;
        }

        // Rod enhancement adds to the score rate (pointRate) and, through hookProbability, to the
        // cash rate; the event bonus from OnFishReward is added to the score part.
        var extraPoints = GContext.Resolve<PlayerFishData>().GetRodEnhanceStats();
        var extraAddPoint = extraPoints.pointRate;
        var extraHookProbability = extraPoints.hookProbability;
        extraAddPoint += extraPointEvent;
        isSocial = false;
        var dropPackage = _tables.TbDrop[fishingData.curFishData.DropID].DropList;
        // The base score is the drop's first count times the catch's random factor. For example,
        // 100 × 1.2 gives 120, and SetProficiency then scales and rounds it.
        var proficiency = dropPackage.DropCountList[0] * fishingData.random;
        var setProficiencyRes = SetProficiency(proficiency, extraAddPoint);
        var proficiencyRate = setProficiencyRes.proficiencyRate;
        var _proficiency = setProficiencyRes.proficiency;
        var weight = fishingData.fishWeight;
        _fishScore = _proficiency;

        var ExtraCash = GContext.Resolve<CollectingData>().ExtraCashDrop(); // 转盘的倍率加成
        // The base cash is the second drop count plus the wheel's extra cash, times the multiplier
        // and the random factor. For example, (50 + 0) × 2 × 1.2 = 120.
        var _add = (dropPackage.DropCountList[1] + ExtraCash) * Magnification * fishingData.random;
        var extraAddBouns = GContext.Resolve<BuffDataCenter>().GetExtraGoldBuffValue(fishingData.MapId
             , fishingData.fishItem.Quality); // bufff的倍率加成
        // In a duel the gold buff is dropped, so duel cash uses only rod, benefit and proficiency
        // bonuses.
        if (fishingData.IsDuel)
        {
            extraAddBouns = 0;
        }

        // An active gold buff is marked by switching the cash text colours, and further down by
        // the sparkle effect.
        if (extraAddBouns > 0.001f)
        {
            text_gold_num.color = Color.black;
            text_num_buff.color = Color.white;
        }
        var _playerFishData = GContext.Resolve<PlayerFishData>();
        var extraPerkObj = _playerFishData.GetRodPerk(fishingData.fishRodData.ID);
        var q = fishingData.curFishData.Quality;
        // Quality is capped at 6, so the per-quality perk type looked up is at most 4007.
        if (q > 6)
            q = 6;
        var extraCashQuality = _playerFishData.GetRodPerkValue((RodPerkType)(4001 + q), extraPerkObj);
        var extraCashQualityAll = _playerFishData.GetRodPerkValue(RodPerkType.ExtraCashQuality_all, extraPerkObj) + extraCashQuality;
        var extraCashRate = playerData.benefitsCashMag + extraCashQualityAll + extraHookProbability + extraAddBouns;
        // The final cash is base × proficiency rate × (1 + summed cash bonuses), rounded. For
        // example, 120 × 1.5 × (1 + 0.2) = 216.
        add = Mathf.RoundToInt(_add * proficiencyRate * (1 + extraCashRate));
        GContext.Publish(new ConditionTypeEvent(cfg.ConditionType.CashFromFishing, add));
        // The max-cash condition gets the amount before the multiplier, using integer division:
        // 216 / 2 = 108.
        GContext.Publish(new ConditionTypeEvent(cfg.ConditionType.MaxCashFromFishing, add / Magnification));
        playerData.AddGold((ulong)add);
        if (!fishingData.IsDuel)
        {
            GContext.Publish(new TargetAddData(dropPackage.DropIDList[1], 0, add, true));
        }

        bool is_special_fish = fishingData.curFishData.GeneralType == FishGeneralType.SpMapFish
                              || fishingData.curFishData.GeneralType == FishGeneralType.EventFish;
        // The grade is chosen from the proficiency rate times the random factor, not from the
        // rounded score. Special-map and event fish use the special threshold list.
        SetTextTitleAsync(proficiencyRate * fishingData.random, is_special_fish);
        // Must run before ShowSocial below, because it sets isSocial for first catches, records
        // and high-quality fish.
        SetFishWeight(fishingData.fishWeight);
        GContext.Resolve<ABTestService>();
        if (addCollecting > 0 && bonus != null)
        {
            string bg_reward_add = fishingEventData.collectingTargetInit.BgRewardAdd;
            if (!string.IsNullOrEmpty(bg_reward_add))
            {
                bg_target.gameObject.SetActive(true);
                uiService.SetImageSprite(bg_target, bg_reward_add, PanelName);
            }
            // extraItem keeps the multiplied count for the photo card, while the bonus widget
            // first shows the base count.
            extraItem = new ItemData
            {
                id = curCollectingID,
                count = addCollecting
            };
            bonus.SetActive(true);
            reward_extra.SetData(new ItemData() { id = curCollectingID, count = addCollecting / Magnification });
        }

        // The coroutine counts score, weight and cash up to their values before the multiplier.
        StartCoroutine(AddCash());

        go_info.gameObject.SetActive(true);
        go_weight.SetActive(false);

        // With a multiplier, the panel waits for the first count-up to finish and then tweens cash
        // (and the bonus item) from the base value to the full multiplied value.
        if (Magnification > 1)
        {
            txt_magnification.text = "x" + Magnification.ToString();
            anim_panel.Play("info_show_2");
            await new WaitForSeconds(waitTime1 + duration1 + waitTime2);

            // The panel may have been destroyed during the wait; returning here avoids starting
            // tweens on destroyed texts.
            if (!isEnable)
                return;

            // 添加代金券倍率动画表现
            int curCash = 0;
            // For example, add = 216 at x2 gives newCash 108 and addCash 108, so the text counts
            // from 108 to 216.
            var newCash = add / Magnification;
            var addCash = add - newCash;
            float progress = 0;
            if (addCollecting > 0 && bonus != null)
            {
                int newReward = addCollecting / Magnification;
                // Tweens the bonus count from the base amount up to the multiplied addCollecting,
                // tagged "AddCash" so OnDestroy can kill it.
                DOTween.To(() => newReward, x => newReward = x, addCollecting, duration2)
                        .OnUpdate(() =>
                        {
                            reward_extra.text_num.text = string.Format("x{0}", newReward);
                        }).SetId("AddCash");
            }

            DOTween.To(() => progress, x => progress = x, 1, duration2)
                    .OnUpdate(() =>
                    {
                        curCash = (int)(newCash + addCash * progress);
                        text_gold_num.text = ConvertTools.GetNumberString2(curCash);
                        text_num_buff.text = text_gold_num.text;
                    }).SetId("AddCash");
        }
        else
        {
            anim_panel.Play("info_show_1");
        }

        if (extraAddBouns > 0.001f)
        {
            fx_ui_blingbling_01.gameObject.SetActive(true);
        }

        VibrationData();

        fishingRewardSocial.ShowSocial(isSocial && !fishingData.IsDuel);
    }

    /// <summary>
    /// Waits 2.5 s, then maps the reached grade to a haptic. RankVibration values 1, 2 and 3 give
    /// medium, heavy and rigid impacts; any other value gives none.
    /// </summary>
    private async void VibrationData()
    {
        await Awaiters.Seconds(2.5f);

        // curRateIndex reaches the number of grades when every threshold is passed, so it is
        // clamped to the last vibration entry.
        if (curRateIndex >= _tables.TbGlobalConfig.RankVibration.Count)
        {
            curRateIndex = _tables.TbGlobalConfig.RankVibration.Count - 1;
        }
        var vibrationId = _tables.TbGlobalConfig.RankVibration[curRateIndex];
        if (vibrationId == 1)
        {
            GContext.Publish(new VibrationData(HapticTypes.MediumImpact));
        }
        else if (vibrationId == 2)
        {
            GContext.Publish(new VibrationData(HapticTypes.HeavyImpact));
        }
        else if (vibrationId == 3)
        {
            GContext.Publish(new VibrationData(HapticTypes.RigidImpact));
        }
    }

    /// <summary>
    /// Builds a photo card off-screen and shows and saves it. A camera is created and pointed at
    /// _rt, the medal is loaded and the card filled, one frame is rendered, the pixels are copied
    /// to a texture, and the PNG is saved before the blur and the active render texture are
    /// restored.
    /// </summary>
    private async void OnCaptureFishPhoto()
    {
        var fishName = fishingData.curFishData.Name_l10n_key;
        var fishWeight = fishingData.fishWeight;

        // 创建摄影师
        var camObj = Object.Instantiate(prefab_cameraCapture);
        var captrue = camObj.transform.GetComponent<FishPhotoCaptrue>();
        var cam = camObj.GetComponent<Camera>();

        cam.targetTexture = _rt;

        // 创建奖牌
        var meddleObj = await Addressables.InstantiateAsync(medalUrl, null).Task;

        await Awaiters.NextFrame;
        // The card shows the score times the multiplier, to match the final cash, along with the
        // record flag and any collecting reward.
        captrue.Init(fishName, fishWeight, _fishScore*Magnification, fishingData.curFishData.Quality, meddleObj, _newRecord, add, extraItem);
        // The blur effect is turned off so it does not affect the captured frame; it is turned
        // back on at the end.
        URPHelper.RendererFeatureSetActive(false, "FSBlur");

        await Awaiters.NextFrame;

        // 渲染
        cam.Render();
        // Clearing the target after one Render leaves the camera's single frame in _rt.
        cam.targetTexture = null;

        // 贴图构造保存
        var texture = new Texture2D(_rt.width, _rt.height, TextureFormat.RGB24, false);

        // 拷贝渲染纹理中的图像
        var renderTextureActive = RenderTexture.active;
        RenderTexture.active = _rt;
        texture.ReadPixels(new Rect(0, 0, _rt.width, _rt.height), 0, 0);
        texture.Apply();

        go_fishPhoto.SetActive(true);
        // The photo Image is expected as the second child of root_photo.
        go_fishPhoto.transform.GetChild(1).GetComponent<Image>().sprite = Sprite.Create(texture,
            new Rect(0, 0, _rt.width, _rt.height), new Vector2(.5f, .5f));

        // The file name adds a time stamp of year, month, day, minutes and seconds to the
        // localized fish name; the hour is not included.
        var fileName = $"img_{LocalizationMgr.GetFormatTextValue(fishName)}_{DateTime.Now:yyyyMMdd_mmss}.png";

        await CaptureImageSaver.SaveImage(texture.EncodeToPNG(), fileName);


        ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_65"));
        Object.Destroy(camObj);
        RenderTexture.active = renderTextureActive;
        URPHelper.RendererFeatureSetActive(true, "FSBlur");
    }

    /// <summary>
    /// Clears the texts, waits waitTime1 and tweens score, weight and cash from 0 together over
    /// duration1. Cash uses add divided by the multiplier, so the multiplied total appears only in
    /// Success's second tween.
    /// </summary>
    IEnumerator AddCash()
    {
        text_gold_num.text = "";
        text_num_buff.text = text_gold_num.text;
        text_weight_num.text = "";
        text_pound.text = "";
        float progress = 0;
        var cash = add / Magnification;
        yield return Awaiters.Seconds(waitTime1);
        DOTween.To(() => progress, x => progress = x, 1, duration1)
                .OnUpdate(() =>
                {
                    text_weight_num.text = LocalizationMgr.GetFormatTextValue("UI_FishingRewardPanel_101014", ConvertTools.GetNumberString2((int)(_fishScore * progress)));
                    text_pound.text = LocalizationMgr.GetWeight(fishingData.fishWeight * progress);
                    text_gold_num.text = ConvertTools.GetNumberString2((int)(cash * progress));
                    text_num_buff.text = text_gold_num.text;
                }).SetId("AddCash");
    }

    #region 是否突破 2021-2-26
    /// <summary>
    /// Sets the fish name and picks the medal. The loop moves through the thresholds and stops at
    /// the first one that the value is more than 0.001 below. It keeps the key of the last
    /// threshold reached, using d when none is reached. curRateIndex ends as the number of
    /// thresholds reached.
    /// </summary>
    async void SetTextTitleAsync(float ExtraPoint, bool isSpecialFish)
    {

        text_title.text = LocalizationMgr.GetText(fishingData.curFishData.Name_l10n_key);

        curRateIndex = 0;
        var enumerator = fishingGrade.GetEnumerator();
        if (isSpecialFish)
            enumerator = fishingSpGrade.GetEnumerator();
        enumerator.MoveNext();
        string url = enumerator.Current.Key;
        // For example, with thresholds d 0.5, c 0.8 and c+ 1.0, a value of 0.9 passes d and c and
        // stops at c+. The medal is c and curRateIndex is 2. If every threshold passes, the medal
        // is xxx and the index equals the entry count.
        do
        {
            if (ExtraPoint < enumerator.Current.Value - 0.001)
            {
                medalUrl = url;
                break;
            }
            curRateIndex++;
            url = enumerator.Current.Key;
        }
        while (enumerator.MoveNext());
        medalUrl = url;
        // The medal is created under icon_rate and its handle is not kept here.
        var medalObj = await Addressables.InstantiateAsync(url, icon_rate).Task;
    }

    #endregion

    /// <summary>
    /// 设置文本重量
    /// </summary>
    /// <param name="fishWeight"></param>
    void SetFishWeight(float fishWeight)
    {
        // The old maximum is read before SetWeight stores the new weight, so both checks compare
        // against the previous record.
        GContext.Resolve<PlayerFishData>().SetGetFishCount(fishID);
        var fishMaxWeight = GContext.Resolve<PlayerFishData>().GetDataMaxWeight(fishID); // 获取最大重量

        // A maximum of about zero means no earlier catch of this fish, so "first catch" text is
        // shown. Otherwise a heavier catch shows record text.
        if (fishMaxWeight < 0.00001f)
        {
            isSocial = true;
            new_go.SetActive(true);
            newFish.text = LocalizationMgr.GetText("UI_FishingRewardPanel_101015");
        }
        else if (fishWeight > fishMaxWeight)
        {
            isSocial = true;
            new_go.SetActive(true);
            newFish.text = LocalizationMgr.GetText("UI_FishingRewardPanel_101016");
        }

        GContext.Resolve<PlayerFishData>().SetWeight(fishID, fishWeight);
        // The total weight counts the multiplier, for example 2.5 at x3 adds 7.5, while the best
        // weight is stored unscaled.
        GContext.Resolve<PlayerFishData>().AddTotalWeight(fishID, fishWeight * Magnification);

        uiService.SetImageSprite(img_fishTag, "icon_fish_rate_tag_" + fishingData.curFishData.Quality, "");

        if (fishingData.curFishData.Quality >= 4) // 4临界值
        {
            isSocial = true; // 当捕获紫色和金色鱼，isSocial会变为true并上报微信钓鱼榜
            GContext.Publish(new ConditionTypeEvent(ConditionType.GetBoosFish, Magnification));

            if (fishingData.curFishData.Quality == 4 || fishingData.curFishData.Quality == 5)
            {
                GContext.Publish(new ConditionTypeEvent(ConditionType.GetBiggerThanHugeFishCount, Magnification));
            }

        }

        // With no earlier maximum, any positive weight also counts as a new record for the photo
        // card.
        _newRecord = fishWeight > fishMaxWeight;
    }

    #region 设置熟练度
    (float proficiencyRate, float proficiency) SetProficiency(float proficiency, float PointBonus)
    {
        var playerFishData = GContext.Resolve<PlayerFishData>();
        var extraPerkObj = playerFishData.GetRodPerk(fishingData.fishRodData.ID);
        var q = fishingData.curFishData.Quality;
        if (q > 6)
            q = 6;
        var extraPointRodQuality = playerFishData.GetRodPerkValue((RodPerkType)(2001 + q), extraPerkObj);
        var extraPointAll = playerFishData.GetRodPerkValue(RodPerkType.ExtraPointQuality_all, extraPerkObj) + extraPointRodQuality;

        float proficiencyRate = PointBonus + extraPointAll;
        if (!fishingData.IsNewItemFish())
        {
            proficiencyRate = (1f + fishingData.WeightIncEvent) * (1f + proficiencyRate);
        }
        else
        {
            proficiencyRate = (1f + proficiencyRate) * (1f + playerData.benefitsEventFishCashMag);
        }

        // 上报鱼熟练度 2021-3-18
        playerFishData.SetRate(fishID, proficiencyRate * fishingData.random);

        // 钓鱼比赛 鱼竿点数加成
        var fishingDuelManager = GContext.Resolve<FishingDuelManager>();
        if (fishingData.IsDuel && fishingDuelManager != null)
        {
            // The duel buff is added to the rate directly, so it also raises the cash computed
            // from the returned rate.
            proficiencyRate += playerFishData.GetCurRodBuff();
        }

        // For example, 100 × 1.95 = 195, which is then rounded to a whole number before it is
        // recorded.
        proficiency *= proficiencyRate;
        proficiency = Mathf.RoundToInt(proficiency);

        playerFishData.SetMaxMastery(fishID, (int)proficiency); // 记录每条鱼最大熟练度

        // The score goes to the challenge outside duels, and to the duel manager as the point
        // value of a success state inside a duel.
        if (!fishingData.IsDuel)
        {
            // 挑战赛
            GContext.Resolve<FishingChallengeCenter>().AddScore((int)proficiency);
        }
        // 钓鱼比赛
        else if (fishingDuelManager != null)
        {
            fishingDuelManager.eventAggregator.Publish(new FishingChangeStateEvent()
            {
                fishState = FishingChangeState.FishingSuccess,
                point = (int)proficiency
            });
        }

        playerFishData.AddTotalMastery(fishID, (int)proficiency);
        return (proficiencyRate, proficiency);
    }
    #endregion

    #region 失败窗口
    /// <summary>
    /// Tells the duel manager about the failure, clears the stations and chooses between two
    /// layouts. One is the advert/retry station, shown outside duels once the angling count reaches
    /// FailWithoutEnergyConsuming or the player is off the first map. The other is the plain
    /// try-again button with a station for the failure reason.
    /// </summary>
    private void OnFail()
    {
        GContext.Publish(new PlayNewItemFxEvent() { type = 2 });
        var fishingDuelManager = GContext.Resolve<FishingDuelManager>();
        if (fishingDuelManager != null)
        {
            fishingDuelManager.eventAggregator.Publish(new FishingChangeStateEvent()
            {
                fishState = FishingChangeState.FishingFail
            });
        }
        text_info.text = LocalizationMgr.GetFormatTextValue("UI_FishingRewardPanel_101008", fishingData.curFishData.Quality);
        station_powerful.SetActive(false);
        station_weekly.SetActive(false);
        station_more.SetActive(false);
        station_nopush.SetActive(false);

        if (_tables.TbGlobalConfig.FailWithoutEnergyConsuming <= GContext.Resolve<PlayerFishData>().GetAnglingCount()
             || playerData.lastMapId != _tables.TbMapData.DataList[0].ID)
        {
            if (!fishingData.IsDuel)
            {
                station_advert.SetActive(true);
                target_info.SetActive(addCollecting > 0);
                if (addCollecting > 0)
                {
                    Item item = _tables.TbItem.GetOrDefault(curCollectingID);
                    if (item != null)
                    {
                        GContext.Resolve<IUIService>().SetImageSprite(target_info_icon, item.Icon);
                    }
                }
                btn_green.transform.parent.gameObject.SetActive(false);
                SetAdvertPanel();

                // The fish model used by fishIconRT is moved 10000 units to the right, and its
                // view is shown through rawImage.
                fishIconRT.transform.localPosition = Vector3.right * 10000;
                FishData fishData = GContext.Resolve<Tables>().TbFishData.GetOrDefault(fishingData.fishItem.RedirectID);
                fishIconRT.SetData(rawImage, fishData);
                // The aquarium background is found by the map's AquariumBg name and enabled only
                // when a child with that name exists.
                var backTF = transform.Find($"root_fail/station_advert/root_fish/mask_bg2/{fishingData.curMapData.AquariumBg}");
                if (backTF != null)
                {
                    backTF.gameObject.SetActive(true);
                }
                uiService.SetImageSprite(icon_rate_advert, $"icon_fish_rate_tag_{fishData.Quality}", PanelName);
                return;
            }
        }
        btn_green.transform.parent.gameObject.SetActive(true);
        // Passing true makes default failure results show the no-push station instead of the
        // more-options station.
        OnClickAdvertClose(true);
    }

    /// <summary>
    /// Fills the retry cost from the energy row selected by the current magnification. When the
    /// row's Mag exceeds RetryCost, a discount is shown; for example, Mag 10 and RetryCost 7 give
    /// (3 × 100 / 10) = 30%. Otherwise the plain try-again cost is shown.
    /// </summary>
    void SetAdvertPanel()
    {
        EnergyDef energyDef = _tables.TbEnergyDef.DataList[(int)playerData.magnification];
        if (energyDef.Mag > energyDef.RetryCost)
        {
            btn_tryagain_go.SetActive(false);
            btn_discount_go.SetActive(true);
            var discount = (int)Mathf.Ceil((energyDef.Mag - energyDef.RetryCost) * 100 / energyDef.Mag);
            Debug.Log($"RetryCost {discount} %:");
            tag_text_num.text = $"{discount}%";
            text_old.text = Magnification.ToString();
            text_discount_num.text = energyDef.RetryCost.ToString();
        }
        else
        {
            btn_tryagain_go.SetActive(true);
            btn_discount_go.SetActive(false);
            text_tryagain_num1.text = Magnification.ToString();
        }

        // The first press of close only leaves the advert station; OnClickAdvertClose then rebinds
        // the button to close the panel.
        btn_close.onClick.RemoveAllListeners();
        btn_close.onClick.AddListener(OnClickAdvertClose);
    }

    private void OnClickAdvertClose()
    {
        OnClickAdvertClose(false);
    }
    /// <summary>
    /// Hides the advert station and shows the station for the failure reason: Fail1 and Fail2 have
    /// their own stations, Success shows none, and any other result shows more-options or no-push
    /// depending on isWithout.
    /// </summary>
    private void OnClickAdvertClose(bool isWithout)
    {
        station_advert.SetActive(false);
        btn_close.onClick.RemoveAllListeners();
        btn_close.onClick.AddListener(OnClickClose);
        switch (fishingData.fishingResult)
        {
            case FishingResult.Fail1:
                station_powerful.SetActive(true);
                break;
            case FishingResult.Fail2:
                station_weekly.SetActive(true);
                break;
            case FishingResult.Success:

                break;
            default:
                station_more.SetActive(!isWithout);
                station_nopush.SetActive(isWithout);
                break;
        }
    }
    #endregion

    #region 按钮事件
    /// <summary>
    /// 关闭单独领取动画宝箱
    /// </summary>
    public void OnTargetClosePanel()
    {
        // Coroutines are stopped and raycasts are blocked so the panel ignores further clicks
        // while it closes.
        StopAllCoroutines();
        canvasGroup.blocksRaycasts = false;

        // For keepsake fish, a rolled airdrop closes the panel itself, so the normal close events
        // are skipped.
        if (fishingData.IsKeepsakeFish() && OpenAirdrop())
        {
            return;
        }

        GContext.Publish(new CheckTargetEvent
        {
            itemID = fishingData.fishItem.ID
        });
        GContext.Publish(new ResetFishingStatusEvent());
        GContext.Publish(new IsRecastEvent());

        GContext.Publish(new RestartShowHomeUIEvent());

        UIManager.Instance.DestroyUI(UITypes.FishingRewardPanel);
    }

    private void OnClickClose()
    {
        // A trigger pack is offered before the player returns home.
        GContext.Resolve<TriggerPackData>().ShowTriggerPack(2, 4001011);
        InHomePanel();
    }

    private void OnClickInHome()
    {
        // The appraise popup only gets a real fish id and never opens in duels.
        if (fishID > 0 && !fishingData.IsDuel)
        {
            playerData.OpenAppraisePopupPanel(fishID);
        }

        if (OpenAirdrop())
        {
            return;
        }

        InHomePanel();
    }

    /// <summary>
    /// Decides whether an airdrop follows the catch and, if so, creates an AirdopCtrl, stores it in
    /// fishingData and closes the panel. It returns false for duels, for energy rows without an
    /// airdrop, when a fixed list disables it, when the roll misses Prob, or when the index is
    /// invalid.
    /// </summary>
    private bool OpenAirdrop()
    {
        if (fishingData.IsDuel)
        {
            return false;
        }
        EnergyDef energyDef = _tables.TbEnergyDef.DataList[(int)playerData.magnification];
        if (energyDef.AirDrop <= 0)
        {
            return false;
        }

        AirDrop airDrop = _tables.TbAirDrop[energyDef.AirDrop];
        int dropIndex = -1;
        if (fishingData.fixedFishList != null)
        {
            // With a fixed fish list, a negative AirDrop means no drop; otherwise the list decides
            // the slot through AirDropIndex and no random roll is made.
            if (fishingData.fixedFishList.AirDrop < 0)
            {
                return false;
            }

            dropIndex = fishingData.fixedFishList.AirDropIndex;
        }
        else
        {
            // A uniform roll above Prob means no drop, so a Prob of 0.3 gives a drop about 30% of
            // the time.
            var air = UnityEngine.Random.Range(0f, 1f);
            if (air > airDrop.Prob)
            {
                return false;
            }
            var DropWeight = airDrop.DropWeight;
            var sumDropWeight = DropWeight.Sum();
            // Weighted pick: roll within the total weight and take the first slot whose running
            // sum reaches the roll. For example, weights [1, 3] and a roll of 2.5 give sums 1 and
            // then 4, which selects slot 1.
            air = UnityEngine.Random.Range(0f, sumDropWeight);
            sumDropWeight = 0;
            for (int i = 0; i < DropWeight.Count; i++)
            {
                sumDropWeight += DropWeight[i];
                if (air <= sumDropWeight)
                {
                    dropIndex = i;
                    break;
                }
            }
        }

        // Out-of-range indexes are logged and treated as no drop. FbxID is indexed with the same
        // slot, so it needs at least as many entries as DropID.
        if (dropIndex < 0 || dropIndex >= airDrop.DropID.Count)
        {
            Debug.LogError("空投配置错误");
            return false;
        }
        var solt = airDrop.DropID[dropIndex];
        var fbxID = airDrop.FbxID[dropIndex];
        AirDropFbx airDropFbx = _tables.TbAirDropFbx.GetOrDefault(fbxID);

        var airdopCtrl = new AirdopCtrl();
        fishingData.airdopCtrl = airdopCtrl;
        airdopCtrl.InitData(airDropFbx, airDrop.Prefab, solt, fishingData.fishItem.ID, fishingData.fishItem.SubType, fishingData.fishingBehaviorConf);
        OnClosePanel();
        return true;
    }

    /// <summary>
    /// Shared close path: it stops coroutines, blocks input, resets the fishing state and destroys
    /// the panel, but does not restore the home UI.
    /// </summary>
    private void OnClosePanel()
    {
        StopAllCoroutines();
        canvasGroup.blocksRaycasts = false;

        GContext.Publish(new ResetFishingStatusEvent());
        GContext.Publish(new IsRecastEvent());
        UIManager.Instance.DestroyUI(UITypes.FishingRewardPanel);
    }

    private void InHomePanel()
    {
        OnClosePanel();
        // Unlike OnTargetClosePanel, the home UI is restored with the store popup allowed.
        GContext.Publish(new RestartShowHomeUIEvent() { isPopupStore = true });
    }

    /// <summary>
    /// Turns the blur off and stops both reward sounds. It then frees _rt, clears isEnable for
    /// pending callbacks, kills every "AddCash" tween, and releases or destroys the lasting effect
    /// if one was loaded.
    /// </summary>
    protected override void OnDestroy()
    {
        ConvertTools.SetFSBlur(false, 6f);
        GContext.Publish(new PlayNewItemFxEvent() { type = 2 });
        StopNewItemAudio();
        StopNewItemAudioReward();

        _rt.Release();
        _rt = null;
        isEnable = false;
        DOTween.Kill("AddCash");

        if (FxRewardLastingHandle.IsValid())
        {
            Addressables.Release(FxRewardLastingHandle);
        }

        if (FxRewardLastingGo != null)
        {
            Destroy(FxRewardLastingGo);
        }

        base.OnDestroy();
    }

    /// <summary>
    /// The next panel is awaited before this one closes, so the screen is not left empty.
    /// </summary>
    private async void InFishRod()
    {
        await UIManager.Instance.ShowUI(UITypes.FishingRodPanel);
        OnClosePanel();
        GContext.Publish(new MapShowEvent
        {
            isShow = false
        });
    }

    private async void InMap()
    {
        await UIManager.Instance.ShowUI(UITypes.FishingMapPanel);
        OnClosePanel();
        GContext.Publish(new MapShowEvent
        {
            isShow = false
        });
    }

    private async void InInfo()
    {
        await UIManager.Instance.ShowUI(UITypes.FishingRewardInfoPopupPanel);
        OnClosePanel();
    }

    /// <summary>
    /// When the multiplier cannot be paid, this gives an error haptic, may show the
    /// lack-of-resource popup and logs a lack_resources event. Otherwise it marks a paid retry
    /// (retry_ways 1) that is free only in duels, and restarts fishing.
    /// </summary>
    private void OnClickPlay()
    {
        if (!playerData.GetCanMagnification())
        {
            GContext.Publish(new VibrationData(HapticTypes.Error));
            OnPlayFailed();
            using (GEvent ge = GEvent.GameEvent("lack_resources"))
            {
                ge.AddContent("item_id", (int)ItemIDEnum.Onigiri)
                    .AddContent("lv", (int)playerData.lv)
                    ;
            }
        }
        else
        {
            fishingData.IsFree = fishingData.IsDuel;
            fishingData.IsRetry = true;
            fishingData.retry_ways = 1;
            OnSucceed();
        }
    }

    private async void OnPlayFailed()
    {
        var playerShopData = GContext.Resolve<PlayerShopData>();
        // The popup opens only when the shop is open; otherwise only the haptic and the analytics
        // event happen.
        if (playerShopData.IsShopOpen)
        {
            await UIManager.Instance.ShowUI(UITypes.LackOfResourcePopupPanel);
        }
    }

    private void ResourceCloseEvent()
    {
        OnClosePanel();
        GContext.Publish(new MapShowEvent
        {
            isShow = false
        });
    }

    /// <summary>
    /// An ad retry is always free and is logged with retry_ways 2 by the next OnShow.
    /// </summary>
    private void OnAdsSucceed()
    {
        fishingData.IsRetry = true;
        fishingData.IsFree = true;
        fishingData.retry_ways = 2;

        GContext.Resolve<TriggerPackData>().TriggerAdsPack();

        OnSucceed();
    }

    /// <summary>
    /// Publishes restart and recast, and shows the fishing panel before destroying this one.
    /// </summary>
    private async void OnSucceed()
    {
        canvasGroup.blocksRaycasts = false;

        GContext.Publish(new ResetFishingStatusEvent
        {
            restart = true
        });
        GContext.Publish(new IsRecastEvent
        {
            isRecast = true
        });

        await UIManager.Instance.ShowUI(UITypes.FishingPanel);
        UIManager.Instance.DestroyUI(UITypes.FishingRewardPanel);
    }

    #endregion

    /// <summary>
    /// Rounded score from SetProficiency. AddCash counts up to it, and the photo card multiplies it
    /// by Magnification.
    /// </summary>
    float _fishScore;

    string medalUrl;
    ItemData extraItem;
    /// <summary>
    /// True when the catch beat the stored best weight, including first catches; set in
    /// SetFishWeight and shown on the photo card.
    /// </summary>
    bool _newRecord;

    /// <summary>
    /// Loads and loops the reward clip named in fishingData, then clears the name so the same clip
    /// is not started again on a later show.
    /// </summary>
    async void PlayAudioRewardFish()
    {
        if (!string.IsNullOrEmpty(fishingData.AudioRewardFish))
        {
            AudioClip clip = await Addressables.LoadAssetAsync<AudioClip>(fishingData.AudioRewardFish).Task;
            NewItemAudio = clip;
            PlayNewItemAudio();
            fishingData.AudioRewardFish = "";
        }
    }

    #region NewitemAudio

    Sound soundNewItem;
    AudioClip NewItemAudio;
    private void StopNewItemAudio()
    {
        // Sound is checked through its Unity object truth test, so a pooled sound that was already
        // destroyed is skipped.
        if (soundNewItem)
        {
            soundNewItem.audioSource.Stop();
            soundNewItem.ReturnPool();
            soundNewItem = null;
        }
    }

    private void PlayNewItemAudio()
    {
        StopNewItemAudio();
        soundNewItem = GContext.Resolve<ISoundService>().GetNewFishingSound(NewItemAudio, false);
        soundNewItem.audioSource.Play();
        // Setting loop after Play still makes the clip repeat until StopNewItemAudio returns it to
        // the pool.
        soundNewItem.audioSource.loop = true;
    }

    Sound soundNewItemReward;
    AudioClip NewItemAudioReward;
    private void StopNewItemAudioReward()
    {
        if (soundNewItemReward)
        {
            soundNewItemReward.audioSource.Stop();
            soundNewItemReward.ReturnPool();
            soundNewItemReward = null;
        }
    }
    /// <summary>
    /// Loads the clip first and only then stops the previous reward sound, so an earlier sound
    /// keeps playing until the new one is ready. This sound plays once, without looping.
    /// </summary>
    async void PlayNewItemAudioReward(string audioName)
    {
        AudioClip clip = await Addressables.LoadAssetAsync<AudioClip>(audioName).Task;
        NewItemAudioReward = clip;
        StopNewItemAudioReward();
        soundNewItemReward = GContext.Resolve<ISoundService>().GetNewFishingSound(NewItemAudioReward, false);
        soundNewItemReward.audioSource.Play();
    }
    #endregion

    AsyncOperationHandle<GameObject> FxRewardLastingHandle;
    GameObject FxRewardLastingGo;
    /// <summary>
    /// Runs once collecting items are granted. With a material-change entry, its scene effect is
    /// loaded unless the name is "None". Without one, the new-item reward audio for NewIndex is
    /// played, skipping indexes past the list and names that are "None" or empty.
    /// </summary>
    public void MaterialChange()
    {
        var eTChangeMaterial = GContext.Resolve<CollectingData>().MaterialChange();
        if (eTChangeMaterial != null)
        {
            if (eTChangeMaterial.FxRewardScene != "None")
            {
                FxRewardLastingHandle = Addressables.LoadAssetAsync<GameObject>(eTChangeMaterial.FxRewardScene);
                FxRewardLastingHandle.Completed += delegate (AsyncOperationHandle<GameObject> obj)
                {
                    // If the panel was destroyed before loading finished, the handle is released
                    // and no effect is created.
                    if (!isEnable)
                    {
                        Addressables.Release(FxRewardLastingHandle);
                        return;
                    }

                    if (obj.Status == AsyncOperationStatus.Succeeded)
                    {
                        var prefab = obj.Result;
                        FxRewardLastingGo = Instantiate(prefab);
                    }
                };
            }
        }
        else
        {
            var eTNewItem = GContext.Resolve<CollectingData>().ETNewItemFx();
            if (eTNewItem != null)
            {
                // NewIndex must be a valid position in AudioReward; otherwise the audio step is
                // skipped.
                if (eTNewItem.AudioReward.Count <= fishingData.NewIndex)
                {
                    return;
                }
                var audioRW = eTNewItem.AudioReward[fishingData.NewIndex];
                if (audioRW != "None" && !string.IsNullOrEmpty(audioRW))
                {
                    PlayNewItemAudioReward(audioRW);
                }
            }
        }
    }
}
