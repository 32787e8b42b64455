/*
 * Runs the reeling stage of a fishing minigame frame by frame. It keeps a line tension value,
 * _linePower, between 0 and 1; the tension rises while the player holds the draw button and falls
 * otherwise, and periodic damage taken from it wears down the fish's health. Fish skills fire at
 * configured health percentages or elapsed times. Awake and OnEnable resolve the tables and shared
 * data from GContext, build the per-fish skill list, and read rod stats through CastLine.
 * PiercingFish then starts drawing, and from that point Update drives UpdateTension, DrawingHP and
 * the fail timers while fishingData.IsDrawing is true. Skills run as coroutines that share
 * currentEvent, the stat bonuses and the DOTween-driven multipliers on fishingData, and StopSkill
 * resets all of them. A session ends through OnFishingIsOver and FishEnd, which stop audio and
 * open the reward or event panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using asap.core;
using cfg;
using DG.Tweening;
using game;
using GameCore;
using UniRx;
using UnityEngine;
using UnityEngine.AddressableAssets;
using Game;

public class FishingUpdateSys : MonoBehaviour
{
    /// <summary>
    /// Holds the event subscriptions made in Awake so that OnDestroy can dispose of all of them
    /// together.
    /// </summary>
    protected CompositeDisposable disposables = new CompositeDisposable();
    
    /// <summary>
    /// While a guide-line tutorial step is showing, UpdateTension only lets tension fall while
    /// _linePower is above this value, so the bar cannot sink below it during that step.
    /// </summary>
    public float GuideLineMinBar = 0.5f;

    /// <summary>
    /// Seconds that EventGamePlayPanel waits, after logging the catch, before it opens the event
    /// game panel.
    /// </summary>
    public float BottleDelay = 1;

    private cfg.Tables _tables;
    private PlayerFishData playerFishData;

    private FishingData fishingData;
    private CollectingData collectingData;
    
    /// <summary>
    /// Recomputed every frame in Update. It is true while the draw button is held, and also while
    /// the fish is eating or has no health left. Together with full combo it gates DrawingHP.
    /// </summary>
    private bool isHold;
    private float _aniSpeed = 1;
    /// <summary>
    /// Seconds since drawing began or since the last reset. Update compares it with
    /// damageProtectionTime before showing the tension UI, and DrawingHP compares it with each
    /// FishHPEvent.MaxDelay for time-based skills.
    /// </summary>
    private float AllDamageTime;//所有伤害的时间
    /// <summary>
    /// Keeps StartSpEatFish from starting a second eating sequence until UIEatFish or StopSkill
    /// clears it.
    /// </summary>
    private bool isEat;
    /// <summary>
    /// Per-fish skills armed by a health percent or a delay, rebuilt in OnFishChange. DrawingHP
    /// scans it from the end, and the first match wins.
    /// </summary>
    private List<FishHPEvent> _fishHPEventList;
    /// <summary>
    /// The skill whose coroutines are running. PlaySkill, Jumping, Struggling and HPRecover compare
    /// against it and stop acting once StopSkill or a newer skill replaces it.
    /// </summary>
    private FishSkill currentEvent;
    /// <summary>
    /// Set together with currentEvent when a skill triggers and cleared when its charge-up ends.
    /// While it is non-null, Update suspends the out-of-range fail timer.
    /// </summary>
    private FishSkill nextEvent;
    private Coroutine _hpcoroutine;
    /// <summary>
    /// Tension fall per second, computed in UpdateTension while the button is not being handled; it
    /// is negative during the back phase of a shake cycle.
    /// </summary>
    private float _barBack;
    /// <summary>
    /// Tension rise per second while the button is held, computed in MouseButtonFishingPanel; it is
    /// negative during the back phase of a shake cycle.
    /// </summary>
    private float _barSpeed;
    private float _fishSpeed;
    private float FishAnimSpeed;
    private float _nearDistance;
    private float _farDistance;
    /// <summary>
    /// Current and maximum fish health. Their ratio drives the HP curve, the eat check and the
    /// skill thresholds.
    /// </summary>
    private float _fishCurrentHealth;
    /// <summary>
    /// Lowest health ratio threshold already triggered. It starts at 2, above any ratio, so no
    /// threshold counts as used yet.
    /// </summary>
    private float _lastHealth;
    /// <summary>
    /// Largest MaxDelay already triggered. It starts at -1, so every positive delay can still fire.
    /// </summary>
    private float _lastHealthTime;
    private float _fishMaxHealth;
    /// <summary>
    /// Seconds spent in full combo. FullCombo resets it to 0, and once it reaches the rod's
    /// ComboTime the full combo ends.
    /// </summary>
    private float _fullFishStayTime = 0.5f;
    
    /// <summary>
    /// Combo charge, clamped to 0..1 in UpdateComboMultiplayer. Going past 0.99 moves _isCombo from
    /// 0 to 1.
    /// </summary>
    private float _comboMultiplayer;
    private float _curComboMultiplayer;
    
    /// <summary>
    /// Line tension in 0..1, starting at 0.5. It feeds damage, fish speed, bar shake, the combo
    /// threshold and the fail range checks.
    /// </summary>
    private float _linePower;
    /// <summary>
    /// 1 while tension is above the combo threshold, else 0. It is compared with the new value each
    /// frame so that the bar animation only toggles on a change.
    /// </summary>
    private int _linePowerType;
    /// <summary>
    /// Seconds spent below the combo threshold on a fixed fish that asks for the power popup; the
    /// popup shows after StaPowPopupTime.
    /// </summary>
    private float noComboTime = 0f;
    /// <summary>
    /// Width of the combo area at the top of the tension bar, so the combo threshold is 1 -
    /// ComboZone. SetComboZone sets it to 0 when combo is hidden.
    /// </summary>
    public float ComboZone;
    
    /// <summary>
    /// Per-fish multiplier on combo charge speed, chosen in PiercingFish from
    /// ComboCountAccelerateFactor by the player's catch count.
    /// </summary>
    private float comboSpeedAdd = 1f;
    
    private float ComboBarIncAmp;
    private float ComboBarDecAmp;
    private float curComboBarDecAmp;
    
    /// <summary>
    /// Combo state: 0 while charging, 1 when the charge is full and waits for an upward swipe, and
    /// 2 while a full combo runs.
    /// </summary>
    private int _isCombo;
    /// <summary>
    /// While true, neither the hold push nor the passive fall changes tension. FullCombo sets it
    /// for 0.2 seconds, and the end of a full combo clears it.
    /// </summary>
    private bool lockCombo;
    /// <summary>
    /// AddIndexEvent subscription for the combo and escape tutorial steps; it is disposed and set
    /// to null once the finger step is handled.
    /// </summary>
    private IDisposable _comboDisposable;
    private bool isShowCombo;
    private bool isCanCombo;

    /// <summary>
    /// Seconds the tension has stayed outside the safe range. Passing FishingFailStrugglingTime
    /// fails the catch or, early in the tutorial, shows a hint.
    /// </summary>
    private float _limitStayTime;

    /// <summary>
    /// Set by EscapeFish. StartFullCombo reads it to return to the escape when a full combo ends.
    /// </summary>
    private bool escapeFish;
    /// <summary>
    /// Set when an escape skill starts charging; after that DrawingHP stops picking new skills for
    /// this fish.
    /// </summary>
    private bool escapeFishStart;
    /// <summary>
    /// True while the Jumping loop runs, so a full combo that ends mid-skill goes back to the Jump
    /// state.
    /// </summary>
    private bool jumpFish;

    private float MinDrawingHP;//垂线拉力额外系数
    private float ExtraDrawingHP;//额外伤害系数
    private float MaxDrawingHP;//最大伤害系数
    private float ComboDrawingHP;//roll条全满伤害系数
    private float ComboInc;//全满roll条速度系数
    
    private float BarShakeMinAmp;//最小摆动幅度
    private float BarShakeMaxAmp;//最大摆动幅度
    private float BarShakeBounceRand;//弹速随机范围（ 0=无， 1=0.5~1.5，以此类推即可）

    /// <summary>
    /// Random shake amplitudes for the hold and release directions. PiercingFish zeroes them, and
    /// each input frame recomputes them.
    /// </summary>
    private float barIncreaseShake = 1;
    private float barDecreasShake = 1;
    
    /// <summary>
    /// Bounds for speedRandValue, derived from fish speed in OnSpeedIncChange.
    /// </summary>
    private float speedRandA;
    private float speedRandB;
    /// <summary>
    /// Random factor drawn at the start of each shake cycle; it scales both shake and push.
    /// </summary>
    private float speedRandValue;
    
    /// <summary>
    /// Struggle factor from fish strength plus any skill bonus, computed in OnPowerIncChange. It
    /// scales the shake and opposes the hold push.
    /// </summary>
    private float maxStruggling;
    
    /// <summary>
    /// True during the first part of each shake cycle. The shake coroutines flip it to false for
    /// the rest, which makes the tension move the other way.
    /// </summary>
    private bool frowarding = true;
    private float frowardPressTime;
    private float backPressTime;
    private float frowardLooseTime;
    private float backLooseTime;

    /// <summary>
    /// Multiplier on every tension change. It is 1 normally, -1 during a StrugglingReverse skill,
    /// and tweened random values during ElectricShock.
    /// </summary>
    private float strugglingReverse = 1;
    /// <summary>
    /// Multiplies fish move and animation speed in SetFishSpeed. Dash and Struggle skills set it,
    /// and StopSkill restores 1.
    /// </summary>
    private float dashSpeedPercentInc = 1;
    /// <summary>
    /// Multiplies fish move speed while an escape skill is active; InitData resets it to 1.
    /// </summary>
    private float EscapeSpeedMag = 1;
    /// <summary>
    /// Damping range lerped by tension. Its curves come from the rod's PowerType: 0 selects soft,
    /// anything else hard.
    /// </summary>
    private float minDamp;
    private float maxDamp;
    /// <summary>
    /// Base fall and rise rates of tension. Their curves come from the rod's ActionType: 0 selects
    /// slow, anything else fast.
    /// </summary>
    private float barDecrease;
    private float barIncrease;
    
    /// <summary>
    /// Rod perk values read in InitRodExtra. Delays lengthen charge time as (1 + value), and
    /// resists weaken fish effects as (1 - value).
    /// </summary>
    private float FishSkillChargingDelay;
    private float FishEscapeChargingDelay;
    private float FishDistanceResist;
    private float FishSpeedResist;
    private float FishPowerResist;
    private float FishEscapeSpeedResist;
    private float FishComboScaleResist;
    /// <summary>
    /// Optional rod perk string of the form "zone|a;b;c". When it is empty, WaitingZone and
    /// WaitingSequence fall back to the rod's own data.
    /// </summary>
    private string NewPiercingZone;

    public int WaitingZone
    {
        get
        {
            if (string.IsNullOrEmpty(NewPiercingZone))
            {
                return fishingData.fishRodData.WaitingZone;
            }
            // Takes the first '|' field as the zone id; for "2|1;3" this returns 2.
            return int.Parse(NewPiercingZone.Split('|')[0]);
        }
    }
    public List<int>  WaitingSequence
    {
        get
        {
            
            if (string.IsNullOrEmpty(NewPiercingZone))
            {
                return fishingData.fishRodData.WaitingSequence;
            }

            // Takes the second '|' field split on ';'; for "2|1;3" this returns [1, 3].
            return NewPiercingZone.Split('|')[1].Split(';').Select(int.Parse).ToList();
        }
    }
    
    public List<float> StrengthToScale { get; private set; }
    /// <summary>
    /// Grows while a corrupt-style skill is in progress. The property below returns the larger of
    /// this and the global FishingFailProgress, so the low-tension fail edge can only move inward.
    /// For example, a global 0.1 and a field of 0.3 give 0.3.
    /// </summary>
    private float fishingFailProgressLeft;
    public float FishingFailProgressLeft
    {
        get
        {
            if (fishingFailProgressLeft > _tables.TbGlobalConfig.FishingFailProgress)
            {
                return fishingFailProgressLeft;
            }
            return _tables.TbGlobalConfig.FishingFailProgress;
        }
    }
    private float fishingFailProgressRight;
    /// <summary>
    /// Same larger-of rule as the left side, applied to the high-tension edge, which is measured
    /// down from 1.
    /// </summary>
    public float FishingFailProgressRight
    {
        get
        {
            if (fishingFailProgressRight > _tables.TbGlobalConfig.FishingFailProgress)
            {
                return fishingFailProgressRight;
            }
            return _tables.TbGlobalConfig.FishingFailProgress;
        }
    }

    /// <summary>
    /// Builds up with deltaTime; a hit lands each time it passes the current rod interval.
    /// UIEatFish sets it to -0.1 so the first hit afterwards comes slightly later.
    /// </summary>
    private float DamageIntervalTime;//伤害间隔时间
    /// <summary>
    /// Seconds after the hook-set before the tension UI appears and input counts; it is copied from
    /// fishingBehaviorConf in PiercingFish.
    /// </summary>
    private float damageProtectionTime;//保护期时间
    /// <summary>
    /// Index that cycles through the rod's parallel DamageInterval and DamageMag lists, wrapping to
    /// 0 at the end.
    /// </summary>
    private int curDamageIndex;

    /// <summary>
    /// Perk value capped at 1 and stored on fishingData as 1 - value, so the shared factor stays
    /// between 0 and 1.
    /// </summary>
    private float enhancedWaitingTime;
    
    /// <summary>
    /// Last screen-warning state sent to the panel, so the panel is only called when the state
    /// changes.
    /// </summary>
    private bool isFailFxScreenWarning;
    /// <summary>
    /// isFail ends the session. isFail1 marks a fail from too much tension and isFail2 a fail from
    /// too little. FishEnd reads all three.
    /// </summary>
    private bool isFail;
    private bool isFail1;
    private bool isFail2;
    /// <summary>
    /// Seconds the line has been longer than MaxLinelength; reaching FailDelayTime fails the catch
    /// with Fail3.
    /// </summary>
    private float FailDelayTime;

    /// <summary>
    /// Guide sub-indices at which the combo finger shows during the Fish_02 and FishEscape tutorial
    /// groups.
    /// </summary>
    private int Fish_02ShowFingerIndex = 5;
    private int FishEscapeShowFingerIndex = 3;
    private float FishShakeResist;
    private float ComboZoneScale;//充能区范围比例
    /// <summary>
    /// Skill bonuses added to fish strength, speed and vigilance. StopSkill zeroes them and
    /// recomputes the stats that depend on them.
    /// </summary>
    private float strugglingPowerInc; 
    private float speedInc; 
    private float viliganceInc; 
    
    /// <summary>
    /// Current state object. Its fishMoveSpeed scales fish speed, and ChangeFishingState replaces
    /// it.
    /// </summary>
    private IFishingState curFishingState;
    private FishingStateName curFishingStateName;
    

    private FishingBehaviorB fishingBehavior;
    private RodSkinData rodSkinData;

    /// <summary>
    /// Runtime data of the active special skill, either corrupt or electric shock. It is created on
    /// first use and refreshed after that, and its StopCount and InProgress coordinate the skill
    /// coroutines.
    /// </summary>
    public IFishSpSkillData fishSpSkillData;
    /// <summary>
    /// Corrupt-bar parameters from the current special skill; they drive fishingFailProgressLeft
    /// and the bar colours in UpdateTension.
    /// </summary>
    private BarTarget barTarget;
    private int isFailCount;
    /// <summary>
    /// Resolves the shared tables and data. fishingBehavior is read back from the
    /// GetFishingBehaviorB object after it is published, so a subscriber has to fill it in. The
    /// equipped rod's skin row picks the audio assets. On a player's very first fish, it subscribes
    /// early to guide steps for the combo tips.
    /// </summary>
    private void Awake()
    {
        GetFishingBehaviorB getFishingBehaviorB = new GetFishingBehaviorB();
        GContext.Publish(getFishingBehaviorB);
        fishingBehavior = getFishingBehaviorB.fishingBehavior;
        _tables = GContext.container.Resolve<Tables>();
        playerFishData = GContext.container.Resolve<PlayerFishData>();
        fishingData = GContext.container.Resolve<FishingData>();
        collectingData = GContext.container.Resolve<CollectingData>();
        int rodSkin = GContext.container.Resolve<PlayerFishData>().GetRodSkin(fishingData.RodId);
        rodSkinData = _tables.TbRodSkinData.GetOrDefault(rodSkin);
        GContext.OnEvent<OnFishChangeEvent>().Subscribe(OnFishChange).AddTo(disposables);
        GContext.OnEvent<OnEatEndEvent>().Subscribe(OnEatEnd).AddTo(disposables);
        if (playerFishData.GetAnglingCount() == 0)
        {
            _comboDisposable?.Dispose();
            _comboDisposable = GContext.OnEvent<AddIndexEvent>().Subscribe(ShowComboTipsGuide);
        }
        
    }

    private void OnEnable()
    {
        // Each enable starts a new cast: counters reset, the fish's skill list is rebuilt, rod
        // stats reload through CastLine, and the rod audio starts loading.
        isFailCount = 0;
        
        _comboMultiplayer = 0;
        _curComboMultiplayer = 0;
        
        fishingData.jerking_count = 0;
        fishingData.stickle_state = 0;

        OnFishChange(null);
        CastLine();

        LoadRodSound();
    }

    private async void LoadRodSound()
    {
        // Clips load one after another, and each field stays null until its own await completes;
        // AudioRelease releases the same handles.
        lineAudio = await Addressables.LoadAssetAsync<AudioClip>(rodSkinData.LineAudio).Task;
        reelingAudio = await Addressables.LoadAssetAsync<AudioClip>(rodSkinData.ReelingAudio).Task;
        notReelingAudio = await Addressables.LoadAssetAsync<AudioClip>(rodSkinData.NotReelingAudio).Task;
        drawingSplash = await Addressables.LoadAssetAsync<AudioClip>("audio_fishing_drawing_splash").Task;
        audioClipL = await Addressables.LoadAssetAsync<AudioClip>("audio_ui_fishing_maxcombo_into_general").Task;
        audioClipLoop = await Addressables.LoadAssetAsync<AudioClip>("audio_ui_fishing_maxcombo_loop_general").Task;
        maxcombo_out_general = await Addressables.LoadAssetAsync<AudioClip>("audio_ui_fishing_maxcombo_out_general").Task;
    }
    
    private void AudioRelease()
    {
        // Releases every clip loaded in LoadRodSound; it is called from OnDisable.
        Addressables.Release(lineAudio);
        Addressables.Release(reelingAudio);
        Addressables.Release(notReelingAudio);
        Addressables.Release(drawingSplash);
        Addressables.Release(audioClipL);
        Addressables.Release(audioClipLoop);
        Addressables.Release(maxcombo_out_general);
    }

    public void OnFishChange(OnFishChangeEvent onFishChangeEvent)
    {
    
        // Resets per-fish state and health before rebuilding _fishHPEventList from the current
        // fish's skills.
        InitData();
        InitHP();
        List<FishSkill> FishSKillList = fishingData.curFishData.FishSKillList;
        _fishHPEventList = new List<FishHPEvent>();
        for (int i = 0; i < FishSKillList.Count; i++)
        {
            // A skill is armed when its first HPPercent or MaxDelay entry is positive. With two
            // entries, the trigger value is drawn between them; otherwise the FishHPEvent field
            // keeps its starting value.
            if (FishSKillList[i].HPPercent[0] > 0 || FishSKillList[i].MaxDelay[0] > 0)
            {
                FishHPEvent fishHPEvent = new FishHPEvent();
                fishHPEvent.fishSkill = FishSKillList[i];
                if (FishSKillList[i].HPPercent.Count > 1 && FishSKillList[i].HPPercent[0]>0)
                {
                    // For example, HPPercent [0.4, 0.6] might draw 0.52, and the skill then fires
                    // once the health ratio falls to 0.52.
                    fishHPEvent.HPPercent = UnityEngine.Random.Range(FishSKillList[i].HPPercent[0], FishSKillList[i].HPPercent[1]);
                }
                if (FishSKillList[i].MaxDelay.Count > 1 && FishSKillList[i].MaxDelay[0]>0)
                {
                    fishHPEvent.MaxDelay = UnityEngine.Random.Range(FishSKillList[i].MaxDelay[0], FishSKillList[i].MaxDelay[1]);
                }
                _fishHPEventList.Add(fishHPEvent);
            }
        }
        // The escape skill is added last, and DrawingHP scans from the end, so escape is tested
        // first when one hit crosses several thresholds.
        FishSkill FishEscape = fishingData.curFishData.FishEscape;
        if (FishEscape.HPPercent[0] > 0 || FishEscape.MaxDelay[0] > 0)
        {
            FishHPEvent fishHPEvent = new FishHPEvent();
            fishHPEvent.fishSkill = FishEscape;
            if (FishEscape.HPPercent.Count > 1 && FishEscape.HPPercent[0] > 0)
            {
                fishHPEvent.HPPercent = UnityEngine.Random.Range(FishEscape.HPPercent[0], FishEscape.HPPercent[1]);
            }
            if (FishEscape.MaxDelay.Count > 1 && FishEscape.MaxDelay[0] > 0)
            {
                fishHPEvent.MaxDelay = UnityEngine.Random.Range(FishEscape.MaxDelay[0], FishEscape.MaxDelay[1]);
            }
            // When the StatsChange(6) value is below 0.999, it is added to the escape threshold,
            // so the escape can fire earlier; for example, 0.5 + 0.1 becomes 0.6.
            float Chance = collectingData.StatsChange(6);
            if (Chance < 0.999f)
            {
                fishHPEvent.HPPercent += Chance;
            }
            _fishHPEventList.Add(fishHPEvent);
        }
    }
    
    public void CastLine()
    {
        // Puts tension back in the middle and clears combo charge, then reloads rod stats before
        // the behaviour plays the cast.
        _linePower = 0.5f;

        _curComboMultiplayer = 0;
        _comboMultiplayer = 0;
        _isCombo = 0;
        
        fishingData.startTimer = Time.time;
        
        InitRodExtra();

        fishingBehavior?.CastLineBehavior();
    }

    private void InitHP()
    {
        // Max HP is base HP × StatsChange(3), then × the retry reduction on a retry, then × the
        // map's FishHPMag if the map row exists. For example, 1000 × 1 × 0.8 × 1.5 gives 1200.
        _fishMaxHealth = fishingData.curFishData.HP * collectingData.StatsChange(3);
        if (fishingData.IsRetry)
        {
            Debug.Log("FishingRetryHPReduction :"+fishingData.FishingRetryHPReduction);
            _fishMaxHealth *= fishingData.FishingRetryHPReduction;
        }
        MapData mapData = _tables.TbMapData.GetOrDefault((int)GContext.container.Resolve<PlayerData>().lastMapId);
        if (mapData != null)
        {
            _fishMaxHealth = _fishMaxHealth * mapData.FishHPMag;
        }
        _fishCurrentHealth = _fishMaxHealth;
    }
    
    private void InitData()
    {
        // Values above and below any real threshold, so that every HP-percent and delay skill can
        // fire again for the new fish.
        _lastHealth = 2;
        _lastHealthTime = -1;
        _linePower = 0.5f;
        _limitStayTime = 0;
        escapeFish = false;
        escapeFishStart = false;
        jumpFish = false;
        struggleing = false;
        EscapeSpeedMag = 1;
    }

    private void OnSpeedIncChange()
    {
        // Each parameter list reads as [min, max, offset, slope], and the result is clamp(offset +
        // (speed + bonus) × slope, min, max). For example, [1, 5, 0.5, 0.1] with speed 20 gives
        // 2.5.
        List<float> SpeedParam = _tables.TbFishStatsConfig.FishSpeedParam;
        fishingData.FishSpeed = Mathf.Clamp(SpeedParam[2] + (fishingData.Speed + speedInc)*SpeedParam[3] , SpeedParam[0], SpeedParam[1]);
        List<float> SpeedToBarIncreaseRand = _tables.TbFishStatsConfig.SpeedToBarIncreaseRand;
        speedRandA = Mathf.Clamp(SpeedToBarIncreaseRand[2] + (fishingData.Speed + speedInc)*SpeedToBarIncreaseRand[3], SpeedToBarIncreaseRand[0], SpeedToBarIncreaseRand[1]);
        // speedRandB uses offset [4] and slope [5] but the same clamp bounds as speedRandA.
        speedRandB = Mathf.Clamp(SpeedToBarIncreaseRand[4] + (fishingData.Speed + speedInc)*SpeedToBarIncreaseRand[5], SpeedToBarIncreaseRand[0], SpeedToBarIncreaseRand[1]);
    }
    
    private void OnPowerIncChange()
    {
        // Piecewise linear in strength s: the slope is [3] up to the knee at [2] and [4] above it.
        // For example, [0, 2, 10, 0.05, 0.1] with s = 14 gives 0.7 + 4 × 0.05 = 0.9.
        List<float> StrengthToBarIncrease = _tables.TbFishStatsConfig.StrengthToBarIncrease;
        float val = (fishingData.StrugglingPower + strugglingPowerInc) * StrengthToBarIncrease[3];
        if ((fishingData.StrugglingPower + strugglingPowerInc) > StrengthToBarIncrease[2])
        {
            float val2 = (fishingData.StrugglingPower + strugglingPowerInc) - StrengthToBarIncrease[2];
            val += val2 * (StrengthToBarIncrease[4] - StrengthToBarIncrease[3]);
        }
        maxStruggling = Mathf.Clamp(val, StrengthToBarIncrease[0], StrengthToBarIncrease[1]);
        
        List<float> FishSkillPerformIncParam = _tables.TbFishStatsConfig.FishSkillPerformIncParam;
        // Peak multipliers that the jump and struggle phases apply to push speed and fall before
        // tweening back to 1.
        fishingData.FishSkillIncPerform = FishSkillPerformIncParam[2] + (fishingData.StrugglingPower + strugglingPowerInc) * FishSkillPerformIncParam[3];
        fishingData.FishSkillIncPerform = Mathf.Clamp(fishingData.FishSkillIncPerform, FishSkillPerformIncParam[0], FishSkillPerformIncParam[1]);
        
        List<float> FishSkillPerformDecParam = _tables.TbFishStatsConfig.FishSkillPerformDecParam;
        fishingData.FishSkillDecPerform = FishSkillPerformDecParam[2] + (fishingData.StrugglingPower + strugglingPowerInc) * FishSkillPerformDecParam[3];
        fishingData.FishSkillDecPerform = Mathf.Clamp(fishingData.FishSkillDecPerform, FishSkillPerformDecParam[0], FishSkillPerformDecParam[1]);
        
    }

    private void StopSkill()
    {
        // Ends the active skill and restores the baseline. Jumping and Struggling coroutines are
        // not stopped here; they leave at their next loop check, because currentEvent becomes
        // null.
        fishingBehavior?.SkillRelease();
        FishingPanel_Advanced.Instance?.SkillRelease();
        if (fishSpSkillData!=null)
        {
            fishSpSkillData.EndSkill();
        }
        if (currentEvent != null)
        {
            FishingPanel_Advanced.Instance?.PlayBarAni(currentEvent.ShakeAnimation, false);
        }
        GContext.Publish(new UISkillShow()
        {
            isStart = false,
        });
        currentEvent = null;
        nextEvent = null;
        // Stops a skill that is still charging or executing, so it cannot apply its effects after
        // this reset.
        if (_hpcoroutine != null)
        {
            StopCoroutine(_hpcoroutine);
            _hpcoroutine = null;
        }
        fishingData.FishSkillPerformSpeed = 1f;
        fishingData.FishSkillPerformBack = 1f;
        
        // Each bonus is zeroed before its recompute, because the derived stats read the bonus
        // fields.
        viliganceInc = 0;
        OnViliganceIncChange();
        
        strugglingPowerInc = 0;
        OnPowerIncChange();
        
        speedInc = 0;
        OnSpeedIncChange();
        
        fishingData.MaxZEscape = 0;
        fishingData.MaxYEscape = 0;
        
        DOTween.Kill("StrugglingReverse");
        strugglingReverse = 1;
        dashSpeedPercentInc = 1;
        
        fishingBehavior?.StartSplashloopScale();
        
        // A positive DashStayTime means a dash is active; -1 marks that no dash is running.
        if (fishingData.DashStayTime > 0)
            fishingBehavior?.fx_fishing_splashloopreeling.SetActive(false);
        fishingData.DashStayTime = -1;
        
        fishingData.FishStruggle = null;
        fishingData.FishJump = null;
        isEat = false;
        struggleing = false;
        // Kills any dip tween from Struggling and puts the fish model back at its local origin.
        if (fishingBehavior?.FishBehaviour)
        {
            fishingBehavior.FishBehaviour.transform.DOKill(false);
            fishingBehavior?.FishBehaviour.PlaySwim01();
            fishingBehavior.FishBehaviour.transform.localPosition = Vector3.zero;
        }
    }

    public void PiercingFish(int waitingZone)
    {
        // Hook-set entry point; calls made while already drawing are ignored. A waitingZone of 0
        // or below counts as 1, and 3 counts as a perfect strike.
        if (!fishingData.IsDrawing)
        {
            curDamageIndex = 0;
            isFail1 = false;
            isFail2 = false;
            isFail = false;

            AllDamageTime = 0;
            
            if (waitingZone <=0)
            {
                waitingZone = 1;
            }
            
            if (waitingZone == 3)
            {
                GContext.Publish(new ConditionTypeEvent(ConditionType.PerfectStrikeCount, 1));
            }
            fishingData.stickle_state = waitingZone;
            
            isFailCount = 0;
            isShowUI = false;
            // The combo zone appears one fish before combo charging unlocks, so the player sees
            // the zone before it works.
            isShowCombo = playerFishData.GetAnglingCount() >= _tables.TbGlobalConfig.MaxComboUnlockFish-1;
            isCanCombo =  playerFishData.GetAnglingCount() >= _tables.TbGlobalConfig.MaxComboUnlockFish;
            
            List<float> comboCountAccelerateFactor = _tables.TbGlobalConfig.ComboCountAccelerateFactor;
            // Uses the factor for this catch count while the list has one; beyond the list the
            // factor is 1.
            if (playerFishData.GetAnglingCount() < comboCountAccelerateFactor.Count)
            {
                comboSpeedAdd = comboCountAccelerateFactor[playerFishData.GetAnglingCount()];
            }
            else
            {
                comboSpeedAdd = 1;
            }
            // Clears leftover skill state from the previous fish before SetComboZone and
            // SetFishSpeed read the stats.
            StopSkill();
            frowarding = true;
            
            // Shake amplitudes stay zero until input recomputes them.
            barIncreaseShake = 0;
            barDecreasShake = 0;
            
            
            SetComboZone();
            SetFishSpeed();

            fishingBehavior?.LoadEffect("fx_fishing_splashwaveloop",true);
            fishingBehavior?.StartDrawing();
            
            GContext.Publish(new VibrationData(HapticTypes.MediumImpact));
            
            // Zones below 100 deal an upfront hit of ExtraDrawingHP × ZoneExtraDamage[zone] × a
            // random factor in [1 - r/2, 1 + r/2] × FishDamageMag, where r is
            // ZoneExtraDamageRandom[zone]. For example, 100 × 2 with r = 0.2 gives 180 to 220.
            // Zones of 100 or more start drawing with no hit.
            if (waitingZone<100)
            {
                GContext.Publish(new VibrationData(10 + waitingZone));
                // The table row is chosen by the rod's (or perk's) WaitingZone property, and the
                // parameter waitingZone indexes into that row.
                RodWaitingZone rodWaitingZone = GContext.container.Resolve<Tables>().TbRodWaitingZone.GetOrDefault(WaitingZone);
                float val = rodWaitingZone.ZoneExtraDamageRandom[waitingZone];
                float corpHpRandom = ExtraDrawingHP * rodWaitingZone.ZoneExtraDamage[waitingZone] * (1-val/2+UnityEngine.Random.Range(0f,val));
                corpHpRandom *= fishingData.FishDamageMag;
				_fishCurrentHealth -= corpHpRandom;
                fishingBehavior?.PiercingIndex(waitingZone);

                damageProtectionTime = fishingData.fishingBehaviorConf.damageProtectionTime;
                FishingPanel_Advanced.Instance?.ExtraDrawingHP(corpHpRandom, waitingZone, _fishCurrentHealth / _fishMaxHealth, damageProtectionTime);
            }
            else
            {                
                fishingBehavior?.PiercingIndex(1);
                damageProtectionTime = fishingData.fishingBehaviorConf.damageProtectionTime;
                FishingPanel_Advanced.Instance?.StartDrawing(damageProtectionTime);
            }
            
            PlayNewItem();
            ChangeFishingState();
            
            // Update's drawing branch starts running once this is true, so all setup above comes
            // first.
            fishingData.IsDrawing = true;
            PlayDrawingSplash();
            escapeFish = false;
            escapeFishStart = false;
            jumpFish = false;
            if (fishingData.IsDuel)
            {
                // In a duel, the start of drawing is reported to the duel manager's own event
                // aggregator.
                FishingDuelManager fishingDuelManager = GContext.container.Resolve<FishingDuelManager>();
                if (fishingDuelManager != null)
                {
                    FishingChangeStateEvent fishingChangeStateEvent = new FishingChangeStateEvent();
                    fishingChangeStateEvent.fishState = FishingChangeState.StartFishing;
                    fishingDuelManager.eventAggregator.Publish(fishingChangeStateEvent);
                }
            }
        }
    }
    
    private void InitRodExtra()
    {
        // Rod attributes are first scaled by their matching perk (RodPerkType 1001 + i), then
        // mapped through TbRodOperatingStats curves by GetEnhancedValue. For example, an attribute
        // of 10 with a perk of 0.2 enters the curve as 12.
        TbRodOperatingStats TbRodOperatingStats = _tables.TbRodOperatingStats;
        Dictionary<RodPerkType, string> rodPerk = playerFishData.GetRodPerk(fishingData.fishRodData.ID);
        
        List<int> RodAttribute = playerFishData.GetRodAttribute(fishingData.fishRodData.ID);
        List<float> AttributeConf = new List<float>();
        for (int i = 0; i < RodAttribute.Count; i++)
        {
            float perk = playerFishData.GetRodPerkValue((RodPerkType) (1001 + i),rodPerk);
            AttributeConf.Add(RodAttribute[i] * (1 + perk));
        }

        // Attribute use by index: 0 max damage, 1 hook-set damage, 2 full-combo damage, 3 combo
        // and shake, 4 damping, bar rates and min damage, 5 line length. This needs at least six
        // attributes.
        MaxDrawingHP = playerFishData.GetEnhancedValue(AttributeConf[0], TbRodOperatingStats.MaxDrawingHP);
        ExtraDrawingHP = playerFishData.GetEnhancedValue(AttributeConf[1], TbRodOperatingStats.ExtraDrawingHP);
        ComboDrawingHP = playerFishData.GetEnhancedValue(AttributeConf[2], TbRodOperatingStats.ComboDrawingHP);
        ComboInc = playerFishData.GetEnhancedValue(AttributeConf[3], TbRodOperatingStats.ComboInc);

        BarShakeMinAmp = playerFishData.GetEnhancedValue(AttributeConf[3], TbRodOperatingStats.BarShakeMinAmp);
        BarShakeMaxAmp = playerFishData.GetEnhancedValue(AttributeConf[3], TbRodOperatingStats.BarShakeMaxAmp);
        BarShakeBounceRand = playerFishData.GetEnhancedValue(AttributeConf[3], TbRodOperatingStats.BarShakeBounceRand);

        ComboBarIncAmp = playerFishData.GetEnhancedValue(AttributeConf[3], TbRodOperatingStats.ComboBarIncAmp);
        ComboBarDecAmp = playerFishData.GetEnhancedValue(AttributeConf[3], TbRodOperatingStats.ComboBarDecAmp);

        MinDrawingHP = playerFishData.GetEnhancedValue(AttributeConf[4], TbRodOperatingStats.MinDrawingHP);
        
        fishingData.MaxLinelength = playerFishData.GetEnhancedValue(AttributeConf[5], new List<float>()
        {
            _tables.TbGlobalConfig.LineLengthParam
        });
        
        FishSkillChargingDelay = playerFishData.GetRodPerkValue(RodPerkType.FishSkillChargingDelay,rodPerk);
        FishEscapeChargingDelay = playerFishData.GetRodPerkValue(RodPerkType.FishEscapeChargingDelay,rodPerk);
        FishComboScaleResist = playerFishData.GetRodPerkValue(RodPerkType.FishComboScaleResist,rodPerk);
        FishPowerResist = playerFishData.GetRodPerkValue(RodPerkType.FishPowerResist,rodPerk);
        FishSpeedResist = playerFishData.GetRodPerkValue(RodPerkType.FishSpeedResist,rodPerk);
        FishEscapeSpeedResist = playerFishData.GetRodPerkValue(RodPerkType.FishEscapeSpeedResist,rodPerk);
        FishDistanceResist = playerFishData.GetRodPerkValue(RodPerkType.FishDistanceResist,rodPerk);
        enhancedWaitingTime = playerFishData.GetRodPerkValue(RodPerkType.EnhancedWaitingTime,rodPerk);
        // Caps the perk at 1, so the stored factor 1 - value never goes negative; for example, 0.3
        // becomes 0.7.
        if (enhancedWaitingTime >= 1)
        {
            enhancedWaitingTime = 1;
        }
        fishingData.EnhancedWaitingTime = 1 - enhancedWaitingTime;
        FishShakeResist = playerFishData.GetRodPerkValue(RodPerkType.FishShakeResist,rodPerk);
        NewPiercingZone = rodPerk.GetValueOrDefault(RodPerkType.NewPiercingZone, "");
        // The combo zone scale uses raw attribute 3 with its own perk, not the AttributeConf[3]
        // value used above.
        float ComboZoneScaleR = RodAttribute[3] * (1f + playerFishData.GetRodPerkValue(RodPerkType.EnhancedComboZoneScale, rodPerk));
        ComboZoneScale = playerFishData.GetEnhancedValue(ComboZoneScaleR, TbRodOperatingStats.ComboZoneScale);

        DamageIntervalTime = 0;
        List<float> MinDampC;
        List<float> MaxDampC;
        if (fishingData.fishRodData.PowerType==0)
        {
            MinDampC = TbRodOperatingStats.MinDampSoft;
            MaxDampC = TbRodOperatingStats.MaxDampSoft;
        }
        else
        {
            MinDampC = TbRodOperatingStats.MinDampHard;
            MaxDampC = TbRodOperatingStats.MaxDampHard;
        }
        minDamp = playerFishData.GetEnhancedValue(AttributeConf[4], MinDampC);
        maxDamp = playerFishData.GetEnhancedValue(AttributeConf[4], MaxDampC);

        List<float> BarDecreaseC;
        List<float> BarIncreaseC;
        if (fishingData.fishRodData.ActionType==0)
        {
            BarDecreaseC = TbRodOperatingStats.BarDecreaseSlow;
            BarIncreaseC = TbRodOperatingStats.BarIncreaseSlow;
        }
        else
        {
            BarDecreaseC = TbRodOperatingStats.BarDecreaseFast;
            BarIncreaseC = TbRodOperatingStats.BarIncreaseFast;
        }
        barDecrease = playerFishData.GetEnhancedValue(AttributeConf[4], BarDecreaseC);
        barIncrease = playerFishData.GetEnhancedValue(AttributeConf[4], BarIncreaseC);
    }

    /// <summary>
    /// False during damage protection; the tension bar and input only run once AllDamageTime passes
    /// damageProtectionTime.
    /// </summary>
    bool isShowUI;
    /// <summary>
    /// True during the struggle phase of Struggling; SetFishSpeed then holds the fish animation
    /// speed at 1.
    /// </summary>
    bool struggleing;
    private void Update()
    {
        // Per frame while drawing, in this order: tension and input, corrupt bar progress, bar UI,
        // fish speed and animation, damage, then the fail timers.
        if (fishingData.IsDrawing)
        {
            Vector3 fishPos = fishingBehavior.GetFishPos();
            fishingBehavior.JumpWater();
            FishingPanel_Advanced.Instance?.ShowFishInfoPos(fishPos);
            // IsShowGuidance is published as a query, and the guide system fills in isShow, the
            // group, the index and the finger.
            IsShowGuidance showGuidance = new IsShowGuidance();
            GContext.Publish(showGuidance);
            AllDamageTime += Time.deltaTime;
            
            // Tension threshold of the combo zone; ComboZone 0.2 gives 0.8.
            float ComboZoneMin = 1 - ComboZone;
            isHold = false;

            bool isGuideLine = false;
            if(showGuidance.isShow) isGuideLine = showGuidance.curIndexDes.Contains("GuidLine");
            
            if (isShowUI)
            {
                // Tension is frozen while the fish eats or after its health reaches zero; holding
                // is forced on so damage keeps ticking.
                if (!(curFishingStateName == FishingStateName.SpEating) && _fishCurrentHealth>0)
                {
                    UpdateTension(ComboZoneMin,showGuidance,isGuideLine);
                }
                else
                {
                    isHold = true;
                }
                if (!showGuidance.isShow)
                {
                    if (barTarget!=null)
                    {
                        // While a corrupt skill is in progress, the fail edge climbs at
                        // CorruptSpeed per second, capped at CorruptMaxPercent × the threshold.
                        // For example, a speed of 0.1 for 2 seconds gives 0.2, against a cap of
                        // 0.3 × 0.8 = 0.24.
                        if (!(fishSpSkillData==null) && !fishSpSkillData.End && fishSpSkillData.InProgress)
                        {
                            fishingFailProgressLeft += barTarget.CorruptSpeed * Time.deltaTime;
                            if (fishingFailProgressLeft > barTarget.CorruptMaxPercent * ComboZoneMin)
                            {
                                fishingFailProgressLeft = barTarget.CorruptMaxPercent * ComboZoneMin;
                            }
                            FishingPanel_Advanced.Instance?.UpdateTargetBar(fishingFailProgressLeft);
                        }
                        else
                        {
                            // The corrupted edge only shrinks back during a full combo.
                            if (fishingFailProgressLeft > 0)
                            {
                                if (_isCombo == 2)
                                {
                                    fishingFailProgressLeft -= barTarget.ClearSpeed * Time.deltaTime;
                                    if (fishingFailProgressLeft < 0)
                                    {
                                        fishingFailProgressLeft = 0;
                                    }
                                    FishingPanel_Advanced.Instance?.UpdateTargetBar(fishingFailProgressLeft);
                                }
                            }
                        }
                    }
                }
                FishingPanel_Advanced.Instance?.UpdateTensionBar(_linePowerType,_linePower,fishingBehavior.fishSwimAreaZFar,fishingBehavior.fishSwimAreaZNear,fishingBehavior.LineDistance);
            }
            else
            {
                // When protection ends, the release shake starts, the UI appears, and
                // AllDamageTime restarts, so delay-based skills count from this moment.
                if (AllDamageTime > damageProtectionTime)
                {
                    LooseBarShake();
                    isShowUI = true;
                    AllDamageTime = 0;
                    fishingBehavior?.CameraDrawing();
                }
            }

            // A guide step other than the line guide pauses the fish in idle and skips damage and
            // fail checks for this frame.
            if (showGuidance.isShow && !isGuideLine)
            {
                fishingBehavior?.ControlFishingRodAnim(FishingStateName.Idle,0.0f, _nearDistance, _farDistance);
                return;
            }
            else
            {
                SetFishSpeed();
                float fishSpeed = _fishSpeed * curFishingState.fishMoveSpeed;
                fishSpeed *= EscapeSpeedMag;
                if (showGuidance.curGroupName == GroupName.Fish_02)
                {
                    // Guide steps 7 and 8 of Fish_02 hold the fish still.
                    if (showGuidance.curIndex == 7 || showGuidance.curIndex == 8)
                    {
                       
                        fishSpeed = 0;
                    }
                }
                fishingBehavior?.ControlFishingRodAnim(curFishingStateName,fishSpeed, _nearDistance, _farDistance);
                
                // Damage only ticks while the button is held or a full combo runs, and never
                // during the UI eating sequence.
                if ((isHold || _isCombo == 2)  )
                {
                    if (curFishingStateName != FishingStateName.UIEating)
                    {
                        DrawingHP(ComboZoneMin);
                        SetComboZone();
                    }
                }
                
                // Fail checks are skipped during guidance and while a skill is charging. On the
                // first map they also wait until the catch count reaches NoFail.
                if (!showGuidance.isShow && nextEvent==null && (_tables.TbGlobalConfig.NoFail<=GContext.container.Resolve<PlayerFishData>().GetAnglingCount()
                        || (int) GContext.container.Resolve<PlayerData>().lastMapId!=_tables.TbMapData.DataList[0].ID))
                {
                    // 仅在子状态为 MOVE，JUMP，ESCAPE 时，如果线拉偏出区间，开始计时，如果返回区间内则停止计时
                    if (curFishingStateName == FishingStateName.Move || curFishingStateName == FishingStateName.Jump ||
                        curFishingStateName == FishingStateName.Escape)
                    {
                        // The safe range is [left edge, 1 - right edge]; with both edges at 0.1,
                        // any tension below 0.1 or above 0.9 starts the timer.
                        if (_linePower<FishingFailProgressLeft || _linePower>(1-FishingFailProgressRight))
                        {
                            _limitStayTime += Time.deltaTime;
                            // This is true only on the first frame outside the range, so the
                            // warning vibration plays once per excursion.
                            if (_limitStayTime < Time.deltaTime + 0.0001f)
                            {
                                GContext.Publish(new VibrationData(HapticTypes.Warning));
                            }

                            isFail2 = _limitStayTime > _tables.TbGlobalConfig.FishingFailStrugglingTime;
                            // 如果大于配置秒数不返回区间，钓鱼失败
                            if (isFail2)
                            {
                                // A 0.01 margin counts tension resting at the lower edge as too
                                // little; that gives Fail2, and the upper side gives Fail1.
                                if (_linePower<FishingFailProgressLeft+0.01f)
                                {
                                    isFail1 = false;
                                    fishingData.fishingResult = FishingResult.Fail2;

                                }
                                else
                                {
                                    isFail1 = true;
                                    isFail2 = false;
                                    fishingData.fishingResult = FishingResult.Fail1;
                                }

                                // Past the tutorial counts, or on any other map, the fail is real.
                                // Otherwise a hint popup shows, the timer resets, and the result
                                // stays Success.
                                if (_tables.TbGlobalConfig.NoFailWithGuidance<=GContext.container.Resolve<PlayerFishData>().GetAnglingCount()
                                    || (int) GContext.container.Resolve<PlayerData>().lastMapId!=_tables.TbMapData.DataList[0].ID)
                                {
                                    if (_linePower<FishingFailProgressLeft+0.01f)
                                    {
                                        GContext.Publish(new EventFishingSound(SoundType.audio_fishing_fail_forcetoosmall, 0));
                                    }
                                    else
                                    {
                                        GContext.Publish(new EventFishingSound(SoundType.audio_fishing_fail_forcetoobig, 0));
                                    }
                                    isFail = true;
                                    OnFishingIsOver();
                                }
                                else
                                {
                                    if (isFail1)
                                    {
                                        GContext.container.Resolve<GuideDataCenter>().ShowGuidancePopupPanel("station_overtension"); 
                                    }
                                    else
                                    {
                                        GContext.container.Resolve<GuideDataCenter>().ShowGuidancePopupPanel("station_undertension"); 
                                    }
                                    isFail1 = false;
                                    isFail2 = false;
                                    fishingData.fishingResult = FishingResult.Success;
                                    _limitStayTime = 0;
                                    noComboTime = 0;
                                }
                                

                            }
                        }
                        else
                        {
                            // 一旦返回区间内则计时会清零重置
                            _limitStayTime = 0f;
                        }
                        
                        // During an active special skill, the screen warning shows after tension
                        // has been below the lower edge for more than 0.2 seconds.
                        if (fishSpSkillData != null)
                        {
                            if (fishSpSkillData.InProgress && !fishSpSkillData.End)
                            {
                                bool value = false;
                                if (_linePower < FishingFailProgressLeft && _limitStayTime >0.2f)
                                {
                                    value = true;
                                }
                                if (isFailFxScreenWarning != value)
                                {
                                    isFailFxScreenWarning = value;
                                    FishingPanel_Advanced.Instance.ShowFxScreenWarning(isFailFxScreenWarning);
                                } 
                            }
                        }
                    }
                    else
                    {
                        _limitStayTime = 0;
                    }
                }
                else
                {
                    _limitStayTime = 0;
                }
                
                
            }
        }
        // Runs FishEnd once, because FishEnd sets IsShowRewardPanel.
        if (fishingData.IsCaughtFish || isFail)
        {
            // 钓上鱼或钓鱼失败
            if (!fishingData.IsShowRewardPanel)
            {
                FishEnd();
            }
        }
    }
    
    private void FishEnd()
    {
        // Tension fails play the behaviour's fail animation, pushed out past the larger of escape
        // depth and line length plus 5; other fails only vibrate.
        if (isFail)
        {
            if (isFail1 || isFail2)
            {
                fishingBehavior?.OnFail(Mathf.Max(fishingData.MaxZEscape, fishingData.MaxLinelength) + 5,_fishSpeed * curFishingState.fishMoveSpeed);
            }
            else
            {
                GContext.Publish(new VibrationData(HapticTypes.Failure));
            }
            GContext.Publish(new SetWeatherEvent());
        }
        fishingBehavior?.CloseBaitDoTween();
        // A fish-to-map item leads to its fish row and then its eat-fish row, whose CruiseMaxCount
        // is stored. When that row is missing, the error is logged and 0 is stored.
        int fishSwimToMap = playerFishData.GetFishSwimToMap(fishingData.MapId); 
        if (fishSwimToMap > 0)
        {
            Item item = _tables.TbItem.GetOrDefault(fishSwimToMap);
            FishData fishData = _tables.TbFishData.GetOrDefault(item.RedirectID);
            FishEatFish fishEatFish = _tables.TbFishEatFish.GetOrDefault(fishData.EatFishID);
            int CruiseMaxCount = 0;
            if (fishEatFish!=null)
            {
                CruiseMaxCount = fishEatFish.CruiseMaxCount;
            }
            else
            {
                Debug.LogError("fishData.EatFishID:"+fishData.EatFishID);
            }
            playerFishData.SetFishSwimToMapCount(fishingData.MapId,CruiseMaxCount);
        }
        StopSkill();
        // Resets the time scale and marks the session shown before the fishing panel is destroyed.
        Time.timeScale = 1;
        fishingData.IsShowRewardPanel = true;
        fishingData.endTimer = Time.time;
        GameCore.UIManager.Instance.DestroyUI(UITypes.FishingPanel);
        fishingBehavior?.DestroySwimFish();
        if (fishingData.IsCaughtFish)
        {
            FishingEventData fishingEventData = GContext.container.Resolve<FishingEventData>();
            fishingEventData.preCollectingTarget = null;
            fishingEventData.preRankTarget = null;
            fishingData.fishingResult = FishingResult.Success;
            // For a pack item fish, energy is refunded unless the session was free.
            if (fishingData.IsPackItemFish())
            {
                if (!fishingData.IsFree)
                {
                    GContext.container.Resolve<PlayerData>().RecoverEnergy();
                }
                GContext.Publish(new game.TargetAddData(1001, 0, GContext.container.Resolve<PlayerData>().GetMagnification(), false));
            }
            
            if (fishingData.IsEventGameFish())
            {
                EventGamePlayPanel();
            }
            else
            {
                GContext.Publish(new OnSoundStateEvent(0));
                GameCore.UIManager.Instance.ShowUI(UITypes.FishingRewardPanel);
            }
        }
        else
        {
            if (isFail)
            {
                ShowRewardPanel();
            }
            // Free sessions end here, with no energy refund.
            if (fishingData.IsFree)
            {
                return;
            }
            // On the first map, players below FailWithoutEnergyConsuming catches get their energy
            // back after a fail.
            if (!fishingData.IsFree && _tables.TbGlobalConfig.FailWithoutEnergyConsuming>GContext.container.Resolve<PlayerFishData>().GetAnglingCount()
                && (int) GContext.container.Resolve<PlayerData>().lastMapId==_tables.TbMapData.DataList[0].ID)
            {
                GContext.container.Resolve<PlayerData>().RecoverEnergy();
            }
        }
    }

    private void PressBarShake()
    {
        // Both shake coroutines are started and stopped by name, because StopCoroutine with a
        // string only stops coroutines started with that string.
        StopCoroutine("LooseBarShakeIE");
        
        StopCoroutine("PressBarShakeIE");
        frowarding = true;
        List<float> StrengthToPressBarShakeBounceRatio = _tables.TbFishStatsConfig.StrengthToPressBarShakeBounceRatio;
        // Bounce ratio r and period T both follow offset + tension × [3] + strength × [4], clamped
        // to [0] and [1].
        float val1 = StrengthToPressBarShakeBounceRatio[2] + _linePower * StrengthToPressBarShakeBounceRatio[3] +(fishingData.StrugglingPower + strugglingPowerInc) * StrengthToPressBarShakeBounceRatio[4];
        val1 = Mathf.Clamp(val1, StrengthToPressBarShakeBounceRatio[0], StrengthToPressBarShakeBounceRatio[1]);
        
        List<float> StrengthToPressBarShakeFreq = _tables.TbFishStatsConfig.StrengthToPressBarShakeFreq;
        float val2 = StrengthToPressBarShakeFreq[2] + _linePower * StrengthToPressBarShakeFreq[3] +(fishingData.StrugglingPower + strugglingPowerInc) * StrengthToPressBarShakeFreq[4];
        val2 = Mathf.Clamp(val2, StrengthToPressBarShakeFreq[0], StrengthToPressBarShakeFreq[1]);
        
        // The forward phase lasts T(1 - r) and the back phase T × r; for example, T = 0.5 and r =
        // 0.3 give 0.35 s and 0.15 s.
        frowardPressTime = val2*(1-val1);
        backPressTime = val2*val1;
        speedRandValue = UnityEngine.Random.Range(speedRandA, speedRandB);
        StartCoroutine("PressBarShakeIE");
    }
    IEnumerator PressBarShakeIE()
    {
        yield return new WaitForSeconds(frowardPressTime);
        
        frowarding = false;
        yield return new WaitForSeconds(backPressTime);
        // Starts the next cycle with fresh values, so the shake repeats until LooseBarShake or
        // StopAllCoroutines ends it.
        PressBarShake();
    }
    private void LooseBarShake()
    {
        // Release-side twin of PressBarShake, with the release tables; it is also started when the
        // damage protection ends.
        StopCoroutine("LooseBarShakeIE");
        StopCoroutine("PressBarShakeIE");
        frowarding = true;
        List<float> StrengthToLooseBarShakeBounceRatio = _tables.TbFishStatsConfig.StrengthToLooseBarShakeBounceRatio;
        float val1 = StrengthToLooseBarShakeBounceRatio[2] + _linePower * StrengthToLooseBarShakeBounceRatio[3] +(fishingData.StrugglingPower + strugglingPowerInc) * StrengthToLooseBarShakeBounceRatio[4];
        val1 = Mathf.Clamp(val1, StrengthToLooseBarShakeBounceRatio[0], StrengthToLooseBarShakeBounceRatio[1]);
        
        List<float> StrengthToLooseBarShakeFreq = _tables.TbFishStatsConfig.StrengthToLooseBarShakeFreq;
        float val2 = StrengthToLooseBarShakeFreq[2] + _linePower * StrengthToLooseBarShakeFreq[3] +(fishingData.StrugglingPower + strugglingPowerInc) * StrengthToLooseBarShakeFreq[4];
        val2 = Mathf.Clamp(val2, StrengthToLooseBarShakeFreq[0], StrengthToLooseBarShakeFreq[1]);
        frowardLooseTime = val2 *(1-val1);
        backLooseTime = val2 *val1;
        speedRandValue = UnityEngine.Random.Range(speedRandA, speedRandB);
        StartCoroutine("LooseBarShakeIE");
    }
    IEnumerator LooseBarShakeIE()
    {
        yield return new WaitForSeconds(frowardLooseTime);
        
        frowarding = false;
        yield return new WaitForSeconds(backLooseTime);
        // Starts the next release cycle, so this loop runs until a press or StopAllCoroutines ends
        // it.
        LooseBarShake();
    }

    private AudioClip lineAudio;
    private AudioClip notReelingAudio;
    private AudioClip reelingAudio;
    private AudioClip drawingSplash;
    
    Sound soundLine;
    Sound soundReeling;
    Sound soundNotReeling;
    Sound soundDrawingSplash;
    private void StopRodAudio()
    {
        // Unity's object bool check. Each sound is returned to the pool and its field set to null,
        // so calling this again does nothing.
        if (soundLine)
        {
            soundLine.audioSource.Stop();
            soundLine.ReturnPool();
            soundLine = null;
        }
        if (soundReeling)
        {
            soundReeling.audioSource.Stop();
            soundReeling.ReturnPool();
            soundReeling = null;
        }
    }

    private void PlayRodAudio()
    {
        // Stops any current line and reeling loops first, so repeated presses do not stack sounds.
        StopRodAudio();
        soundLine = GContext.container.Resolve<ISoundService>().GetNewUISound(lineAudio,false,128);
        soundLine.audioSource.Play();
        soundLine.audioSource.loop = true;
        
        soundReeling = GContext.container.Resolve<ISoundService>().GetNewUISound(reelingAudio,false,128);
        soundReeling.audioSource.Play();
        soundReeling.audioSource.loop = true;
    }
    
    private void StopNotReeling()
    {
        if (soundNotReeling)
        {
            soundNotReeling.audioSource.Stop();
            soundNotReeling.ReturnPool();
            soundNotReeling = null;
        }
    }
    
    private void PlayRodNotReelingAudio()
    {
        // Replaces any running not-reeling loop with a fresh one for the released state.
        StopNotReeling();
        soundNotReeling = GContext.container.Resolve<ISoundService>().GetNewUISound(notReelingAudio,false,128);
        soundNotReeling.audioSource.Play();
        soundNotReeling.audioSource.loop = true;
    }
    
    private void StopDrawingSplash()
    {
        // Stops the splash loop started in PiercingFish and returns it to the pool.
        if (soundDrawingSplash != null)
        {
            soundDrawingSplash.audioSource.Stop();
            soundDrawingSplash.ReturnPool();
            soundDrawingSplash = null;
        }
    }
    
    private void PlayDrawingSplash()
    {
        StopDrawingSplash();
        soundDrawingSplash = GContext.container.Resolve<ISoundService>().GetNewUISound(drawingSplash,false,128);
        soundDrawingSplash.audioSource.Play();
        soundDrawingSplash.audioSource.loop = true;
    }

    private void StopSoundCombo()
    {
        // Clears the combo sound if PlayAudioMaxCombo was interrupted before it returned the sound
        // itself.
        if (soundCombo != null)
        {
            soundCombo.audioSource.Stop();
            soundCombo.ReturnPool();
            soundCombo = null;
        }
    }
    
    // 当右侧图标显示时不执行垂线判定
    public bool MouseButtonFishingPanel(IsShowGuidance isShowGuidance,bool isGuideLine)
    {
        // Returns true on any frame with a button-0 down, held or up phase, even away from the
        // draw button, and false when the panel is missing or the special skill UI is up.
        // UpdateTension applies the passive fall only when this returns false.
        bool val = false;
        if (FishingPanel_Advanced.Instance == null || FishingPanel_Advanced.Instance.UISpSkill) return false;
        Vector2 mousePosition = Input.mousePosition;
        if (Input.GetMouseButtonDown(0))
        {
            // A press on the draw button starts the hold shake, records the swipe origin if the
            // combo is charged, and switches from the idle audio to the reeling audio.
            if (FishingPanel_Advanced.Instance!=null && FishingPanel_Advanced.Instance.IsDown())
            {
                PressBarShake();
                if (_isCombo == 1)
                {
                    beginDragPosY = mousePosition.y;
                }

                StopNotReeling();
                PlayRodAudio();
                GContext.Publish(new VibrationData(HapticTypes.LightImpact));
            }
            else
            {
                // A press elsewhere clears the origin, so a swipe has to begin on the button.
                beginDragPosY = 0;
            }
            val = true;
        }
        else if (Input.GetMouseButton(0))
        {
            //图标隐藏的时候执行力度判定
            if ((!isShowGuidance.isShow || isGuideLine) && FishingPanel_Advanced.Instance != null && FishingPanel_Advanced.Instance.IsDown())
            {
                isHold = true;
                // While the combo is still charging, the origin follows the finger, so a swipe
                // measures from where the finger was when the charge filled.
                if (_isCombo == 0)
                {
                    beginDragPosY = mousePosition.y;
                }

                if (!lockCombo)
                {
                    List<float> StrengthToPressBarIncreaseShake = _tables.TbFishStatsConfig.StrengthToPressBarIncreaseShake;
                    float val1 = StrengthToPressBarIncreaseShake[2] + _linePower * StrengthToPressBarIncreaseShake[3] +(fishingData.StrugglingPower + strugglingPowerInc) * StrengthToPressBarIncreaseShake[4];
                    barIncreaseShake = Mathf.Clamp(val1, StrengthToPressBarIncreaseShake[0], StrengthToPressBarIncreaseShake[1]);
                    // Random jitter on the amplitude; BarShakeBounceRand 1 gives a factor of 0.5
                    // to 1.5.
                    barIncreaseShake *= UnityEngine.Random.Range(1f - 0.5f * BarShakeBounceRand, 1f + 0.5f * BarShakeBounceRand);

                    float value = barIncreaseShake * (1 + maxStruggling) * speedRandValue *(1-FishShakeResist);
                    // Forward push = shake + barIncrease × lerp(minDamp, maxDamp, tension) × a
                    // fish factor, where the fish factor is ((1 - maxStruggling) × rand × skill
                    // speed - 1) × (1 - FishPowerResist) + 1. A resist of 1 makes that factor 1.
                    if (frowarding)
                    {
                        _barSpeed = value + barIncrease * Mathf.Lerp(minDamp, maxDamp, _linePower) *
                            ((((1 - maxStruggling) * speedRandValue) * fishingData.FishSkillPerformSpeed - 1) *(1-FishPowerResist)+1);
                    }
                    else
                    {
                        _barSpeed = -value;
                    }

                    if (_isCombo == 2)
                    {
                        _barSpeed *= ComboBarIncAmp;
                    }

                    // With strugglingReverse at -1, holding lowers tension instead of raising it.
                    _linePower += _barSpeed * Time.deltaTime * strugglingReverse;
                }
            }

            // The swipe check is skipped while a guide shows a left finger.
            if (!isShowGuidance.isShow || isShowGuidance.fingerType != FingerType.Left)
            {
                //累积速度玩法
                if (_isCombo == 1)
                {
                    // With an origin recorded, moving more than 15 pixels above it triggers a full
                    // combo; an origin of 400 and a current position of 420 qualifies.
                    if (beginDragPosY > 1)
                    {
                        if (mousePosition.y > beginDragPosY && Mathf.Abs(mousePosition.y - beginDragPosY) > 15)
                        {
                            beginDragPosY = 0;
                            FullCombo();
                        }
                    }
                }
            }

            val = true;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            // Release switches to the idle audio, clears the swipe origin and starts the release
            // shake.
            StopRodAudio();
            PlayRodNotReelingAudio();
            beginDragPosY = 0;
            LooseBarShake();

            val = true;
        }

        return val;
    }

    private float beginDragPosY;
    
    private void UpdateTension(float a,IsShowGuidance isShowGuidance,bool isGuideLine)
    {
        // Passive fall mirrors the hold formula with the damping lerp swapped, so it uses maxDamp
        // at zero tension, and it adds (1 + maxStruggling). It only runs when no button phase
        // happened and combo is unlocked.
        if (!MouseButtonFishingPanel(isShowGuidance,isGuideLine) && !lockCombo && (!isShowGuidance.isShow || isGuideLine))
        {
            //线拉力条的随便摇晃功能计算 
            List<float> StrengthToLooseBarIncreaseShake = _tables.TbFishStatsConfig.StrengthToLooseBarIncreaseShake;
            
            float val1 = StrengthToLooseBarIncreaseShake[2] + _linePower * StrengthToLooseBarIncreaseShake[3] +(fishingData.StrugglingPower + strugglingPowerInc) * StrengthToLooseBarIncreaseShake[4];
            barDecreasShake = Mathf.Clamp(val1, StrengthToLooseBarIncreaseShake[0], StrengthToLooseBarIncreaseShake[1]);
            barDecreasShake *= UnityEngine.Random.Range(1f - 0.5f * BarShakeBounceRand, 1f + 0.5f * BarShakeBounceRand);
            
            float value = barDecreasShake * (1 + maxStruggling) * speedRandValue *(1-FishShakeResist);
            float corruptBarIncPercent = 1;
            float corruptBarDecPercent = 1;
            // Corrupt fall percentages apply while tension is below the corrupted edge and the
            // skill has not ended.
            if (_linePower  < fishingFailProgressLeft && barTarget != null && fishSpSkillData != null && !fishSpSkillData.End)
            {
                corruptBarIncPercent = barTarget.CorruptBarIncPercent;
                corruptBarDecPercent = barTarget.CorruptBarDecPercent;
            }
            if (frowarding)
            {
                _barBack = value + barDecrease * Mathf.Lerp(maxDamp, minDamp, _linePower) * 
                           (((1 + maxStruggling) * speedRandValue *  fishingData.FishSkillPerformBack - 1) * (1-FishPowerResist) + 1);
                _barBack = _barBack * corruptBarIncPercent;
            }
            else
            {
                _barBack = -value;
                _barBack = _barBack * corruptBarDecPercent;
            }
            
            if (!isGuideLine || _linePower > GuideLineMinBar)
            {
                if (_isCombo == 2)
                {
                    // The fall is scaled by an amplitude that shrinks across the full combo.
                    _barBack *= curComboBarDecAmp;
                }
                _linePower -= _barBack*Time.deltaTime * strugglingReverse;
            }
        }
        
        
        // The clamp runs every frame, including frames where the hold branch moved the tension.
        _linePower = Mathf.Clamp(_linePower, 0, 1);

        
        // During a full combo, only its timer runs; charge, popup and line-length checks wait.
        if (_isCombo == 2)
        {
            //full combo
            StartFullCombo();
        }
        else
        {
            if (!isShowGuidance.isShow)
            {
                int val = 0;
                // Above the threshold, combo charge fills.
                if (_linePower>a)
                {
                    val = 1;
                    ComboSuccess();
                }

                if (_isCombo == 0)
                {
                    // A fixed fish that asks for it shows a power-reel popup after StaPowPopupTime
                    // seconds below the threshold, then resets both timers.
                    if (fishingData.fixedFishList!=null && fishingData.fixedFishList.IfStaPowPopUp==1)
                    {
                        if (_linePower>a)
                        {
                            noComboTime = 0;
                        }
                        else
                        {
                            if (isCanCombo)
                            {
                                noComboTime += Time.deltaTime;
                                if (noComboTime>_tables.TbGlobalConfig.StaPowPopupTime)
                                {
                                    GContext.container.Resolve<GuideDataCenter>().ShowGuidancePopupPanel("station_powerreel");
                                    noComboTime = 0;
                                    _limitStayTime = 0;
                                }
                            }
                        }
                    }
                }
                

                if (_linePowerType != val)
                {
                    FishingPanel_Advanced.Instance?.PlayBarAni("bar_shake_comboing",val == 1);
                }

                _linePowerType = val;

                // Tension relative to the threshold; with a threshold of 0.8, tension 0.4 gives
                // 0.5, and anything above the threshold gives 1.
                float ratio = _linePower / a;
                ratio = Mathf.Clamp(ratio, 0f, 1f);

                fishingBehavior?.SetDrawingForce(ratio);
            
                List<float> ExtraUnderwaterOffset = _tables.TbFishStatsConfig.ExtraUnderwaterOffset;
                // Offset = tension + [2] + line distance × [3], clamped to [0]..[1].
                fishingData.ExtraUnderwaterOffset = _linePower + ExtraUnderwaterOffset[2] + fishingBehavior.LineDistance*ExtraUnderwaterOffset[3];
                fishingData.ExtraUnderwaterOffset = Mathf.Clamp(fishingData.ExtraUnderwaterOffset, ExtraUnderwaterOffset[0], ExtraUnderwaterOffset[1]);

                // A line longer than MaxLinelength for FailDelayTime seconds fails with Fail3;
                // coming back in range resets the delay.
                if (fishingBehavior?.LineDistance > fishingData.MaxLinelength)
                {
                    FailDelayTime += Time.deltaTime;
                    if (FailDelayTime>= _tables.TbGlobalConfig.FailDelayTime)
                    {
                        isFail = true;
                        fishingData.fishingResult = FishingResult.Fail3;
                        FishingPanel_Advanced.Instance?.StopDistance();
                        OnFishingIsOver();
                    }
                    else
                    {
                        FishingPanel_Advanced.Instance?.PlayDistance();
                    }
                }
                else
                {
                    FailDelayTime = 0;
                    FishingPanel_Advanced.Instance?.StopDistance();
                }
            }
        }
    }
    
    private void StartFullCombo()
    {
        _fullFishStayTime += Time.deltaTime;
        // The fall amplitude drops linearly to 0 over ComboTime; with 0.6 and 3 seconds, it is 0.3
        // after 1.5 seconds.
        curComboBarDecAmp = ComboBarDecAmp - (ComboBarDecAmp * (_fullFishStayTime / fishingData.fishRodData.ComboTime));
        if (_fullFishStayTime >= fishingData.fishRodData.ComboTime)
        {
            FishingPanel_Advanced.Instance?.ShowFX_info_combo(false);
            //时间结束后从全bar回到combo区重新累加，停在combo区，所以重置数值。
            _curComboMultiplayer = 0;
            _comboMultiplayer = 0;
            _isCombo = 0;
            lockCombo = false;
            FishingPanel_Advanced.Instance?.PlayBarAni("bar_shake_maxcombo",false);
            
            // Returns the fish to the escape or jump it was doing before the full combo, or to
            // plain movement.
            if (curFishingStateName == FishingStateName.MaxCombo)
            {
                if (escapeFish)
                {
                    EscapeFish();
                }
                else
                {
                    if (jumpFish)
                    {
                        ChangeFishingState(FishingStateName.Jump);
                    }
                    else
                    {
                        ChangeFishingState();
                    }
                }
            }
        }
    }

    public async void FullCombo()
    {
        // Only fires from the charged state 1; it moves to full combo and counts a jerk.
        if (_isCombo == 1)
        {
            if (fishingData.IsDash)
            {
                GContext.Publish(new EventFishingSound(SoundType.ComboSuccessWash, 0));
            }
            else
            {
                GContext.Publish(new EventFishingSound(SoundType.ComboSuccess, 0));
            }
            GContext.Publish(new VibrationData(HapticTypes.LightImpact));
            GContext.Publish(new GuideNextEvent());
            fishingData.jerking_count += 1;
            
            _isCombo = 2;

            curComboBarDecAmp = ComboBarDecAmp;
            
            // Freezes tension for 0.2 seconds at the start of the full combo, then releases it.
            lockCombo = true;
            FishingPanel_Advanced.Instance?.PlayBarAni("bar_shake_maxcombo", false);
            
            
            _fullFishStayTime = 0;
            StartCoroutine("PlayAudioMaxCombo");
            
            FishingPanel_Advanced.Instance?.ShowFX_info_combo(true);

            ChangeFishingState(FishingStateName.MaxCombo);
            // A full combo interrupts the active special skill's effect by advancing its
            // StopCount.
            if (fishSpSkillData!=null && !fishSpSkillData.End)
            {
                StopStrugglingReverseSpKill();
            }
            
            await new WaitForSeconds(0.2f);
            lockCombo = false;
        }
    }

    private IEnumerator PlayAudioMaxCombo()
    {
        // Plays the intro clip, loops for the rest of ComboTime, then plays the outro and returns
        // the sound to the pool. With ComboTime 3 and a 0.8 s intro, the loop lasts 2.2 s.
        // OnFishingIsOver stops it by name.
        soundCombo = GContext.container.Resolve<ISoundService>().GetNewUISound(audioClipL,false,128);
        soundCombo.audioSource.Play();
        float time = audioClipL.length;
        yield return new WaitForSeconds(time);
        
        soundCombo.audioSource.clip = audioClipLoop;
        soundCombo.audioSource.loop = true;
        soundCombo.audioSource.Play();
        
        yield return new WaitForSeconds(fishingData.fishRodData.ComboTime - time);
        
        soundCombo.audioSource.loop = false;
        soundCombo.audioSource.clip = maxcombo_out_general;
        soundCombo.audioSource.Play();
        
        yield return new WaitForSeconds(maxcombo_out_general.length);
        
        soundCombo.audioSource.Stop();
        soundCombo.ReturnPool();
        soundCombo = null;
    }

    private Sound soundCombo;
    private AudioClip audioClipL;
    private AudioClip audioClipLoop;
    private AudioClip maxcombo_out_general;
    
    public void ComboSuccess()
    {
        if (isCanCombo)
        {
            // Adds comboSpeedAdd × ComboInc per second above the threshold; 1 × 0.5 fills the
            // charge in 2 seconds.
            _comboMultiplayer += comboSpeedAdd * ComboInc * Time.deltaTime;
            UpdateComboMultiplayer();
        }
        else
        {
            // With combo still locked, the panel gets -1 instead of a charge value.
            FishingPanel_Advanced.Instance?.UpdateComboMultiplayer(-1, false);
        }
    }
    
    private void SetShowCombo()
    {
        // During the second fish, unlocks combo charging, and subscribes to guide steps if the
        // combo guide triggers.
        if (!isCanCombo && playerFishData.GetAnglingCount() == 1)
        {
            isCanCombo = true;
            if (GContext.container.Resolve<GuideDataCenter>().InspectTriggerGuide
                    (nameof(FishingPanel_Advanced), "", ""))
            {
                if (_comboDisposable == null)
                {
                    _comboDisposable = GContext.OnEvent<AddIndexEvent>().Subscribe(ShowComboTipsGuide);
                }
            }
        }
    }

    private void EscapeShowGuide()
    {
        // On the fifth fish, with no eat data, starts the escape guide and listens for its finger
        // step.
        if (playerFishData.GetAnglingCount() == 5 && fishingData.fishEatDataList.Count==0 )
        {
            if (GContext.container.Resolve<GuideDataCenter>().TriggerGuide(GroupName.FishEscape.ToString(),nameof(FishingPanel_Advanced),true))
            {
                if (_comboDisposable == null)
                {
                    _comboDisposable = GContext.OnEvent<AddIndexEvent>().Subscribe(ShowComboTipsGuide);
                }
            }
        }
    }

    private void ShowComboTipsGuide(AddIndexEvent addIndexEvent)
    {
        // First fish at step 5 turns the combo zone on and ends the subscription. On fish 1 or 5
        // at the finger step, an auto-advancing step shows tips, and any other step shows the
        // finger.
        int CorpCount = playerFishData.GetAnglingCount();
        
        if (CorpCount == 0 && addIndexEvent.guideSubIndex == 5)
        {
            isShowCombo = true;
            SetComboZone();
            _comboDisposable?.Dispose();
            _comboDisposable = null;
        }
        if (CorpCount == 1 && addIndexEvent.guideSubIndex == Fish_02ShowFingerIndex)
        {
            if (addIndexEvent.isAutoNext)
            {
                FishingPanel_Advanced.Instance?.ShowComboTips(true);
            }
            else
            {
                ShowFinger();
            }
        }
        else if (CorpCount == 5 && addIndexEvent.guideSubIndex == FishEscapeShowFingerIndex)
        {
            if (addIndexEvent.isAutoNext)
            {
                FishingPanel_Advanced.Instance?.ShowComboTips(true);
            }
            else
            {
                ShowFinger();
            }
        }
    }

    private void ShowFinger()
    {
        // Ends the subscription; if the combo is already charged, the finger is hidden, because
        // the swipe can be done right away.
        _comboDisposable?.Dispose();
        _comboDisposable = null;
        if (_isCombo == 1)
        {
            HideFinger();
        }
        else
        {
            FishingPanel_Advanced.Instance?.ShowFinger();
        }
        
    }
    
    //连击数字
    public void UpdateComboMultiplayer()
    {
        // Moves from state 0 to 1 once the charge passes 0.99; it never moves back here. The
        // panel's flag hides the charged prompt while the fish eats.
        _comboMultiplayer = Mathf.Clamp01(_comboMultiplayer);
        _curComboMultiplayer = _comboMultiplayer;
        if (isCanCombo && _isCombo == 0)
        {
            _isCombo = _curComboMultiplayer >0.99f ? 1: 0;
            OnCombo1();
        }
        
        FishingPanel_Advanced.Instance?.UpdateComboMultiplayer(_curComboMultiplayer,_isCombo == 1 && !(curFishingStateName == FishingStateName.UIEating) &&
                                                                                   !(curFishingStateName == FishingStateName.SpEating));
    }

    private void OnCombo1()
    {
        // Signals a full charge with vibration and a tip, and hides the tutorial finger.
        if (_isCombo == 1 && !(curFishingStateName == FishingStateName.UIEating) && !(curFishingStateName == FishingStateName.SpEating))
        {
            GContext.Publish(new VibrationData(HapticTypes.Success));
            FishingPanel_Advanced.Instance?.ShowMaxComboTip();
            HideFinger();
        }
    }
    
    private void HideFinger()
    {
        // Hides the finger and tips only while the guide is at the matching finger step for fish 1
        // or 5.
        int CorpCount = playerFishData.GetAnglingCount();
        bool val = false;
        if (CorpCount == 1)
        {
            val = GContext.container.Resolve<GuideDataCenter>().IsGuide(nameof(FishingPanel_Advanced), Fish_02ShowFingerIndex, GroupName.Fish_02);
        }
        else if (CorpCount == 5)
        {
            val = GContext.container.Resolve<GuideDataCenter>().IsGuide(nameof(FishingPanel_Advanced), FishEscapeShowFingerIndex, GroupName.FishEscape);
        }
        if (val)
        {
            FishingPanel_Advanced.Instance?.HideFinger();
            FishingPanel_Advanced.Instance?.ShowComboTips(false);
        }
    }

    async void ShowRewardPanel()
    {
        // Fail path: resets the camera, publishes cancellation, clears the effects, then opens the
        // reward panel after FishingFailPanelDelay.
        fishingBehavior?.cameraAnimator.SetBool("_drawing", false);
        fishingData.mainCamera.DOLocalRotateQuaternion(Quaternion.identity, 0.5f);
        GContext.Publish(new VibrationData(HapticTypes.Failure));
        GContext.Publish(new IsCancelledEvent());
        fishingBehavior?.CloseAllEffect();
        await new WaitForSeconds(_tables.TbGlobalConfig.FishingFailPanelDelay);
        await GameCore.UIManager.Instance.ShowUI(UITypes.FishingRewardPanel);
        fishingBehavior?.OnFild();
    }

    async void EventGamePlayPanel()
    {
        // Catch path for event fish: advances the guide, saves the fishing frequency, and logs a
        // go_fishing event with session and rod data.
        GContext.container.Resolve<GuideDataCenter>().AddIndex();
        playerFishData.SaveFishingFrequency();
        using (var e = GEvent.GameEvent("go_fishing"))
        {
            // 统一取得当前鱼竿编辑数据
            PlayerData playerData = GContext.container.Resolve<PlayerData>();
            int level = playerFishData.GetRodLevel((int)playerData.equipRodID);
            int piece = playerFishData.GetRodPiece((int)playerData.equipRodID);
            e.AddContent("map_id",fishingData.MapId)
                .AddContent("fishing_state",1)
                .AddContent("fish_count",playerFishData.GetAnglingCount())
                .AddContent("fish_id",fishingData.fishItem.RedirectID)
                .AddContent("fish_multiple",playerData.GetMagnification())
                .AddContent("charge_count", GContext.container.Resolve<PlayerShopData>().GetBuyPaymentAmount())
                .AddContent("hook_count",playerData.GetEnergyRM())
                .AddContent("available_hook_num",(int) playerData.Energy)
                .AddContent("available_cash_num",(float)(ulong)playerData.gold)
                .AddContent("jerking_count",fishingData.jerking_count)
                .AddContent("stickle_state",fishingData.stickle_state)
                .AddContent("fish_time",fishingData.GetFishingTimer())
                .AddContent("fish_card_lv",fishingData.CardLevel)
                .AddContent("current_rod",(int)playerData.equipRodID)
                .AddContent("current_rod_level",level)
                .AddContent("current_rod_star",piece)
                .AddContent("retry",fishingData.IsRetry)
                .AddContent("retry_ways",fishingData.retry_ways);
            
            ClubService clubService = GContext.container.Resolve<ClubService>();
            // The guild id is 0 when the player has no club.
            if (clubService.myClubInfo != null)
            {
                e.AddContent("guild_id",(float)clubService.myClubInfo.id);
            }
            else
            {
                e.AddContent("guild_id",0);
            }
        }
        // After BottleDelay, the event game panel starts with the fish item's SubType.
        await new WaitForSeconds(BottleDelay);
        var task = GameCore.UIManager.Instance.GetUIAsync(UITypes.EventGamePlayPanel, null);
        await task;
        task.Result.GetComponent<EventGamePlayPanel>().StartGame(fishingData.fishItem.SubType, true);
    }

    
    //鱼落钩后结算到结束
    private void OnFishingIsOver()
    {
        // Shared teardown for a catch and a fail. Clearing IsDrawing stops Update's drawing
        // branch; audio and the skill stop here. The caller sets isFail or the catch flags.
        fishingBehavior.fishAnimator.enabled = true;
        fishingData.IsDrawing = false;
        fishingBehavior?.InitAni();
        FishingPanel_Advanced.Instance?.HideFishInfo();
        FishingPanel_Advanced.Instance?.HideDrawButton();
        ChangeFishingState();
        _limitStayTime = 0;
        DOTween.Kill("FishHPEventType", false);
        StopCoroutine("PlayAudioMaxCombo");
        StopSoundCombo();
        StopRodAudio();
        StopNotReeling();
        StopDrawingSplash();
        StopSkill();
    }

    public void TriggerFishHpEvent(FishSkill _event)
    {
        // The coroutine handle is kept so that StopSkill can stop a skill that is still charging.
        GContext.Publish(new EventFishingSound(SoundType.HPEvent, 0));
        _hpcoroutine = StartCoroutine(PlaySkill(_event));
    }
    
    public float GetBarShakeAmp()
    {
        // With min 2, max 6 and tension 0.5, the amplitude is 4.
        float amp = Mathf.Lerp(BarShakeMinAmp,BarShakeMaxAmp,_linePower);
        return amp;
    }

    //判定大的钓鱼技能什么时候出来
    private IEnumerator PlaySkill(FishSkill _event)
    {
        // Charge time = random ChargingTime × StatsChange(5) × (1 + delay perk), and an escape
        // uses the escape perk instead; 2 × 1 × 1.25 gives 2.5 seconds.
        float ChargingDelay = UnityEngine.Random.Range(_event.ChargingTime[0],_event.ChargingTime[1]) * collectingData.StatsChange(5);
        float ChargingTime = ChargingDelay * (1 + FishSkillChargingDelay);
        int skillType = 1; // skillType=1  Bar   skillType=2  Escape
        if (_event.SpSkillType == FishHPEventTypeAdvanced.Escape)
        {
            escapeFishStart = true;
            ChargingTime = ChargingDelay * (1 + FishEscapeChargingDelay);
            skillType = 2;
        }
        GContext.Publish(new UISkillShow()
        {
            type = skillType,
            chargingTime = ChargingTime,
            executeTime = _event.ExecuteTime,
            isStart = true,
        });
        yield return new WaitForSeconds(ChargingTime);
        nextEvent = null;
        GContext.Publish(new VibrationData(HapticTypes.Warning));
        // A skill replaced while charging does nothing more.
        if (currentEvent == _event)
        {
            
            FishingPanel_Advanced.Instance?.PlayBarAni(currentEvent.ShakeAnimation, true);
            
            switch (_event.StatsIncType)
            {
                case FishBasicStats.Power:
                    DOTween.Kill("FatigueStrugglingPower", false);
                    strugglingPowerInc = _event.StatsIncParam * collectingData.StatsChange(0);
                    if (fishingData.IsRetry)
                    {
                        Debug.Log("FishingRetryPowerReduction Inc :"+fishingData.FishingRetryPowerReduction);
                        strugglingPowerInc *= fishingData.FishingRetryPowerReduction;
                        
                    }
                    OnPowerIncChange();
                    break; 
                case FishBasicStats.Speed:
                    speedInc = _event.StatsIncParam * collectingData.StatsChange(1);
                    OnSpeedIncChange();
                    break; 
                case FishBasicStats.Vigilance:
                    viliganceInc = _event.StatsIncParam * collectingData.StatsChange(2);
                    OnViliganceIncChange();
                    break;
            }

            switch (_event.SpSkillType)
            {
                case FishHPEventTypeAdvanced.HPRecover:
                    StartCoroutine(HPRecover(_event));
                    FishingPanel_Advanced.Instance?.FXInfo(3);
                    break; 
                case FishHPEventTypeAdvanced.BarDisable:
                    FishingPanel_Advanced.Instance?.FXInfo(1);
                    break;
                case FishHPEventTypeAdvanced.StrugglingReverse:
                    strugglingReverse = -1;
                    FishingPanel_Advanced.Instance?.FXInfo(1);
                    break;
                case FishHPEventTypeAdvanced.Escape:
                    // The escape speed comes from the map's EscapeSpeedMag × StatsChange(4),
                    // reduced on a retry; SpSkillParams give the maximum escape depth and height.
                    MapData mapData = _tables.TbMapData.GetOrDefault((int)GContext.container.Resolve<PlayerData>().lastMapId);
                    EscapeSpeedMag = mapData.EscapeSpeedMag*collectingData.StatsChange(4);
                    if (fishingData.IsRetry)
                    {
                        Debug.Log("FishingRetryEscapeReduction :"+fishingData.FishingRetryEscapeReduction);
                        EscapeSpeedMag *= fishingData.FishingRetryEscapeReduction;
                        
                    }
                    EscapeShowGuide();
                    fishingData.MaxZEscape = _event.SpSkillParams[0];
                    fishingData.MaxYEscape = _event.SpSkillParams[1];
                    fishingBehavior?.StartMoveFish();
                    FishingPanel_Advanced.Instance?.FXInfo(2);
                    break;
                    
                case FishHPEventTypeAdvanced.None:
                case FishHPEventTypeAdvanced.ComboZoneShift:
                default:
                    FishingPanel_Advanced.Instance?.FXInfo(1);
                    break;
            }
            
            if (fishingBehavior?.FishBehaviour != null)
                fishingBehavior?.FishBehaviour.SetSkillType((int)_event.PerformanceType);
            
            fishingBehavior?.CloseBaitDoTween();
            StartCoroutine(StartFishSpSkill(_event));
            switch (_event.PerformanceType)
            {
                case FishPerformanceType.Jump:
                    StartCoroutine(Jumping(_event));
                    break; 

                case FishPerformanceType.Dash:
                    Dashing(_event);
                    break; 
                
                case FishPerformanceType.Struggle:
                    StartCoroutine(Struggling(_event));
                    break;
                
                default:
                    break;
            }
            
            // An ExecuteTime of 0.001 or less keeps the skill until it is replaced or StopSkill
            // runs.
            if (_event.ExecuteTime > 0.001f)
            {
                yield return new WaitForSeconds(_event.ExecuteTime);
                if (currentEvent == _event)
                {
                    if (_event.SpSkillType == FishHPEventTypeAdvanced.Escape)
                    {
                        EscapeFish();
                    }
                    StopSkill();
                }
            }
        }
    }

    private IEnumerator StartFishSpSkill(FishSkill _event)
    {
        // Freeze only shows its guidance and panel after SpSkillDelay. Other special skills create
        // or refresh fishSpSkillData and take its bar target and reward audio.
        FishSpSkill FishSpSkill = _tables.TbFishSpSkill.GetOrDefault(_event.SpSkillID);
        if (FishSpSkill==null)
        {
            yield break;
        }

        if (FishSpSkill.FishSpSkillDef is Freeze freeze)
        {
            yield return new WaitForSeconds(_event.SpSkillDelay);
            ShowFrostSkill(freeze);
        }
        else
        {
            if (fishSpSkillData == null)
            {
                fishSpSkillData = GetIFishSpSkillCenter(FishSpSkill.FishSpSkillDef);
            }
            else
            {
                fishSpSkillData.RefreshSkill(FishSpSkill.FishSpSkillDef);
            }

            fishSpSkillData.fishSkill = _event;
            fishingData.AudioRewardFish = fishSpSkillData.AudioRewardFish();
            barTarget = fishSpSkillData.GetBarTarget();
        }
    }

    private IFishSpSkillData GetIFishSpSkillCenter(FishSpSkillLabel fishSpSkillDef)
    {
        // Only Corrupt and ElectricShock definitions map to a data class here.
        IFishSpSkillData val = null;
        if (fishSpSkillDef is Corrupt corrupt)
        {
            val = new CorruptSpSkillData();
        }
        else if (fishSpSkillDef is ElectricShock electricShock)
        {
            val = new ElectricShockSpSkillData();
        }
        val.StartSkill(fishSpSkillDef);
        return val;
    }

    private void StopStrugglingReverseSpKill()
    {
        // Advancing StopCount ends every loop and delayed display that captured the old count.
        fishingBehavior?.StopFxFishSkill();
        FishingPanel_Advanced.Instance?.StopFxSpKill();
        fishSpSkillData.StopCount++;
        fishSpSkillData.InProgress = false;
        DOTween.Kill("StrugglingReverse");
        strugglingReverse = 1;
    }
    private IEnumerator StrugglingReverseSpKill(int curCount)
    {
        // Each period, tension multipliers jump to a random big value and then tween toward a
        // normal one over the decay time, for as long as the skill's StopCount stays unchanged.
        if (fishSpSkillData.Type == SpKillType.ElectricShock)
        {
            ElectricShock electricShock = ((ElectricShockSpSkillData) fishSpSkillData).spSkill;
            List<float> shockPeriods = electricShock.ShockPeriod;
            List<float> DecayTime = electricShock.DecayTime;
            List<float> BarRandBigParam = electricShock.BarRandBigParam;
            List<float> BarRandNormalParam = electricShock.BarRandNormalParam;
            while (fishSpSkillData!=null && !fishSpSkillData.End && curCount == fishSpSkillData.StopCount) 
            {
                float time1 = UnityEngine.Random.Range(shockPeriods[0], shockPeriods[1]);
                float time2 = UnityEngine.Random.Range(DecayTime[0], DecayTime[1]);
                float val1 = UnityEngine.Random.Range(BarRandBigParam[0],BarRandBigParam[1]);
                float val2 = UnityEngine.Random.Range(BarRandNormalParam[0],BarRandNormalParam[1]);
                strugglingReverse = val1;
                DOTween.To(() => strugglingReverse, x => strugglingReverse = x, val2, time2).SetId("StrugglingReverse");
                yield return new WaitForSeconds(time1);
            } 
        }
    }
    
    //鱼技能名显现
    private IEnumerator ShowSpSkill()
    {
        // The captured count lets the delayed part exit if the skill was interrupted during
        // SpSkillDelay.
        int curCount = fishSpSkillData.StopCount;
        
        if (barTarget!=null)
        {
            FishingPanel_Advanced.Instance?.SetImageSprite(barTarget);
        }
        
        yield return new WaitForSeconds(fishSpSkillData.fishSkill.SpSkillDelay);
        if (fishSpSkillData.End || curCount != fishSpSkillData.StopCount)
        {
            yield break;
        }
        
        fishingBehavior?.PlayFxFishSkill(fishSpSkillData);
        
        GContext.Publish(new EventUISound(fishSpSkillData.AudioScreen(), 0.0f));
        FishingPanel_Advanced.Instance?.PlaySpKillFx(fishSpSkillData);

        // Effects replay on each call, but guidance and the shock loop start only once per skill.
        if (fishSpSkillData.InProgress)
        {
            yield break;
        }
        fishSpSkillData.InProgress = true;
        FishingEventData fishingEventData = GContext.container.Resolve<FishingEventData>();
        if (fishSpSkillData.Type == SpKillType.ElectricShock)
        {
            fishingEventData.TargetGuidance(_tables.TbGlobalConfig.ElectricSkillGuidance);
            StartCoroutine(StrugglingReverseSpKill(curCount));
        }
        else if (fishSpSkillData.Type == SpKillType.Corrupt)
        {
            fishingEventData.TargetGuidance(_tables.TbGlobalConfig.CorruptSkillGuidance);
        }
    }

    private void ShowFrostSkill(Freeze freeze)
    {
        FishingEventData fishingEventData = GContext.container.Resolve<FishingEventData>();
        fishingEventData.TargetGuidance(_tables.TbGlobalConfig.FreezeSkillGuidance);
        FishingPanel_Advanced.Instance?.ShowFreezeSkill(freeze);
    }
    
    
    private FishJump GetFishJump()
    {
        // Weighted pick: a single id is looked up directly, and otherwise a roll in [0, total) has
        // weights subtracted until it reaches 0 or below. Ids missing from the table are dropped
        // before the pick.
        List<int> AnimationTypeList = fishingData.curFishData.AnimationTypeList;
        if (AnimationTypeList.Count <= 1)
        {
            return _tables.TbFishJump.GetOrDefault(AnimationTypeList[0]);
        }
        List<FishJump> fishJumpArray = new List<FishJump>();
        int totalWeight = 0;
        foreach (var id in AnimationTypeList)
        {
            var fishJump = _tables.TbFishJump.GetOrDefault(id);
            if (fishJump != null)
            {
                fishJumpArray.Add(fishJump);
                totalWeight += fishJump.Weight;
            }
        }
        if (fishJumpArray.Count == 1)
        {
            return fishJumpArray[0];
        }
        int roll = UnityEngine.Random.Range(0, totalWeight);
        foreach (var fishJump in fishJumpArray)
        {
            roll -= fishJump.Weight;
            if (roll <= 0)
            {
                return fishJump;
            }
        }
        Debug.LogError("Not FishJump FishDataID ="+fishingData.curFishData.ID);
        return null;
    }

    private FishStruggle GetFishStruggle()
    {
        // Same weighted pick, but a struggle is chosen once the roll goes below 0. With weights 3
        // and 1, rolls 0..2 pick the first and roll 3 picks the second.
        List<int> AnimationTypeList = fishingData.curFishData.AnimationTypeList;
        
        if (AnimationTypeList.Count <= 1)
        {
            return _tables.TbFishStruggle.GetOrDefault(AnimationTypeList[0]);
        }
        List<FishStruggle> _earray = new List<FishStruggle>();
        int totalWeight = 0;
        foreach (var id in AnimationTypeList)
        {
            var e2 = _tables.TbFishStruggle.GetOrDefault(id);
            if (e2 != null)
            {
                _earray.Add(e2);
                totalWeight += e2.Weight;
            }
        }
        if (_earray.Count == 1)
        {
            return _earray[0];
        }

        int roll = UnityEngine.Random.Range(0, totalWeight);
        foreach (var e2 in _earray)
        {
            roll -= e2.Weight;
            if (roll < 0)
            {
                return e2;
            }
        }
        Debug.LogError("Not FishStruggle FishDataID ="+fishingData.curFishData.ID);
        return null;
    }
    //鱼逃跑
    private void EscapeFish()
    {
        GContext.Publish(new VibrationData(HapticTypes.Warning));
        escapeFish = true;
        ChangeFishingState(FishingStateName.Escape);
        fishingBehavior?.EscapeFish(Mathf.Max(fishingData.MaxZEscape, fishingData.MaxLinelength) + 5);
    }
    
    private IEnumerator Jumping(FishSkill _event)
    {
        // Each loop plays a jump, tweens push speed from 1/IncPerform back to 1 over the jump,
        // then applies the peak Inc and Dec multipliers and tweens them to 1 over a random pause.
        // Both durations come out of the ExecuteTime budget.
        jumpFish = true;
        ChangeFishingState(FishingStateName.Jump);
        float executeTime = (_event.ExecuteTime);
        while (currentEvent == _event && executeTime > 0.001f && fishingData.IsDrawing)
        {
            float jumpTime = UnityEngine.Random.Range(_event.PerformanceParam[0], _event.PerformanceParam[1]);
            if (curFishingStateName == FishingStateName.Jump)
            {
                fishingData.FishJump = GetFishJump();
                if (fishingData.FishJump != null)
                {
                    fishingBehavior?.PlayJump();
                    PlayShowSpSkill(); // 鱼技能名显现

                    float fishJumpTime = fishingData.FishJump.JumpEndTime;
                    executeTime -= (fishJumpTime);
                    fishingData.FishSkillPerformSpeed = 1f / fishingData.FishSkillIncPerform;
                    fishingData.FishSkillPerformBack = 1f;
                    DOTween.To(() => fishingData.FishSkillPerformSpeed, x => fishingData.FishSkillPerformSpeed = x,
                        1f, fishJumpTime);
                    yield return new WaitForSeconds(fishJumpTime);
                    if (fishSpSkillData!=null && !fishSpSkillData.End && fishSpSkillData.Type == SpKillType.Corrupt)
                    {
                        StopStrugglingReverseSpKill();
                    }
                    fishingData.FishSkillPerformSpeed = fishingData.FishSkillIncPerform;
                    fishingData.FishSkillPerformBack = fishingData.FishSkillDecPerform;
                    DOTween.To(() => fishingData.FishSkillPerformSpeed, x => fishingData.FishSkillPerformSpeed = x,
                        1f, jumpTime); 
                    DOTween.To(() => fishingData.FishSkillPerformBack, x => fishingData.FishSkillPerformBack = x, 1f,
                        jumpTime);
                }
            }
            
            executeTime -= jumpTime;
            if (executeTime > 0.001f)
            {
                yield return new WaitForSeconds(jumpTime);
            }
        }
        jumpFish = false;
        if (curFishingStateName == FishingStateName.Jump)
        {
            ChangeFishingState();
        }
    }
    private void Dashing(FishSkill _event)
    {
        // PerformanceParam holds the speed multiplier, the stay time, and the near and far
        // distances of the next point.
        dashSpeedPercentInc = _event.PerformanceParam[0];
        fishingData.DashStayTime = _event.PerformanceParam[1];
        fishingData.NextPointNearDistance = _event.PerformanceParam[2];
        fishingData.NextPointFarDistance = _event.PerformanceParam[3];
        fishingBehavior?.DashStayTime();
    }

    public void PlayShowSpSkill()
    {
        if (fishSpSkillData!=null)
        {
            if (!fishSpSkillData.End)
            {
                StartCoroutine(ShowSpSkill()); // 鱼技能名显现
            }
        }
    }
    
    private IEnumerator Struggling(FishSkill _event)
    {
        float executeTime = _event.ExecuteTime;
        float struggleTime = 0;
        while (currentEvent == _event && executeTime > 0.001f && fishingData.IsDrawing)
        {
            SetFishStruggle();
            fishingBehavior?.SetStruggle();
            struggleing = true;
            
            PlayShowSpSkill(); // 鱼技能名显现
            
            dashSpeedPercentInc = _event.PerformanceParam[0];
            fishingBehavior?.CloseBaitDoTween();
            fishingData.FishSkillPerformSpeed = 1f / fishingData.FishSkillIncPerform;
            fishingData.FishSkillPerformBack = 1f;
            struggleTime = UnityEngine.Random.Range(_event.PerformanceParam[2], _event.PerformanceParam[3]);
            yield return new WaitForSeconds(struggleTime);
            
            
            if (fishSpSkillData!=null && !fishSpSkillData.End && fishSpSkillData.Type == SpKillType.Corrupt)
            {
                StopStrugglingReverseSpKill();
            }
            
            
            executeTime -= struggleTime;
            struggleing = false;
            struggleTime = UnityEngine.Random.Range(_event.PerformanceParam[4], _event.PerformanceParam[5]);

            dashSpeedPercentInc = _event.PerformanceParam[1];
            fishingBehavior?.CloseBaitDoTween();
            fishingData.FishSkillPerformSpeed = fishingData.FishSkillIncPerform;
            fishingData.FishSkillPerformBack = fishingData.FishSkillDecPerform;
            
            DOTween.To(() => fishingData.FishSkillPerformSpeed, x => fishingData.FishSkillPerformSpeed = x, 1f, struggleTime);
            DOTween.To(() => fishingData.FishSkillPerformBack, x => fishingData.FishSkillPerformBack = x, 1f, struggleTime);
            if (fishingBehavior?.FishBehaviour != null)
            {
                fishingBehavior?.FishBehaviour.PlaySwim01();
                float subStruggleTime = struggleTime / 2;
                fishingBehavior.FishBehaviour.transform.DOLocalMoveY(_event.PerformanceParam[6], subStruggleTime);
                yield return new WaitForSeconds(subStruggleTime);
                fishingBehavior.FishBehaviour.transform.DOLocalMoveY(0, subStruggleTime);
                yield return new WaitForSeconds(subStruggleTime);
            }
            else
            {
                yield return new WaitForSeconds(struggleTime);
            }
            executeTime -= struggleTime;
        }
    }

    private void SetFishStruggle()
    {
        fishingData.FishStruggle = GetFishStruggle();
    }

    private IEnumerator HPRecover(FishSkill _event)
    {
        // Heals SpSkillParams[0] of max health spread over ExecuteTime; 0.2 over 4 seconds is 5%
        // per second, ending early at full health or when replaced.
        float ExecuteTime = _event.ExecuteTime;
        float HPRecover = _event.SpSkillParams[0] / ExecuteTime;
        while (ExecuteTime>0 && _fishCurrentHealth<_fishMaxHealth && currentEvent == _event)
        {
            ExecuteTime -= Time.deltaTime;
            _fishCurrentHealth += _fishMaxHealth * HPRecover * Time.deltaTime;
            yield return null;
        }
    }
    private void SetComboZone()
    {
        // Zone = ComboZoneScale × min(1, (1 + resist) × (1 - distance term - height term)); with
        // terms 0.2 and 0.1, a scale of 0.3 gives 0.21.
        if (!isShowCombo)
        {
            ComboZone = 0;
        }
        else
        {
            //计算受鱼和拉力触发范围变化
            List<float> FishDistanceToZoneScaleParam = _tables.TbFishStatsConfig.FishDistanceToZoneScaleParam;
            float curVaule = (fishingBehavior.LineDistance + FishDistanceToZoneScaleParam[2]) * FishDistanceToZoneScaleParam[3];
            curVaule = Mathf.Clamp(curVaule, FishDistanceToZoneScaleParam[0], FishDistanceToZoneScaleParam[1]);
            float curVaule2 = Mathf.Clamp(_tables.TbFishStatsConfig.FishHeightToZoneScaleParam[2] * (fishingBehavior.FishAnimationRoot.position.y - fishingData.curFishData.UnderwaterOffset), _tables.TbFishStatsConfig.FishHeightToZoneScaleParam[0], _tables.TbFishStatsConfig.FishHeightToZoneScaleParam[1]);
            float val = 1 - curVaule - curVaule2;
            ComboZone = ComboZoneScale * Mathf.Min(1, (1 + FishComboScaleResist) * val);
        }

        FishingPanel_Advanced.Instance?.SetTensionBarScale(ComboZone);
    }
    //根据拉力修正鱼的速度
    private void SetFishSpeed()
    {
        // Reel factor = 1 / (tension × k + 1), clamped; tension 0.5 with k = 2 gives 0.5. It is
        // then scaled by the HP curve, the resists and the dash multiplier.
        float val = 1 / (_linePower * _tables.TbFishStatsConfig.ReelingToFishSpeedParam[2] + 1);
        val = Mathf.Clamp(val, _tables.TbFishStatsConfig.ReelingToFishSpeedParam[0], _tables.TbFishStatsConfig.ReelingToFishSpeedParam[1]);
        float val2 = fishingBehavior.GetSpeedHpCurveValue(_fishCurrentHealth / _fishMaxHealth);
        float _resist = (1 - FishSpeedResist) * (1 - FishEscapeSpeedResist);
        _fishSpeed = fishingData.FishSpeed * _resist * val2 * val * dashSpeedPercentInc;

        List<float> FishAnimSpeedParam = _tables.TbFishStatsConfig.FishAnimSpeedParam;
        FishAnimSpeed = FishAnimSpeedParam[2] + (fishingData.StrugglingPower + strugglingPowerInc) * FishAnimSpeedParam[3] + (fishingData.Speed + speedInc) * FishAnimSpeedParam[4];
        FishAnimSpeed = Mathf.Clamp(FishAnimSpeed, FishAnimSpeedParam[0], FishAnimSpeedParam[1]);
        fishingData.FishAnimSpeed = FishAnimSpeed;
        float val3 = _linePower * _tables.TbFishStatsConfig.ReelingToFishSpeedParam[3] + 1;
        _aniSpeed = FishAnimSpeed * fishingData.curFishData.AnimSpeed * val2 * val3 * dashSpeedPercentInc;
        
        // Struggle holds the animation speed at 1, and a full combo plays it 1.2 times faster.
        if (struggleing)
        {
            fishingBehavior?.SetFishAnimSpeed(1);
        }
        else if (curFishingStateName == FishingStateName.MaxCombo)
        {
            fishingBehavior?.SetFishAnimSpeed(_aniSpeed * 1.2f);
        }
        else
        {
            fishingBehavior?.SetFishAnimSpeed(_aniSpeed);
        }
    }
    private void OnViliganceIncChange()
    {
        List<float> VigilanceToSwimmingNearZ = _tables.TbFishStatsConfig.VigilanceToSwimmingNearZ;
        // Near and far swim distances grow with vigilance and shrink by 1 - FishDistanceResist.
        _nearDistance = (VigilanceToSwimmingNearZ[2] + (fishingData.Vigilance + viliganceInc) * VigilanceToSwimmingNearZ[3])*(1-FishDistanceResist);
        VigilanceToSwimmingNearZ = _tables.TbFishStatsConfig.VigilanceToSwimmingFarZ;
        _farDistance = (VigilanceToSwimmingNearZ[2] + (fishingData.Vigilance + viliganceInc) * VigilanceToSwimmingNearZ[3])*(1-FishDistanceResist);
    }
    private void DrawingHP(float a)
    {
        // Hit = lerp(MinDrawingHP, 1, tension) × (combo or max damage) × DamageMag[i] × (1 + card)
        // × (1 + event) × FishDamageMag; min 0.2 at tension 0.5 with max 50 gives 30 before the
        // other factors.
        DamageIntervalTime += Time.deltaTime;
        if (DamageIntervalTime >= fishingData.fishRodData.DamageInterval[curDamageIndex])
        {
            DamageIntervalTime -= fishingData.fishRodData.DamageInterval[curDamageIndex];
            float linePowerRatio = Mathf.Lerp(MinDrawingHP, 1, _linePower);
            // This local means full combo and hides the field of the same name; the field is read
            // below through this.
            bool jumpFish = _isCombo == 2;
            if (jumpFish)
            {
                linePowerRatio *= ComboDrawingHP;
                GContext.Publish(new VibrationData(HapticTypes.LightImpact));
            }
            else
            {
                linePowerRatio *= MaxDrawingHP;
            }
            linePowerRatio *= fishingData.fishRodData.DamageMag[curDamageIndex];
            linePowerRatio *= (1+ fishingData.CardDamageMag) * (1+ fishingData.EventFishDamageMag);
            linePowerRatio *= fishingData.FishDamageMag;

            // While the fish eats, hits are counted but not subtracted.
            if (curFishingStateName != FishingStateName.SpEating)
            {
                _fishCurrentHealth -= linePowerRatio;
            }

            // A non-negative UIEatHpPercent starts the eat sequence once health falls below it,
            // unless the fish is jumping. It returns before the interval index advances.
            if (!this.jumpFish && fishingData.UIEatHpPercent > -0.0001f)
            {
                if (_fishCurrentHealth / _fishMaxHealth < fishingData.UIEatHpPercent - 0.0001f)
                {
                    FishingPanel_Advanced.Instance?.ShowFishInfo((int) linePowerRatio,
                        fishingData.fishRodData.DamageInterval[curDamageIndex],
                        _fishCurrentHealth / _fishMaxHealth, jumpFish);
                    
                    if(!isEat && curFishingStateName != FishingStateName.UIEating && curFishingStateName != FishingStateName.SpEating)
                    {
                        isEat = true;
                        StartSpEatFish((_fishCurrentHealth/_fishMaxHealth)>0.001f);
                    }
                    
                    return;
                }
            }

            curDamageIndex += 1;
            if (curDamageIndex>=fishingData.fishRodData.DamageInterval.Count)
                curDamageIndex = 0;
            
            // Health plus this hit is the health before the hit, so the catch lands on the tick
            // after health was already at or under 0.001.
            if (_fishCurrentHealth + linePowerRatio < 0.001f)
            {
                StopAllCoroutines();
                fishingData.IsCatchingFish = true;
                OnFishingIsOver();
                fishingBehavior?.SetCatchStatus();
                return;
            }
            else
            {
                FishingPanel_Advanced.Instance?.ShowFishInfo((int) linePowerRatio,
                    fishingData.fishRodData.DamageInterval[curDamageIndex], _fishCurrentHealth / _fishMaxHealth,
                    jumpFish);
            }

            // No new skills are picked once an escape has started.
            if (escapeFishStart) return;
            // The scan runs only when health dropped below the last threshold or time passed the
            // last delay. Matching raises both marks, so the same event cannot fire again.
            if (_fishCurrentHealth / _fishMaxHealth < _lastHealth || AllDamageTime > _lastHealthTime)
            {
                FishSkill _event = null;
                for (int i = _fishHPEventList.Count-1; i >= 0; i--)
                {
                    FishHPEvent fishHPEvent = _fishHPEventList[i];
                    if ((fishHPEvent.HPPercent > 0 && fishHPEvent.HPPercent < _lastHealth && fishHPEvent.HPPercent >= _fishCurrentHealth / _fishMaxHealth) 
                        || (fishHPEvent.MaxDelay>0 && AllDamageTime >= fishHPEvent.MaxDelay && _lastHealthTime<fishHPEvent.MaxDelay))
                    {
                        _event = fishHPEvent.fishSkill;
                        if (fishHPEvent.HPPercent > 0 && _lastHealth > fishHPEvent.HPPercent)
                        {
                            _lastHealth = fishHPEvent.HPPercent;
                        }
                        if (fishHPEvent.MaxDelay > 0 && _lastHealthTime<fishHPEvent.MaxDelay)
                        {
                            _lastHealthTime = fishHPEvent.MaxDelay;
                        }
                        break;
                    }
                }
                if (_event != null)
                {
                    StopSkill();
                    currentEvent = _event;
                    nextEvent = _event;
                    DOTween.Kill("FishHPEventType", false);
                    TriggerFishHpEvent(_event);
                }
            }
        }
    }

    private IEnumerator UIEatFish(bool UIpre)
    {
        // Sequence: the fish swims in (or snaps in), the eat animation plays, the skill stops, and
        // the animator is paused for UIEatExitTime. Then the drawing animations reset, tension
        // returns to 0.5, and after the protection time combo may unlock.
        FishingPanel_Advanced.Instance?.CloseMaxComboTip();
        
        if (UIpre)
        {
            yield return StartCoroutine(fishingBehavior.UIPreSwim());

            ChangeFishingState(FishingStateName.UIEating);

            //等待鱼进来
            yield return new WaitForSeconds(fishingData.fishingBehaviorConf.bigFishEatTime);
        }
        else
        {
            fishingBehavior.UIPreSwimB();
            ChangeFishingState(FishingStateName.UIEating);
        }

        //UI鱼动画播放
        fishingBehavior.PlayEatEndAni();


        isEat = false;
        
        GContext.Publish(new LoadFishListEvent());
        
        StopSkill();
        
        fishingBehavior.fishAnimator.enabled = false;

        FishingPanel_Advanced.Instance?.UIEatFish();
        
        yield return new WaitForSeconds(fishingData.fishingBehaviorConf.UIEatExitTime);
        
        fishingBehavior.fishAnimator.enabled = true;

        fishingBehavior.fishAnimator.SetBool("_drawing01", false);
        fishingBehavior.fishAnimator.SetBool("_drawing02", false);
        fishingBehavior.fishAnimator.SetTrigger("_drawing0"+ fishingData.curFishData.ShowAnimation);
        fishingBehavior.fishAnimator.SetTrigger("_drawing");
        
        _linePower = 0.5f;


        yield return new WaitForSeconds(fishingData.fishingBehaviorConf.UIEatEndTime);

        GContext.Publish(ERightState.Drawing);

        _linePower = 0.5f;
        // A slightly negative interval makes the first hit after eating come a little later.
        DamageIntervalTime = -0.1f;

        ChangeFishingState();

        FishingPanel_Advanced.Instance?.UIEatFishEnd();

        PlayNewItem();
        UpdateComboMultiplayer();

        yield return new WaitForSeconds(damageProtectionTime);

        SetShowCombo();
        OnCombo1();

    }

    private void StartSpEatFish(bool UIpre)
    {
        // Time-based skills count again from the start of eating.
        AllDamageTime = 0;
        StartCoroutine(UIEatFish(UIpre));
    }

    public void OnEatEnd(OnEatEndEvent onEatEndEvent)
    {
        // External end of eating: StopAllCoroutines ends UIEatFish and the shake loops, then
        // drawing resumes with tension and combo reset.
        AllDamageTime = 0;
        StopAllCoroutines();
        fishingData.IsDrawing = true;
        
        _linePower = 0.5f;
        
        _curComboMultiplayer = 0;
        _comboMultiplayer = 0;
        _isCombo = 0;
        
        DamageIntervalTime = 0f;
        ChangeFishingState();
        FishingPanel_Advanced.Instance?.OnEatEnd();

        PlayNewItem();

        fishingBehavior.fishAnimator.enabled = true;
    }


    void PlayNewItem()
    {
        fishingBehavior?.PlayNewItem();
    }

    private void ChangeFishingState(FishingStateName fishingStateName = FishingStateName.Move)
    {
        // Does nothing when the name is unchanged. Only MaxCombo has its own state class; Jump,
        // Escape, UIEating and the others use FishingStateMove, and the name is kept in
        // curFishingStateName.
        if (curFishingStateName == fishingStateName) return;
        curFishingState?.OutState();
        curFishingStateName = fishingStateName;
        if (fishingStateName == FishingStateName.MaxCombo)
        {
            curFishingState = new FishingStateMaxCombo();
        }
        else
        {
            curFishingState = new FishingStateMove();
        }
        curFishingState.InState(fishingBehavior,fishingData);
    }

    private void OnDisable()
    {
        // Sounds are stopped and returned to the pool before their clips are released.
        StopSoundCombo();
        StopRodAudio();
        StopNotReeling();
        StopDrawingSplash();
        AudioRelease();
    }
    
    private void OnDestroy()
    {
        // Disposes the subscriptions and stops every coroutine started on this component.
        disposables?.Dispose();
        _comboDisposable?.Dispose();
        _hpcoroutine = null;
        StopAllCoroutines();
    }
}
