/*
 * Shows a claimable task reward with one gem banner; on claim it closes itself, runs an optional
 * callback and publishes an EventCanTaskRewardClaimEvent from the reward's position.
 */
using System;
using asap.core;
using UnityEngine;
using UnityEngine.UI;

public class EventCanRewardPanel : MonoBehaviour
{
    [SerializeField] private RewardItemNew reward;
    [SerializeField] private GameObject[] gemBanners;
    [SerializeField] private Button btnClaim;

    private Action _action;
    private IEventAggregator _eventAggregator;
    private GameCore.ItemData _rewardItem;
    
    public void Init(GameCore.ItemData rewardItem, int tunnelIdx, IEventAggregator ea, Action claimMark = null)
    {
        _rewardItem = rewardItem;
        reward.SetData(rewardItem, true, true, false);
        // Only the banner whose index equals tunnelIdx is shown; an out-of-range index hides all
        // of them.
        for (int i = 0; i != gemBanners.Length; ++i)
        {
            gemBanners[i].SetActive(i == tunnelIdx);
        }
        // Each Init call adds another click listener, so repeated calls make one click run OnClaim
        // more than once.
        btnClaim.onClick.AddListener(OnClaim);
        _action = claimMark;
        _eventAggregator = ea;
    }

    private void OnClaim()
    {
        // The callback and the publish still run in this call after the panel is destroyed; they
        // use fields already captured.
        GameCore.UIManager.Instance.DestroyUI(UITypes.EventCanRewardPopupPanel);
        if (_action != null)
        {
            _action();
        }
        _eventAggregator.Publish(new EventCanTaskRewardClaimEvent(_rewardItem, reward.gameObject.transform.position));
    }
}

/// <summary>
/// Carries the claimed item and its world start position to EventCanRewardStashFxCtrl, which flies
/// it to the stash button.
/// </summary>
public class EventCanTaskRewardClaimEvent
{
    public GameCore.ItemData Reward { get; set; }
    public Vector3 StartPos { get; set; }

    public EventCanTaskRewardClaimEvent(GameCore.ItemData item, Vector3 pos)
    {
        Reward = item;
        StartPos = pos;
    }
}
