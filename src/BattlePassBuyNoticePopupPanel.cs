/*
 * Lists the battle pass rewards for levels 1 up to the player's recorded level, with the title and
 * text formatted from that level, and offers to activate the pass. Activating destroys this panel
 * and opens BattlePassActivePopupPanel.
 */
using System;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

using cfg;
using Cysharp.Threading.Tasks;

using static UnityEngine.ParticleSystem;
using asap.core;
using GameCore;

public class BattlePassBuyNoticePopupPanel : BasePanel
{
    [SerializeField] Button btn_activate;
    [SerializeField] Button btn_close;
    [SerializeField] Transform tran_slotParent;
    [SerializeField] GameObject go_slot;
    [SerializeField] TMP_Text txt_info;
    [SerializeField] TMP_Text txt_title;

    BattlePassDataProvider _dataProvider;
    void Awake()
    {
    }
    protected override async void Start()
    {
        base.Start();


        btn_close.OnClickAsObservable().Subscribe(_ =>
        {
            Close();
        }).AddTo(disposables);

        btn_activate.OnClickAsObservable().Subscribe(_ =>
        {
            ActivateBP();
        }).AddTo(disposables);


        _dataProvider = GContext.container.Resolve<BattlePassDataProvider>();

        var level = _dataProvider.Data.BattlePassRecord.Level;

        txt_title.text = LocalizationMgr.GetFormatTextValue("UI_BattlePassPanel_14", level);

        txt_info.text = LocalizationMgr.GetFormatTextValue("UI_BattlePassPanel_15", level);
        go_slot.SetActive(false);

        // Requests reward entries for every level from 1 to the recorded level, with the false
        // flag that the buy-grade panel uses for its VIP slots.
        var slotDatas = _dataProvider.GetRewardsByLevelRange(1, level, false);

        // The slots are instantiated only after this yield, once the synchronous part of Start has
        // returned.
        await Task.Yield();

        foreach (var item in slotDatas)
        {
            GameObject.Instantiate(go_slot, tran_slotParent).GetComponent<BPItemSlot>().SetData(false, BPRewardSlot.ESlotState.Normal, item);
        }
    }

    protected void Close()
    {
        UIManager.Instance.DestroyUI(UITypes.BattlePassBuyNoticePopupPanel);
    }

    async void ActivateBP()
    {
        // This panel is destroyed before the activation popup is shown and awaited.
        UIManager.Instance.DestroyUI(UITypes.BattlePassBuyNoticePopupPanel);

        await UIManager.Instance.ShowUI(UITypes.BattlePassActivePopupPanel);

    }
}
