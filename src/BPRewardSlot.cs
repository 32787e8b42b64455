/*
 * Drives one reward cell of a battle pass level. A click becomes a GetBattlePassRewardEvent, and
 * the cell refreshes when all rewards are claimed, experience arrives or VIP is unlocked. Start
 * sets up the subscriptions and OnDestroy disposes them.
 */
using System;
using asap.core;
using GameCore;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class BPRewardSlot : BPItemSlot
{
    [SerializeField]
    private GameObject go_light;

    protected override void Start()
    {
        base.Start();
        // 点击领取
        btn_click?.OnClickAsObservable().Subscribe(_ =>
        {
            OnClickSlotToGetReward();
        }).AddTo(_disposables);
        // 全部领取
        GContext.OnEvent<GetAllBPRewards>().Subscribe(_ =>
        {
            OnGetAllRewards();
        }).AddTo(_disposables);

        GContext.OnEvent<BpGetExp>().Subscribe(_ =>
        {
            OnBuyBpLevel();
        }).AddTo(_disposables);
        
        GContext.OnEvent<BpVipUnlock>().Subscribe(_ =>
        {
            OnUnlockBpVip();
        }).AddTo(_disposables);
    }

    // 购买了等级
    public void OnBuyBpLevel()
    {
        RefreshSlot();
    }

    // 全部领取
    public void OnGetAllRewards()
    {
        RefreshSlot();
    }
    // 领取奖励
    public void OnClickSlotToGetReward()
    {
        // The button is disabled before publishing so repeated clicks don't send the level twice,
        // and the slot is marked claimed at once without waiting for a reply.
        if (btn_click)
            btn_click.enabled = false;
        GetBattlePassRewardEvent data = new GetBattlePassRewardEvent();
        // _isNormal decides which list of the event gets this level.
        if (_isNormal)
        {
            data.NormalLevels.Add(_level);
        }
        else
        {
            data.VipLevels.Add(_level);
        }
        GContext.Publish(data);
        ChangeState(ESlotState.HasGotReward);
    }

    public override void ChangeState(ESlotState state)
    {
        base.ChangeState(state);
        // The highlight is cleared first and shown only for CanGetReward, so every other state
        // leaves it off.
        go_light.SetActive(false);
        if (state == ESlotState.CanGetReward)
        {
            go_light.SetActive(true);
        }
    }

    async private void OnUnlockBpVip()
    {
        // Only the VIP slot reacts to a VIP unlock.
        if (_isNormal) return;
        Transform particle = transform.Find("position/particle");
        go_vipLock?.SetActive(!_dataProvider.IsUnlockVip);
        particle.gameObject.SetActive(true);
        await new WaitForSeconds(2);
        // The object may be destroyed during the two-second wait, and Unity's null check on this
        // stops work on a destroyed slot.
        if (this != null)
        {
            particle.gameObject.SetActive(false);
            RefreshSlot();
        }
    }
    private void OnDestroy()
    {
        _disposables?.Dispose();
    }

    public enum ESlotState
    {
        LevelLock = 0,
        Normal = 1,
        CanGetReward = 2,
        HasGotReward = 3,
    }
}
