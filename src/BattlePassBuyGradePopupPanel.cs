/*
 * Lets the player buy a chosen number of battle pass levels with diamonds, previewing the cost and
 * rewards before buying. ResfreshPanel computes the allowed range and builds fixed pools of reward
 * slots. OnChangeUpLevel, driven by the buttons, the slider or the initial default, clamps the
 * count and updates the texts, cost, granted exp and slot contents. OnSliderMove maps a slider
 * value back to a count, and OnBuy spends the diamonds and applies the exp computed by the last
 * OnChangeUpLevel call.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

using cfg;
using Cysharp.Threading.Tasks;
using static UnityEngine.ParticleSystem;
using asap.core;
using game;

public class BattlePassBuyGradePopupPanel : BasePanel
{
    [SerializeField] Button btn_close;
    [SerializeField] Transform tran_slotParent;

    [SerializeField] Slider sld_changeLevel;

    [SerializeField] Button btn_buy;
    [SerializeField] Button btn_downLevel;
    [SerializeField] Button btn_upLevel;

    [SerializeField] GameObject go_vipSlot;
    [SerializeField] GameObject go_normalSlot;

    [SerializeField] TMP_Text txt_targetLevel;
    [SerializeField] TMP_Text txt_diamondCost;
    [SerializeField] TMP_Text txt_upLevel;


    List<BPItemSlot> normalSlots = new List<BPItemSlot>();
    List<BPItemSlot> vipSlots = new List<BPItemSlot>();
    int curUpLevel;
    int maxUpLevel;
    int expGet;
    int diamondCost;
    float levelUpDelta;

    BattlePassDataProvider _dataProvider;

    void Awake()
    {
        _dataProvider = GContext.container.Resolve<BattlePassDataProvider>();
    }
    protected override void Start()
    {
        base.Start();

        ResfreshPanel();

        btn_close.OnClickAsObservable().Subscribe(_ =>
        {
            Close();
        }).AddTo(disposables);


        btn_downLevel.OnClickAsObservable().Subscribe(_ =>
        {
            OnChangeUpLevel(curUpLevel - 1, true);
        }).AddTo(disposables);

        btn_upLevel.OnClickAsObservable().Subscribe(_ =>
        {
            OnChangeUpLevel(curUpLevel + 1, true);
        }).AddTo(disposables);

        sld_changeLevel.OnValueChangedAsObservable().Subscribe(OnSliderMove).AddTo(disposables);

        btn_buy.OnClickAsObservable().Subscribe(_ =>
        {
            OnBuy();
        }).AddTo(disposables);
    }

    protected void Close()
    {
        GameCore.UIManager.Instance.DestroyUI(UITypes.BattlePassBuyGradePopupPanel);
    }

    void ResfreshPanel()
    {
        go_normalSlot.gameObject.SetActive(false);
        go_vipSlot.gameObject.SetActive(false);

        // maxUpLevel is how many levels remain to buy. At this first call curUpLevel is still 0,
        // so levelUpDelta is 1/maxUpLevel; for example, a max of 50 and a current level of 40 give
        // 10 levels and a step of 0.1.
        maxUpLevel = _dataProvider.BPMaxLevel - _dataProvider.GetBPCurLevel;
        levelUpDelta = 1f / (maxUpLevel - curUpLevel);

        // Keeps the first two children of the slot parent and destroys the rest before building
        // the new slot pools.
        for (int i = 2; i < tran_slotParent.childCount; i++)
        {
            GameObject.Destroy(tran_slotParent.GetChild(i).gameObject);
        }

        // Each pool holds 20 slots, so at most 20 rewards per track are shown; unused slots are
        // set inactive in OnChangeUpLevel.
        for (int i = 0; i < 20; i++)
        {
            vipSlots.Add(GameObject.Instantiate(go_vipSlot, tran_slotParent).GetComponent<BPItemSlot>());
        }
        for (int i = 0; i < 20; i++)
        {
            normalSlots.Add(GameObject.Instantiate(go_normalSlot, tran_slotParent).GetComponent<BPItemSlot>());
        }

        OnChangeUpLevel(_dataProvider.DefaultBuyLevel, true);
    }

    void OnChangeUpLevel(int upLevel, bool sliderMove = false)
    {
        // Clamps to 1..maxUpLevel; the upper check runs last, so it wins if maxUpLevel is below 1.
        if (upLevel < 1)
            upLevel = 1;

        if (upLevel > maxUpLevel)
            upLevel = maxUpLevel;

        curUpLevel = upLevel;

        txt_upLevel.text = GameCore.LocalizationMgr.GetFormatTextValue("UI_BattlePassPanel_13", curUpLevel);
        txt_targetLevel.text = GameCore.LocalizationMgr.GetFormatTextValue("UI_BattlePassPanel_12", _dataProvider.GetBPCurLevel + curUpLevel);
        diamondCost = _dataProvider.GetDiamondCostByUpLevel(upLevel);


        // The true flag feeds the normal slots and false feeds the VIP slots below.
        var rewardDataNormal = _dataProvider.GetRewardsByUpLevel(upLevel, true);
        var rewardDataVip = _dataProvider.GetRewardsByUpLevel(upLevel, false);


        // Integer division truncates before the multiplication by 100; for example, a cost of 250
        // with ExpPrice 100 gives 2 * 100 = 200 exp.
        expGet = (diamondCost / _dataProvider.curPassMain.ExpPrice) * 100;

        txt_diamondCost.text = diamondCost.ToString();

        // Puts the handle in the middle of the chosen step: a step of 0.1 and 3 levels give 0.25.
        // Setting the value fires OnSliderMove, which maps 0.25 back to 3 and so makes no further
        // call.
        if (sliderMove)
            sld_changeLevel.value = curUpLevel * levelUpDelta - levelUpDelta / 2f;


        //直接显示所有的奖励物品
        bool unlockVip = _dataProvider.IsUnlockVip;
        for (int i = 0; i < vipSlots.Count; i++)
        {
            if (i < rewardDataVip.Count)
            {
                vipSlots[i].SetData(false, BPRewardSlot.ESlotState.Normal, rewardDataVip[i]);
            }
            else
            {
                vipSlots[i].SetInactive();
            }
        }

        for (int i = 0; i < normalSlots.Count; i++)
        {
            if (i < rewardDataNormal.Count)
            {
                normalSlots[i].SetData(true, BPRewardSlot.ESlotState.Normal, rewardDataNormal[i]);
            }
            else
            {
                normalSlots[i].SetInactive();
            }
        }

    }

    void OnSliderMove(float value)
    {
        //拖拽改变数值
        int upLevel = ((int)(value * 1000000) / (int)(levelUpDelta * 1000000)) + 1;

        if (curUpLevel != upLevel)
            OnChangeUpLevel(upLevel, false);
    }

    void OnBuy()
    {
        // Diamonds are deducted only when the balance covers diamondCost; otherwise the
        // lack-of-resource popup and a toast are shown.
        if (GContext.container.Resolve<GameCore.PlayerData>().diamond >= diamondCost)
        {
            GContext.container.Resolve<GameCore.PlayerData>().AddDiamond(-diamondCost);

            using (GEvent _event = GEvent.GameEvent("bp_purchase_level"))
            {

                // GetBPCurLevel is read here, before SetBPExp applies the exp below.
                _event.AddContent("bp_level", _dataProvider.GetBPCurLevel)
                    .AddContent("purchase_level", curUpLevel)
                    .AddContent("af_price", diamondCost);
            }

            _dataProvider.SetBPExp(expGet);

            GContext.Publish(new BpGetExp());
            GContext.Publish(new ResAddEvent(_dataProvider.curPassMain.ExpItem));

            ToastPanel.Show(GameCore.LocalizationMgr.GetText("UI_ToastPanel_3"));
            Close();
        }
        else
        {
            GameCore.UIManager.Instance.ShowUI(UITypes.LackOfResourceConfirmPopupPanel);
            ToastPanel.Show(GameCore.LocalizationMgr.GetText("UI_ToastPanel_59"));
        }
    }
}
