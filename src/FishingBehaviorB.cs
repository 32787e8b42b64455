/*
 * Drives one fishing round: it casts the bait with DOTween, waits a configured time for a bite,
 * spends energy, steers the hooked fish along random or dash paths each frame, reels it in, and
 * plays the pull-out or an optional sequence in which a larger fish swallows the catch. Models,
 * rods, gloves and effects are loaded through Addressables and kept in fields or in _effectDic,
 * and most of them are released again in OnDestroy. Init must run first, because it resolves
 * fishingData, fishingBehaviorConf and _tables and subscribes the cancel, recast and hand events.
 * InitFishRodAsync must then supply RodBehaviour and fishingRodAnimator, which many animation
 * calls use without null checks. The hooked fish lives on the _fish transform and is moved by
 * SimulateFish, SetCatchStatus and the eat timers through the shared _strugglePoint, timer and
 * moveTimer fields, while LateUpdate redraws the line from the rod to the bait or fish mouth every
 * frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using asap.core;
using cfg;
using DG.Tweening;
using Game;
using GameCore;
using Newtonsoft.Json;
using RootMotion;
using UniRx;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.Events;
using UnityEngine.UI;
using Random = UnityEngine.Random;

/// <summary>
/// A high execution order makes Unity run this component's Update and LateUpdate after scripts with
/// lower order values, so the line drawn in LateUpdate uses positions those scripts already set
/// this frame.
/// </summary>
[DefaultExecutionOrder(10000)]
public class FishingBehaviorB : MonoBehaviour
{
    /// <summary>
    /// Config tables resolved in Init; the dash, rod skin, energy, eat-fish and scale lookups all
    /// read from it, so none of those paths may run before Init.
    /// </summary>
    private Tables _tables;
    
    
    [Header("RELATED OBJECT SETTINGS")]
    [SerializeField]
    private GameObject _bait;
    /// <summary>
    /// Instance of the "BaitRoot" asset created under _bait by LoadBait and released with
    /// ReleaseInstance in OnDestroy.
    /// </summary>
    private GameObject baitAB;

    [SerializeField]
    private GameObject _fish;

    public GameObject GetBait => _bait;
    public GameObject GetFish => _fish;
    [HideInInspector]
    public Transform FishAnimationRoot;
    public FishCome fishCome;
    [HideInInspector]
    public Transform FishComeAnimationRoot;
    private Vector3 _baitFowardDirection;

    [Header("FISHINGROD SETTINGS")]
    public Animator _cameraAnimator;
    public Animator cameraAnimator => _cameraAnimator;

    /// <summary>
    /// Integer form of the equipped rod's type, written to the camera animator's "_rodtype"
    /// parameter in InitFishRodAsync and again in OnEnable, so a re-enabled animator gets the value
    /// back.
    /// </summary>
    private int rodType;
    [SerializeField]
    private GameObject _fishingRodHandle;
    public Animator rodHandleAni;

    // The target position to lift the bait to.
    private Vector3 _targetPos;

    // Fishing rod animator.
    [HideInInspector]
    public Animator fishingRodAnimator;

    // fish animator.
    [HideInInspector]
    public Animator fishAnimator;

    /// <summary>
    /// Fish component of the hooked-fish model instantiated under _fish's FishAnimationRoot; it
    /// stays null until an async load finishes, so most users check it, and it is destroyed and
    /// nulled before each new load.
    /// </summary>
    [HideInInspector]
    public Fish FishBehaviour;
    /// <summary>
    /// fish_whitemarli_P合批材质
    /// </summary>
    private Material F_whitemarli_P;
    /// <summary>
    /// Visibility requested by the last LoadFish call, kept so the deferred replacement load shows
    /// or hides its model the same way.
    /// </summary>
    private bool isShowFish;
    [HideInInspector]
    public Fish FishSwimBehaviour;

    public float fishSwimAreaZFar => _fishSwimAreaZFar;
    public float fishSwimAreaZNear => _fishSwimAreaZNear;
    public Vector3 image_extra_pos { get; set; }

    [HideInInspector]
    public Rod RodBehaviour;
    /// <summary>
    /// Prefab handle of the current rod skin, released when a new rod loads and in OnDestroy.
    /// </summary>
    private GameObject rodPrefab;

    [Header("FISHING LINE SETTINGS")]
    [Tooltip("_lineResolution:The length of the line section depends on the distance. X = close, Y = far")]
    [SerializeField]
    private Vector2 _lineResolution;
    [SerializeField]
    private Transform _lineStartPos;
    [SerializeField]
    private Vector2 _lineStartOffsetScreen = new Vector2(0.3f, 1.5f);
    [SerializeField]
    private float _lineMoveTimer = 1f;

    [Space(10)]
    [SerializeField]
    private float _cameraMaxAngel = 11f;
    [SerializeField]
    private float _cameraMaxAngelOffset = 15f;

    [Space(10)]
    [SerializeField]
    private float _waterHeight = -2.7f;

    private FishingBehaviorConf fishingBehaviorConf;
    private HandController HandController;
    /// <summary>
    /// Glove instance; the previous one is released before a new one loads and again in OnDestroy.
    /// </summary>
    private GameObject handAB;

    /// <summary>
    /// Straight distance from the line start to the bait or mouth times the global LineLengthParam,
    /// refreshed every LateUpdate while a rod exists.
    /// </summary>
    public float LineDistance { get; private set; }
    /// <summary>
    /// Effect instances keyed by their Addressables address; LoadEffect creates each address once
    /// and afterwards only moves and toggles it, and OnDestroy releases every entry.
    /// </summary>
    private Dictionary<string, GameObject> _effectDic = new Dictionary<string, GameObject>();

    private bool _isReeling;
    private int Count = 20;

    /// <summary>
    /// Sag strength for the line; Update ramps the current value from 0 up to its negation and then
    /// down to this value, which bends the line downward.
    /// </summary>
    private float _simulateGravityOnLine = -0.7f;

    private float _currentGravityOnLine;

    // Timer for gravity experiments.
    private float _gravityonLineTimer;

    // Final position of the fishing line.
    private Vector3 _endLinePos;

    [Space(10)]
    private bool _isChangelineStartPos;
    // Override the start position of the line.
    public bool IsChangelineStartPos { set { _isChangelineStartPos = value; } }

    /// <summary>
    /// True from the moment the bait is released until StartDrawing or PrepareFishing; it keeps the
    /// AddLinePos sampling loop alive and lets Update animate the line's sag.
    /// </summary>
    private bool _isCastLine;
    private bool _isFishComeOutWater;
    [HideInInspector]
    public GameObject _curFishEffect;
    protected CompositeDisposable disposables = new CompositeDisposable();
    /// <summary>
    /// Swim area defaults, overwritten in Init from fishingData; the area is a trapezoid in X and Z
    /// whose half-width changes linearly from the X near value at the near Z to the X far value at
    /// the far Z.
    /// </summary>
    private float _fishSwimAreaZFar = 75f;
    private float _fishSwimAreaZNear = 15f;
    private float _fishSwimAreaXFar = 17.5f;
    private float _fishSwimAreaXNear = 5f;
    /// <summary>
    /// In GeneratePoint the random X window reaches this fraction times twice the half-width on
    /// each side of the current X, so 0.5 allows a full half-width either way before clamping to
    /// the area.
    /// </summary>
    public float XAxisMaxProportion = 0.5f;

    [HideInInspector]
    public GameObject fx_fishing_splashloop;
    [HideInInspector]
    public GameObject fx_fishing_splashwaveloop;
    [HideInInspector]
    public GameObject fx_fishing_splashloopreeling;
    [HideInInspector]
    public GameObject fx_fishing_jumpout;
    [HideInInspector]
    public GameObject fx_fishing_jumpinto;
    [HideInInspector]
    public GameObject fx_fishing_splashinto;

    /// <summary>
    /// Water-drop instance, renamed to its address so FxWaterDrop can tell whether the next request
    /// can reuse it.
    /// </summary>
    private GameObject fxWaterDrop;
    /// <summary>
    /// Collectible item config of the current fish, kept for PlayCollectingEffect.
    /// </summary>
    private DropAfterDrop dropAfterDrop;
    private Transform dropAfterDropParent;
    private GameObject collectingEffect;

    /// <summary>
    /// Loaded prefab handles of the two fish models, released when their instances are replaced or
    /// destroyed.
    /// </summary>
    private GameObject FishPrefab;
    private GameObject FishSwimPrefab;
    public GameObject fx_fishbosscome;
    /// <summary>
    /// Fish object captured before an await; compared with FishBehaviour afterwards to detect that
    /// the model was replaced in the meantime.
    /// </summary>
    private GameObject curFish;
    /// <summary>
    /// Path of the most recent fish request; an async load whose path no longer matches discards
    /// its result.
    /// </summary>
    private string currentFishPath;
    private string currentSwimFishPath;

    private FishingData fishingData;
    private CollectingData collectingData;

    /// <summary>
    /// Height of the fish model's fin above the _fish container, measured when the model loads;
    /// GetFishUnderwaterOffset subtracts it.
    /// </summary>
    private float FinUnderwaterOffset = 0;
    /// <summary>
    /// Handle of the running RodSpidleTime coroutine, kept so StartRodSpidleTime can stop it before
    /// starting another.
    /// </summary>
    private Coroutine spIdle;

    /// <summary>
    /// Set when AddLinePos records its first sample and cleared when that loop ends; while true
    /// DrawFishingLine builds the line from the flying samples instead of a sagging Bezier.
    /// </summary>
    private bool _isLineSin;
    /// <summary>
    /// Landing point of the cast; GetCurPos flies every line sample toward it, and BaitMove keeps
    /// it on the bait while it drifts.
    /// </summary>
    private Vector3 flyEndPosTrue;

    /// <summary>
    /// Set by EatenFishVanishedDelay during the eat sequence; while true GetMouthPos returns the
    /// large fish's root, so the line ends on the fish that swallowed the catch.
    /// </summary>
    private bool IsComeEact = false;
    /// <summary>
    /// Samples recorded by AddLinePos, oldest first, each remembering where the rod tip was when it
    /// was taken.
    /// </summary>
    private List<ParabolaHarmonicSimulation> vector3s = new List<ParabolaHarmonicSimulation>();
    /// <summary>
    /// Fish height at the previous JumpWater check; starting below the default water level means
    /// the first check above the surface counts as a jump out.
    /// </summary>
    private float OldFishPos = -3;
    private GameObject fx_fishing_water;
    private GameObject fxHeadFishSkill;
    private GameObject fxFishJumpWaterSkill;
    private GameObject fxFishStruggleSkill;
    private GameObject fxAppendFishSkill;
    /// <summary>
    /// Minimum accumulated frame time between two JumpWater surface checks.
    /// </summary>
    private float jumpoutMaxCD = 0.2f;
    private float jumpoutCD;
    private bool isJumping = false;
    /// <summary>
    /// Speed factor applied in the Jump state; PlayerJumpOutDelay sets it from the jump row, and
    /// PlayerJumpIntoDelay and PlayJump return it to 1.
    /// </summary>
    private float JumpDistance = 1;

    /// <summary>
    /// Seconds since SimulateFish last chose a target; other methods set it to 10 to force a new
    /// target on the next SimulateFish pass, because 10 plus any positive frame time exceeds every
    /// value the 5 to 10 second draw returns.
    /// </summary>
    private float timer = 1;
    /// <summary>
    /// Time spent in the current dash wind-up, counted by DashMove and compared against
    /// fishingData.DashStayTime.
    /// </summary>
    private float dashTime = 0;
    /// <summary>
    /// Distance covered on the current escape line; SimulateFishEscape divides it by distance to
    /// get the progress fraction.
    /// </summary>
    private float moveTimer;
    /// <summary>
    /// Z range in world units that SimulateFish and DashPoint pick targets from, clamped inside the
    /// swim area.
    /// </summary>
    private float _nearDistance = 1;
    private float _farDistance = 1;
    /// <summary>
    /// Current target the hooked fish swims toward, shared by SimulateFish, dashes, escapes,
    /// FishTurn and the eat sequence.
    /// </summary>
    private Vector3 _strugglePoint;
    private Vector3 _startPos;
    private Vector3 _curStartPos;
    /// <summary>
    /// Length of the current escape line or planned path, used as the divisor for progress.
    /// </summary>
    private float distance = 1;
    private float fishSpeed = 1;
    /// <summary>
    /// Path tween currently moving _fish; killed by CloseBaitDoTween whenever the fish must stop or
    /// re-plan.
    /// </summary>
    private Tweener baitDoTween;
    [HideInInspector]
    public bool NotMove = false;
    private bool isDashMove = false;

    
    /// <summary>
    /// True when the fish is at or beyond the far Z bound last computed by SimulateFish or
    /// SetBaitStartPos.
    /// </summary>
    public bool Far
    {
        get
        {
            return _fish.transform.position.z >= _farDistance;
        }
    }

    /// <summary>
    /// Returns the most precise point available: the mouth transform, else the model, else the bare
    /// _fish container while no model is loaded.
    /// </summary>
    public Vector3 GetFishPos()
    {
        if (FishBehaviour == null)
        {
            return _fish.transform.position;
        }

        if (FishBehaviour.mouthPos == null)
        {
            return FishBehaviour.transform.position;
        }

        return FishBehaviour.mouthPos.transform.position;
    }

    /// <summary>
    /// Called at the bite. The clamps leave both bounds unchanged, so a Z is drawn over the whole
    /// swim area and then the whole point is halved; with an area of 15 to 75 and a draw of 60, the
    /// target lies at Z 30 with its X halved as well. Setting timer to 10 makes the first
    /// SimulateFish pass plan a fresh path.
    /// </summary>
    private void SetBaitStartPos()
    {
        _nearDistance = _fishSwimAreaZNear;
        _nearDistance = Mathf.Clamp(_nearDistance, _fishSwimAreaZNear, _fishSwimAreaZFar);
        _farDistance = _fishSwimAreaZFar;
        _farDistance = Mathf.Clamp(_farDistance, _fishSwimAreaZNear, _fishSwimAreaZFar);
        _startPos = _fish.transform.position;
        _curStartPos = _startPos;
        float zDistance = Random.Range(_nearDistance, _farDistance);
        _strugglePoint = GeneratePoint(zDistance, 0);
        _strugglePoint /= 2;
        timer = 10f;
    }

    /// <summary>
    /// Escape after a lost fight: EscapeFish aims at Z z on the centre line, then the fish is
    /// tweened over one second to a point the fraction fishSpeed over distance along that line, and
    /// afterwards the model and both loop splashes are hidden. Lerp clamps the fraction, so with
    /// fishSpeed 3 and distance 30 the fish ends 10 percent of the way, while any fishSpeed above
    /// distance ends on the target.
    /// </summary>
    public async void OnFail(float z, float speed)
    {
        EscapeFish(z);
        Vector3 vect = Vector3.Lerp(_curStartPos, _strugglePoint, fishSpeed / distance);
        _fish.transform.DOMove(vect, 1);
        await Awaiters.Seconds(1f);
        GetFish.gameObject.SetActive(false);
        if (fx_fishing_splashloop != null)
        {
            fx_fishing_splashloop.gameObject.SetActive(false);
        }

        if (fx_fishing_splashwaveloop != null)
        {
            fx_fishing_splashwaveloop.gameObject.SetActive(false);
        }
    }
    

    /// <summary>
    /// Starts a straight escape from the current position; resetting moveTimer restarts
    /// SimulateFishEscape's progress, and the fish turns toward the new target.
    /// </summary>
    public void EscapeFish(float z)
    {
        moveTimer = 0;
        _strugglePoint.z = z;
        _strugglePoint.x = 0;
        _curStartPos = _fish.transform.position;

        distance = Vector3.Distance(_curStartPos, _strugglePoint);
        FishTurn();
    }

    /// <summary>
    /// moveTimer accumulates distance covered, so dividing by the path length gives progress; with
    /// distance 20 and speed 4 the end is reached after 5 seconds, and the fish stays at the last
    /// position applied below a fraction of 1.
    /// </summary>
    private void SimulateFishEscape(float fishSpeed)
    {
        moveTimer += Time.deltaTime * fishSpeed;
        if (moveTimer / distance < 1f)
        {
            _fish.transform.position = Vector3.Lerp(_curStartPos, _strugglePoint, moveTimer / distance);
            Debug.Log($"moveTimer / distance:{_strugglePoint}");
        }
    }

    /// <summary>
    /// Acts only while a path tween exists; besides stopping the fish it sets timer to 10 so the
    /// next SimulateFish pass plans a fresh path.
    /// </summary>
    public void CloseBaitDoTween()
    {
        if (baitDoTween != null)
        {
            baitDoTween.Kill();
            baitDoTween = null;
            timer = 10f;
        }
    }

    /// <summary>
    /// Picks the next dash and sets dashTime past DashStayTime, so the next DashMove call skips the
    /// wind-up and launches toward a dash point at once.
    /// </summary>
    public void DashStayTime()
    {
        SetFishDash();
        dashTime = fishingData.DashStayTime + 1f;
        timer = 10f;
    }

    /// <summary>
    /// Stores the chosen dash row in fishingData.DashStay, which decides whether SimulateFish
    /// dashes, and tells the model which skill animation to use.
    /// </summary>
    private void SetFishDash()
    {
        fishingData.DashStay = GetFishDash();
        if (FishBehaviour != null && fishingData.DashStay != null)
        {
            FishBehaviour.SetSkillInt(fishingData.DashStay.SkillIndex);
        }
    }

    /// <summary>
    /// Plays the struggle skill animation when the current fish data defines one and a model is
    /// loaded.
    /// </summary>
    public void SetStruggle()
    {
        if (FishBehaviour != null && fishingData.FishStruggle != null)
        {
            FishBehaviour.SetSkillInt(fishingData.FishStruggle.SkillIndex);
            FishBehaviour.SetTrigger("Skill");
        }
    }

    public void StartMoveFish()
    {
        timer = 10f;
    }

    /// <summary>
    /// Per-frame movement of the hooked fish in the Move, UIEating and Jump states. The normalized
    /// near and far inputs are mapped into the swim area's Z range; for an area of 15 to 75, near
    /// 0.2 gives 27 and far -0.5 gives 45, and both are clamped into the area. A new target is
    /// planned when the 5 to 10 second timer runs out or the fish comes within one unit of its
    /// target; between plans the DOTween path moves the fish.
    /// </summary>
    private void SimulateFish(float fishSpeed, float nearDistance, float farDistance)
    {
        this.fishSpeed = fishSpeed;
        if (NotMove)
        {
            CloseBaitDoTween();
            return;
        }

        _nearDistance = nearDistance * (_fishSwimAreaZFar - _fishSwimAreaZNear) + _fishSwimAreaZNear;
        _nearDistance = Mathf.Clamp(_nearDistance, _fishSwimAreaZNear, _fishSwimAreaZFar);
        _farDistance = farDistance * (_fishSwimAreaZFar - _fishSwimAreaZNear) + _fishSwimAreaZFar;
        _farDistance = Mathf.Clamp(_farDistance, _fishSwimAreaZNear, _fishSwimAreaZFar);

        timer += Time.deltaTime;
        moveTimer += Time.deltaTime * fishSpeed;
        if (timer > Random.Range(5f, 10f) || Vector3.Distance(_fish.transform.position,_strugglePoint) < 1f)
        {
            CloseBaitDoTween();
            
            // Local multiplier from PlayerData that scales the configured maximum escape Z and Y;
            // it shadows the fishingData field, so the field is reached through this.fishingData
            // below.
            var fishingData = GContext.container.Resolve<PlayerData>().GrtEscapeDistanceMag();
            if (this.fishingData.DashStay !=null)
            {
                // During a dash wind-up DashMove returns false and the method leaves before timer
                // is reset, so the re-plan condition stays true and DashMove keeps counting on
                // every frame until the dash launches.
                var isTrue = DashMove();
                if (!isTrue)
                    return;
            }
            else {
                isDashMove = false;
                //用走直线
                float zDistance = Random.Range(_nearDistance, _farDistance);
                if (this.fishingData.MaxZEscape > 0.001f)
                {
                    zDistance = this.fishingData.MaxZEscape * fishingData;
                }
                _strugglePoint = GeneratePoint(zDistance, _fish.transform.position.x);
            }

            timer = 0;
            moveTimer = 0;
            // Targets sit at swimming depth unless a maximum escape height is configured, which
            // overrides Y.
            _strugglePoint.y = GetFishUnderwaterOffset();
            if (this.fishingData.MaxYEscape > 0.001f)
            {
                _strugglePoint.y = this.fishingData.MaxYEscape * fishingData;
            }

            // With a configured escape Z the target is pushed at least to the far edge of the
            // area; when the fish is neither dashing nor jumping and is still more than 5 units
            // short, X becomes 0 so it swims straight out along the centre.
            if (this.fishingData.MaxZEscape > 0.001f)
            {
                _strugglePoint.z = this.fishingData.MaxZEscape * fishingData;
                if (_strugglePoint.z < _fishSwimAreaZFar)
                {
                    _strugglePoint.z = _fishSwimAreaZFar;
                }
                if (this.fishingData.DashStayTime <=0 && !isJumping && _fish.transform.position.z < _strugglePoint.z - 5f)
                {
                    _strugglePoint.x = 0;
                }
            }
            // The path starts at the fish's X and Z but at swimming depth, and distance and the
            // facing turn are taken from that start.
            _curStartPos = _fish.transform.position;
            
            _curStartPos.y = GetFishUnderwaterOffset();
            distance = Vector3.Distance(_curStartPos, _strugglePoint);
            FishTurn();
            // Bends the path: the larger of the X and Z components of the move sets a random
            // amount up to a quarter of it, the midpoint's Z shifts by up to a quarter either way,
            // and the midpoint's X moves by that amount toward the centre line. For example,
            // midpoint X 6 and a move of 20 in Z with a draw of 0.1 give a fix of 2 and a midpoint
            // X of 4.
            Vector3 p = _strugglePoint - _curStartPos;
            Vector3 midPos = (_strugglePoint + _curStartPos) / 2f;

            float distanceFix;
            if (Math.Abs(p.x) > Math.Abs(p.z))
            {
                distanceFix = p.x * Random.Range(0f, 0.25f);
                midPos.z += p.x * Random.Range(-0.25f, 0.25f);
            }
            else
            {
                distanceFix = p.z * Random.Range(0f, 0.25f);
                midPos.z += p.z * Random.Range(-0.25f, 0.25f);
            }

            if (midPos.x * distanceFix > 0)
            {
                midPos.x -= distanceFix;
            }
            else
            {
                midPos.x += distanceFix;
            }
            
            // The path tween is speed based, so fishSpeed is units per second rather than a
            // duration. For the first GetTurnTime seconds the rotation tween from FishTurn turns
            // the fish; over the next 0.2 seconds the rotation blends (the factor reaches 1 at 0.2
            // s) toward facing away from the previous frame's position, and afterwards it snaps to
            // that facing each frame, the same convention FishTurn uses.
            float turnTime = 0;
            Vector3 fishPos = _fish.transform.position;
            Vector3[] things = new[] { _curStartPos,midPos, _strugglePoint};
            baitDoTween = _fish.transform.DOPath(things, fishSpeed, PathType.CatmullRom, PathMode.Full3D).SetSpeedBased(true).OnUpdate(() =>
            {
                if (turnTime> GetTurnTime() + 0.2f)
                {
                    var targetRotation = Quaternion.LookRotation(fishPos - _fish.transform.position);

                    _fish.transform.rotation = targetRotation;
                }else if (turnTime > GetTurnTime())
                {
                    var targetRotation = Quaternion.LookRotation(fishPos - _fish.transform.position);
                    // 渐变旋转，使用 Lerp 来逐步旋转
                    _fish.transform.rotation = Quaternion.Lerp(_fish.transform.rotation, targetRotation, (turnTime - GetTurnTime()) * 5f);
                }
                

                fishPos = _fish.transform.position;
                turnTime += Time.deltaTime;
            });
            // Dash paths decelerate with an OutCubic ease; ordinary moves keep constant speed.
            if (this.fishingData.DashStayTime > 0.001f)
            {
                baitDoTween.SetEase(Ease.OutCubic);
            }
            else
            {
                baitDoTween.SetEase(Ease.Linear);
            }
        }
    }

    /// <summary>
    /// Tells the panel whether the target lies at a lower X than the fish and turns the fish over
    /// GetTurnTime so its forward axis points from the target back toward the fish.
    /// </summary>
    public void FishTurn()
    {
        FishingPanel_Advanced.Instance?.SetFishIconDir(_fish.transform.position.x>_strugglePoint.x);
        var targetRotation = Quaternion.LookRotation(_fish.transform.position - _strugglePoint);
        _fish.transform.DORotateQuaternion(targetRotation, GetTurnTime());
    }

    /// <summary>
    /// Returns a point at height 0 and Z z whose X stays inside the swim area's half-width at that
    /// Z. With the default area (X 5 to 17.5, Z 15 to 75) and z 45 the half-width is 11.25; from
    /// curX 4 the window is -7.25 to 15.25, clamped to -7.25 to 11.25, and X is drawn from it.
    /// </summary>
    private Vector3 GeneratePoint(float z, float curX)
    {
        float bottomHalfLength = ((_fishSwimAreaXNear - _fishSwimAreaXFar) / (_fishSwimAreaZNear - _fishSwimAreaZFar) * (z - _fishSwimAreaZFar) + _fishSwimAreaXFar);
        float min = curX - bottomHalfLength * XAxisMaxProportion * 2;
        float max = curX + bottomHalfLength * XAxisMaxProportion * 2;
        if (min < -bottomHalfLength)
        {
            min = -bottomHalfLength;
        }

        if (max > bottomHalfLength)
        {
            max = bottomHalfLength;
        }
        float x = Random.Range(min, max);
        return new Vector3(x, 0, z);
    }
    /// <summary>
    /// One step of a dash. The first call of each dash starts the wind-up with enlarged splashes
    /// and the skill trigger; while dashTime is below DashStayTime it speeds the skill animation in
    /// proportion and returns false. When the wind-up ends it restores the splashes, keeps or drops
    /// the dash for next time, resets the skill speed, picks a dash point and returns true so
    /// SimulateFish builds a path to it.
    /// </summary>
    private bool DashMove()
    {
        // The reeling splash is hidden during the wind-up and shown again once the dash launches.
        fx_fishing_splashloopreeling.SetActive(false);

        if (!isDashMove)
        {
            isDashMove = true;
            StartSplashloopScale();
            FishBehaviour.SetTrigger("Skill");
        }

        dashTime += Time.deltaTime;
        if (dashTime < fishingData.DashStayTime)
        {
            fishingData.SetFishSkillPerformSpeed(dashTime / fishingData.DashStayTime);
            return false;
        }

        isDashMove = false;

        EndSplashloopScale();
        // A negative DashStayTime clears DashStay, so later plans fall back to straight moves;
        // otherwise another weighted dash is chosen for the next round.
        if (fishingData.DashStayTime < 0)
        {
            fishingData.DashStay = null;
        }
        else
        {
            SetFishDash();
        }

        if (FishBehaviour)
        {
            FishBehaviour.PlaySwim01();
        }
        
        // Skill speed drops to the reciprocal of FishSkillIncPerform (2 gives 0.5), and the tween
        // with id "FishSkillPerformSpeed" brings it back to 1 over 5 to 10 seconds; the id lets
        // other code find or stop it.
        fishingData.FishSkillPerformSpeed = 1 / fishingData.FishSkillIncPerform;
        DOTween.To(() => fishingData.FishSkillPerformSpeed, (x) => fishingData.FishSkillPerformSpeed = x, 1,
            Random.Range(5f, 10f)).SetId("FishSkillPerformSpeed");
        fishingData.FishSkillPerformBack = 1;
        dashTime = 0;
        _strugglePoint = DashPoint(_fish.transform.position.x);
        
        GContext.Publish(new EventFishingSound(SoundType.audio_fishing_dash, 0f, false));
        fx_fishing_splashloopreeling.SetActive(true);
        
        return true;
    }

    /// <summary>
    /// Chooses a dash row from the fish's animation types by weight. With a single type its row is
    /// looked up directly; types missing from the table are skipped, and a single usable row is
    /// returned without a draw. For the draw, an integer below the weight total is reduced by each
    /// weight in turn until it reaches zero or less; with weights 3 and 5, a draw of 4 goes to 1
    /// and then -4 and picks the second row.
    /// </summary>
    private FishDash GetFishDash()
    {
        List<int> FishAnimationType = fishingData.curFishData.AnimationTypeList;
        if (FishAnimationType.Count <= 1)
        {
            return _tables.TbFishDash.GetOrDefault(FishAnimationType[0]);
        }

        List<FishDash> fishDashes = new List<FishDash>();
        int WeightTotal = 0;
        foreach (var animationTypeID in FishAnimationType)
        {
            FishDash fishDash = _tables.TbFishDash.GetOrDefault(animationTypeID);
            if (fishDash == null)
            {
                continue;
            }
            fishDashes.Add(fishDash);
            WeightTotal+=fishDash.Weight;
        }
        if (fishDashes.Count ==1)
        {
            return fishDashes[0];
        }

        int num = Random.Range(0,WeightTotal);
        foreach (var things in fishDashes)
        {
            num -= things.Weight;
            if (num<=0)
            {
                return things;
            }
        }
        // With no usable rows the list is empty, the loop returns nothing and the error is logged
        // with a null result, which leaves SimulateFish doing straight moves.
        Debug.LogError("Not FishDash FishDataID =" + fishingData.curFishData.ID);
        return null;
    }

    /// <summary>
    /// Dash target: a random Z in the current range and an X thrown across the centre. The
    /// half-width is interpolated over the current near and far bounds; the reach is the fish's
    /// distance from the centre plus that half-width, scaled by a random fraction between
    /// NextPointNearDistance and NextPointFarDistance. From X 3 with half-width 10 the reach is 13,
    /// and a fraction of 0.6 moves the fish to 3 - 7.8 = -4.8; a fish at X 0 or left of centre
    /// moves right instead.
    /// </summary>
    private Vector3 DashPoint(float curX)
    {
        float zDistance = Random.Range(_nearDistance, _farDistance);
        float mF = (_fishSwimAreaXNear - _fishSwimAreaXFar) / (_nearDistance - _farDistance);
        float bottomHalfLength = (mF * (zDistance - _farDistance) + _fishSwimAreaXFar);

        float maxlength = Mathf.Abs(curX) + bottomHalfLength;
        float min = maxlength * fishingData.NextPointNearDistance;
        float max = maxlength * fishingData.NextPointFarDistance;
        maxlength = Random.Range(min, max);
        float xDistance = curX + maxlength;
        if (curX > 0)
        {
            xDistance = curX - maxlength;
        }

        return new Vector3(xDistance, 0, zDistance);
    }

    /// <summary>
    /// Enlarges both loop splashes to 1.5 times the fish's splash scale at once; DOKill first stops
    /// any scale tween still running, such as one from EndSplashloopScale, so it cannot overwrite
    /// the new size.
    /// </summary>
    public void StartSplashloopScale()
    {
        Vector3 scale = Vector3.one * fishingData.curFishData.SlashFxScale * 1.5f;
        if (fx_fishing_splashloop != null)
        {
            fx_fishing_splashloop.transform.DOKill();
            fx_fishing_splashloop.transform.localScale = scale;
        }

        if (fx_fishing_splashwaveloop != null)
        {
            fx_fishing_splashwaveloop.transform.DOKill();
            fx_fishing_splashwaveloop.transform.localScale = scale;
        }
    }

    /// <summary>
    /// Shrinks both loop splashes back to the fish's splash scale over one second after a dash.
    /// </summary>
    public void EndSplashloopScale()
    {
        Vector3 scale = Vector3.one * fishingData.curFishData.SlashFxScale;
        if (fx_fishing_splashloop != null)
        {
            fx_fishing_splashloop.transform.DOKill();
            fx_fishing_splashloop.transform.DOScale(scale, 1f).SetEase(Ease.Linear);
        }

        if (fx_fishing_splashwaveloop != null)
        {
            fx_fishing_splashwaveloop.transform.DOKill();
            fx_fishing_splashwaveloop.transform.DOScale(scale, 1f).SetEase(Ease.Linear);
        }
    }

    /// <summary>
    /// Runs when the bait lands. The waiting time is a random blend of the configured minimum and
    /// maximum, times the fish data's EnhancedWaitingTime, with a negative result raised to 0.01 s;
    /// the bait drifts in local Z to WaitingZ over that time while the waiting splash follows it on
    /// the water, and WaitForFishBite fires the bite when it ends.
    /// </summary>
    public void BaitMove()
    {
        flyEndPosTrue = _bait.transform.position;
        float enhancedWaitingTime = fishingData.EnhancedWaitingTime;
        var zDistance = WaitingZ();
        float waitingTimer = Mathf.Lerp(fishingBehaviorConf.waitingMinTime, fishingBehaviorConf.waitingMaxTime, Random.value)*enhancedWaitingTime;
        if (waitingTimer < 0)
        {
            waitingTimer = 0.01f;
        }
        GContext.Publish(new EventFishingSound(SoundType.audio_fishing_throwing_baitintowater, 0f, false));
        GContext.Publish(new EventFishingSound(SoundType.audio_fishing_waiting_fishgathering, 0f, false));
        StartCoroutine(PlayWaitingFx(waitingTimer));
        LoadEffect("fx_fishing_splashloopwaiting", true);
        // The indexer needs this entry already in the dictionary; InitEffect, called at the start
        // of CastBait, requests it so the async load has had the whole flight to finish.
        GameObject fishEffect = _effectDic["fx_fishing_splashloopwaiting"];
        // The bait has been reparented to this object, so local Z is measured along this object's
        // axis; updating flyEndPosTrue each step keeps the line end on the drifting bait.
        _bait.transform.DOLocalMoveZ(zDistance, waitingTimer).OnUpdate(() =>
        {
            flyEndPosTrue = _bait.transform.position;
            if (fishEffect)
            {
                Vector3 vector3 = _bait.transform.position;
                vector3.y = _waterHeight;
                fishEffect.transform.position = vector3;
            }
        });
        StartCoroutine(WaitForFishBite(waitingTimer));
    }

    /// <summary>
    /// Z at which the bait waits; with a fly distance of 40 and a waiting distance of 10 the bait
    /// drifts back to 30.
    /// </summary>
    public float WaitingZ()
    {
        return fishingBehaviorConf.flyDistance - fishingBehaviorConf.waitingDistance;
    }

    /// <summary>
    /// Shows the bite-warning splash at the waiting position 1.5 seconds before the bite, shifted
    /// by waitingPlay and never earlier than now; with a 4 second wait and waitingPlay 0.5 it
    /// appears after 3 seconds. If that effect is not loaded by then nothing is shown.
    /// </summary>
    IEnumerator PlayWaitingFx(float timer)
    {
        Vector3 vector3 = _bait.transform.position;
        vector3.y = _waterHeight;
        vector3.z = WaitingZ();
        float beginTime = timer - 1.5f + fishingBehaviorConf.waitingPlay;
        if (beginTime < 0)
        {
            beginTime = 0;
        }
        yield return new WaitForSeconds(beginTime);
        GameObject targetFx = _effectDic.ContainsKey("fx_fishing_splashwaiting") ? _effectDic["fx_fishing_splashwaiting"] : null;
        if (targetFx != null)
        {
            targetFx.transform.position = vector3;

            targetFx.gameObject.SetActive(true);
        }
    }
    
    /// <summary>
    /// Starts the waiting sound and a looping reel sound, fades the loop out when the wait ends,
    /// seeds the first target with SetBaitStartPos and then spends the bait, which leads to the
    /// bite.
    /// </summary>
    private IEnumerator WaitForFishBite(float timer)
    {
        EventFishingSound soundOne = new EventFishingSound(SoundType.audio_fishing_waiting, 0f, false);
        EventFishingSound soundTwo = new EventFishingSound(SoundType.ReelingAudio, 0f, true);
        GContext.Publish(soundOne);
        GContext.Publish(soundTwo);
        yield return new WaitForSeconds(timer);
        GContext.Publish(new FadeOutEvent(soundTwo.Sound, 0.5f));
        SetBaitStartPos();
        ConsumeBait();
    }

    /// <summary>
    /// The bite itself: the fish is placed under the bait, the draw button appears, the waiting
    /// splash stops and a vibration event is sent.
    /// </summary>
    private void WaitForFishBiteED()
    {
        WiattingForFish();
        
        if (FishingPanel_Advanced.Instance != null)
            FishingPanel_Advanced.Instance?.ShowDrawButton();
        SetEffectActive("fx_fishing_splashloopwaiting", false);
        GContext.Publish(new VibrationData(2));
    }

    /// <summary>
    /// Requests every effect the round uses, all hidden. LoadEffect is async, so uncached entries
    /// appear in _effectDic a little later; for effects already cached the call only hides and
    /// repositions them, which resets the round's visuals.
    /// </summary>
    private void InitEffect()
    {
        LoadEffect("fx_fishing_splashinto", false);
        LoadEffect("fx_fishing_splashloopwaiting", false);
        LoadEffect("fx_fishing_splashwaiting", false);
        LoadEffect("fx_fishing_splashwaveloop", false);
        LoadEffect("fx_fishing_splashloopreeling", false);
        LoadEffect("fx_fishing_splashpull", false);
        LoadEffect("fx_fishing_splashtip", false);
        LoadEffect("fx_fishing_jumpout", false);
        LoadEffect("fx_fishing_jumpinto", false);
        if (fx_fishing_splashloop != null)
            fx_fishing_splashloop.SetActive(false);
    }

    /// <summary>
    /// On the first enable fishingRodAnimator is still null and no idle loop starts;
    /// InitFishRodAsync starts it once the rod exists.
    /// </summary>
    private void OnEnable()
    {
        StartRodSpidleTime();
        cameraAnimator.SetInteger("_rodtype", rodType);
    }

    /// <summary>
    /// Setup that everything else depends on; call it once before any other method. It resolves the
    /// shared data, subscribes the cancel, recast, instance-request and hand events into
    /// disposables (the request handler writes this component into the event so the publisher gets
    /// a reference back), and reads the swim area lists as [near, far] and the camera angles.
    /// </summary>
    public void Init()
    {
        fishingData = GContext.container.Resolve<FishingData>();
        fishingBehaviorConf = fishingData.fishingBehaviorConf;
        collectingData = GContext.container.Resolve<CollectingData>();
        
        GContext.OnEvent<IsCancelledEvent>().Subscribe(e =>
        {
            IsCancelled();
        }).AddTo(disposables);
        GContext.OnEvent<IsRecastEvent>().Subscribe(e =>
        {
            IsRecast(e.isRecast);
        }).AddTo(disposables);   
        GContext.OnEvent<GetFishingBehaviorB>().Subscribe(e => { e.fishingBehavior = this; }).AddTo(disposables);
        GContext.OnEvent<ShowHandEvent>().Subscribe(OnEnableHand).AddTo(disposables);

        // The camera is looked up as a child named "Camera" under the camera animator's transform.
        var _cameraTransform = _cameraAnimator.transform.Find("Camera");
        fishingData.SetCamera(_cameraTransform);
        LoadBait();
        fishAnimator = _fish.transform.GetComponent<Animator>();
        FishAnimationRoot = _fish.transform.Find("FishAnimationRoot");
        FishComeAnimationRoot = fishCome.transform.Find("FishAnimationRoot");
        _tables = GContext.container.Resolve<Tables>();
        List < float > value = fishingData.SwimmingAreaX();
        List < float >  value2 = fishingData.SwimmingAreaZ();
        _fishSwimAreaXNear = value[0];
        _fishSwimAreaXFar = value[1];
        _fishSwimAreaZNear = value2[0];
        _fishSwimAreaZFar = value2[1];
        _cameraMaxAngel = ConvertTools.CalculateActualRotationAngle(fishingData.CameraMaxAngle());
        _cameraMaxAngelOffset = fishingData.FishMaxAngle();
        LoadHand();
        
        rodHandleAni = _fishingRodHandle.GetComponent<Animator>();
    }

    public void LoadHand()
    {
        GloveData gloveData = GContext.container.Resolve<PlayerFishData>().GetGloveData;
        InitRodHandAsync(gloveData);
    }

    /// <summary>
    /// Replaces the glove model: the previous instance is released first, and after the async load
    /// the hand is bound to the rod's IK targets if a rod already exists; otherwise
    /// InitFishRodAsync binds it when the rod arrives, so either load may finish first.
    /// </summary>
    public async void InitRodHandAsync(GloveData gloveData)
    {
        var fbx = gloveData.Fbx;
        if (handAB != null)
        {
            Addressables.ReleaseInstance(handAB);
        }
        Debug.Log("InitRodHand" + fbx);
        
        handAB = await Addressables.InstantiateAsync(gloveData.Fbx, transform).Task;
        if (handAB != null)
        {
            HandController = handAB.GetComponent<HandController>();
            if (RodBehaviour != null)
            {
                HandController.SetHandTargets(RodBehaviour.RightHandTargets, RodBehaviour.LeftHandTargets, RodBehaviour.BodyTargets);
            }
        }
    }
    /// <summary>
    /// The bait model is instantiated without keeping its world placement, so it takes _bait's
    /// position and orientation.
    /// </summary>
    private async void LoadBait()
    {
        baitAB = await Addressables.InstantiateAsync("BaitRoot", _bait.transform,false).Task;
        // 重置transform，以便在复用时重新定位
        baitAB.transform.localPosition = Vector3.zero;
        baitAB.transform.localRotation = Quaternion.identity;
        baitAB.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Samples the configured speed-to-HP curve at key.
    /// </summary>
    public float GetSpeedHpCurveValue(float key)
    {
        return fishingBehaviorConf.speedHpCurve.Evaluate(key);
    }

    /// <summary>
    /// Computes the rod handle's forward direction turned 90 degrees to the left around world up,
    /// and records the camera's rotation at the start of fishing.
    /// </summary>
    public void OnFishingEnable()
    {
        _baitFowardDirection = _fishingRodHandle.transform.forward;
        _baitFowardDirection = Quaternion.AngleAxis(-90f, Vector3.up) * _baitFowardDirection;
        camStartRotation = fishingData.mainCamera.rotation;
    }

    public bool CameraToFish { get; set; }
    private Quaternion camStartRotation;

    /// <summary>
    /// Debug replacement of the hooked fish. The current model is hidden, its attached item
    /// released, its prefab handle released and the object destroyed; after the new prefab loads,
    /// it is dropped if another request changed currentFishPath or already created a fish, so the
    /// latest request wins. The model is posed in Idle01 at time 0 before the mouth is measured,
    /// then the animator child is shifted by the mouth's local position with X and Y negated and Z
    /// kept.
    /// </summary>
    public async void GMInitFishAsync(string path, float scale)
    {
        currentFishPath = path;
        if (FishBehaviour != null)
        {
            FishBehaviour.gameObject.SetActive(false);
            if (FishBehaviour.modeGo)
            {
                Addressables.ReleaseInstance(FishBehaviour.modeGo);
            }

            Addressables.Release(FishPrefab);
            DestroyImmediate(FishBehaviour.gameObject);
            FishBehaviour = null;
        }

        Transform parent = _fish.transform.Find("FishAnimationRoot");
        GameObject prefab = await Addressables.LoadAssetAsync<GameObject>(path).Task;
        if (prefab != null)
        {
            if (currentFishPath!=path || FishBehaviour != null)
            {
                Addressables.Release(prefab);
                return;
            }
            GameObject obj = GameObject.Instantiate(prefab, parent);
            if (obj == null)
            {
                return;
            }

            obj.transform.localPosition = Vector3.zero;
            FishPrefab = prefab;
            FishBehaviour = obj.GetComponent<Fish>();
            FishBehaviour.transform.localScale = Vector3.one * scale;
            Vector3 vector3 = Vector3.zero;
            //определять положение рта рыбы
            if (FishBehaviour.mouthPos != null)
            {
                FishBehaviour.animator.Play("Idle01", 0, 0);
                vector3 = -FishBehaviour.animator.transform.InverseTransformPoint(FishBehaviour.mouthPos.position);
                vector3.z = -vector3.z;
            }

            FishBehaviour.animator.transform.localPosition = vector3;
            FishBehaviour.transform.localRotation = Quaternion.identity;
            GContext.Publish(new FishRotateEvent(0f, 1));
        }
    }
    
    /// <summary>
    /// Replaces the hooked fish with the model at path: the old one is torn down at once and the
    /// new one loads in the background; with isShow the three-second replacement check is armed in
    /// case the load produced nothing.
    /// </summary>
    public void InitFishAsync(string path, float scale, bool isShow,DropAfterDrop dropAfterDrop = null)
    {
        currentFishPath = path;
        if (FishBehaviour != null)
        {
            FishBehaviour.gameObject.SetActive(false);
            if (FishBehaviour.modeGo)
            {
                Addressables.ReleaseInstance(FishBehaviour.modeGo);
            }

            Addressables.Release(FishPrefab);
            DestroyImmediate(FishBehaviour.gameObject);
            FishBehaviour = null;
        }

        LoadFish(path, scale, isShow,true,dropAfterDrop);

        if (isShow)
        {
            ShowDefaultFish();
        }
    }
    

    /// <summary>
    /// Releases the large fish, its prefab and the boss-approach effect; clearing
    /// currentSwimFishPath makes the next InitSwimFishAsync reload even the same path.
    /// </summary>
    public void DestroySwimFish()
    {
        if (FishSwimBehaviour != null)
        {
            FishSwimBehaviour.gameObject.SetActive(false);
            Addressables.Release(FishSwimPrefab);
            DestroyImmediate(FishSwimBehaviour.gameObject);
            FishSwimBehaviour = null;
        }

        currentSwimFishPath = null;

        if (fx_fishbosscome != null)
        {
            Addressables.ReleaseInstance(fx_fishbosscome);
            DestroyImmediate(fx_fishbosscome);
            fx_fishbosscome = null;
        }
    }

    //External need to void DestroySwimFish
    public async void InitSwimFishAsync(FishData swimFishData)
    {
        // Without fishCome there is nowhere to place the large fish, so nothing loads.
        if (fishCome == null)
        {
            return;
        }

        // Loads the large fish only when its path changes; a later call with another path during
        // the await makes this one release its prefab and stop. The instance stays hidden until
        // StartDrawing or UIPreSwim shows it, its mouth offset is applied like the hooked fish's,
        // and its animation speed and the approach effect's scale come from the fish data.
        string path = swimFishData.Fbx;
        float scale = swimFishData.CruiseScale;
        if (currentSwimFishPath != path)
        {
            currentSwimFishPath = path;
            if (FishSwimBehaviour != null)
            {
                FishSwimBehaviour.gameObject.SetActive(false);

                Addressables.ReleaseInstance(fx_fishbosscome);
                Addressables.Release(FishSwimPrefab);
                DestroyImmediate(FishSwimBehaviour.gameObject);
                FishSwimBehaviour = null;
                fx_fishbosscome = null;
            }

            Transform parent = fishCome.transform.Find("FishAnimationRoot");
            GameObject prefab = await Addressables.LoadAssetAsync<GameObject>(path).Task;
            if (prefab != null)
            {
                if (currentSwimFishPath!=path)
                {
                    Addressables.Release(prefab);
                    return;
                }
                GameObject obj = GameObject.Instantiate(prefab, parent);
                if (obj == null)
                {
                    return;
                }

                obj.SetActive(false);
                obj.transform.localPosition = Vector3.zero;
                FishSwimPrefab = prefab;
                FishSwimBehaviour = obj.GetComponent<Fish>();
                Vector3 vector3 = Vector3.zero;
                //определять положение рта рыбы
                if (FishSwimBehaviour.mouthPos != null)
                {
                    vector3 = -FishSwimBehaviour.animator.transform.InverseTransformPoint(FishSwimBehaviour.mouthPos.position);
                    vector3.z = -vector3.z;
                }

                FishSwimBehaviour.animator.transform.localPosition = vector3;
                FishSwimBehaviour.transform.localRotation = Quaternion.identity;
                FishSwimBehaviour.transform.localScale = Vector3.one * scale;
                
                FishSwimBehaviour.FishAnimSpeed = swimFishData.AnimSpeed;
                fishCome.animator.speed = swimFishData.AnimSpeed;

                fx_fishbosscome = await Addressables.InstantiateAsync("fx_fishing_fishbosscome", transform).Task;
                
                if (fx_fishbosscome)
                {
                    fx_fishbosscome.transform.localScale = Vector3.one * swimFishData.SlashFxScale;
                    fx_fishbosscome.SetActive(false);
                }

                // Vertical placement: the underwater offset of fishingData.swimFishData minus the
                // fin's height above fishCome, so the fin rather than the pivot ends at the
                // offset; with an offset of -1 and the fin 0.4 above, fishCome is set to -1.4.
                float v = fishingData.swimFishData.UnderwaterOffset;
                if (FishSwimBehaviour != null&& FishSwimBehaviour.Fin!=null)
                {
                    v-= FishSwimBehaviour.Fin.position.y - fishCome.transform.position.y;
                }

                fishCome.SetPosY(v);
            }
        }
    }
    
    /// <summary>
    /// Loads and installs the hooked-fish model. After the await the result is discarded if
    /// currentFishPath changed or a fish already exists. The model plays Swim01 before the mouth is
    /// measured, stays inactive while the mouth and fin offsets are applied, may get a collectible
    /// item on a bone, and is finally shown or hidden per isShow. If the prefab load gives nothing
    /// and showDefault is set, a replacement fish chosen by quality is loaded.
    /// </summary>
    private async void LoadFish(string path, float scale, bool isShow = true, bool showDefault = true,DropAfterDrop dropAfterDrop = null)
    {
        this.dropAfterDrop = dropAfterDrop;
        isShowFish = isShow;
        Transform parent = _fish.transform.Find("FishAnimationRoot");
        GameObject prefab = await Addressables.LoadAssetAsync<GameObject>(path).Task;
        if (prefab != null)
        {
            if (currentFishPath!=path || FishBehaviour != null)
            {
                Addressables.Release(prefab);
                return;
            }
            GameObject obj = GameObject.Instantiate(prefab, parent);
            if (obj == null)
            {
                return;
            }

            obj.transform.localPosition = Vector3.zero;
            FishPrefab = prefab;
            FishBehaviour = obj.GetComponent<Fish>();
            SetFishScale(scale);
            Vector3 vector3 = Vector3.zero;
            //определять положение рта рыбы
            if (FishBehaviour.mouthPos != null)
            {
                FishBehaviour.animator.Play("Swim01", 0, 0);
                vector3 = -FishBehaviour.animator.transform.InverseTransformPoint(FishBehaviour.mouthPos.position);
                vector3.z = -vector3.z;
            }

            obj.SetActive(false);
            FishBehaviour.animator.transform.localPosition = vector3;
            FishBehaviour.transform.localRotation = Quaternion.identity;

            // Subtracting the fin height in GetFishUnderwaterOffset puts the fin, not the pivot,
            // at the configured depth; with an offset of -0.5 and the fin 0.3 above, the container
            // is placed at -0.8.
            if (FishBehaviour.Fin != null)
            {
                FinUnderwaterOffset = FishBehaviour.Fin.position.y - _fish.transform.position.y;
                Vector3 v = _fish.transform.position;
                v.y = GetFishUnderwaterOffset();
                _fish.transform.position = v;
            }


            // The fish is captured in curFish before the await; if the model was replaced
            // meanwhile, the item instance is released instead of being attached to a stale bone.
            if (dropAfterDrop != null && dropAfterDrop.Bone != "None")
            {
                curFish = FishBehaviour?.gameObject;
                dropAfterDropParent = FishBehaviour.Find(dropAfterDrop.Bone);
                if (dropAfterDropParent != null)
                {
                    GameObject dad = await Addressables.InstantiateAsync(dropAfterDrop.Mode, null,false).Task;
                    if (FishBehaviour == null|| curFish == null|| curFish!= FishBehaviour?.gameObject)
                    {
                        Addressables.ReleaseInstance(dad);
                        return;
                    }

                    if (dad != null)
                    {
                        CollectingPropScale collectingPropScale =
                            _tables.TbCollectingPropScale[fishingData.curFishData.Quality];
                        // The item keeps its prefab's local rotation and position relative to the
                        // bone, and its scale is multiplied by the collecting scale for the fish's
                        // quality.
                        Vector3 local = dad.transform.localEulerAngles;
                        Vector3 local2 = dad.transform.localPosition;
                        dad.transform.SetParent(dropAfterDropParent);
                        dad.transform.localScale *= collectingPropScale.Scale;
                        dad.transform.localEulerAngles = local;
                        dad.transform.localPosition = local2;
                        FishBehaviour.modeGo = dad;
                    }

                    // The item's effect is loaded once per address into _effectDic, hidden, for
                    // PlayCollectingEffect to use later.
                    if (dropAfterDrop.Fx != "None" && !_effectDic.ContainsKey(dropAfterDrop.Fx))
                    {
                        GameObject dadfx = await Addressables.InstantiateAsync(dropAfterDrop.Fx, transform, true).Task;
                        if (dadfx != null)
                        {
                            dadfx.SetActive(false);
                            dadfx.transform.localPosition = Vector3.zero;
                            _effectDic.Add(dropAfterDrop.Fx, dadfx);
                        }
                    }
                }
            }

            FishBehaviour.gameObject.SetActive(isShowFish);

            // The loop splash is created once and reused by every later fish; only its visibility
            // and scale are updated here.
            if (fx_fishing_splashloop == null)
            {
                GameObject obj1 = await Addressables.InstantiateAsync("fx_fishing_splashloop", transform,false).Task;
                fx_fishing_splashloop = obj1;
            }

            if (fx_fishing_splashloop != null)
            {
                fx_fishing_splashloop.SetActive(isShowFish);
                fx_fishing_splashloop.transform.localScale = Vector3.one * fishingData.curFishData.SlashFxScale;
            }
            if (fx_fishing_splashwaveloop!=null)
            {
                fx_fishing_splashwaveloop.transform.localScale = Vector3.one * fishingData.curFishData.SlashFxScale;
            }
        }
        else if (showDefault)
        {
            // Falls back to a replacement model; that call passes showDefault false, so a failing
            // fallback does not start another.
            LoadFish();
        }
    }

    /// <summary>
    /// Has no effect while no model is loaded; LoadFish calls it before measuring the mouth and
    /// fin.
    /// </summary>
    public void SetFishScale(float fishScale)
    {
        if (FishBehaviour != null)
        {
            FishBehaviour.transform.localScale = Vector3.one * fishScale;
        }
    }

    /// <summary>
    /// Equips a rod. The rod type reaches the camera animator even when no skin exists; without a
    /// positive skin id or a table row the method stops and the current rod stays. Otherwise the
    /// new prefab is instantiated under "FishingRodHandle", the old rod object destroyed and the
    /// old prefab handle released, and the hand, IK, line and bait are reattached before
    /// PrepareFishing resets the casting flags.
    /// </summary>
    public async Task InitFishRodAsync(RodData fishRodData)
    {
        rodType = (int)fishRodData.Type;
        cameraAnimator.SetInteger("_rodtype", rodType);
        int rodSkinId = GContext.container.Resolve<PlayerFishData>().GetRodSkin(fishRodData.ID);
        if (rodSkinId <= 0)
        {
            return;
        }

        RodSkinData rodSkinData = _tables.TbRodSkinData.GetOrDefault(rodSkinId);
        if (rodSkinData == null)
        {
            return;
        }

        string path = rodSkinData.Fbx;
        float FishingScale = rodSkinData.FishingScale;
        GameObject prefab = await Addressables.LoadAssetAsync<GameObject>(path).Task;
        // The bait hangs under the old rod's Bait slot (see SetShowRod); moving it to this object
        // first keeps it from being destroyed with the old rod.
        _bait.transform.SetParent(transform);
        if (prefab != null)
        {
            if (rodPrefab)
            {
                Addressables.Release(rodPrefab);
            }

            rodPrefab = prefab;
            GameObject obj = GameObject.Instantiate(prefab, transform.Find("FishingRodHandle"));
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one * FishingScale;
            if (RodBehaviour != null)
            {
                DestroyImmediate(RodBehaviour.gameObject);
            }

            RodBehaviour = obj.GetComponent<Rod>();
            Debug.Log("RodBehaviour" + RodBehaviour);
            fishingRodAnimator = RodBehaviour.rod.GetComponent<Animator>();
            // Coroutines can only start on an active object, so the idle loop starts here only
            // when active and otherwise in OnEnable.
            if (gameObject.activeInHierarchy)
            {
                StartRodSpidleTime();
            }

            if (HandController != null)
            {
                HandController.SetHandTargets(RodBehaviour.RightHandTargets, RodBehaviour.LeftHandTargets, RodBehaviour.BodyTargets);
            }

            // IK stays off until StartDrawing fades it in.
            if (RodBehaviour.cCDIK != null)
            {
                RodBehaviour.cCDIK.enabled = false;
            }

            SetShowRod(true);
            PrepareFishing();
        }
    }
    
    /// <summary>
    /// Waits three seconds and, if no model has arrived by then, loads the quality-based
    /// replacement.
    /// </summary>
    private async void ShowDefaultFish()
    {
        if (FishBehaviour == null)
        {
            await Awaiters.Seconds(3f);
            if (FishBehaviour == null)
            {
                LoadFish();
            }
        }
    }

    /// <summary>
    /// Puts the hooked fish under the bait at swimming depth and lets SimulateFish move it again.
    /// </summary>
    private void WiattingForFish()
    {
        ShowDefaultFish();
        NotMove = false;
        Vector3 vector3 = _bait.transform.position;
        vector3.y = GetFishUnderwaterOffset();
        _fish.transform.position = vector3;
        LoadEffect("fx_fishing_splashtip", true);
        fishingRodAnimator.SetTrigger("_biting");
    }
    
    /// <summary>
    /// Cancel: the rod eases back to rest over rodFailResetTime, the recast and restart flags are
    /// cleared on all three animators, and then each gets the cancelled trigger.
    /// </summary>
    private void IsCancelled()
    {
        float rodFailResetTime = fishingBehaviorConf.rodFailResetTime;

        RodBehaviour.transform.DOLocalRotateQuaternion(Quaternion.identity, rodFailResetTime);
        RodBehaviour.transform.DOLocalMove(Vector3.zero, rodFailResetTime);

        fishingRodAnimator.SetBool("_recast", false);
        fishingRodAnimator.SetBool("_restart", false);
        rodHandleAni.SetBool("_recast", false);
        rodHandleAni.SetBool("_restart", false);
        _cameraAnimator.SetBool("_recast", false);
        _cameraAnimator.SetBool("_restart", false);
        fishingRodAnimator.SetTrigger("_cancelled");
        rodHandleAni.SetTrigger("_cancelled");
        _cameraAnimator.SetTrigger("_cancelled");
    }

    /// <summary>
    /// recasting or restart
    /// </summary>
    /// <param name="value"></param>
    private void IsRecast(bool value)
    {
        // False returns the rod, handle and camera to idle; true sends all three into the recast.
        // Both paths clear the throwing flags, stop the camera following the fish and release the
        // material loaded by MaterialChangeDelay.
        if (!value)
        {
            _cameraAnimator.SetTrigger("_restart");
            fishingRodAnimator.SetTrigger("_restart");
            rodHandleAni.SetTrigger("_restart");
            
            GContext.Publish(ERightState.Idle);
            rodHandleAni.SetBool("_drawing", false);
            rodHandleAni.SetTrigger("_idle");
        }
        else
        {
            fishingRodAnimator.SetTrigger("_recast");
            rodHandleAni.SetTrigger("_recast");
            GContext.Publish(ERightState.Throwing);
            _cameraAnimator.SetTrigger("_recast");
        }
        fishingRodAnimator.SetBool("_throwing", false);
        _cameraAnimator.SetBool("_throwing", false);
        CameraToFish = false;
        if (F_whitemarli_P)
        {
            Addressables.Release(F_whitemarli_P);
            F_whitemarli_P = null;
        }
    }

    /// <summary>
    /// Shows or hides the rod and line, but always reattaches the bait to the rod's Bait slot,
    /// turned 90 degrees about Z, and shows it; nothing happens while no rod is loaded.
    /// </summary>
    public void SetShowRod(bool isShowRod)
    {
        if (RodBehaviour != null)
        {
            if (RodBehaviour.rod != null)
            {
                ShowRod(isShowRod);
            }

            RodBehaviour.fishingLineRenderer.enabled = true;

            RodBehaviour.fishingLineRenderer.gameObject.SetActive(isShowRod);
            _bait.transform.SetParent(RodBehaviour.Bait);
            _bait.transform.localPosition = Vector3.zero;
            _bait.transform.localRotation = Quaternion.Euler(Vector3.forward*90);
            _bait.gameObject.SetActive(true);
        }
    }

    #region 物理

    /// <summary>
    /// Records line samples while the bait flies. Every 0.03 s during the first approachTime
    /// seconds (the flight time times fishApproachingZRatio) a sample starts at the current rod
    /// tip; with a 1 s flight and a ratio of 0.3 that is about 10 samples. Each step also stamps
    /// the current time on every sample so GetCurPos can place it, and the loop ends when
    /// _isCastLine is cleared.
    /// </summary>
    private async void AddLinePos()
    {
        float approachTime = fishingBehaviorConf.flyToWaterTime * fishingBehaviorConf.fishApproachingZRatio;
        float addTime = approachTime;
        float curTime = 0;
        vector3s.Clear();
        // Initial landing point on the centre line at the water surface; BaitMove later moves it
        // with the bait.
        flyEndPosTrue = new Vector3(0, _waterHeight, fishingBehaviorConf.flyDistance);
        float remainTime = approachTime + fishingBehaviorConf.flyToWaterTime;
        float step = 0.03f;
        while (_isCastLine)
        {
            float deltaTime = step;
            curTime += deltaTime;
            remainTime -= deltaTime;
            await Awaiters.Seconds(step);
            if (addTime > 0)
            {
                addTime -= deltaTime;
                _isLineSin = true;
                ParabolaHarmonicSimulation simulation = new ParabolaHarmonicSimulation();
                simulation.startPos = _lineStartPos.transform.position;
                simulation.starTime = curTime;
                simulation.allTime = approachTime;
                vector3s.Add(simulation);
            }

            for (int i = 0; i < vector3s.Count; i++)
            {
                vector3s[i].curTime = curTime;
            }
        }

        _isLineSin = false;
    }

    /// <summary>
    /// Position of one line sample. It flies like the bait from its start toward flyEndPosTrue, X
    /// and Y linearly and Z along flyForwardCurve, over flyToWaterTime, and then rests at the
    /// landing point; its start blends from the recorded tip position toward the current tip as
    /// approach time passes. With a 1 s flight, a sample 0.5 s old is halfway in X and Y.
    /// </summary>
    private Vector3 GetCurPos(ParabolaHarmonicSimulation data, out float zeroTime)
    {
        float starTime = data.starTime;
        float passedTime = data.curTime - starTime;
        zeroTime = passedTime / data.allTime;
        Vector3 startPos = Vector3.Lerp(data.startPos, _lineStartPos.transform.position, zeroTime);
        float progress = passedTime / fishingBehaviorConf.flyToWaterTime;
        Vector3 curPos = flyEndPosTrue;
        if (progress < 1f)
        {
            float x = Mathf.Lerp(startPos.x, flyEndPosTrue.x, progress);
            float y = Mathf.Lerp(startPos.y, flyEndPosTrue.y, progress);
            float forward = fishingBehaviorConf.flyForwardCurve.Evaluate(progress);
            float z = Mathf.Lerp(startPos.z, flyEndPosTrue.z, forward);
            curPos = new Vector3(x, y, z);
        }

        return curPos;
    }

    /// <summary>
    /// Sag animation during a cast: over the first 0.5 s the value rises from 0 to 0.7, an upward
    /// bow; over the next second it falls to -0.7, where Lerp's clamp holds it. At 1.0 s it is 0.
    /// </summary>
    private void Update()
    {
        if (_isCastLine)
        {
            _gravityonLineTimer += Time.deltaTime;
            if (_gravityonLineTimer < 0.5f)
            {
                _currentGravityOnLine = Mathf.Lerp(0, -_simulateGravityOnLine, _gravityonLineTimer / 0.5f);
            }
            else
            {
                _currentGravityOnLine = Mathf.Lerp(-_simulateGravityOnLine, _simulateGravityOnLine, (_gravityonLineTimer - 0.5f) / 1f);
            }
        }
    }

    private void LateUpdate()
    {
        DrawFishingLine();
    }

    //稳定重力并应用到线段上
    private void DrawFishingLine()
    {
        // No rod means no line renderer to write to.
        if (RodBehaviour == null)
        {
            return;
        }

        Vector3 baitPos = _bait.transform.position;
        //while fish bait reeling ,  light drag fish pos
        //拉扯效果通过控制baitpos到鱼上实现
        if (fishingData.IsCatchingFish || fishingData.IsDrawing||fishingData.IsShowRewardPanel)
        {
            baitPos = GetMouthPos();
        }

        // Line start pos is the top of hand
        if (!_isChangelineStartPos && RodBehaviour.TopLine != null)
            _lineStartPos.position = RodBehaviour.TopLine.position;
        Vector3 lineStartPos = _lineStartPos.position;

        float distance = Vector3.Distance(lineStartPos, baitPos);
        // _lineResolution.x:靠近速度快，远速慢
        // _lineResolution.y:靠近速度慢，远速块

        LineDistance = distance * _tables.TbGlobalConfig.LineLengthParam;
        // With a resolution of (0.5, 2) and 25.5 units, the segment length is 1.25 and the floor
        // gives 20 segments.
        int segmetCount = Mathf.FloorToInt(distance / CalculateSegmetLenght(distance, _lineResolution));
        var curpoints = new List<Vector3>();
        // While cast samples exist the line follows them instead: they are read newest first, so
        // the list runs from the rod tip outward, then smoothed, and their count replaces the
        // segment count.
        if (_isLineSin)
        {
            int count = vector3s.Count;
            for (int i = 1; i <= count; i++)
            {
                curpoints.Add(GetCurPos(vector3s[vector3s.Count - i], out var zeroTime));
            }

            curpoints = CalculateBezierPoint(curpoints);
            segmetCount = curpoints.Count;
        }

        if (segmetCount > 0)
        {
            Vector3[] linePositions;
            int useCount = 0;
            // Array layout: while the line start is attached to the rod, the array begins with
            // LineHole, EndLine and each LineList guide, and the line start sits at index
            // useCount; the free line follows, and the bait or mouth is the last entry. When
            // detached, the rod guides are dropped and the line start is index 0.
            if (_isChangelineStartPos)
            {
                linePositions = new Vector3[segmetCount];
                linePositions[0] = lineStartPos;
            }
            else
            {
                useCount = RodBehaviour.LineList.Count + 2;
                linePositions = new Vector3[segmetCount + useCount];
                linePositions[0] = RodBehaviour.LineHole.position;
                linePositions[1] = RodBehaviour.EndLine.position;

                for (int i = 0; i < RodBehaviour.LineList.Count; i++)
                {
                    linePositions[i + 2] = RodBehaviour.LineList[i].position;
                }

                linePositions[useCount] = lineStartPos;
            }


            if (_isLineSin)
            {
                for (int i = 1; i < segmetCount; i++)
                {
                    linePositions[i + useCount] = curpoints[i];
                }
            }
            else
            {
                // Each interior point lies on a quadratic Bezier from start to bait whose control
                // point is the straight midpoint moved up by the current sag; at t 0.5 the curve
                // passes half that offset from the midpoint.
                for (int i = 1; i < segmetCount; i++)
                {
                    float t = (float)i / segmetCount;
                    Vector3 midpoint = Vector3.Lerp(lineStartPos, baitPos, 0.5f) + Vector3.up * _currentGravityOnLine;
                    linePositions[i + useCount] = CalculateBezierPoint(lineStartPos, midpoint, baitPos, t);
                }
            }

            linePositions[segmetCount - 1 + useCount] = baitPos;
            RodBehaviour.fishingLineRenderer.positionCount = segmetCount + useCount;
            RodBehaviour.fishingLineRenderer.SetPositions(linePositions);
        }
        else
        {
            // A line shorter than one segment draws nothing.
            RodBehaviour.fishingLineRenderer.positionCount = 0;
        }
    }

    /// <summary>
    /// InverseLerp clamps, so up to 1 unit uses lineResolution.x, from 50 units on
    /// lineResolution.y, and distances in between blend linearly.
    /// </summary>
    private float CalculateSegmetLenght(float distance, Vector2 lineResolution)
    {
        float t = Mathf.InverseLerp(1f, 50f, distance);
        return Mathf.Lerp(lineResolution.x, lineResolution.y, t);
    }

    /// <summary>
    /// Smooths a polyline: the ends stay, and each inner point becomes the quadratic Bezier of its
    /// two neighbours and itself at t 0.4, so for two or more points the count is unchanged;
    /// callers must pass at least one point.
    /// </summary>
    private List<Vector3> CalculateBezierPoint(List<Vector3> curPoints)
    {
        var newPoints = new List<Vector3>();

        newPoints.Add(curPoints[0]);

        for (int i = 1; i < curPoints.Count - 1; i++)
        {
            newPoints.Add(CalculateBezierPoint(curPoints[i - 1], curPoints[i], curPoints[i + 1], 0.4f));
        }

        newPoints.Add(curPoints[curPoints.Count - 1]);
        return newPoints;
    }

    /// <summary>
    /// Quadratic Bezier; at t 0.5 the weights are 0.25, 0.5 and 0.25.
    /// </summary>
    private Vector3 CalculateBezierPoint(Vector3 start, Vector3 midPoint, Vector3 end, float t)
    {
        Vector3 p0 = start;
        Vector3 p1 = midPoint;
        Vector3 p2 = end;

        float u = 1.0f - t;
        float tt = t * t;

        return (u * u * p0) + (2 * u * t * p1) + (tt * p2);
    }

    /// <summary>
    /// Cubic Bezier with weights (1-t)^3, 3(1-t)^2 t, 3(1-t) t^2 and t^3.
    /// </summary>
    private Vector3 CalculateBezierPoint(Vector3 start, Vector3 control1, Vector3 control2, Vector3 end, float t)
    {
        Vector3 p0 = start;
        Vector3 p1 = control1;
        Vector3 p2 = control2;
        Vector3 p3 = end;

        float u = 1.0f - t;
        float uu = u * u;
        float uuu = uu * u;
        float tt = t * t;
        float ttt = tt * t;

        return uuu * p0 + 3 * uu * t * p1 + 3 * u * tt * p2 + ttt * p3;
    }

    /// <summary>
    /// Line end during the fight: the large fish's root after it swallowed the catch, otherwise the
    /// mouth when the model has one, or the bare container.
    /// </summary>
    private Vector3 GetMouthPos()
    {
        if (IsComeEact && fishCome != null)
        {
            return fishCome.FishAnimationRoot.position;
        }

        if (FishBehaviour == null || FishBehaviour.mouthPos == null)
        {
            return _fish.transform.position;
        }

        return FishBehaviour.mouthPos.position;
    }

    #endregion

    #region Effect

    /// <summary>
    /// Disabling hides every cached effect; they stay loaded for reuse.
    /// </summary>
    private void OnDisable()
    {
        CloseAllEffect();
    }

    public void CloseAllEffect()
    {
        foreach (var targetFx in _effectDic)
        {
            targetFx.Value.SetActive(false);
        }
    }

    /// <summary>
    /// Disposes the event subscriptions and releases every Addressables instance or handle this
    /// component holds, ending with the large fish through DestroySwimFish.
    /// </summary>
    private void OnDestroy()
    {
        disposables?.Dispose();
        disposables = null;
        foreach (var targetFx in _effectDic)
        {
            Addressables.ReleaseInstance(targetFx.Value);
        }

        if (fxWaterDrop != null)
        {
            Addressables.ReleaseInstance(fxWaterDrop);
            fxWaterDrop = null;
        }

        _effectDic.Clear();
        Addressables.Release(rodPrefab);
        Addressables.ReleaseInstance(baitAB);
        if (handAB != null)
        {
            Addressables.ReleaseInstance(handAB);
        }

        if (FishBehaviour != null)
        {
            if (FishBehaviour.modeGo)
            {
                Addressables.ReleaseInstance(FishBehaviour.modeGo);
            }

            Addressables.Release(FishPrefab);
        }

        if (fx_fishing_splashloop != null)
        {
            Addressables.ReleaseInstance(fx_fishing_splashloop);
            fx_fishing_splashloop = null;
        }

        DestroySwimFish();
    }

    /// <summary>
    /// Shows or hides the effect at path on the water at the fish's X and Z, reusing the cached
    /// instance; switching a cached one off before on restarts it if it plays on enable. An
    /// uncached address is instantiated, and the call returns at the await with _curFishEffect
    /// null, so callers that read _curFishEffect right after the call depend on the effect being
    /// cached already.
    /// </summary>
    public async void LoadEffect(string path, bool active = true)
    {
        if (_effectDic.ContainsKey(path))
        {
            _curFishEffect = _effectDic[path];
            _curFishEffect.SetActive(false);
            if (active)
            {
                _curFishEffect.SetActive(true);
            }

            Vector3 vect = _fish.transform.position;
            vect.y = _waterHeight;
            _curFishEffect.transform.position = vect;
        }
        else
        {
            _curFishEffect = null;
            GameObject fx = await Addressables.InstantiateAsync(path, transform, true).Task;
            if (fx != null)
            {
                _curFishEffect = fx;
                _curFishEffect.gameObject.SetActive(active);
                Vector3 vect = _fish.transform.position;
                vect.y = _waterHeight;
                _curFishEffect.transform.position = vect;
                _effectDic.Add(path, _curFishEffect);
            }
        }

        // Some addresses are also stored in named fields for direct use, and the wave loop takes
        // the fish's splash scale.
        if (path == "fx_fishing_splashwaveloop")
        {
            fx_fishing_splashwaveloop=_curFishEffect;
            _curFishEffect.transform.localScale = Vector3.one * fishingData.curFishData.SlashFxScale;
        }
        else if (path == "fx_fishing_splashloopreeling")
        {
            fx_fishing_splashloopreeling=_curFishEffect;
        }
        else if (path == "fx_fishing_jumpout")
        {
            fx_fishing_jumpout=_curFishEffect;
        }
        else if (path == "fx_fishing_jumpinto")
        {
            fx_fishing_jumpinto=_curFishEffect;
        }
        else if (path == "fx_fishing_splashinto")
        {
            fx_fishing_splashinto=_curFishEffect;
        }
    }

    /// <summary>
    /// Keeps effects on the fish each frame: the loop splash at the tail (or fish) with the fish's
    /// rotation, the current and reeling splashes on the water under the fish, and the
    /// boss-approach effect on the water under the large fish's tail or body. Only the boss effect
    /// moves while no current effect is set.
    /// </summary>
    public void SetCurFishEffectPos()
    {
        Vector3 vect;
        if (_curFishEffect != null)
        {
            if (FishBehaviour != null && FishBehaviour.Tail != null)
            {
                vect = FishBehaviour.Tail.position;
            }
            else
            {
                vect = _fish.transform.position;
            }

            if (fx_fishing_splashloop)
            {
                fx_fishing_splashloop.transform.rotation = _fish.transform.rotation;
                fx_fishing_splashloop.transform.position = vect;
            }

            vect = _fish.transform.position;
            vect.y = _waterHeight;
            _curFishEffect.transform.rotation = _fish.transform.rotation;
            _curFishEffect.transform.position = vect;

            fx_fishing_splashloopreeling.transform.position = vect;
        }

        if (fx_fishbosscome != null)
        {
            Vector3 vectbosscome;
            if (FishSwimBehaviour != null)
            {
                if (FishSwimBehaviour.Tail != null)
                {
                    vectbosscome = FishSwimBehaviour.Tail.position;
                    fx_fishbosscome.transform.rotation = FishComeAnimationRoot.rotation;
                }
                else
                {
                    vectbosscome = FishSwimBehaviour.transform.position;
                }

                vectbosscome.y = _waterHeight;
                fx_fishbosscome.transform.position = vectbosscome;
            }
        }
    }

    /// <summary>
    /// Plays the item's collect effect: a fresh copy is parented to the attached item when one
    /// exists, so it moves and is destroyed with it; otherwise the cached instance is shown at the
    /// fish's animation root.
    /// </summary>
    public void PlayCollectingEffect()
    {
        if (dropAfterDrop != null && _effectDic.ContainsKey(dropAfterDrop.Fx))
        {
            collectingEffect = _effectDic[dropAfterDrop.Fx];
            if (FishBehaviour!=null&&FishBehaviour.modeGo!=null)
            {
                
                var exchange = GameObject.Instantiate(collectingEffect,FishBehaviour.modeGo.transform);
                exchange.transform.localPosition = Vector3.zero;
                exchange.SetActive(true);
            }
            else
            {
                collectingEffect.transform.position = FishAnimationRoot.transform.position;
                collectingEffect.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Unknown addresses are ignored.
    /// </summary>
    public void SetEffectActive(string path, bool active)
    {
        if (_effectDic.ContainsKey(path))
        {
            _effectDic[path].SetActive(active);
        }
    }

    /// <summary>
    /// Skipped while fish-eat entries are queued; otherwise publishes the new-item effect, sound,
    /// darkness flag and delay, each read from its array at fishingData.NewIndex.
    /// </summary>
    public void PlayNewItem()
    {
        if (fishingData.fishEatDataList.Count > 0)
        {
            return;
        }

        ETNewItem newItem = collectingData.ETNewItemFx();
        if (newItem != null)
        {
            GContext.Publish(new PlayNewItemFxEvent()
            {
                fxName = newItem.FxScene[fishingData.NewIndex],
                audioName = newItem.AudioScene[fishingData.NewIndex],
                IsDarkness = newItem.IsDarkness[fishingData.NewIndex],
                PerformanceDelay = newItem.PerformanceDelay[fishingData.NewIndex]
            });
        }
    }

    /// <summary>
    /// Surface-crossing check, throttled to one test per 0.2 s of accumulated frame time. A
    /// negative product of the two heights relative to the water means the fish crossed the surface
    /// since the last test: upward plays the jump-out splash and sound, downward the jump-in ones,
    /// and a loaded skill water effect replaces either splash. With the water at -2.7, a move from
    /// -3 to -2.5 gives 0.2 times -0.3, an upward crossing.
    /// </summary>
    public void JumpWater()
    {
        if (jumpoutCD > jumpoutMaxCD)
        {
            jumpoutCD = 0;
            float fishY = GetFishPos().y;
            if ((fishY - _waterHeight) * (OldFishPos - _waterHeight) < 0)
            {
                if (fishY > _waterHeight - 0.00001f)
                {
                    Vector3 vect = _fish.transform.position;
                    vect.y = _waterHeight;
                    if (fx_fishing_water != null)
                    {
                        fx_fishing_water.transform.position = vect;
                        fx_fishing_water.gameObject.SetActive(false);
                        fx_fishing_water.gameObject.SetActive(true);
                    }
                    else if (fx_fishing_jumpout != null)
                    {
                        fx_fishing_jumpout.transform.position = vect;
                        fx_fishing_jumpout.gameObject.SetActive(false);
                        fx_fishing_jumpout.gameObject.SetActive(true);
                    }

                    GContext.Publish(new EventFishingSound(SoundType.audio_fishing_jumpout, 0f, false));
                }
                else if (fishY < _waterHeight + 0.00001f)
                {
                    Vector3 vect = _fish.transform.position;
                    vect.y = _waterHeight;
                    if (fx_fishing_water != null)
                    {
                        fx_fishing_water.transform.position = vect;
                        fx_fishing_water.gameObject.SetActive(false);
                        fx_fishing_water.gameObject.SetActive(true);
                    }
                    else if (fx_fishing_jumpinto != null)
                    {
                        fx_fishing_jumpinto.transform.position = vect;
                        fx_fishing_jumpinto.gameObject.SetActive(false);
                        fx_fishing_jumpinto.gameObject.SetActive(true);
                    }

                    GContext.Publish(new EventFishingSound(SoundType.audio_fishing_jumpinto, 0f, false));
                }
            }

            OldFishPos = fishY;
        }

        jumpoutCD += Time.deltaTime;
    }

    /// <summary>
    /// Plays a special fish skill's effects. The performance type decides which jump or struggle
    /// effects apply; each slot is instantiated once and kept (water effect under this object,
    /// struggle under the fish, jump effect on the head, append effect on the root), and the loaded
    /// ones are toggled off and on to restart them. SkillRelease frees them for the next fish.
    /// </summary>
    public async void PlayFxFishSkill(IFishSpSkillData fishSpSkillData)
    {
        string fxFish = "";
        string fxFishJumpWater = "";
        string fxFishStruggle = "";
        FishPerformanceType performanceType = fishSpSkillData.fishSkill.PerformanceType;
        switch (performanceType)
        {
            case FishPerformanceType.Jump:
                fxFish = fishSpSkillData.FxFishJump();
                fxFishJumpWater = fishSpSkillData.FxFishJumpWater();
                break;
            case FishPerformanceType.Struggle:
                fxFishStruggle = fishSpSkillData.FxFishStruggle();
                break;
        }

        string rootFx = fishSpSkillData.FxFishSkillAppend();
        string fxWater = fishSpSkillData.FxWater();
        if (!string.IsNullOrEmpty(fxWater) && fx_fishing_water == null)
        {
            fx_fishing_water = await Addressables.InstantiateAsync(fxWater, transform, true).Task;
            fx_fishing_water?.SetActive(false);
        }

        if (!string.IsNullOrEmpty(fxFishJumpWater) && fxFishJumpWaterSkill == null)
        {
            fxFishJumpWaterSkill = await Addressables.InstantiateAsync(fxFishJumpWater, transform, false).Task;
        }

        if (!string.IsNullOrEmpty(fxFishStruggle) && fxFishStruggleSkill == null && FishBehaviour != null)
        {
            fxFishStruggleSkill = await Addressables.InstantiateAsync(fxFishStruggle, FishBehaviour.transform, false).Task;
        }

        if (!string.IsNullOrEmpty(fxFish) && fxHeadFishSkill == null && FishBehaviour != null && FishBehaviour.Head != null)
        {
            fxHeadFishSkill = await Addressables.InstantiateAsync(fxFish, FishBehaviour.Head, false).Task;
        }

        if (!string.IsNullOrEmpty(rootFx) && fxAppendFishSkill == null && FishBehaviour != null && FishBehaviour.Root != null)
        {
            fxAppendFishSkill = await Addressables.InstantiateAsync(rootFx, FishBehaviour.Root, false).Task;
        }

        fxHeadFishSkill?.SetActive(false);
        fxHeadFishSkill?.SetActive(true);
        fxAppendFishSkill?.SetActive(false);
        fxAppendFishSkill?.SetActive(true);
        fxFishStruggleSkill?.SetActive(false);
        fxFishStruggleSkill?.SetActive(true);
        fxFishJumpWaterSkill?.SetActive(true);
    }

    public void StopFxFishSkill()
    {
        fxHeadFishSkill?.SetActive(false);
    }

    /// <summary>
    /// Releases every skill effect and clears the fields so the next PlayFxFishSkill loads fresh
    /// ones.
    /// </summary>
    public void SkillRelease()
    {
        if (fxHeadFishSkill != null)
        {
            Addressables.ReleaseInstance(fxHeadFishSkill);
            fxHeadFishSkill = null;
        }

        if (fxAppendFishSkill != null)
        {
            Addressables.ReleaseInstance(fxAppendFishSkill);
            fxAppendFishSkill = null;
        }

        if (fx_fishing_water != null)
        {
            Addressables.ReleaseInstance(fx_fishing_water);
            fx_fishing_water = null;
        }

        if (fxFishStruggleSkill != null)
        {
            Addressables.ReleaseInstance(fxFishStruggleSkill);
            fxFishStruggleSkill = null;
        }

        if (fxFishJumpWaterSkill != null)
        {
            Addressables.ReleaseInstance(fxFishJumpWaterSkill);
            fxFishJumpWaterSkill = null;
        }
    }

    #endregion

    #region Jump

    /// <summary>
    /// Jump skill. isJumping keeps SimulateFish from centring the target's X and pins the animation
    /// speed at 1; the delay coroutines hide the loop splashes on take-off and scale the path speed
    /// by the jump distance until landing. After JumpEndTime, or at once without a jump row,
    /// jumping ends and the splashes return at the fish's scale.
    /// </summary>
    public async void PlayJump()
    {
        FishData curFishData = fishingData.curFishData;
        FishJump jump = fishingData.FishJump;
        isJumping = true;
        if (jump != null)
            fishAnimator.SetTrigger(string.Format("_jumping0{0}", jump.AnimatorState));
        fishAnimator.SetTrigger("_jumping");
        fishAnimator.SetTrigger(string.Format("_drawing0{0}", curFishData.ShowAnimation));
        if (FishBehaviour != null && jump != null)
        {
            FishBehaviour.SetSkillInt(jump.SkillIndex);
            FishBehaviour.SetTrigger("Skill");
        }

        if (jump != null)
        {
            StartCoroutine(PlayerJumpOutDelay(jump.FxJumpOutDelay, jump.JumpDistance));
            StartCoroutine(PlayerJumpIntoDelay(jump.FxJumpIntoDelay));
            await Awaiters.Seconds(jump.JumpEndTime);
        }

        isJumping = false;
        JumpDistance = 1;
        if (fxFishJumpWaterSkill != null)
        {
            fxFishJumpWaterSkill.SetActive(true);
        }

        if (fx_fishing_splashloop != null)
        {
            fx_fishing_splashloop.transform.localScale = Vector3.one * fishingData.curFishData.SlashFxScale;
            fx_fishing_splashloop.SetActive(true);
        }

        if (fx_fishing_splashwaveloop != null)
        {
            fx_fishing_splashwaveloop.transform.localScale = Vector3.one * fishingData.curFishData.SlashFxScale;
            fx_fishing_splashwaveloop.SetActive(true);
        }
    }

    /// <summary>
    /// Shrinks the loop splashes to nothing over the take-off delay, then sends the sound event,
    /// forces a new path so the jump distance takes effect at once, and hides the splashes.
    /// </summary>
    private IEnumerator PlayerJumpOutDelay(float fxJumpOutDelay, float jumpDistance)
    {
        if (fx_fishing_splashloop != null)
        {
            fx_fishing_splashloop.transform.DOScale(Vector3.zero, fxJumpOutDelay).SetEase(Ease.Linear);
        }

        if (fx_fishing_splashwaveloop != null)
        {
            fx_fishing_splashwaveloop.transform.DOScale(Vector3.zero, fxJumpOutDelay).SetEase(Ease.Linear);
        }

        yield return new WaitForSeconds(fxJumpOutDelay);
        GContext.Publish(new EventFishingSound(SoundType.HPEvent, 0f, false));
        CloseBaitDoTween();
        JumpDistance = jumpDistance;
        if (fx_fishing_splashloop != null)
        {
            fx_fishing_splashloop.SetActive(false);
        }

        if (fx_fishing_splashwaveloop != null)
        {
            fx_fishing_splashwaveloop.SetActive(false);
        }

        if (fxFishJumpWaterSkill != null)
        {
            fxFishJumpWaterSkill.SetActive(false);
        }
    }

    /// <summary>
    /// At the landing delay the path is re-planned at normal speed.
    /// </summary>
    private IEnumerator PlayerJumpIntoDelay(float fxJumpIntoDelay)
    {
        yield return new WaitForSeconds(fxJumpIntoDelay);
        GContext.Publish(new EventFishingSound(SoundType.HPEvent, 0f, false));
        CloseBaitDoTween();
        JumpDistance = 1;
    }

    #endregion

    #region Rod

    /// <summary>
    /// normal 抛钓线
    /// </summary>
    public async void CastLineBehavior()
    {
        // Resets the camera's local rotation, waits one frame, then starts the bait flight and the
        // throwing animations; the throw sound and vibration follow after audioDelay.
        fishingData.mainCamera.DOLocalRotateQuaternion(Quaternion.identity, 0.1f);
        await Awaiters.NextFrame;
        //模型移动
        CastBait();

        fishingRodAnimator.SetTrigger("_throwing");
        GContext.Publish(ERightState.Throwing);
        _cameraAnimator.SetTrigger("_throwing");

        rodHandleAni.SetBool("_idle", false);
        rodHandleAni.SetTrigger("_drawing");

        await Awaiters.Seconds(fishingBehaviorConf.audioDelay);
        GContext.Publish(new EventFishingSound(SoundType.ThrowingAudio, 0f, false));
        GContext.Publish(new VibrationData(1));
    }

    /// <summary>
    /// Two cast modes. With a positive fishFreeControlTime the bait flies after that delay: X to 0,
    /// Z along flyForwardCurve and Y along flyDownCurve to the water, and the Y tween's completion
    /// starts the waiting phase while AddLinePos samples the line. Otherwise, after 1.15 s and a
    /// further wait equal to the rod state's normalized time, the bait drops straight down to the
    /// water where it is.
    /// </summary>
    private async void CastBait()
    {
        InitEffect();
        if (fishingBehaviorConf.fishFreeControlTime > 0)
        {
            await new WaitForSeconds(fishingBehaviorConf.fishFreeControlTime);
            _isCastLine = true;
            _bait.transform.SetParent(transform);
            _bait.transform.DOMoveX(0, fishingBehaviorConf.flyToWaterTime);
            _bait.transform.DOMoveZ(fishingBehaviorConf.flyDistance, fishingBehaviorConf.flyToWaterTime).SetEase(fishingBehaviorConf.flyForwardCurve);
            _bait.transform.DOMoveY(_waterHeight, fishingBehaviorConf.flyToWaterTime).SetEase(fishingBehaviorConf.flyDownCurve).OnComplete(() =>
            {
                fishingRodAnimator.SetTrigger("_waiting");
                GContext.Publish(ERightState.Waiting);
                _cameraAnimator.SetTrigger("_waiting");
                // _curFishEffect is read right after LoadEffect, which relies on InitEffect having
                // cached this splash at the start of the cast.
                LoadEffect("fx_fishing_splashinto", true);
                Vector3 vector3 = _bait.transform.position;
                vector3.y = _waterHeight;
                _curFishEffect.transform.position = vector3;
                BaitMove();
                _bait.SetActive(false);
            });
            AddLinePos();
        }
        else
        {
            await new WaitForSeconds(1.15f);
            var timerE = fishingRodAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime;
            _isCastLine = true;
            await new WaitForSeconds(timerE);
            _bait.transform.SetParent(transform);
            _bait.SetActive(false);
            Vector3 vect = _bait.transform.position;
            vect.y = _waterHeight;
            _bait.transform.position = vect;
            fishingRodAnimator.SetTrigger("_waiting");
            GContext.Publish(ERightState.Waiting);
            _cameraAnimator.SetTrigger("_waiting");
            LoadEffect("fx_fishing_splashinto", true);
            Vector3 vector3 = _bait.transform.position;
            vector3.y = _waterHeight;
            _curFishEffect.transform.position = vector3;
            BaitMove();
        }
    }
    #endregion

 
    

    /// <summary>
    /// Free rounds skip the energy cost and bite immediately.
    /// </summary>
    private void ConsumeBait()
    {
        if (fishingData.IsFree)
        {
            WaitForFishBiteED();
            return;
        }
        DoConsumeBait();
    }

    /// <summary>
    /// Offline, a retry popup appears and the bite waits for the player; online, the energy sync
    /// starts without being awaited and the bite happens at once.
    /// </summary>
    private void DoConsumeBait()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            NoInternet();
            return;
        }
        ConsumeBaitOnPlayfab();
        WaitForFishBiteED();
    }

    /// <summary>
    /// Both callbacks passed to the popup run DoConsumeBait again, which repeats the connection
    /// check.
    /// </summary>
    async void NoInternet()
    {
        NoticeConfirmPopupPanel up = (await UIManager.Instance.ShowUI(UITypes.NoticeConfirmPopupPanel)).GetComponent<NoticeConfirmPopupPanel>();
        var lab = LocalizationMgr.GetText("UI_FishingReconnectPanel_101003");
        var str = LocalizationMgr.GetText("UI_FishingRewardPanel_101022");
        var str1 = LocalizationMgr.GetText("UI_FishingReconnectPanel_101002");
        up.Init(1, str1, lab, () => DoConsumeBait(), null, () => DoConsumeBait(), str, "");
    }

    /// <summary>
    /// The cost comes from the EnergyDef row at the player's magnification index, or its RetryCost
    /// on a retry. A copy of the player data gets the new energy as a string (50 energy minus a
    /// cost of 5 stores "45"), the whole dictionary is synced as JSON, and local energy is reduced
    /// afterwards whatever the sync result, which is only logged.
    /// </summary>
    private async void ConsumeBaitOnPlayfab()
    {
        var player = GContext.container.Resolve<PlayerData>();
        EnergyDef energyDef = _tables.TbEnergyDef.DataList[(int) player.magnification];
        int energy = energyDef.Mag;
        if (fishingData.IsRetry)
        {
            energy = energyDef.RetryCost;
        }

        var values = new Dictionary<string, string>(player.PlayerDataDic);
        //update
        values["energy"] = ((int)player.Energy - energy).ToString();
        var success = await PlayFabMgr.Instance.SyncDataImmidiate("NewPlayerDataDic", JsonConvert.SerializeObject(values));
        Debug.Log($"[FishBehaviourB::ConsumeBaitOnPlayfab] {success}");
        player.ReduceEnergy(energy, false);
    }
    
    /// <summary>
    /// Replacement model by quality: FishUnDownloadAlter is indexed by quality minus one to get an
    /// item whose RedirectID names the fish whose model and MaxScale are used. The call passes
    /// showDefault false, so it cannot chain further.
    /// </summary>
    private void LoadFish()
    {
        if (FishBehaviour==null)
        {
            int gm = _tables.TbGlobalConfig.FishUnDownloadAlter[fishingData.curFishData.Quality - 1];
            int featuredfish = _tables.GetItemData(gm).RedirectID;
            FishData fishData = _tables.GetFishData(featuredfish);
           
            string path = fishData.Fbx;
            float scale = fishData.MaxScale;
            currentFishPath = path;
            LoadFish(path, scale, isShowFish,false);
        }
    }
    /// <summary>
    /// Target height of the _fish container: configured depth minus the fin's height plus the extra
    /// offset; depth -1, fin 0.3 and extra 0.1 give -1.2.
    /// </summary>
    public float GetFishUnderwaterOffset()
    {
        return fishingData.curFishData.UnderwaterOffset - FinUnderwaterOffset+fishingData.ExtraUnderwaterOffset;
    }

    #region reeling fish control

    /// <summary>
    /// Starts each configured change whose field is not "None"; each delayed task reads the config
    /// again itself.
    /// </summary>
    public void MaterialChange()
    {
        ETChangeMaterial eTChangeMaterial = collectingData.MaterialChange();
        if (eTChangeMaterial != null)
        {
            if (eTChangeMaterial.MaterialChange != "None")
            {
                MaterialChangeDelay();
            }
            if (eTChangeMaterial.FxChange != "None")
            {
                FxChangeDelay();
            }
            if (eTChangeMaterial.Mode != "None")
            {
                ModeChangeDelay();
            }
        }
    }

    /// <summary>
    /// Attaches an item model to a bone after ModeDelay, with the same stale-fish check and quality
    /// scaling as LoadFish.
    /// </summary>
    async void ModeChangeDelay()
    {
        ETChangeMaterial eTChangeMaterial = collectingData.MaterialChange();
        curFish = FishBehaviour?.gameObject;
        await new WaitForSeconds(eTChangeMaterial.ModeDelay);
        
        dropAfterDropParent = FishBehaviour.Find(eTChangeMaterial.Bone);
        if (dropAfterDropParent != null)
        {
            GameObject mode = await Addressables.InstantiateAsync(eTChangeMaterial.Mode,null, false).Task;
            if (mode != null)
            {
                if(FishBehaviour == null|| curFish == null|| curFish!= FishBehaviour?.gameObject)
                {
                    Addressables.ReleaseInstance(mode);
                    return;
                }
                CollectingPropScale collectingPropScale =
                    _tables.TbCollectingPropScale[fishingData.curFishData.Quality];
                Vector3 local = mode.transform.localEulerAngles;
                Vector3 local2 = mode.transform.localPosition;
                mode.transform.SetParent(dropAfterDropParent);
                mode.transform.localScale *= collectingPropScale.Scale;
                mode.transform.localEulerAngles = local;
                mode.transform.localPosition = local2;
                FishBehaviour.modeGo = mode;
            }
        }
    }


    /// <summary>
    /// Swaps the fish's look after MaterialChangeDelay: only the first renderer found changes, each
    /// of its materials replaced by a new copy of the loaded material carrying over _BaseMap and
    /// _BumpMap. Reading renderer.materials returns instance copies, so the array must be assigned
    /// back. The loaded material stays in F_whitemarli_P until IsRecast releases it.
    /// </summary>
    async void MaterialChangeDelay()
    {
        ETChangeMaterial eTChangeMaterial = collectingData.MaterialChange();
        curFish = FishBehaviour?.gameObject;
        await new WaitForSeconds(eTChangeMaterial.MaterialChangeDelay);
        F_whitemarli_P = await Addressables.LoadAssetAsync<Material>(eTChangeMaterial.MaterialChange).Task;
        if (FishBehaviour == null|| curFish == null|| curFish!= FishBehaviour?.gameObject)
        {
            Addressables.Release(F_whitemarli_P);
            F_whitemarli_P = null;
            return;
        }
        Renderer[] renderers = FishBehaviour.gameObject.GetComponentsInChildren<Renderer>();
        if (F_whitemarli_P != null && renderers != null && renderers.Length > 0)
        {
            Renderer renderer = renderers[0];
            Material[] materials = renderer.materials;
            for (int i = 0; i < materials.Length; i++)
            {
                Material material = materials[i];
                Material mat = new Material(F_whitemarli_P);
                mat.SetTexture("_BaseMap", material.GetTexture("_BaseMap"));
                mat.SetTexture("_BumpMap", material.GetTexture("_BumpMap"));
                materials[i] = mat;
            }

            renderer.materials = materials;
        }
    }

    /// <summary>
    /// After FxChangeDelay, plays the change sound and a one-shot effect at the fish's animator
    /// scaled by quality; the instance is destroyed and the prefab released five seconds later.
    /// </summary>
    async void FxChangeDelay()
    {
        ETChangeMaterial eTChangeMaterial = collectingData.MaterialChange();
        curFish = FishBehaviour?.gameObject;
        await new WaitForSeconds(eTChangeMaterial.FxChangeDelay);
        GContext.Publish(new EventUISound(eTChangeMaterial.AudioChange, 0f));
        GameObject fxD = await Addressables.LoadAssetAsync<GameObject>(eTChangeMaterial.FxChange).Task;
        if (fxD == null)
        {
            return;
        }
        if (FishBehaviour == null|| curFish == null|| curFish!= FishBehaviour?.gameObject)
        {
            Addressables.Release(fxD);
            return;
        }
        GameObject obj = GameObject.Instantiate(fxD,transform,true);
        obj.transform.position = FishBehaviour.animator.transform.position;
        CollectingPropScale collectingPropScale =
            _tables.TbCollectingPropScale[fishingData.curFishData.Quality];
        obj.transform.localScale *= collectingPropScale.Scale;
        await Awaiters.Seconds(5f);
        Addressables.Release(fxD);
        Destroy(obj);
    }

    /// <summary>
    /// Starts the fight visuals: IK fades in toward the fish, the hooked fish and its splash
    /// appear, the large fish begins its approach with its effect, and the cast flags are cleared
    /// so the sampling loop stops and the sag is zero.
    /// </summary>
    public void StartDrawing()
    {
        if (RodBehaviour.cCDIK != null)
            StartCoroutine("OpenIKCo");
        isShowFish = true;
        if (FishBehaviour != null)
        {
            FishBehaviour.gameObject.SetActive(true);

            if (fx_fishing_splashloop != null)
            {
                Vector3 vect;
               if(FishBehaviour != null && FishBehaviour.Tail != null)
                {
                    vect = FishBehaviour.Tail.position;
                }
                else
                {
                    vect = _fish.transform.position;
                }

                fx_fishing_splashloop.transform.position = vect;
                fx_fishing_splashloop.SetActive(true);
            }
        }

        if (FishSwimBehaviour != null)
        {
            FishSwimBehaviour.gameObject.SetActive(true);
            
            fishCome.FishComeMove(fishingBehaviorConf.bigFishSwimSpeed);
            if (fx_fishbosscome != null)
            {
                Vector3 vectbosscome;
                if (FishSwimBehaviour.Tail != null)
                {
                    vectbosscome = FishSwimBehaviour.Tail.position;
                    fx_fishbosscome.transform.rotation = FishComeAnimationRoot.rotation;
                }
                else
                {
                    vectbosscome = FishSwimBehaviour.transform.position;
                }

                vectbosscome.y = _waterHeight;
                fx_fishbosscome.transform.position = vectbosscome;
                fx_fishbosscome.SetActive(true);
            }
        }

        _isCastLine = false;
        _currentGravityOnLine = 0;
    }
    

    /// <summary>
    /// Turn duration scaled by fish speed: turnTime times entry 2, divided by 1 plus FishSpeed
    /// times entry 3, clamped to entries 0 and 1, then divided by the animation speed. With
    /// turnTime 0.5, entries (0.1, 1, 2, 0.5) and FishSpeed 2 the result is 0.5 s, or 0.25 s at
    /// animation speed 2.
    /// </summary>
    public float GetTurnTime()
    {
        var list = _tables.TbFishStatsConfig.FishSpeedParam;
        return System.Math.Clamp(fishingBehaviorConf.turnTime*list[2] /(1+fishingData.FishSpeed* list[3]),list[0],list[1]) / fishingData.FishAnimSpeed;
    }
    /// <summary>
    /// Reel-in after the fight. It first waits for a running jump to end, in 100 ms steps up to
    /// JumpEndTime, then fixes the fish's weight, starts the reel sounds, returns the rod and
    /// camera, and tweens the fish along a curve to the pull point; the completion handler starts
    /// the pull-out.
    /// </summary>
    public async void SetCatchStatus()
    {
        NotMove = false;
        if (isJumping)
        {
            var jump = fishingData.FishJump;
            if (jump != null)
            {
                int Delay = (int)(jump.JumpEndTime * 1000);
                while (isJumping &&Delay > 0)
                {
                    Delay -= 100;
                    await Task.Delay(100);
                }
            }
        }
        GContext.Publish(new EventFishingSound(SoundType.audio_fishing_waiting_fishgathering, 0f, false));
        EventFishingSound soundOne = new EventFishingSound(SoundType.ReelingAudioReeling, 0f, true);
        EventFishingSound soundTwo = new EventFishingSound(SoundType.LineAudioReeling, 0f, true);
        // Weight is BaseWeight times PointExtraParam times a random factor within 1 plus or minus
        // WeightRandom, times 1 plus the event bonus, rounded to two decimals; base 10, factor
        // 1.05 and bonus 0.2 give 12.6. New-item fish use the player's event cash multiplier as
        // the bonus.
        float ra = fishingData.curFishData.WeightRandom;
        float random = fishingData.curFishData.PointExtraParam * Random.Range(1f - ra, 1 + ra);
        fishingData.random = random;
        float weight = fishingData.curFishData.BaseWeight * random;
        float WeightEvent = fishingData.WeightIncEvent;
        if (fishingData.IsNewItemFish())
        {
            WeightEvent = GContext.container.Resolve<PlayerData>().benefitsEventFishCashMag;
        }

        weight *= (1 + WeightEvent);
        weight = Mathf.Round(weight * 100) / 100;
        fishingData.fishWeight = weight;
        GContext.Publish(soundOne);
        GContext.Publish(soundTwo);
        _isReeling = true;
        // The pull point sits at X 0, Y -3 and reelingToPullLength beyond the rod's Z; it is only
        // updated when the rod has a TopLine.
        if (RodBehaviour.TopLine != null)
        {
            _targetPos = new Vector3(0, -3, RodBehaviour.transform.position.z + fishingBehaviorConf.reelingToPullLength);
        }

        fishAnimator.speed = 1;
        fishingRodAnimator.SetTrigger("_reeling");
        
        rodHandleAni.SetTrigger("_reeling");
        _cameraAnimator.SetTrigger("_reeling");

        fishAnimator.SetBool("_drawing01", false);
        fishAnimator.SetBool("_drawing02", false);
        fishAnimator.SetBool("_drawing", false);
        fishAnimator.SetBool("_idle", false);
        fishAnimator.SetTrigger("_reeling");

        LoadEffect("fx_fishing_splashloopreeling", true);
        // Control point of the reel path: X a third and Z two thirds of the way from the pull
        // point to the fish, at the pull height. The duration is the two straight legs over
        // reelingSpeed, capped; from (6, -1, 40) to a pull point (0, -3, 10) the control point is
        // (2, -3, 30), the legs are about 11 and 20.1, and at speed 10 the reel takes about 3.1 s.
        Vector3 v = new Vector3(0, _targetPos.y, _fish.transform.position.z);
        v.x = Mathf.Lerp(_targetPos.x, _fish.transform.position.x, 2 / 6f);
        v.z = Mathf.Lerp(_targetPos.z, _fish.transform.position.z, 4 / 6f);

        float time = (Vector3.Distance(_fish.transform.position, v) + Vector3.Distance(_targetPos, v)) /
                     fishingBehaviorConf.reelingSpeed;
        if (time > fishingBehaviorConf.comebackTimeUpperLimit)
            time = fishingBehaviorConf.comebackTimeUpperLimit;
        RodBehaviour.transform.DOLocalRotateQuaternion(Quaternion.Euler(0, -fishingBehaviorConf.yRotationRodOffset, 0), time);
        RodBehaviour.transform.DOLocalMove(Vector3.zero, time);
        fishingData.mainCamera.DOLocalRotate(Vector3.zero, time);
        HandController.SetShoulderRota(Vector3.zero);
        _fish.transform.DOKill();
        var targetRotation = Quaternion.LookRotation(_fish.transform.position - v);
        _fish.transform.DORotateQuaternion(targetRotation, GetTurnTime());
        Vector3[] things = new[] { _fish.transform.position, v, _targetPos };
        // The model grows by ReelingScale over the reel, and the mouth offset is recomputed on
        // every update because scaling moves the mouth.
        if (FishBehaviour != null)
        {
            FishBehaviour.FishAnimSpeed = 1f;
            FishBehaviour.transform.DOKill();
            FishBehaviour.transform.localPosition = Vector3.zero;
            Vector3 vect = FishBehaviour.transform.localScale * fishingData.curFishData.ReelingScale;
            FishBehaviour.animator.Play("Swim01", 0, 0);

            FishBehaviour.transform.DOScale(vect, time).OnUpdate(() =>
            {
                //определять положение рта рыбы
                if (FishBehaviour.mouthPos != null)
                {
                    Vector3 vector3 = Vector3.zero;
                    vector3 = -FishBehaviour.animator.transform.InverseTransformPoint(FishBehaviour.mouthPos.position);
                    vector3.z = -vector3.z;
                    FishBehaviour.animator.transform.localPosition = vector3;
                }
            }).SetEase(Ease.Linear);
        }

        // Both splash loops shrink to a quarter of the fish's splash scale during the reel.
        Vector3 effVect = Vector3.one * fishingData.curFishData.SlashFxScale * 0.25f;
        if (fx_fishing_splashwaveloop != null)
        {
            fx_fishing_splashwaveloop.SetActive(true);
            fx_fishing_splashwaveloop.transform.DOScale(effVect, time).SetEase(Ease.Linear);
        }

        if (fx_fishing_splashloop != null)
        {
            fx_fishing_splashloop.SetActive(true);
            fx_fishing_splashloop.transform.DOScale(effVect, time).SetEase(Ease.Linear);
        }

        float turnTime = 0;
        Vector3 fishPos = _fish.transform.position;
        // Same turning scheme as the SimulateFish path, with the splashes kept on the fish; the
        // ease comes from reelCurve.
        _fish.transform.DOPath(things, time, PathType.CatmullRom, PathMode.Full3D).OnUpdate(() =>
        {
            if (turnTime > GetTurnTime() + 0.2)
            {
                var targetRotation = Quaternion.LookRotation(fishPos - _fish.transform.position);
                _fish.transform.rotation = targetRotation;
            }else if (turnTime > GetTurnTime())
            {
                var targetRotation = Quaternion.LookRotation(fishPos - _fish.transform.position);
                // 渐变旋转，使用 Lerp 来逐步旋转
                _fish.transform.rotation = Quaternion.Lerp(_fish.transform.rotation, targetRotation, (turnTime - GetTurnTime()) * 5f);
            }
            

            fishPos = _fish.transform.position;
            turnTime += Time.deltaTime;
            SetCurFishEffectPos();
            
            Vector3 vector3 = _fish.transform.position;
            vector3.y = _waterHeight;
            if (fx_fishing_splashwaveloop != null)
            {
                fx_fishing_splashwaveloop.transform.rotation = _fish.transform.rotation;
                fx_fishing_splashwaveloop.transform.position = vector3;
            }
        }).SetEase(fishingBehaviorConf.reelCurve).OnComplete(() =>
        {
            // At the pull point the fish is snapped into place, IK fades out and the reel sounds
            // fade; the model grows by PullingScale, water drops and material changes start, and
            // then either the eat sequence runs (when IsEact) or the camera pull for the item type
            // plays with slow motion and the out-of-water timer.
            if (fx_fishing_splashwaveloop != null)
            {
                fx_fishing_splashwaveloop.SetActive(false);
            }

            if (fx_fishing_splashloop != null)
            {
                fx_fishing_splashloop.SetActive(false);
            }

            _fish.transform.DOKill();
            CloseIK(true);
            _fish.transform.localRotation = Quaternion.identity;
            _fish.transform.position = _targetPos;

            //声音渐变
            GContext.Publish(new EventFishingSound(SoundType.PullingAudio, 0f, false));
            GContext.Publish(new FadeOutEvent(soundOne.Sound, 0.5f));
            GContext.Publish(new FadeOutEvent(soundTwo.Sound, 0.5f));
            _isReeling = false;
            _cameraAnimator.SetBool("_pullingbottle", false);
            _cameraAnimator.SetBool("_pullingkeepsake", false);
            _cameraAnimator.SetBool("_pullingfish", false);
            _cameraAnimator.SetBool("_claim", false);
            fishAnimator.speed = 1;
            fishingRodAnimator.SetTrigger("_pulling");

            GContext.Publish(new PlayNewItemFxEvent(){type = 1});
            GContext.Publish(ERightState.Pulling);
            
            if (FishBehaviour != null)
            {
                FishBehaviour.FishAnimSpeed = 1f;
                Vector3 vect = FishBehaviour.transform.localScale * fishingData.curFishData.PullingScale;
                FishBehaviour.transform.DOScale(vect, fishingBehaviorConf.jumpScaleTime).OnUpdate(() =>
                {
                    //определять положение рта рыбы
                    if (FishBehaviour.mouthPos != null)
                    {
                        Vector3 vector3 = Vector3.zero;
                        vector3 = -FishBehaviour.animator.transform.InverseTransformPoint(FishBehaviour.mouthPos.position);
                        vector3.z = -vector3.z;
                        FishBehaviour.animator.transform.localPosition = vector3;
                    }
                });
                FishBehaviour.Pulling();

                if (!string.IsNullOrEmpty(fishingData.curFishData.FxWaterDrop))
                {
                    FxWaterDrop(fishingData.curFishData.FxWaterDrop);
                }
                //材质动态加载
                MaterialChange();
            }

            if (fishingData.IsEact())
            {
                GContext.Publish(ERightState.Preparing);
                fishAnimator.SetTrigger("Biten");
                StartAniEat();
            }
            else
            {
                if (fishingData.IsKeepsakeFish() || fishingData.IsPackItemFish())
                {
                    _cameraAnimator.SetTrigger("_pullingkeepsake");
                }
                else if (fishingData.IsEventGameFish())
                {
                    _cameraAnimator.SetTrigger("_pullingbottle");
                }
                else
                {
                    _cameraAnimator.SetInteger("_pullingFovByQuality", fishingData.fishItem.Quality);
                    _cameraAnimator.SetTrigger("_pullingfish");
                }

                if (fishingData.IsEventGameFish())
                {
                    StartCoroutine(HideLine());
                    StartCoroutine(PlayOpenSound());
                }
                _cameraAnimator.SetTrigger("_pulling");
                fishAnimator.SetTrigger("_pulling");
                StartCoroutine(TimeScale());
                StartCoroutine(ControlFishOutWater());
            }

            StartCoroutine(Changeline());
            
            if (fishingData.IsGeneralFish())
            {
                StartCoroutine(PlayPullingSound());
            }

            if (fx_fishing_splashloop != null)
            {
                fx_fishing_splashloop.SetActive(false);
            }

            LoadEffect("fx_fishing_splashpull", true);
            FishingPanel_Advanced.Instance?.ShowRankInfo();
            if (!string.IsNullOrEmpty(fishingData.curFishData.FxWaterSplash))
            {
                GContext.Publish(new PlayerRaindropEvent(){FxWaterSplash = fishingData.curFishData.FxWaterSplash});
            }
            GContext.Publish(new VibrationData(21));
        });
    }

    /// <summary>
    /// Water drops on the fish: an instance whose name matches fxName is reused and another is
    /// released; after DelayWaterDrop a new one is placed under FishAnimationRoot unless the fish
    /// has gone, and the effect is shown.
    /// </summary>
    private async void FxWaterDrop(string fxName)
    {
        if (fxWaterDrop != null)
        {
            if (fxName != fxWaterDrop.name)
            {
                Addressables.ReleaseInstance(fxWaterDrop);
                fxWaterDrop = null;
            }
            else
            {
                fxWaterDrop.SetActive(false);
            }
        }
        await new WaitForSeconds(fishingData.curFishData.DelayWaterDrop);
        if (fxWaterDrop == null)
        {
            GameObject fxd = await Addressables.InstantiateAsync(fxName, FishAnimationRoot,false).Task;
            fxWaterDrop = fxd;
            if (fxWaterDrop != null)
            {
                fxWaterDrop.name = fxName;
                if (FishBehaviour == null)
                {
                    Addressables.ReleaseInstance(fxWaterDrop);
                    fxWaterDrop = null;
                    return;
                }
            }
        }
        if (fxWaterDrop!=null)
        {
            fxWaterDrop.SetActive(true);
        }

    }
    
    /// <summary>
    /// After fishingRodDisappearsTimer the reeling splash stops and the line start leaves the rod.
    /// </summary>
    IEnumerator Changeline()
    {
        yield return new WaitForSeconds(fishingBehaviorConf.fishingRodDisappearsTimer);
        SetEffectActive("fx_fishing_splashloopreeling", false);
        ChangelineStartPos();
    }

    IEnumerator PlayPullingSound()
    {
        yield return new WaitForSeconds(fishingData.curFishData.DelaySplashPulling);
        GContext.Publish(new EventFishingSound(SoundType.audio_fishing_pulling_fishflapping, 0f, false));
        if (!string.IsNullOrEmpty(fishingData.curFishData.FxWaterSplash))
        {
            GContext.Publish(new PlayerRaindropEvent(){FxWaterSplash = fishingData.curFishData.FxWaterSplash});
        }
    }

    /// <summary>
    /// Slow motion on pull-out: after timeStartScale, Time.timeScale jumps to timeMinScale and
    /// eases back to 1 over timeEndScale minus timeStartScale, then is forced to 1. With start 0.5,
    /// end 1.5 and minimum 0.2, the slowdown begins at 0.5 s and recovers over one second.
    /// WaitForSeconds counts scaled time, so the waits last longer in real time.
    /// </summary>
    IEnumerator TimeScale()
    {
        yield return new WaitForSeconds(fishingBehaviorConf.timeStartScale);
        DOTween.To(() => fishingBehaviorConf.timeMinScale, (x) => Time.timeScale = x, 1,
                    fishingBehaviorConf.timeEndScale - fishingBehaviorConf.timeStartScale)
                .SetEase(fishingBehaviorConf.timeScaleCurve);
        yield return new WaitForSeconds(fishingBehaviorConf.timeEndScale);
        Time.timeScale = 1;
    }
    #endregion

    #region Eat Fish

    
    /// <summary>
    /// Freezes the hooked fish while the large fish's eat UI plays: optional darkness weather and a
    /// warning come from the eat-fish row, NotMove stops SimulateFish, and timer 10 makes it plan a
    /// new path as soon as NotMove is cleared.
    /// </summary>
    public void UIPreSwimB()
    {
        var so = _tables.TbFishEatFish.GetOrDefault(fishingData.swimFishData.EatFishID);
        if (so != null)
        {
            if (so.IsDarkness)
            {
                WeatherEvent state = new WeatherEvent{State = 1};
                GContext.Publish(state);
                fishingData.isWeather = true;
                if (state.IsPlay)
                {
                    GContext.Publish(new EventBGMSound("BGM_WeatherChange", 0f));
                }
            }
            FishingPanel_Advanced.Instance?.ShowWarning(so.WarningAfterEat);
        }

        NotMove = true;
        timer = 10;
        fishCome.FishComeStop();
        FishingPanel_Advanced.Instance?.ShowState(2);
    }

    /// <summary>
    /// End of the eat: shock animations, the large fish removed, full drawing force, and UIEatFish
    /// brings the hooked fish back after UIEatExitTime.
    /// </summary>
    public void PlayEatEndAni()
    {
        GContext.Publish(ERightState.Shock);
        _cameraAnimator.SetTrigger("_shock");
        fishingRodAnimator.SetTrigger("_shock");
        if (fx_fishbosscome!=null)
        {
            fx_fishbosscome.SetActive(false);
        }
        DestroySwimFish();
        SetDrawingForce(1);
        StartCoroutine(UIEatFish());
    }

    /// <summary>
    /// Coroutine form of UIPreSwimB that first shows the large fish and waits for its eat approach.
    /// The hooked fish then runs a straight line of fishSpeed times bigFishEatTime: the target's Z
    /// is kept and X solved so the length matches, moving toward the centre. With 6 units to travel
    /// and a Z gap of 3.6, X shifts by 4.8; when the Z gap is at least the travel length, the fish
    /// goes straight ahead in +Z instead. The large fish follows to the same X and Z at its own
    /// height.
    /// </summary>
    public IEnumerator UIPreSwim()
    {
        var so = _tables.TbFishEatFish.GetOrDefault(fishingData.swimFishData.EatFishID);
        if (so != null)
        {
            if (so.IsDarkness)
            {
                WeatherEvent state = new WeatherEvent{State = 1};
                GContext.Publish(state);
                fishingData.isWeather = true;
                if (state.IsPlay)
                {
                    GContext.Publish(new EventBGMSound("BGM_WeatherChange", 0f));
                }
            }
            FishingPanel_Advanced.Instance?.ShowWarning(so.WarningAfterEat);
        }

        if (FishSwimBehaviour != null)
        {
            FishSwimBehaviour.gameObject.SetActive(true);
        }

        if (fx_fishbosscome != null)
        {
            fx_fishbosscome.SetActive(true);
        }

        yield return fishCome.FishEatMove(fishingBehaviorConf.bigFishEatSpeed).AsIEnumerator();
        NotMove = true;
        timer = 10;
        fishCome.FishComeStop();
        float timeEat = fishingBehaviorConf.bigFishEatTime;
        float diatance = fishSpeed * timeEat;

        Vector3 strugglePoint1 = _fish.transform.position;

        float p = strugglePoint1.z - _strugglePoint.z;
        float t = p * p;
        float g = diatance * diatance - t;
        float offset = 0;
        if (g > 0)
        {
            offset = Mathf.Sqrt(g);
        }
        else
        {
            _strugglePoint.z = strugglePoint1.z + diatance;
        }

        if (strugglePoint1.x < 0)
        {
            _strugglePoint.x = strugglePoint1.x + offset;
        }
        else
        {
            _strugglePoint.x = strugglePoint1.x - offset;
        }
        var targetRotation = Quaternion.LookRotation(strugglePoint1 - _strugglePoint);
        _fish.transform.DORotateQuaternion(targetRotation, 0.1f);
        _fish.transform.DOMove(_strugglePoint, timeEat);

        Vector3 midPos = (strugglePoint1 + _strugglePoint) / 2;
        strugglePoint1.y = fishCome.transform.position.y;
        Vector3 p1 = _strugglePoint;
        p1.y = fishCome.transform.position.y;
        var targetRotation1 = Quaternion.LookRotation(fishCome.transform.position - midPos);
        fishCome.transform.DORotateQuaternion(targetRotation1, 0.1f);

        
        float turnTime = 0;
        Vector3 fishPos = fishCome.transform.position;
        fishCome.transform.DOMove(p1, timeEat).OnUpdate(() =>
        {
            turnTime += Time.deltaTime;
            if (turnTime> 0.1f )
            {
                var tatgetRotation1 = Quaternion.LookRotation(fishPos - fishCome.transform.position);
                fishCome.transform.rotation = tatgetRotation1;
            }
            

            fishPos = fishCome.transform.position;
        });
        FishingPanel_Advanced.Instance?.ShowState(2);
    }

    /// <summary>
    /// After UIEatExitTime the hooked fish may move again and is shown with its splash.
    /// </summary>
    IEnumerator UIEatFish()
    {
        yield return new WaitForSeconds(fishingBehaviorConf.UIEatExitTime);
        NotMove = false;
        isShowFish = true;

        if (FishBehaviour != null)
        {
            FishBehaviour.gameObject.SetActive(true);

            if (fx_fishing_splashloop != null)
            {
                Vector3 vect;
                if (FishBehaviour != null && FishBehaviour.Tail != null)
                {
                    vect = FishBehaviour.Tail.position;
                }
                else
                {
                    vect = _fish.transform.position;
                }

                fx_fishing_splashloop.transform.position = vect;
                fx_fishing_splashloop.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Starts the eat sequence at the hooked fish's pose. The steps that follow are independent
    /// timers, each waiting its own configured delay, so their order comes from the config values,
    /// not from the call order.
    /// </summary>
    void StartAniEat()
    {
        fishCome.FishComeStop();
        if (fishCome != null)
        {
            fishCome.transform.localPosition = _fish.transform.localPosition;
            fishCome.transform.localRotation = _fish.transform.localRotation;
        }

        IsComeEact = false;
        AniEatTimeScale();
        EatFishActionDelay();
        EatenFishVanishedDelay();
        RodApearDelay();
        RodDrawingForceMaxDelay();
        FishSwimmingDelay();
        AniExitTime();
        
        DarknessTimeDelay();
    }
    /// <summary>
    /// Same slow motion as TimeScale, driven by the eat values.
    /// </summary>
    async void AniEatTimeScale()
    {
        await Awaiters.Seconds(fishingBehaviorConf.timeEatStartScale);
        float num = fishingBehaviorConf.timeEatEndScale - fishingBehaviorConf.timeEatStartScale;
        DOTween.To(() => fishingBehaviorConf.timeEatMinScale, (x) => Time.timeScale = x,
                    1, num)
                .SetEase(fishingBehaviorConf.timeEatScaleCurve);
        await Awaiters.Seconds(fishingBehaviorConf.timeEatEndScale);
        Time.timeScale = 1;
    }


    async void EatFishActionDelay()
    {
        await Awaiters.Seconds(fishingBehaviorConf.eatFishActionDelay);
        fishCome.animator.SetTrigger("Bite");
        if (FishSwimBehaviour != null)
        {
            FishSwimBehaviour.PlayBite();
        }
    }

    /// <summary>
    /// From this point the line end follows the large fish.
    /// </summary>
    async void EatenFishVanishedDelay()
    {
        await Awaiters.Seconds(fishingBehaviorConf.eatenFishVanishedDelay);
        IsComeEact = true;
    }
    
    /// <summary>
    /// Same darkness and warning as UIPreSwimB, after darknessTimeDelay.
    /// </summary>
    async void DarknessTimeDelay()
    {
        var so = _tables.TbFishEatFish.GetOrDefault(fishingData.swimFishData.EatFishID);

        if (so != null)
        {
            await Awaiters.Seconds(fishingBehaviorConf.darknessTimeDelay);
            if (so.IsDarkness)
            {
                WeatherEvent state = new WeatherEvent{State = 1};
                GContext.Publish(state);
                fishingData.isWeather = true;
                if (state.IsPlay)
                {
                    GContext.Publish(new EventBGMSound("BGM_WeatherChange", 0f));
                }
            }
            FishingPanel_Advanced.Instance?.ShowWarning(so.WarningAfterEat);
        }
    }
    
    /// <summary>
    /// Lets the fish plan a new path and announces the end of the eat.
    /// </summary>
    async void AniExitTime()
    {
        await Awaiters.Seconds(fishingBehaviorConf.aniEatExitTime);
        timer = 10;
        moveTimer = 0;
        GContext.Publish(new OnEatEndEvent());
    }

    /// <summary>
    /// Rebuilds a fight after the eat: the large fish is removed, rod and camera return, recast
    /// animations play, effects reset, and the hooked fish is placed at X -20 at waiting distance
    /// and swimming depth with its target on the centre line at the same Z, before StartDrawing
    /// resumes the fight.
    /// </summary>
    async void RodApearDelay()
    {
        await Awaiters.Seconds(fishingBehaviorConf.rodApearDelay);
        fishingRodAnimator.SetBool("_reeling", false);
        _cameraAnimator.SetBool("_reeling", false);

        DestroySwimFish();
        IsComeEact = false;
        fishingRodAnimator.SetBool("_pulling", false);
        CameraPullingEnd();

        RodBehaviour.transform.localEulerAngles = Vector3.zero;
        RodBehaviour.transform.localPosition = Vector3.zero;
        SetShowRod(true);
        
        PrepareFishing();
        IsRecast(true);
        InitEffect();
        _bait.transform.SetParent(transform);
        Vector3 vector3 = _bait.transform.position;
        vector3.y = GetFishUnderwaterOffset();
        vector3.z = fishingBehaviorConf.flyDistance - fishingBehaviorConf.waitingDistance;
        vector3.x = -20;
        _fish.transform.position = vector3;
        fishAnimator.Play("Idle01");
        _strugglePoint = new Vector3(0, vector3.y, vector3.z);
        _bait.transform.position = vector3;
            
        LoadEffect("fx_fishing_splashwaveloop", true);
        SetCurFishEffectPos();
        
        GContext.Publish(new LoadFishListEvent {isShow = true});
        
        StartDrawing();
    }
    async void RodDrawingForceMaxDelay()
    {
        await Awaiters.Seconds(fishingBehaviorConf.rodDrawingForceMaxDelay);
        SetDrawingForce(1);
    }

    /// <summary>
    /// Swims the fish to _strugglePoint over fishSwimmingToMapTime with its effects following; it
    /// uses whatever target is set when the delay ends, so it depends on RodApearDelay's delay
    /// being the shorter one.
    /// </summary>
    async void FishSwimmingDelay()
    {
        await Awaiters.Seconds(fishingBehaviorConf.fishSwimmingDelay);
        _fish.transform.DOMove(_strugglePoint, fishingBehaviorConf.fishSwimmingToMapTime).OnUpdate(() =>
        {
            SetCurFishEffectPos();
        });
        FishTurn();
    }

    /// <summary>
    /// Detaches the line start from the rod top: DrawFishingLine stops snapping it and drops the
    /// rod guides, the rod is hidden, and SetLineStartPos moves it.
    /// </summary>
    public void ChangelineStartPos()
    {
        _isChangelineStartPos = true;
        ShowRod(false);
        StartCoroutine(SetLineStartPos());
    }

    private IEnumerator SetLineStartPos()
    {
        _endLinePos = new Vector3(_lineStartPos.position.x, fishingBehaviorConf.lineHeight, _lineStartPos.position.z);
        _lineStartPos.DOMove(_endLinePos, fishingBehaviorConf.lineMoveToTopTime);
        yield return new WaitForSeconds(fishingBehaviorConf.lineMoveToTopTime + fishingBehaviorConf.lineHoldTopTime);
        _endLinePos = new Vector3(0, fishingBehaviorConf.lineHeight, RodBehaviour.transform.position.z + fishingBehaviorConf.reelingToPullLength - 5f);
        _lineStartPos.DOMove(_endLinePos, fishingBehaviorConf.lineMoveToMidTime);
    }
    
    /// <summary>
    /// After jumpDuration plus caughtFishDelayTime the fish counts as caught: pull flags are
    /// cleared, the collect effect plays and the wave splash stops.
    /// </summary>
    private IEnumerator ControlFishOutWater()
    {
        float time = fishingBehaviorConf.jumpDuration + fishingBehaviorConf.caughtFishDelayTime;
        yield return new WaitForSeconds(time);
        
        fishingRodAnimator.SetBool("_reeling", false);
        _cameraAnimator.SetBool("_reeling", false);
        fishingRodAnimator.SetBool("_pulling", false);
        CameraPullingEnd();

        fishingData.IsCaughtFish = true;
        PlayCollectingEffect();
        if (fx_fishing_splashwaveloop!=null)
        {
            fx_fishing_splashwaveloop.SetActive(false);
        }
    }
    

    private void CameraPullingEnd()
    {
        _cameraAnimator.SetBool("_pullingfish", false);
        _cameraAnimator.SetBool("_pullingkeepsake", false);
        _cameraAnimator.SetBool("_pullingbottle", false);
        _cameraAnimator.SetBool("_pulling", false);
    }
    
    private IEnumerator PlayOpenSound()
    {
        yield return new WaitForSeconds(fishingData.BottleOpenDelay);
        GContext.Publish(new EventFishingSound(SoundType.audio_fishing_bottle_open, 0f, false));
    }

    IEnumerator HideLine()
    {
        yield return new WaitForSeconds(fishingBehaviorConf.caughtFishHideLineTime);
        RodBehaviour.fishingLineRenderer.gameObject.SetActive(false);
    }

    /// <summary>
    /// Hides the line after rodFailResetTime, the time IsCancelled takes to return the rod.
    /// </summary>
    IEnumerator FailHideLine()
    {
        yield return new WaitForSeconds(fishingBehaviorConf.rodFailResetTime);
        RodBehaviour.fishingLineRenderer.gameObject.SetActive(false);
    }
    #endregion


    /// <summary>
    /// Clears drawing, shock and piercing flags; the rod animator is skipped while no rod is
    /// loaded.
    /// </summary>
    public void InitAni()
    {
        if (fishingRodAnimator != null)
        {
            fishingRodAnimator.SetBool("_shock", false);
            fishingRodAnimator.SetBool("_drawing", false);
            fishingRodAnimator.SetBool("_piercing", false);
        }

        rodHandleAni.SetBool("_drawing", false);
        _cameraAnimator.SetBool("_shock", false);
        _cameraAnimator.SetBool("_drawing", false);
        _cameraAnimator.SetBool("_piercing", false);
    }

    /// <summary>
    /// After a failure the IK is cut immediately and the bait returns to the rod's slot before the
    /// line hides.
    /// </summary>
    public void OnFild()
    {
        CloseIK(false);
        _bait.transform.SetParent(RodBehaviour.Bait);
        _bait.transform.localPosition = Vector3.zero;
        StartCoroutine(FailHideLine());
    }

    /// <summary>
    /// Hook-set hit with a 1-based index; piercingTime and PiercingAnimExitTime are read at index
    /// minus one. Slow motion runs alongside, and after the exit time the rod moves into drawing.
    /// </summary>
    public async void PiercingIndex(int index)
    {
        fishingRodAnimator.SetBool("_piercingExit", false);
        StartCoroutine(PiercingTimeScale(index - 1));
        _cameraAnimator.SetInteger("_piercingState", index);
        _cameraAnimator.SetTrigger("_piercing");
        fishingRodAnimator.SetInteger("_piercingState", index);
        fishingRodAnimator.SetTrigger("_piercing");
        GContext.Publish(ERightState.Piercing);
        _cameraAnimator.SetTrigger("_drawing");
        await Awaiters.Seconds(fishingBehaviorConf.PiercingAnimExitTime[index - 1]);
        RodDrawing();
    }

    /// <summary>
    /// Time scale eases from 0.01 to 1 over piercingTime along the configured curve; because
    /// WaitForSeconds counts scaled time, the real wait is longer than piercingTime. The tween is
    /// then killed and the scale forced to 1.
    /// </summary>
    private IEnumerator PiercingTimeScale(int index)
    {
        float piercingTime = fishingBehaviorConf.piercingTime[index];
        var tween = DOTween.To(() => 0.01f, (x) => Time.timeScale = x, 1, piercingTime)
                .SetEase(fishingBehaviorConf.piercingTimeScaleCurve);
        yield return new WaitForSeconds(piercingTime);
        tween.Kill();
        Time.timeScale = 1;
    }

    public void RodDrawing()
    {
        fishingRodAnimator.SetTrigger("_piercingExit");
        fishingRodAnimator.SetTrigger("_drawing");
        GContext.Publish(ERightState.Drawing);
    }

    public void CameraDrawing()
    {
        _cameraAnimator.SetBool("_pullingkeepsake", false);
        _cameraAnimator.SetTrigger("_drawing");
        fishingRodAnimator.SetBool("_biting", false);
        
        
        fishAnimator.SetTrigger(string.Format("_drawing0{0}", fishingData.curFishData.ShowAnimation));
        fishAnimator.SetTrigger("_drawing");
        CameraToFish = true;
    }

    /// <summary>
    /// Per-frame fight driver. The fish's bearing is the unsigned horizontal angle from this
    /// object's right axis (0 to the right, 90 ahead, 180 left) minus cameraDrawingOffset; a tap on
    /// the panel triggers "_drawL" for a negative result and "_drawR" otherwise, so with an offset
    /// of 90 a fish 30 degrees right of ahead gives -30 and "_drawL". The state then chooses normal
    /// movement, movement at jump speed, a straight escape, or a stop.
    /// </summary>
    public void ControlFishingRodAnim(FishingStateName stateName, float fishSpeed, float nearDistance, float farDistance)
    {
        Vector3 v = _fish.transform.position - transform.position;
        v.y = 0;
        float angle = Vector3.Angle(transform.right, v);
        angle -= fishingBehaviorConf.cameraDrawingOffset;

        if (Input.GetMouseButtonDown(0) && FishingPanel_Advanced.Instance != null && FishingPanel_Advanced.Instance.IsDown())
        {
            _cameraAnimator.SetTrigger(angle < 0 ? "_drawL" : "_drawR");
        }

        if (stateName == FishingStateName.Move || stateName == FishingStateName.UIEating)
        {
            SimulateFish(fishSpeed, nearDistance, farDistance);
        }
        else if (stateName == FishingStateName.Jump)
        {
            fishSpeed *= JumpDistance;
            SimulateFish(fishSpeed, nearDistance, farDistance);
        }else if(stateName== FishingStateName.Escape)
        {
            CloseBaitDoTween();
            SimulateFishEscape(fishSpeed);
            
        }
        else
        {
            CloseBaitDoTween();
        }

        // The rod follows the bearing: the angle plus RodRotationOffset maps linearly to yaw and
        // roll, blended at 5 times frame time, and the rod's X offset uses the z component of its
        // local rotation quaternion.
        angle += fishingBehaviorConf.RodRotationOffset;
        float zAngel = angle * fishingBehaviorConf.zRotationRodParam + fishingBehaviorConf.zRotationRodOffset;
        float yAngel = angle * fishingBehaviorConf.yRotationRodParam + fishingBehaviorConf.yRotationRodOffset;
        RodBehaviour.transform.localRotation = Quaternion.Lerp(RodBehaviour.transform.localRotation, Quaternion.Euler(0, -yAngel, -zAngel), Time.deltaTime * 5);
        RodBehaviour.transform.localPosition = Vector3.right * (Mathf.Sin(RodBehaviour.transform.localRotation.z) * fishingBehaviorConf.xPosRodParam + fishingBehaviorConf.xPosRodOffset);

        SetCurFishEffectPos();
        if (CameraToFish)
        {
            MoveCam();
        }
    }
    /// <summary>
    /// Turns the camera toward the fish. The horizontal bearing from world forward, divided by
    /// _cameraMaxAngelOffset, clamped to 0..1, signed by side and multiplied by _cameraMaxAngel
    /// gives the yaw: with 15 and 11, a fish 7.5 degrees right gives 5.5 degrees. Roll follows the
    /// yaw plus cameraDrawingOffset minus 90, scaled and clamped; pitch is kept, the rotation
    /// blends at 10 times frame time, and the shoulders copy the camera's local angles per axis.
    /// </summary>
    private void MoveCam()
    {
        Vector3 vector3 = GetFishPos() - fishingData.mainCamera.position;
        vector3.y = 0;
        //得到-1-1
        float min = Vector3.Angle(Vector3.forward, vector3) / _cameraMaxAngelOffset;
        min = Mathf.Clamp(min, 0, 1);
        if (vector3.x < 0)
        {
            min = -min;
        }

        float mMaxAngel = _cameraMaxAngel;
        min *= mMaxAngel;
        float zAngel = (min + fishingBehaviorConf.cameraDrawingOffset - 90) * fishingBehaviorConf.zAngelParam;
        zAngel = Mathf.Clamp(zAngel, -fishingBehaviorConf.zAngelMax, fishingBehaviorConf.zAngelMax);
        Quaternion quaternion = Quaternion.Euler(fishingData.mainCamera.eulerAngles.x, min, zAngel);
        Quaternion quaternion2 =
                Quaternion.Lerp(fishingData.mainCamera.rotation, quaternion, Time.deltaTime * 10);
        fishingData.mainCamera.rotation = quaternion2;

        if (HandController != null)
        {
            Vector3 angels = fishingData.mainCamera.localEulerAngles;
            angels.x *= fishingBehaviorConf.xRotationHandParam;
            angels.y *= fishingBehaviorConf.yRotationHandParam;
            angels.z *= fishingBehaviorConf.zRotationHandParam;
            HandController.SetShoulderRota(angels);
        }
    }


    public void SetDrawingForce(float forcePower)
    {
        fishingRodAnimator.SetFloat("_drawingForce", forcePower);
        cameraAnimator.SetFloat("_drawingForce", forcePower);
    }

    /// <summary>
    /// Jumps and dashes keep the animation at normal speed whatever speed is passed.
    /// </summary>
    public void SetFishAnimSpeed(float speed)
    {
        if (isJumping || isDashMove)
        {
            fishAnimator.speed = 1;
            if (FishBehaviour != null)
            {
                FishBehaviour.FishAnimSpeed = 1;
            }
        }
        else
        {
            fishAnimator.speed = speed;
            if (FishBehaviour != null)
            {
                FishBehaviour.FishAnimSpeed = speed;
            }
        }
    }

    #region HandIK

    /// <summary>
    /// Returns the rod to rest and cuts the IK at once.
    /// </summary>
    public void RodReset()
    {
        fishingRodAnimator.SetBool("_biting", false);
        CloseIK();
        RodBehaviour.transform.localEulerAngles = Vector3.zero;
        RodBehaviour.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// The airdrop variant triggers "_airdrop" and delays the after-pull and claim triggers by
    /// airDropAppearDelay.
    /// </summary>
    public void CameraReset(bool isAridrop = false)
    {
        _cameraAnimator.SetBool("_preparing", false);
        _cameraAnimator.SetBool("_shock", false);
        _cameraAnimator.SetBool("_drawing", false);
        if (isAridrop)
        {
            StartCoroutine(PlayAfterpulling());
        }
        else
        {
            _cameraAnimator.SetTrigger("_preparing");
            _cameraAnimator.SetTrigger("_afterpulling");
            _cameraAnimator.SetTrigger("_claim");
        }
    }

    public void PlayAirdropClaim()
    {
        _cameraAnimator.SetTrigger("_airdropclaim");
    }
    private IEnumerator PlayAfterpulling()
    {
        _cameraAnimator.SetTrigger("_airdrop");
        yield return new WaitForSeconds(fishingBehaviorConf.airDropAppearDelay);
        _cameraAnimator.SetTrigger("_afterpulling");
        _cameraAnimator.SetTrigger("_claim");
    }

    /// <summary>
    /// With ani the IK weight fades out over 0.5 s, otherwise it drops at once; nothing happens for
    /// a rod without IK.
    /// </summary>
    public void CloseIK(bool ani = false)
    {

        if (RodBehaviour.cCDIK)
        {
            if (ani)
            {
                // Started by name so OpenIKCo can stop it with StopCoroutine by name.
                StartCoroutine("CloseIKCo");
            }
            else
            {
                RodBehaviour.cCDIK.solver.IKPositionWeight = 0;
                RodBehaviour.cCDIK.enabled = false;
            }
        }
    }

    /// <summary>
    /// Stops a running fade-in first so the two fades never fight over the weight.
    /// </summary>
    private IEnumerator CloseIKCo()
    {
        StopCoroutine("OpenIKCo");
        float time = 0;
        while (time < 0.5f)
        {

            time += Time.deltaTime;
            RodBehaviour.cCDIK.solver.IKPositionWeight = Mathf.Lerp(1, 0, time / 0.5f);
            yield return null;
        }
        RodBehaviour.cCDIK.enabled = false;
    }

    /// <summary>
    /// Enables IK aimed at the fish's animation root and raises the weight from 0 to 1 over 0.5 s;
    /// stopping CloseIKCo first keeps a running fade-out from disabling it afterwards.
    /// </summary>
    private IEnumerator OpenIKCo()
    {
        StopCoroutine("CloseIKCo");
        float time2 = 0;
        RodBehaviour.cCDIK.enabled = true;
        RodBehaviour.cCDIK.solver.target = FishAnimationRoot.transform;
        while (time2 < 0.5f)
        {
            time2 += Time.deltaTime;
            RodBehaviour.cCDIK.solver.IKPositionWeight = Mathf.Lerp(0, 1, time2 / 0.5f);
            yield return null;
        }
    }

    #endregion

    #region Fishing Rod

    /// <summary>
    /// Also shows or hides the hand and reports the idle right state on every call while a rod
    /// exists.
    /// </summary>
    public void ShowRod(bool isShow)
    {
        if (RodBehaviour != null)
        {
            RodBehaviour.rod.SetActive(isShow);
            if (HandController != null)
            {
                HandController.SetActive(isShow);
            }
            GContext.Publish(ERightState.Idle);
        }
    }
    public void OnEnableHand(ShowHandEvent value)
    {
        if (HandController != null)
        {
            HandController.SetActive(value.isShow);
        }
    }

    /// <summary>
    /// Only one idle loop runs at a time, and it needs the rod animator.
    /// </summary>
    void StartRodSpidleTime()
    {
        if (spIdle != null)
        {
            StopCoroutine(spIdle);
            spIdle = null;
        }

        if (fishingRodAnimator != null)
        {
            spIdle = StartCoroutine(RodSpidleTime());
        }
    }

    /// <summary>
    /// Every rodSpidleTime seconds the idle trigger fires with probability rodSpidle, for example
    /// 30 percent at 0.3; the loop runs until stopped or the object is disabled.
    /// </summary>
    IEnumerator RodSpidleTime()
    {
        while (true)
        {
            yield return new WaitForSeconds(fishingBehaviorConf.rodSpidleTime);
            if (Random.value <= fishingBehaviorConf.rodSpidle)
            {
                fishingRodAnimator.SetTrigger("_spidle");
            }
        }
    }

    /// <summary>
    /// Resets the casting state for a new cast: the sampling loop ends, the sag is cleared and the
    /// line start returns to the rod top.
    /// </summary>
    public void PrepareFishing()
    {
        if (fxWaterDrop != null)
        {
            fxWaterDrop.SetActive(false);
        }
        
        _isCastLine = false;
        _isReeling = false;
        _currentGravityOnLine = 0;
        _gravityonLineTimer = 0;
        _isChangelineStartPos = false;
        fishAnimator.SetTrigger("_idle");
        cameraAnimator.SetBool("_maxcomboExit", false);
        cameraAnimator.SetBool("_maxcombo", false);
    }
    #endregion
}
