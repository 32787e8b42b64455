/*
 * A popup for typing and redeeming a code. Start wires the input field and buttons, maps failure
 * results to toast keys and starts the cooldown coroutine. OnRedeem sends the last edited key to
 * RedeemCodeService. On success it grants the returned drop; on failure it shows a toast and sets
 * a five-second cooldown. The cooldown end time is read from the service rather than the panel,
 * and CheckRedeemCD swaps the confirm button for a waiting button until that time passes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using asap;
using asap.core;
using cfg;
using DG.Tweening;
using game;
using GameCore;
using Newtonsoft.Json;
using PlayFab.ClientModels;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class RedemptionCodePopupPanel : BasePanel
{
    [SerializeField]
    private TMP_InputField if_cdKey;
    [SerializeField]
    private Button btn_close;
    [SerializeField]
    private Button btn_waitCD;
    [SerializeField]
    private Button btn_confirm;
    [SerializeField]
    private TMP_Text txt_cd;
    private string _redemptionKey;
    protected override void Start()
    {
        base.Start();
        // The key is captured only when editing ends, so _redemptionKey stays null if the field
        // was never edited.
        if_cdKey.onEndEdit.AsObservable().Subscribe(x =>
        {
            _redemptionKey = x;
        }).AddTo(disposables);
        // The wait button stays clickable during cooldown only to explain why redeeming is
        // blocked.
        btn_confirm.OnClickAsObservable().Subscribe(_ => OnRedeem()).AddTo(disposables);
        btn_close.OnClickAsObservable().Subscribe(_ => OnClose()).AddTo(disposables);
        btn_waitCD.OnClickAsObservable().Subscribe(_ =>
            {
                ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_62"));
            }).AddTo(disposables);
        // The service must be resolved before the coroutine starts, because CheckRedeemCD reads
        // nextRedeemTime on its first step.
        _redeemCodeService = GContext.container.Resolve<RedeemCodeService>();
        dic_toast.Add(RedeemCodeService.ECheckValidateResult.invalid, "UI_ToastPanel_54");
        dic_toast.Add(RedeemCodeService.ECheckValidateResult.hasRedeemed, "UI_ToastPanel_55");
        dic_toast.Add(RedeemCodeService.ECheckValidateResult.expired, "UI_ToastPanel_56");
        dic_toast.Add(RedeemCodeService.ECheckValidateResult.BusyServer, "UI_ToastPanel_58");
        StartCoroutine(CheckRedeemCD());
    }

    private bool isRedeeming = false;
    private RedeemCodeService _redeemCodeService;
    private Dictionary<RedeemCodeService.ECheckValidateResult, string> dic_toast = new Dictionary<RedeemCodeService.ECheckValidateResult, string>();
    async void OnRedeem()
    {
        // This flag drops repeated confirm clicks while a request is in flight, and OnClose checks
        // it to keep the panel open until the request returns.
        if (!isRedeeming)
        {
            isRedeeming = true;
            try
            {

            var response = await _redeemCodeService.CheckRedemptionKeyValidate(_redemptionKey);
            if (response.Result == RedeemCodeService.ECheckValidateResult.success)
            {
                GContext.container.Resolve<PlayerItemData>().AddItemByDrop(response.Code, true);
                GContext.Publish(new ShowData());
            }
            else
            {
                // RegisterDayNotEnough uses response.Code as the format argument instead of a drop
                // id. Any other unmapped result falls back to the invalid-code toast.
                if (dic_toast.ContainsKey(response.Result))
                {
                    ToastPanel.Show(LocalizationMgr.GetText(dic_toast[response.Result]));
                }
                else if (response.Result == RedeemCodeService.ECheckValidateResult.RegisterDayNotEnough)
                {
                    ToastPanel.Show(LocalizationMgr.GetFormatTextValue("UI_ToastPanel_61", response.Code));
                }
                else
                {
                    ToastPanel.Show(LocalizationMgr.GetText(dic_toast[RedeemCodeService.ECheckValidateResult.invalid]));
                }
                // The cooldown is set only on failure, so a successful redeem allows another one
                // at once.
                _redeemCodeService.nextRedeemTime = DateTime.UtcNow.AddSeconds(5);
                StartCoroutine(CheckRedeemCD());
            }
            Debug.Log($"RedemptionPanel::OnRedeem : Result {response.Result};DropID{response.Code}");
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            finally
            {
                // This runs even after an exception, so the panel never stays locked in the
                // redeeming state.
                isRedeeming = false;
            }
        }
    }

    void OnClose()
    {
        if (!isRedeeming)
        {
            UIManager.Instance.DestroyUI(UITypes.RedemptionCodePopupPanel);
        }
    }

    private IEnumerator CheckRedeemCD()
    {
        // A past end time gives a negative span, which skips straight to showing the confirm
        // button.
        var cd = _redeemCodeService.nextRedeemTime - DateTime.UtcNow;
        if (cd.TotalSeconds > 0)
        {
            txt_cd.text = LocalizationMgr.GetFormatTextValue("UI_RedemptionCodePopupPanel_3", cd.TotalSeconds.ToString("F0"));
            btn_waitCD.transform.parent.gameObject.SetActive(true);
            btn_confirm.transform.parent.gameObject.SetActive(false);
            // The loop counts a local span down by 100 ms per tick instead of rereading the clock.
            // For example, 5 s of cooldown takes about 50 ticks, and "F0" shows the seconds
            // rounded to whole numbers.
            while (cd.TotalSeconds > 0)
            {
                yield return new WaitForSeconds(0.1f);
                txt_cd.text = LocalizationMgr.GetFormatTextValue("UI_RedemptionCodePopupPanel_3",cd.TotalSeconds.ToString("F0"));
                cd = cd.Subtract(TimeSpan.FromMilliseconds(100));
            }
        }
        // This is reached both after a countdown and right away when there is no cooldown.
        btn_waitCD.transform.parent.gameObject.SetActive(false);
        btn_confirm.transform.parent.gameObject.SetActive(true);
    }
}
