/*
 * Shows one battle-pass reward in a slot and switches its claim, level-lock, received and VIP-lock
 * overlays to match a slot state. Each SetData call first runs Init, which finds the overlays by
 * child path and resolves the shared BattlePassDataProvider. The level overload asks the provider
 * for both the drop item and the slot state. The other overload takes the item and state directly
 * and sets the level to -1. RefreshSlot and ChangeState can be called later to update the
 * overlays.
 */
using asap.core;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UniRx;


public class BPItemSlot : MonoBehaviour
{
    protected RewardItemNew RewardItem;
    protected GameObject go_claim;
    protected GameObject go_levelLock;
    protected GameObject go_vipLock;
    protected GameObject go_hasGot;
    protected Button btn_click;
    protected bool _isNormal;
    protected int _level;
    protected BattlePassDataProvider _dataProvider;
    protected CompositeDisposable _disposables = new CompositeDisposable();


    /// <summary>
    /// Runs on every SetData call, so the child lookups and the provider resolve are repeated each
    /// time the slot is filled.
    /// </summary>
    private void Init()
    {
        RewardItem = transform.GetComponentInChildren<RewardItemNew>();
        go_claim = transform.Find("position/claim").gameObject;
        go_vipLock = transform.Find("position/lock")?.gameObject;
        go_levelLock = transform.Find("position/unlock")?.gameObject;
        go_hasGot = transform.Find("position/reward/received").gameObject;
        btn_click = go_claim?.GetComponent<Button>();
        _dataProvider = GContext.container.Resolve<BattlePassDataProvider>();
    }


    protected virtual void Start()
    {
    }


    public void SetData(bool isNomal,BPRewardSlot.ESlotState state,GameCore.ItemData itemData)
    {
        Init();
        // A null item hides the slot and leaves the earlier level, track and state as they were.
        if (itemData == null)
        {
            gameObject.SetActive(false);
            return;
        }

        gameObject.SetActive(true);
        // -1 marks a slot without a level, so RefreshSlot shows it as Normal instead of asking the
        // provider for its state.
        _level = -1;
        _isNormal = isNomal;
        RewardItem.SetData(itemData, true, true, false);
        ChangeState(state);
    }
    /// <summary>
    ///     设置slot
    /// </summary>
    /// <param name="isNomal">是否是普通宝箱</param>
    /// <param name="level">宝箱等级</param>
    public void SetData(bool isNomal, int level)
    {
        Init();
        _level = level;
        _isNormal = isNomal;
        var itemData = _dataProvider.GetSlotDropItem(level, isNomal);
        RewardItem.SetData(itemData, true, true, false);

        RefreshSlot();
    }


    public void RefreshSlot()
    {
        if (_level != -1)
        {
            var state = GContext.container.Resolve<BattlePassDataProvider>().GetSlotState(this._level, _isNormal);
            ChangeState(state);
        }
        else
        {
            ChangeState(BPRewardSlot.ESlotState.Normal);
        }
    }


    public void SetInactive()
    {
        gameObject.SetActive(false);
    }


    /// <summary>
    /// Hides the claim, level-lock and received overlays first, so only the one for the new state
    /// shows; Normal and any other state leave all three hidden.
    /// </summary>
    public virtual void ChangeState(BPRewardSlot.ESlotState state)
    {
        go_claim.SetActive(false);
        go_levelLock?.SetActive(false);
        go_hasGot.SetActive(false);
        switch (state)
        {
            case BPRewardSlot.ESlotState.LevelLock:

                go_levelLock?.SetActive(true);
                break;
            case BPRewardSlot.ESlotState.CanGetReward:
                // A premium slot shows the claim button only once VIP is unlocked; until then the
                // VIP lock set below covers it.
                if (!_isNormal)
                {
                    if (_dataProvider.IsUnlockVip)
                    {
                        if (btn_click)
                            btn_click.enabled = true;
                        go_claim.SetActive(true);
                    }
                }
                else
                {
                    if (btn_click)
                        btn_click.enabled = true;
                    go_claim.SetActive(true);
                }

                break;
            case BPRewardSlot.ESlotState.HasGotReward:
                go_hasGot?.SetActive(true);
                break;
        }

        // For example, a premium slot with VIP still locked shows the VIP lock in every state,
        // alongside whatever overlay the state turned on.
        go_vipLock?.SetActive(!_isNormal && !_dataProvider.IsUnlockVip);
    }


    private void OnDestroy()
    {
        _disposables?.Dispose();
    }
}
