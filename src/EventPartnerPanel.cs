/*
 * Runs the partner event's building view: two sub-panels, the component models, zoom tweens and
 * the score updates of robot partners. Init must run before the other methods, since it takes the
 * aggregator, tables and data from the shared EventPartnerAct context. It then draws each
 * component at the grade its displayed score reaches and replays robot actions that fell due while
 * the view was closed. After that, a 2-second timer applies due robot actions while the view
 * lives. curPanel decides what the close and confirm buttons do.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using asap.core;
using cfg;
using DG.Tweening;
using Castle.Core.Internal;
using game;
using GameCore;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

using Object = UnityEngine.Object;

public class EventPartnerPanel: MonoBehaviour
{
    [SerializeField] private Button btnClose;
    [SerializeField] private Button btnConfirm;
    [SerializeField] private EventPartnerMainPanel mainPanel;
    [SerializeField] private EventPartnerBuildPanel buildPanel;
    [SerializeField] private EPanel curPanel;
    [SerializeField] private GameObject background;
    [SerializeField] private float zoomTime;
    [SerializeField] private float zoomScale;
    [SerializeField] private EventPartnerComponent[] components;
    [SerializeField] private CanvasGroup mask;
    [SerializeField] private Animation uiAnimation;
    [SerializeField] private EventPartnerTips tips;
    //事件系统
    private IEventAggregator _eventAggregator;
    //活动数据
    private EventPartnerData _data;
    //配置数据
    private Tables _tables;
    
    //构造的上下文状态
    private EventPartnerAct.Context _context;
    //机器人自动加分订阅
    private IDisposable _robotAddScoreSubscription;
    /// <summary>
    /// Tweens started by the last zoom; they are killed before a new zoom so two sets never drive
    /// the background at once.
    /// </summary>
    private List<Tween> _tweenList;
    /// <summary>
    /// Local positions of the components captured in Awake, index-aligned with components, used as
    /// zoom targets.
    /// </summary>
    private List<Vector3> _posList;

    private void Awake()
    {
        _posList = new List<Vector3>();
        foreach (var component in components)
        {
            _posList.Add(component.transform.localPosition);
        }
        
        btnClose.onClick.AddListener(OnClickClose);
        btnConfirm.onClick.AddListener(OnClickClose);
    }

    private void Start()
    {
        GContext.container.Resolve<GuideDataCenter>().InspectTriggerGuide("EventPartnerJurassicbuildingPanel", "", gameObject.name);
    }

    private void OnDestroy()
    {
        _robotAddScoreSubscription?.Dispose();
    }

    public void Init()
    {
        _context = EventPartnerAct.Ctx;
        _eventAggregator = _context.EventAggregator;
        _tables = _context.Tables;
        _data = _context.Data;
        // Data components and the serialized components array are matched by index, so the array
        // must hold at least as many entries.
        for (var i = 0; i < _data.Components.Count; i++)
        {
            var component = _data.Components[i];
            var recordScore = component.ScoreDisplay;
            var grade = component.GetProgressIdx(recordScore);
            SetComponent(i, grade, false, true);
            var currentTime = ZZTimeHelper.UtcNow();
            // The || chain short-circuits, so Peek runs only on a non-empty queue.
            if (!component.IsMatched || !component.IsPartnerRobot || 
                component.BotActionQueue.IsNullOrEmpty() ||
                //机器人队列里面没有遗留操作就有两种可能：
                //1. 机器人刚刚被匹配过来，还没来得及创建队列;
                //2. 机器人遗留的操作都被清空了。
                currentTime < component.BotActionQueue.Peek().Time) continue;
            //不属于上述情况才会进行后续处理
            if (component.Score >= component.MaxScore)
            {
                // At max score, pending robot actions are discarded rather than replayed.
                component.BotActionQueue.Clear();
                continue;
            }
            // Catch-up applies every action whose time has passed, then syncs once. Example:
            // actions due at t+1 and t+5 minutes with the view opened at t+6 both apply; one due
            // at t+7 stays queued.
            while (!component.BotActionQueue.IsNullOrEmpty() && currentTime >= component.BotActionQueue.Peek().Time)
            {
                component.AddRobotScore();
            }
            component.SyncRobotScore();
        }

        mask.alpha = 0f;
        // Created once, so a repeated Init doesn't stack timers; OnDestroy disposes it.
        if (_robotAddScoreSubscription == null)
        {
            // Unlike the catch-up above, each tick applies at most one due action per component
            // and syncs right after it.
            _robotAddScoreSubscription = Observable.Interval(TimeSpan.FromSeconds(2)).Subscribe(_ =>
            {
                foreach (var component in _data.Components.Where(c => c.IsMatched && c.IsPartnerRobot))
                {
                    if (!component.BotActionQueue.TryPeek(out var action)) continue;
                    if (ZZTimeHelper.UtcNow() < action.Time) continue;
                    if (component.Score >= component.MaxScore)
                    {
                        component.BotActionQueue.Clear();
                        continue;
                    }
                    component.AddRobotScore();
                    component.SyncRobotScore();
                }
            });
        }
    }
    
    public void ShowMainPanel()
    {
        curPanel = EPanel.Main;
        
        mainPanel.gameObject.SetActive(true);
        
        buildPanel.gameObject.SetActive(false);
        
        mainPanel.Init();
    }

    public void ShowBuildPanel(EventPartnerAct.Context ctx)
    {
        curPanel = EPanel.Build;
        
        mainPanel.gameObject.SetActive(false);
        
        buildPanel.gameObject.SetActive(true);
        
        buildPanel.Init();
    }

    private void OnClickClose()
    {
        // Close and confirm share this handler: from the main panel the act is unloaded to
        // FishingAct, from the build panel it returns to the main panel.
        switch (curPanel)
        {
            case EPanel.Main:
                GContext.Publish(new UnloadActToNextAct("FishingAct"));
                break;
            
            default:
                buildPanel.SetStateInactive();
                //返回摆件页面
                _context.ShowMainPanel();
                break;
        }
    }

    /// <summary>
    /// The model resource is the component's ResourceList entry at targetGrade, so the grade must
    /// be within that list. isInit wins over isUpgrade; with neither set, the grade is applied
    /// without the upgrade path.
    /// </summary>
    public void SetComponent(int componentIdx, int targetGrade, bool isUpgrade = false, bool isInit = false)
    {
        var component = components[componentIdx];
        var componentId = _data.Components[componentIdx].ComponentId;
        var resourceUrl = _tables.TbEventPartnerComponent[componentId].ResourceList[targetGrade];

        if (isInit)
        {
            component.Init(_context, targetGrade, resourceUrl);
        }
        else if (isUpgrade)
        {
            component.UpgradeComponent(targetGrade, resourceUrl);
        }
        else
        {
            component.SetComponent(targetGrade, resourceUrl);
        }
    }

    public void PlayAddScoreFx(int componentIdx)
    {
        components[componentIdx].PlayAddScoreFx();
    }

    /// <summary>
    /// Shows only the chosen component, then tweens the background to the inverse of its scaled
    /// position while scaling up and fading the mask in. Example: position (100, 50, 0) with
    /// zoomScale 2 moves the background to (-200, -100, 0).
    /// </summary>
    public void ZoomIn(int componentIdx)
    {
        Vector3 initPos;
        
        for (var i = 0; i < _data.Components.Count; i++)
        {
            components[i].gameObject.SetActive(i == componentIdx);
        }

        initPos = _posList[componentIdx];
        
        initPos *= zoomScale;
        
        if (_tweenList is { Count: > 0 })
        {
            foreach (var tween in _tweenList)
            {
                tween.Kill();
            }
        }

        _tweenList = new List<Tween>
        {
            background.transform.DOLocalMove(-initPos, zoomTime),
            
            background.transform.DOScale(zoomScale, zoomTime),
            
            mask.DOFadeAlpha(1f, zoomTime)
        };
    }

    /// <summary>
    /// Undoes ZoomIn: all components shown, background back to origin and scale 1, mask faded out;
    /// earlier tweens are killed first.
    /// </summary>
    public void ZoomOut()
    {
        for (var i = 0; i < _data.Components.Count; i++)
        {
            components[i].gameObject.SetActive(true);
        }
        Debug.Log($"<color=#80c342>Before ZoomOut{transform.position}</color>");
        
        if (_tweenList is { Count: > 0 })
        {
            foreach (var tween in _tweenList)
            {
                tween.Kill();
            }
        }
        
        _tweenList = new List<Tween>
        {
            background.transform.DOLocalMove(Vector3.zero, zoomTime),
            
            background.transform.DOScale(1f, zoomTime),
            
            mask.DOFadeAlpha(0f, zoomTime)
        };
    }

    public void PlayUiAnimation()
    {
        uiAnimation.Play("fishbowl_show");
    }

    public void ShowMatchTip(string namePartner, string iconPartner, string nameComponent, bool doShowPanelTips)
    {
        mainPanel.SetMatchTip(namePartner, iconPartner, nameComponent, doShowPanelTips);
    }
}
