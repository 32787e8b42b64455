/*
 * Flies reward icons to the reward stash button. Init subscribes to can opens and to task-claim
 * events. Can opens fly only Item rewards, starting from the can. Claim events fly from the start
 * position they carry. Both go through MakeRewardFly, which clones the template, awaits the
 * flight, plays the button's receive animation and destroys the clone.
 */
using System;
using asap.core;
using DG.Tweening;
using GameCore;
using UniRx;
using UnityEngine;

// 보상 수신 FX
public class EventCanRewardStashFxCtrl : MonoBehaviour
{
    [SerializeField] private RewardStashButton rewardStashButton;
    
    private IEventAggregator _eventAggregator;
    
    [SerializeField] private GameObject _rewardPrefab;
    /// <summary>
    /// The passed object replaces the serialized _rewardPrefab and becomes the template for every
    /// clone.
    /// </summary>
    public void Init(IEventAggregator ea, GameObject rewardPrefab)
    {
        _eventAggregator = ea;
        _eventAggregator.GetEvent<EventCanOpenEvent>().Subscribe(OnCanOpen).AddTo(this);
        _eventAggregator.GetEvent<EventCanTaskRewardClaimEvent>().Subscribe(e => MakeRewardFly(e.Reward, e.StartPos)).AddTo(this);
    }

    private void OnCanOpen(EventCanOpenEvent e)
    {
        if (e.RewardInfo.RewardType != EEventCanRewardType.Item)
        {
            return;
        }
        
        MakeRewardFly(e.RewardInfo.ToItemData(), e.CanPosition);
    }

    private async void MakeRewardFly(ItemData item, Vector3 startPos)
    {
        try
        {
            // Each clone is placed under the template's parent, so it shares the template's UI
            // hierarchy.
            RewardFly rewardFly = Instantiate(_rewardPrefab, _rewardPrefab.transform.parent).GetComponent<RewardFly>(); 
            var rewardInfo = new CollectionItemFly()
            {
                itemID = item.id,
                numStr = "x" + ConvertTools.GetNumberString((int)item.count),
                sourcePos = startPos,
                destPos = rewardStashButton.transform.position,
                scale = Vector2.one,
                isPlayOpen = true,
                isPlayClose = true,
                isDestinationRewardStash = true,
                targetIconSize = rewardStashButton.Icon.rect.width
            };
            // The clone is activated explicitly, so it shows whatever the template's own active
            // state is.
            rewardFly.gameObject.SetActive(true);
            await rewardFly.Show(rewardInfo);
            // The receive animation and the destroy run only after Show completes; an exception
            // skips both and is logged.
            rewardStashButton.PlayReceiveAnimationWithDelay(0f);
            Destroy(rewardFly.gameObject);
        }
        catch (Exception e)
        {
            Debug.Log($"[EventBreak] BreakBlockError: {e.Message}\n{e.StackTrace}");
        }
    }
}
