/*
 * Drives the fishing panel UI as a singleton MonoBehaviour: Awake resolves fishing data and config
 * from GContext, caches child widgets by hierarchy path and wires the draw button's down, up and
 * long-press events. Other game code pushes state in through public methods, which mostly forward
 * to child components (FishingFishInfo, FishingBlood, FishingStart, PiercingInfo) or switch effect
 * objects on and off. Player taps flow the other way: OnClickButton either counts down an active
 * freeze skill or turns the moving marker's position into a piercing call on FishingUpdateSys.
 * Effects load through Addressables in async void methods that recheck the static Instance after
 * awaiting, and OnDestroy plus SkillRelease destroy the instances and release the loaded assets.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.AddressableAssets;
using UniRx;
using asap.core;
using GameCore;
using Game;

public class FishingPanel_Advanced : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy; the async methods test it after each await so they
    /// stop touching the panel once it has been destroyed mid-load.
    /// </summary>
    public static FishingPanel_Advanced Instance { get; private set; }
    /// <summary>
    /// Default only; OnEnable overwrites it from the global config table before it is passed on in
    /// UpdateTensionBar.
    /// </summary>
    float WarningLineLengthRatio = 0.8f;
    /// <summary>
    /// Both fade times are replaced in Awake by the values from fishingBehaviorConf.
    /// </summary>
    float maxComboTipFadeTime = 0.5f;
    float maxComboFxFadeTime = 2f;
    /// <summary>
    /// Raycasts every UI element under the current mouse position and returns true if the draw
    /// button is anywhere among the hits, whatever its depth order; with no EventSystem it returns
    /// false.
    /// </summary>
    public bool IsDown()
    {
        if (EventSystem.current == null)
        {
            return false;
        }
        PointerEventData data = new PointerEventData(EventSystem.current);
        data.position = Input.mousePosition;
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(data, results);

        foreach (var item in results)
        {
            if (item.gameObject == drawButton.gameObject)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// None and Normal both map to the "Normal1" animator trigger in SetBtnAnimatorState; only
    /// Pressed and Clicked change it.
    /// </summary>
    public enum BtnAnimatorState
    {
        None,
        Normal,
        Pressed,
        Clicked,
    }

    private GameObject MaxComboTip;
    private GameObject MaxComboFx;
    private GameObject btn_draw_combo_down;
    private GameObject btn_draw_combo_top;
    private GameObject btn_up;
    private Animator _btnAnimator;
    private Animator _sliderAnimator;
    private Animator _sliderAnimator2;
    private CanvasGroup _canvasGroup;
    [HideInInspector]
    public LongPressOrClickEventTrigger drawButton;
    TMPro.TMP_Text text_play;
    private GameObject _rank_info;
    private GameObject _rank_info1;
    private GameObject _rank_info2;
    private GameObject FX_info_combo;
    private GameObject FX_info_warning_1;
    private GameObject FX_info_warning_2;
    private GameObject FX_info_warning_3;
    private FishingPanelDrawAuto btn_draw_auto;
    private bool AutomaticFishing = false;
    private FishingFishInfo fishInfo;
    private FishingStart fishingStart;
    private FishingBlood fishBlood;
    private PiercingInfo piercingInfo;
    /// <summary>
    /// Live instances of the piercing-success effects, parented under the main camera; index i
    /// matches the prefab at index i in PiercingSuccess. Both lists stay null unless piercing is
    /// enabled.
    /// </summary>
    private List<GameObject> PiercingSuccessFx;
    private List<GameObject> PiercingSuccess;
    /// <summary>
    /// Holds the loaded max-combo prefabs, not their instances, so that OnDestroy can release them.
    /// </summary>
    private List<GameObject> MaxComboFxs;
    private bool isOpenPiercing = false;

    /// <summary>
    /// Name of the shake animation currently playing on the bar, kept so SetBoosFish can stop it
    /// before starting the next fish's one.
    /// </summary>
    private string curFishShakeIdle = null;

    private FishingData fishingData;
    private FishingUpdateSys fishingUpdateSys;
    private cfg.RodSkinData rodSkinData;
    private Transform fx_target_bar_bg;
    private Image bar_target;
    private Transform fx_target_bar;
    private Transform highlight_target;
    private Image highlight;
    private Transform fx_target_bar_highlight;
    private Transform barFx;
    private Transform bloodBossFx;
    protected CompositeDisposable disposables = new CompositeDisposable();
    /// <summary>
    /// The lookups below depend on exact child paths, so renaming or moving a node in the prefab
    /// makes Find return null and Awake throws on the following member access.
    /// </summary>
    void Awake()
    {
        Instance = this;
        // Making this the first sibling draws the panel underneath its sibling UI.
        transform.SetAsFirstSibling();
        fishingUpdateSys = gameObject.AddComponent<FishingUpdateSys>();
        fishingData = GContext.container.Resolve<FishingData>();

        // Stamps the cast time as soon as the panel is created, in UTC.
        fishingData.LastCastingTime = System.DateTime.UtcNow;

        var RodSkinId = GContext.container.Resolve<GameCore.PlayerFishData>().GetRodSkin(fishingData.RodId);
        rodSkinData = GContext.container.Resolve<cfg.Tables>().TbRodSkinData.GetOrDefault(RodSkinId);

        isOpenPiercing = GContext.container.Resolve<GameCore.PlayerFishData>().IsOpenPiercing;

        _canvasGroup = GetComponent<CanvasGroup>();

        btn_draw_combo_down = transform.Find("safearea/middlepanel/btn_draw/btn_draw_combo_down").gameObject;
        btn_draw_combo_top = transform.Find("safearea/middlepanel/btn_draw/btn_draw_combo_top").gameObject;

        text_play = transform.Find("safearea/middlepanel/btn_draw/text_play").GetComponent<TMPro.TMP_Text>();

        drawButton = transform.Find("safearea/middlepanel/btn_draw").GetComponent<LongPressOrClickEventTrigger>();
        btn_up = transform.Find("safearea/middlepanel/btn_draw/up").gameObject;
        drawButton.onLongPress.AddListener(() =>
        {
            SetBtnAnimatorState(BtnAnimatorState.Pressed);
        });
        drawButton.onUp.AddListener(OnUpButton);
        drawButton.onDown.AddListener(OnClickButton);
        // Stays hidden until ShowDrawButton, OnEatEnd or StopAuto turns it on.
        drawButton.gameObject.SetActive(false);

        _btnAnimator = drawButton.GetComponent<Animator>();
        _sliderAnimator = drawButton.transform.Find("slider").GetComponent<Animator>();
        _sliderAnimator2 = transform.Find("fish_info/combo/barRoot/icon").GetComponent<Animator>();
        _rank_info = transform.Find("close_up/FX_info").gameObject;
        _rank_info1 = transform.Find("close_up/FX_info1").gameObject;
        _rank_info2 = transform.Find("close_up/FX_info2").gameObject;

        btn_draw_auto = transform.Find("safearea/middlepanel/btn_draw_auto").GetComponent<FishingPanelDrawAuto>();
        FX_info_combo = transform.Find("tips/FX_info_combo").gameObject;
        FX_info_warning_1 = transform.Find("tips/FX_info_warning_1").gameObject;
        FX_info_warning_2 = transform.Find("tips/FX_info_warning_2").gameObject;
        FX_info_warning_3 = transform.Find("tips/FX_info_warning_3").gameObject;

        fx_target_bar_bg = transform.Find("fish_info/combo/barRoot/fx_target_bar_bg").transform;
        fx_target_bar = transform.Find("fish_info/combo/barRoot/bar_target/fx_target_bar").transform;
        bar_target = transform.Find("fish_info/combo/barRoot/bar_target").GetComponent<Image>();
        highlight_target = transform.Find("fish_info/combo/barRoot/highlight_target").transform;
        highlight = transform.Find("fish_info/combo/barRoot/highlight_target/highlight").GetComponent<Image>();
        fx_target_bar_highlight = transform.Find("fish_info/combo/barRoot/highlight_target/fx_target_bar_highlight").transform;
        barFx = transform.Find("fish_info/combo/barRoot/fx_ui_lightning").transform;
        bloodBossFx = transform.Find("fish_info/blood/icon_fish_boss/fx").transform;
        fishInfo = transform.Find("fish_info").GetComponent<FishingFishInfo>();
        fishInfo.InitPanel(fishingUpdateSys);
        fishInfo.gameObject.SetActive(false);
        fishingStart = fishInfo.transform.Find("start").GetComponent<FishingStart>();
        fishBlood = fishInfo.transform.Find("blood").GetComponent<FishingBlood>();
        fishBlood.Init();
        piercingInfo = transform.Find("piercing_info").GetComponent<PiercingInfo>();
        piercingInfo.gameObject.SetActive(false);
        // The effects load only when piercing is enabled, so every later use of PiercingSuccessFx
        // must cope with it being null.
        if (isOpenPiercing)
        {
            LoadFx();
        }
        maxComboTipFadeTime = fishingData.fishingBehaviorConf.maxComboTipFadeTime;
        maxComboFxFadeTime = fishingData.fishingBehaviorConf.maxComboFxFadeTime;
    }

    /// <summary>
    /// Awaits each prefab in turn, in list order. An instance is created only if the load returned
    /// a prefab and the panel still exists, and failed loads are skipped, so index i in
    /// PiercingSuccessFx refers to the i-th successful load, not to fxNames[i]. The instances sit
    /// under the main camera and so outlive this panel's hierarchy; OnDestroy destroys them by
    /// hand.
    /// </summary>
    async void LoadFx()
    {
        List<string> fxNames = rodSkinData.PiercingSuccessFx;
        PiercingSuccessFx = new List<GameObject>();
        PiercingSuccess = new List<GameObject>();
        Transform parent = Camera.main.transform;
        for (int i = 0; i < fxNames.Count; i++)
        {
            GameObject fxPrefab = await Addressables.LoadAssetAsync<GameObject>(fxNames[i]).Task;
            if (fxPrefab != null && Instance != null)
            {
                GameObject fx = GameObject.Instantiate(fxPrefab, parent);
                fx.SetActive(false);
                PiercingSuccessFx.Add(fx);
                PiercingSuccess.Add(fxPrefab);
            }
        }

        MaxComboFxs = new List<GameObject>();

        GameObject MaxComboFxParent1 = await Addressables.LoadAssetAsync<GameObject>(rodSkinData.MaxComboFx).Task;
        if (MaxComboFxParent1 != null)
        {
            MaxComboFxs.Add(MaxComboFxParent1);
        }


        GameObject MaxComboTipPrent = await Addressables.LoadAssetAsync<GameObject>(rodSkinData.MaxComboTip).Task;
        if (MaxComboTipPrent != null)
        {
            MaxComboFxs.Add(MaxComboTipPrent);
        }

        // Instance is checked after the last await so that nothing is created under the camera
        // once the panel is gone.
        if (Instance != null)
        {
            if (MaxComboFxParent1 != null)
            {
                MaxComboFx = GameObject.Instantiate(MaxComboFxParent1, parent);
            }

            if (MaxComboTipPrent != null)
            {
                MaxComboTip = GameObject.Instantiate(MaxComboTipPrent, parent);
            }

            MaxComboTip?.SetActive(false);
            MaxComboFx?.SetActive(false);
        }
    }

    private void OnUpButton()
    {
        SetBtnAnimatorState(BtnAnimatorState.Normal);
    }


    /// <summary>
    /// While the fish is being drawn, a tap only counts against a freeze skill. Before that, with
    /// piercing on, a tap stops the moving marker and pierces at its current slot; with piercing
    /// off it plays the guide sound and pierces with the fixed value 100.
    /// </summary>
    private void OnClickButton()
    {
        SetBtnAnimatorState(BtnAnimatorState.Clicked);
        if (fishingData.IsDrawing)
        {
            OnClickSkill();
            return;
        }
        if (isOpenPiercing)
        {
            // A curIndex of -1 means no marker position is available, so the tap is ignored.
            if (fishingStart.curIndex != -1)
            {
                StopAllCoroutines();
                fishingStart.StopMove();
                PiercingInfo(fishingStart.GetCurPos());
            }

        }
        else
        {
            GContext.Publish(new EventUISound("audio_fishing_piercing_noviceguide"));
            fishingUpdateSys.PiercingFish(100);
        }
    }

    public void SetFishIconDir(bool left)
    {
        fishBlood.SetFishIconDir(left);
    }

    /// <summary>
    /// Forwards the slot index to FishingUpdateSys and the piercing popup, then shows the matching
    /// success effect. Example: with three effects loaded, index 2 turns on PiercingSuccessFx[1];
    /// an index of 0 or above 3 shows no effect.
    /// </summary>
    private void PiercingInfo(int index)
    {
        fishingUpdateSys.PiercingFish(index);
        piercingInfo.gameObject.SetActive(true);
        piercingInfo.Show(index);
        if (index > 0 && index <= PiercingSuccessFx.Count)
        {
            PiercingSuccessFx[index - 1].SetActive(true);
        }
    }

    /// <summary>
    /// Handler for the HideUI event. Hiding zeroes the alpha and stops blocking raycasts, so taps
    /// pass through the invisible panel.
    /// </summary>
    private void HideUI(HideUI hideUI)
    {
        _canvasGroup.alpha = hideUI.hide ? 0 : 1;
        _canvasGroup.blocksRaycasts = !hideUI.hide;
    }

    /// <summary>
    /// Handler for StopAutoEvent. It leaves auto mode, and if the fish is already being drawn it
    /// brings back the tension bar and the manual draw button.
    /// </summary>
    private void StopAuto(StopAutoEvent IsDrawing)
    {
        AutomaticFishing = false;
        btn_draw_auto.gameObject.SetActive(false);
        if (IsDrawing.IsDrawing)
        {
            ShowTensionBar();
            drawButton.gameObject.SetActive(true);
        }

    }

    /// <summary>
    /// Every bool is cleared before the trigger fires, so a state left over from an earlier call
    /// can't keep the animators stuck. Example: Clicked fires "Clicked1" on the button but
    /// "Pressed1" on both sliders, because sliders have no clicked state.
    /// </summary>
    public void SetBtnAnimatorState(BtnAnimatorState state)
    {
        string btnState = "Normal1";
        string sliderState = "Normal1";

        _btnAnimator.SetBool("Normal1", false);
        _btnAnimator.SetBool("Clicked1", false);
        _btnAnimator.SetBool("Pressed1", false);

        _sliderAnimator.SetBool("Normal1", false);
        _sliderAnimator.SetBool("Pressed1", false);

        _sliderAnimator2.SetBool("Normal1", false);
        _sliderAnimator2.SetBool("Pressed1", false);

        switch (state)
        {
            case BtnAnimatorState.Pressed:
                btnState = "Pressed1";
                sliderState = "Pressed1";
                break;
            case BtnAnimatorState.Clicked:
                btnState = "Clicked1";
                sliderState = "Pressed1";
                break;
        }

        _btnAnimator.SetTrigger(btnState);
        _sliderAnimator.SetTrigger(sliderState);
        _sliderAnimator2.SetTrigger(sliderState);
    }

    public void OnEnable()
    {
        // Both subscriptions are made on every enable and cleared in OnDisable.
        GContext.OnEvent<StopAutoEvent>().Subscribe(StopAuto).AddTo(disposables);
        GContext.OnEvent<HideUI>().Subscribe(HideUI).AddTo(disposables);
        DoEnable();
        GContext.Publish(new OnSoundStateEvent(OnSoundStateEvent.SoundState.FISHING));
        text_play.text = LocalizationMgr.GetText("UI_FishingPanel_Advanced_101021");
        WarningLineLengthRatio = GContext.container.Resolve<cfg.Tables>().TbGlobalConfig.WarningLineLengthRatio;
    }

    /// <summary>
    /// Resets the panel on each enable: the three rank effects are hidden, the long-press threshold
    /// comes from the current rod's data, and the panel stays transparent (alpha 0) unless the
    /// debug panel is showing, until a HideUI event makes it visible.
    /// </summary>
    private void DoEnable()
    {
        _rank_info.gameObject.SetActive(false);
        _rank_info1.gameObject.SetActive(false);
        _rank_info2.gameObject.SetActive(false);
        drawButton.durationThreshold = fishingData.fishRodData.HoldThreshold;
        _canvasGroup.alpha = DeBugPanel.isShow ? 1 : 0;
        btn_draw_auto.gameObject.SetActive(AutomaticFishing);
    }

    /// <summary>
    /// Refreshes the boss icon and swaps the bar's shake animation. The previous fish's shake is
    /// stopped before the new one starts, so at most one runs; if the new fish has no ShakeIdle,
    /// the old one is only stopped.
    /// </summary>
    private void SetBoosFish()
    {
        fishBlood.FXInfoInit();

        fishBlood.ShowFishBossIcon(fishingData.curFishData.BattleAvatar);

        if (!string.IsNullOrEmpty(curFishShakeIdle))
        {
            PlayBarAni(curFishShakeIdle, false);
        }

        curFishShakeIdle = fishingData.curFishData.ShakeIdle;
        if (!string.IsNullOrEmpty(curFishShakeIdle))
        {
            PlayBarAni(curFishShakeIdle, true);
        }
    }


    private void ShowFishBlood()
    {
        SetBoosFish();
        fishInfo.ShowState(1);
    }

    public void UIEatFish()
    {
        fishBlood.SetFishHPScale(1);
    }

    public void UIEatFishEnd()
    {
        ShowFishBlood();
    }

    /// <summary>
    /// Shows the hit in the piercing popup slot waitingZone - 1, so waitingZone must start at 1 and
    /// lie within textBlood. The "-0" format puts a literal minus before the rounded value, for
    /// example 12.6 shows "-13". After the protection delay the tension bar returns and the white
    /// HP layer animates to fishHPScale over that same duration.
    /// </summary>
    public async void ExtraDrawingHP(float extraDrawingHP, int waitingZone, float fishHPScale, float damageProtectionTime)
    {
        text_play.text = LocalizationMgr.GetText("UI_FishingPanel_Advanced_101004");
        fishInfo.ShowState(-1);
        fishBlood.SetFishHPScale(fishHPScale);

        piercingInfo.textBlood[waitingZone - 1].text = extraDrawingHP.ToString("-0");

        await new WaitForSeconds(damageProtectionTime);

        // The panel can be destroyed during the wait; this check keeps the rest from running on
        // destroyed objects.
        if (FishingPanel_Advanced.Instance != null)
        {
            ShowTensionBar();
            fishBlood.WhiteDOFillAmount(fishHPScale, damageProtectionTime);
        }
    }


    /// <summary>
    /// Same flow as ExtraDrawingHP for the start of drawing without an extra hit: HP is shown as
    /// full, and the tension bar appears after the protection delay if the panel still exists.
    /// </summary>
    public async void StartDrawing(float damageProtectionTime)
    {
        text_play.text = LocalizationMgr.GetText("UI_FishingPanel_Advanced_101004");
        fishInfo.ShowState(-1);
        fishBlood.SetFishHPScale(1);

        await new WaitForSeconds(damageProtectionTime);

        if (FishingPanel_Advanced.Instance != null)
        {
            ShowTensionBar();
        }
    }

    /// <summary>
    /// Called once the fish has finished eating: the max-zone and combo-tip visuals are cleared
    /// before the tension bar, the draw button and the fish info are shown.
    /// </summary>
    public void OnEatEnd()
    {
        SetBoosFish();
        btn_up.SetActive(false);
        fishInfo.fx_ui_barlianji_full.SetActive(false);
        MaxComboTip?.SetActive(false);
        ShowTensionBar();
        drawButton.gameObject.SetActive(true);
        fishInfo.gameObject.SetActive(true);
    }
    public void FishEscape()
    {
        fishInfo.ShowState(-1);
        HideDrawButton();
    }

    /// <summary>
    /// Clears every piercing-success effect first so none stays on screen over the bar, then sizes
    /// the bar to FishingUpdateSys's current ComboZone and refreshes the fish's HP display.
    /// </summary>
    private void ShowTensionBar()
    {
        if (PiercingSuccessFx != null && PiercingSuccessFx.Count > 0)
        {
            for (int i = 0; i < PiercingSuccessFx.Count; i++)
            {
                PiercingSuccessFx[i].SetActive(false);
            }
        }

        fishInfo.ShowTensionBar();
        fishInfo.SetTensionBarScale(fishingUpdateSys.ComboZone);

        ShowFishBlood();
    }

    /// <summary>
    /// The shake amplitude is read fresh from FishingUpdateSys on each call, so the same animation
    /// can play at different strengths.
    /// </summary>
    public void PlayBarAni(string aniName, bool isShake)
    {
        var amp = fishingUpdateSys.GetBarShakeAmp();
        fishInfo.PlayBarAni(aniName, isShake, amp);
    }


    public void SetTensionBarScale(float ComboZone)
    {
        fishInfo.SetTensionBarScale(ComboZone);
    }

    /// <summary>
    /// Updates the line-distance display, using the max line length and warning ratio, before the
    /// bar itself.
    /// </summary>
    public void UpdateTensionBar(int type, float power, float fishSwimAreaZFar, float fishSwimAreaZNear, float linelength)
    {
        fishInfo.OnDrawFishingLine(fishSwimAreaZFar, fishSwimAreaZNear, linelength, fishingData.MaxLinelength, WarningLineLengthRatio);
        fishInfo.UpdateTensionBar(type, power);
    }

    /// <summary>
    /// The up arrow and the full-bar effect both follow isMaxZone, so leaving the max zone hides
    /// both at once.
    /// </summary>
    public void UpdateComboMultiplayer(float _curComboMultiplayer, bool isMaxZone)
    {
        if (btn_up != null)
        {
            btn_up.SetActive(isMaxZone);
        }
        fishInfo.fx_ui_barlianji_full.SetActive(isMaxZone);
        fishInfo.UpdateComboMultiplayer(_curComboMultiplayer);
    }

    public void ShowComboTips(bool isShow)
    {
        fishInfo.ShowComboTips(isShow);
    }
    Transform finger = null;
    /// <summary>
    /// Clones the guide panel's finger onto the draw button and loops its animation; it does
    /// nothing when no GuidancePanel exists. HideFinger destroys the clone held in finger.
    /// </summary>
    public void ShowFinger()
    {
        if (GuidancePanel.Instance)
        {
            var finger1 = GuidancePanel.Instance.finger;
            finger = GameObject.Instantiate(finger1, drawButton.transform);
            finger.localPosition = new Vector3(0, 0, 0);
            finger.gameObject.SetActive(true);
            finger.GetComponent<Animator>().Play("finger_loop2");
        }

    }

    public void HideFinger()
    {
        if (finger)
        {
            GameObject.Destroy(finger.gameObject);
            finger = null;
        }
    }

    public void ShowFishInfo(int text, float curDamageIntervalTmer, float fishHPScale, bool isCombo)
    {
        fishBlood.ShowFishInfo(text, curDamageIntervalTmer, fishHPScale, isCombo);
    }

    public void ShowFishInfoPos(Vector3 bobber)
    {
        fishInfo.ShowFishInfoPos(bobber);

    }

    public void HideFishInfo()
    {
        fishInfo.gameObject.SetActive(false);
        MaxComboTip?.SetActive(false);
        MaxComboFx?.SetActive(false);

        btn_draw_combo_down.SetActive(false);
        btn_draw_combo_top.SetActive(false);
    }

    /// <summary>
    /// In auto mode the panel pierces at slot 1 and starts the auto button instead of showing the
    /// manual button. With piercing on, the marker bar is rebuilt from the current waiting zone and
    /// sequence, and its movement is stopped and restarted so an old run can't keep going.
    /// </summary>
    public void ShowDrawButton()
    {
        if (AutomaticFishing)
        {
            PiercingInfo(1);
            btn_draw_auto.StartAuto();
        }
        else
        {
            drawButton.gameObject.SetActive(true);
        }

        fishInfo.gameObject.SetActive(true);

        if (isOpenPiercing)
        {
            fishInfo.ShowState(0);
            fishingStart.SetBar(fishingUpdateSys.WaitingZone, fishingData.StrengthToScale);
            fishingStart.StopMove();
            fishingStart.StartMoveCo(fishingUpdateSys.WaitingSequence, fishingData.FishVigilanceToTime, fishingData.RodVigilanceToTime);

        }
        else
        {
            fishInfo.ShowState(-1);
        }

        //新手指引
        int index = GContext.container.Resolve<GameCore.PlayerFishData>().GetAnglingCount();
        // The guide trigger is published for every angling count except 5.
        if (index != 5)
        {
            GContext.Publish(new OnEventTriggerGuide(GetType().Name));
        }

    }

    public void HideDrawButton()
    {
        SetBtnAnimatorState(BtnAnimatorState.Normal);
        drawButton.gameObject.SetActive(false);
        btn_draw_auto.gameObject.SetActive(false);
    }


    public void ShowState(int state)
    {
        fishInfo.ShowState(state);
    }

    /// <summary>
    /// Only for manual fishing and fish with a card id above 0. Quality 2 or below shows
    /// _rank_info. Quality 4 or above shows _rank_info2 when the fish is new or heavier than the
    /// player's record, for example 3.2 against a record of 2.8. Every other case, quality 3
    /// included, shows _rank_info1.
    /// </summary>
    public void ShowRankInfo()
    {
        var fishdata = fishingData.curFishData;
        if (!AutomaticFishing)
        {
            if (fishdata.FishCardID > 0)
            {
                GContext.Publish(new EventUISound(SoundType.audio_fishing_welldone));
                if (fishdata.Quality <= 2)
                {
                    _rank_info.SetActive(fishdata.Quality <= 2);
                    return;
                }
                if (fishdata.Quality >= 4)
                {
                    var isNewFish = GContext.container.Resolve<GameCore.PlayerFishData>().IsNewFish(fishdata.ID);
                    var playerMaxWeight = GContext.container.Resolve<GameCore.PlayerFishData>().GetDataMaxWeight(fishdata.ID);

                    if (isNewFish || fishingData.fishWeight > playerMaxWeight)
                    {
                        _rank_info2.SetActive(true);
                        return;
                    }
                }
                _rank_info1.SetActive(true);

            }
        }
    }

    private void OnDisable()
    {
        // Clear disposes both event subscriptions but keeps the container usable, so the next
        // OnEnable can subscribe again without doubling handlers.
        disposables.Clear();
    }

    /// <summary>
    /// Instance is nulled early so pending async loads see the panel as gone. Camera-parented
    /// instances are destroyed, and the prefabs loaded by LoadFx are released by asset, while skill
    /// effects made with InstantiateAsync go through SkillRelease.
    /// </summary>
    void OnDestroy()
    {
        GameObject.Destroy(MaxComboTip);
        GameObject.Destroy(MaxComboFx);
        Instance = null;
        SkillRelease();
        if (PiercingSuccessFx != null)
        {
            for (int i = 0; i < PiercingSuccessFx.Count; i++)
            {
                GameObject.Destroy(PiercingSuccessFx[i]);
            }
            PiercingSuccessFx.Clear();
        }

        if (PiercingSuccess != null)
        {
            for (int i = 0; i < PiercingSuccess.Count; i++)
            {
                Addressables.Release(PiercingSuccess[i]);
            }
            PiercingSuccess.Clear();
        }

        if (MaxComboFxs != null)
        {
            for (int i = 0; i < MaxComboFxs.Count; i++)
            {
                Addressables.Release(MaxComboFxs[i]);
            }
            MaxComboFxs.Clear();
        }

    }

    /// <summary>
    /// Starting the max combo swaps the tip for the effect; ending it hides the effect. Either way
    /// the up arrow and the full-bar effect are switched off, and the fish info gets the rod's
    /// ComboTime for its end-of-full handling.
    /// </summary>
    public void ShowFX_info_combo(bool isStart)
    {
        MaxComboFx?.SetActive(isStart);
        if (isStart)
        {
            CloseMaxComboTip();
            ShowMaxComboFx();
        }
        else
        {
            CloseMaxComboFx();
        }
        btn_draw_combo_down.SetActive(isStart);
        btn_draw_combo_top.SetActive(isStart);
        FX_info_combo.SetActive(isStart);
        btn_up.SetActive(false);
        fishInfo.fx_ui_barlianji_full.SetActive(false);

        fishInfo.EndFull(isStart, fishingData.fishRodData.ComboTime);

    }


    private void ShowMaxComboFx()
    {
        MaxComboFx?.SetActive(true);
    }


    private void CloseMaxComboFx()
    {
        MaxComboFx?.SetActive(false);
    }

    public void ShowMaxComboTip()
    {
        MaxComboTip?.SetActive(true);
    }

    public void CloseMaxComboTip()
    {
        MaxComboTip?.SetActive(false);
    }

    /// <summary>
    /// Turns on only the warning child whose GameObject name equals the given string; a string
    /// matching none of them hides all three.
    /// </summary>
    public void ShowWarning(string warning)
    {
        FX_info_warning_1.SetActive(FX_info_warning_1.name == warning);
        FX_info_warning_2.SetActive(FX_info_warning_2.name == warning);
        FX_info_warning_3.SetActive(FX_info_warning_3.name == warning);
    }

    public void FXInfo(int index)
    {
        fishBlood.FXInfo(index);
    }


    public void PlayDistance()
    {
        fishInfo.distance_ani.Play();
    }

    public void StopDistance()
    {
        fishInfo.distance_ani.Stop();
    }

    #region 技能特效

    /// <summary>
    /// True while freeze-skill clicks remain; OnClickSkill counts it down to zero.
    /// </summary>
    public bool UISpSkill { get => FreezeSkill > 0; }
    private int FreezeSkill = 0;


    /// <summary>
    /// An empty sprite name leaves that image's current sprite in place.
    /// </summary>
    public void SetImageSprite(BarTarget barTarget)
    {
        if (!string.IsNullOrEmpty(barTarget.bar_target))
        {
            GContext.container.Resolve<IUIService>().SetImageSprite(bar_target, barTarget.bar_target);
        }
        if (!string.IsNullOrEmpty(barTarget.highlight))
        {
            GContext.container.Resolve<IUIService>().SetImageSprite(highlight, barTarget.highlight);
        }
    }
    private GameObject FxScreenWarning;
    private GameObject FxScreen;
    private GameObject FxBtn;
    private GameObject FxClick;
    private GameObject FxBreak;
    private GameObject FxBar;
    private GameObject FxFishIcon;
    private GameObject FxTargetBarBg;
    private GameObject FxTargetBar;
    private GameObject FxTargetBarHighlight;
    /// <summary>
    /// Every effect is awaited in turn. The bar-target, screen, bar and fish-icon effects are
    /// created only when their field is still null and then reused, while the screen-warning effect
    /// is instantiated on each call with a bar target and starts hidden until ShowFxScreenWarning.
    /// If the panel is destroyed during loading, everything created so far is released.
    /// </summary>
    public async void PlaySpKillFx(IFishSpSkillData fishSpSkillData)
    {
        var barTarget = fishSpSkillData.GetBarTarget();
        if (barTarget != null)
        {
            if (!string.IsNullOrEmpty(barTarget.fx_target_bar_bg) && FxTargetBarBg == null)
            {
                FxTargetBarBg = await Addressables.InstantiateAsync(barTarget.fx_target_bar_bg, fx_target_bar_bg).Task;
            }

            if (!string.IsNullOrEmpty(barTarget.fx_target_bar) && FxTargetBar == null)
            {
                FxTargetBar = await Addressables.InstantiateAsync(barTarget.fx_target_bar, fx_target_bar).Task;
            }

            if (!string.IsNullOrEmpty(barTarget.fx_target_bar_highlight) && FxTargetBarHighlight == null)
            {
                FxTargetBarHighlight = await Addressables.InstantiateAsync(barTarget.fx_target_bar_highlight, fx_target_bar_highlight).Task;
            }

            if (!string.IsNullOrEmpty(barTarget.fxScreenWarning))
            {
                FxScreenWarning = await Addressables.InstantiateAsync(barTarget.fxScreenWarning, transform).Task;
                FxScreenWarning?.SetActive(false);
            }
        }

        if (FxScreen == null && !string.IsNullOrEmpty(fishSpSkillData.FxScreen()))
        {
            FxScreen = await Addressables.InstantiateAsync(fishSpSkillData.FxScreen(), transform).Task;
        }

        if (FxBar == null && !string.IsNullOrEmpty(fishSpSkillData.FxBar()))
        {
            FxBar = await Addressables.InstantiateAsync(fishSpSkillData.FxBar(), barFx).Task;
        }

        if (FxFishIcon == null && !string.IsNullOrEmpty(fishSpSkillData.FxFishIcon()))
        {
            FxFishIcon = await Addressables.InstantiateAsync(fishSpSkillData.FxFishIcon(), bloodBossFx).Task;
        }
        if (Instance == null)
        {
            SkillRelease();
            return;
        }
        FxScreen?.SetActive(true);
        FxBar?.SetActive(true);
        FxTargetBarBg?.SetActive(true);
        FxTargetBar?.SetActive(true);
        FxTargetBarHighlight?.SetActive(true);
    }

    /// <summary>
    /// Shows either the normal screen effect or the warning one, never both.
    /// </summary>
    public void ShowFxScreenWarning(bool isWarning)
    {
        FxScreen?.SetActive(!isWarning);
        FxScreenWarning?.SetActive(isWarning);
    }

    /// <summary>
    /// Maps bar_target_p into a narrower fill range and turns the highlight to match. Example: p =
    /// 0 gives 2/90 ≈ 0.022, p = 1 gives 88/90 ≈ 0.978, and p = 0.5 gives 0.5 with the highlight at
    /// (1 - 0.5) * 90 = 45 degrees. Both objects are hidden at p of 0.01 or below.
    /// </summary>
    public void UpdateTargetBar(float bar_target_p)
    {
        float fillAmount = (bar_target_p * 86 + 2) / 90f;
        bar_target.fillAmount = fillAmount;
        highlight_target.localEulerAngles = new Vector3(0, 0, (1 - fillAmount) * 90);
        bar_target.gameObject.SetActive(bar_target_p > 0.01f);
        highlight_target.gameObject.SetActive(bar_target_p > 0.01f);
    }

    /// <summary>
    /// Only hides the effects; the instances stay for reuse until SkillRelease.
    /// </summary>
    public void StopFxSpKill()
    {
        FxScreen?.SetActive(false);
        FxScreenWarning?.SetActive(false);
        FxBar?.SetActive(false);
        FxTargetBarBg?.SetActive(false);
        FxTargetBarHighlight?.SetActive(false);
    }

    private string AudioClick;
    private string AudioBreak;

    /// <summary>
    /// Arms the freeze skill with freeze.ClickCount taps. Effects missing from an earlier use are
    /// instantiated, and the click and break effects start hidden until OnClickSkill needs them.
    /// Example: ClickCount 3 gives two taps with AudioClick, then a third that plays AudioBreak and
    /// shows the break effect.
    /// </summary>
    public async void ShowFreezeSkill(cfg.Freeze freeze)
    {
        FreezeSkill = freeze.ClickCount;
        AudioClick = freeze.AudioClick;
        AudioBreak = freeze.AudioBreak;
        if (FxScreen == null)
        {
            FxScreen = await Addressables.InstantiateAsync(freeze.FxScreen, transform).Task;
        }
        GContext.Publish(new EventUISound(freeze.AudioScreen));
        if (FxBtn == null)
        {
            FxBtn = await Addressables.InstantiateAsync(freeze.FxBtn, drawButton.transform).Task;
        }
        if (FxClick == null)
        {
            FxClick = await Addressables.InstantiateAsync(freeze.FxClick, drawButton.transform).Task;
        }
        if (FxBreak == null)
        {
            FxBreak = await Addressables.InstantiateAsync(freeze.FxBreak, transform).Task;
        }
        if (Instance == null)
        {
            SkillRelease();
            return;
        }
        FxClick?.SetActive(false);
        FxBreak?.SetActive(false);
        FxScreen?.SetActive(true);
        FxBtn?.SetActive(true);
    }

    /// <summary>
    /// Does nothing once the count reaches 0. The final tap swaps the screen and button effects for
    /// the break effect.
    /// </summary>
    void OnClickSkill()
    {
        if (FreezeSkill > 0)
        {
            FreezeSkill--;

            if (FreezeSkill == 0)
            {
                FxBreak?.SetActive(true);
                FxScreen?.SetActive(false);
                FxBtn?.SetActive(false);
                GContext.Publish(new EventUISound(AudioBreak));
            }
            else
            {
                GContext.Publish(new EventUISound(AudioClick));
            }
            // The click effect is switched off and on so each tap enables it afresh, even when it
            // is already active.
            FxClick?.SetActive(false);
            FxClick?.SetActive(true);
        }
    }

    /// <summary>
    /// ReleaseInstance frees the objects made with Addressables.InstantiateAsync. Each field is
    /// nulled so the next PlaySpKillFx or ShowFreezeSkill creates its effects again instead of
    /// using released objects.
    /// </summary>
    public void SkillRelease()
    {
        if (FxScreen != null)
        {
            Addressables.ReleaseInstance(FxScreen);
            FxScreen = null;
        }
        if (FxScreenWarning != null)
        {
            Addressables.ReleaseInstance(FxScreenWarning);
            FxScreenWarning = null;
        }
        if (FxBtn != null)
        {
            Addressables.ReleaseInstance(FxBtn);
            FxBtn = null;
        }
        if (FxClick != null)
        {
            Addressables.ReleaseInstance(FxClick);
            FxClick = null;
        }
        if (FxBreak != null)
        {
            Addressables.ReleaseInstance(FxBreak);
            FxBreak = null;
        }
        if (FxBar != null)
        {
            Addressables.ReleaseInstance(FxBar);
            FxBar = null;
        }
        if (FxFishIcon != null)
        {
            Addressables.ReleaseInstance(FxFishIcon);
            FxFishIcon = null;
        }
        if (FxTargetBarBg != null)
        {
            Addressables.ReleaseInstance(FxTargetBarBg);
            FxTargetBarBg = null;
        }
        if (FxTargetBar != null)
        {
            Addressables.ReleaseInstance(FxTargetBar);
            FxTargetBar = null;
        }
        if (FxTargetBarHighlight != null)
        {
            Addressables.ReleaseInstance(FxTargetBarHighlight);
            FxTargetBarHighlight = null;
        }
    }
    #endregion
}
