/*
 * Shows one battle pass level row: its level number, a normal and a VIP reward slot, and a marker
 * for whether that level is below, at or above the player's current level. Awake caches the child
 * objects and resolves the data provider. OnInit fills the row from the level held in data. Each
 * BpGetExp event re-runs ChangeState against the provider's current level.
 */
using System;
using asap.core;
using DG.Tweening;
using GameCore;
using Spine.Unity;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class BPRewardBar : PanelItemBase<int>
{
    private BPRewardSlot NormalSlot;
    private BPRewardSlot VipSlot;
    private GameObject go_claim;
    private GameObject go_unlock;
    private GameObject go_normal;

    private TMP_Text txt_level;
    private Button btn_buyLevel;

    #region Get DataProvider By Container

    private BattlePassDataProvider _dataProvider;

    #endregion

    private void Awake()
    {
        txt_level = transform.Find("grade/text_num").GetComponent<TMP_Text>();
        NormalSlot = transform.Find("gift1").GetComponent<BPRewardSlot>();
        VipSlot = transform.Find("gift2").GetComponent<BPRewardSlot>();
        // The buy button is optional, and the null-conditional calls here and in ChangeState let
        // rows without it work.
        btn_buyLevel = transform.Find("btn_buygrade/btn_green")?.GetComponent<Button>();

        go_claim = transform.Find("grade/position/claim").gameObject;
        go_unlock = transform.Find("grade/position/unlock").gameObject;
        go_normal = transform.Find("grade/position/bg").gameObject;

        btn_buyLevel?.OnClickAsObservable().Subscribe(async _ =>
        {
            await UIManager.Instance.ShowUI(UITypes.BattlePassBuyGradePopupPanel);
        }).AddTo(this);

        // Resolved in Awake so that ChangeState can read the current level once OnInit calls it.
        _dataProvider = GContext.container.Resolve<BattlePassDataProvider>();

        // 监听购买Bp数据
        GContext.OnEvent<BpGetExp>().Subscribe(x=>
        {
            ChangeState();
        }).AddTo(this);
    }

    public override void OnInit()
    {
        gameObject.SetActive(true);
        txt_level.text = data.ToString();
        ChangeState();
        // True marks the normal slot and false the VIP one, and both get this row's level.
        NormalSlot.SetData(true, data);
        VipSlot.SetData(false, data);
    }

    private void ChangeState()
    {
        // Every marker is hidden first so only one stays on after a re-check. With current level
        // 5, row 5 shows claim and the buy button unless 5 is the max level, row 7 shows unlock,
        // and row 3 shows the plain background.
        go_claim.SetActive(false);
        go_normal.SetActive(false);
        go_unlock.SetActive(false);
        // The button's parent object is toggled rather than the button itself.
        btn_buyLevel?.transform.parent.gameObject.SetActive(false);
        if (data == _dataProvider.GetBPCurLevel)
        {
            btn_buyLevel?.transform.parent.gameObject.SetActive(data != _dataProvider.BPMaxLevel);
            go_claim.SetActive(true);
        }
        else if (data > _dataProvider.GetBPCurLevel)
        {
            go_unlock.SetActive(true);
        }
        else
        {
            go_normal.SetActive(true);
        }
    }

    public override void SetData()
    {
        base.SetData();
    }
}
