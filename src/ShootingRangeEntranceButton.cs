/*
 * Shows the shooting range entrance only while the event is active, refreshes a countdown every
 * second, and hides the button when time runs out. A click loads the act's resources. If the load
 * completes, it publishes a switch from FishingAct to the range act with its transition panel.
 * Otherwise it opens a cloud transition panel whose button publishes the switch to the range act.
 */
using System;
using asap.core;
using cfg;
using DG.Tweening;
using game;
using GameCore;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class ShootingRangeEntranceButton : MonoBehaviour
{
    [SerializeField] private TMP_Text textTimer;
    [SerializeField] private Button btn;
    [SerializeField] private Image icon;

    private EventShootingRangeData _data;
    private ILoadResourceService _loadResourceService;
    private const string ShootingRangeResourceLabel = "EventShooting";

    private void Awake()
    {
        _data = GContext.container.Resolve<EventShootingRangeData>();
        _loadResourceService = GContext.container.Resolve<ILoadResourceService>();
        // The null check runs before IsActive; an inactive event leaves the object disabled, so no
        // timer or listener is set up.
        if (_data is null || !_data.IsActive)
        {
            gameObject.SetActive(false);
            return;
        }

        GContext.container.Resolve<IUIService>().SetImageSprite(icon, _data.EntranceIcon);
        textTimer.text = ConvertTools.ConvertTime2(_data.RemainingTime);
        // Tied to this object by AddTo, so the ticking ends when the object is destroyed.
        Observable.Interval(TimeSpan.FromSeconds(1))
            .Subscribe(_ =>
            {
                textTimer.text = ConvertTools.ConvertTime2(_data.RemainingTime);
                if (_data.RemainingTime.TotalSeconds <= 0)
                {
                    gameObject.SetActive(false);
                }
            })
            .AddTo(this);
        btn.onClick.AddListener(OnEnterShootingRangeAct);

        // Lit when either the entrance or the next chain pack needs attention.
        RedPointManager.Instance.SetRedPointState(EventShootingRangeData.EntranceRedPointId,
            _data.DoNeedEntranceRedPoint || _data.DoNeedPackRedPoint);
    }

    private void OnEnterShootingRangeAct()
    {
        try
        {
            OnEnterShootingRangeActAsync();
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
            throw;
        }
    }

    private async void OnEnterShootingRangeActAsync()
    {
        var isDownloadActComplete = await _loadResourceService.Load(_data.ShootingRangeAct);

        if (isDownloadActComplete)
        {
            Debug.Log("<color=#22a6f2>[Shooting Range] Download Ready!</color>");
            GContext.Publish(new UnloadActToNextAct("FishingAct", time: .5f)
            {
                actId = _data.ShootingRangeAct,
                TransitionPanel = UITypes.ShootingRangeTransitionPanel
            });
        }
        else
        {
            Debug.Log("<color=#22a6f2>[Shooting Range] Download Not Ready!</color>");
            var panel = await UIManager.Instance.ShowUI(UITypes.CloudTransitionPanel);
            // This path passes the act id as the first argument and sets no actId or
            // TransitionPanel, unlike the path above.
            panel.GetComponent<CloudTransitionPanel>().SetBtn(true, () =>
            {
                GContext.Publish(new UnloadActToNextAct(_data.ShootingRangeAct, time: .5f));
            }, null);
        }
    }
}
