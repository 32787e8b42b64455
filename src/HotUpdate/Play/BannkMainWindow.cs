/*
 * Shows the savings-bank window from the values in BannkData: the stored progress, the cost and
 * reward icons, the box art, a countdown, and a buy-or-claim button. Storage events redraw the
 * relevant parts while the window is registered. Showing the window runs Refresh, which draws the
 * content and background and starts a one-second countdown timer. The timer closes the window once
 * EndTime has passed. The button either starts a payment or sends a prize claim through
 * StorageRequester.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using AOT;
using HotUpdate.Event;

namespace HotUpdate.Play
{
  public class BannkMainWindow : DoWindow
  {
    BankMainComponent component;
    public BannkMainWindow()
    {
      LoadViewPrefab("Bannk/BankMain.prefab");
    }
    public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
    {
      areas.Add(AreaType.PopArea, component.mainArea.transform.GetComponent<RectTransform>());
    }
    protected override void OnInited()
    {
      base.OnInited();
      component = new BankMainComponent(Transform);
    }

    /// <summary>
    /// A finished purchase redraws only the button, a claimed prize redraws the button and box, and
    /// fresh data redraws everything and restarts the countdown.
    /// </summary>
    protected override void OnRegister()
    {
      base.OnRegister();
      EventModule.Ins.WatchEvent(EventId.Storage_BuyOk, DrawBtn);
      EventModule.Ins.WatchEvent(EventId.Storage_GetPrize, GetPrizeOK);
      EventModule.Ins.WatchEvent(EventId.Storage_GetDataOk, Refresh);
      InitEvent();
    }

    protected override void OnUnRegister()
    {
      base.OnUnRegister();
      EventModule.Ins.RemoveEvent(EventId.Storage_BuyOk, DrawBtn);
      EventModule.Ins.RemoveEvent(EventId.Storage_GetPrize, GetPrizeOK);
      EventModule.Ins.RemoveEvent(EventId.Storage_GetDataOk, Refresh);
      RemoveEvent();
    }
    protected override void OnRegisterHD()
    {
      base.OnRegisterHD();
      HDManager.Ins.RegisterHD(HDManager.GetHDID(132), component.hD.gameObject);
    }
    protected override void OnUnRegisterHD()
    {
      base.OnUnRegisterHD();
      HDManager.Ins.ReleaseHD(HDManager.GetHDID(132), component.hD.gameObject);
    }
    protected override void OnShow()
    {
      base.OnShow();
      Refresh();

    }
    public void Refresh()
    {
      Draw();
      DrawBG();
      OnShowInfo();
    }
    /// <summary>
    /// Hiding the window runs GameStateModule.NextEnterGameTriggerLogic.
    /// </summary>
    protected override void OnHide()
    {
      base.OnHide();
      GameStateModule.Ins.NextEnterGameTriggerLogic();
    }

    protected override void OnFixedLanguage()
    {
      base.OnFixedLanguage();
      component.rewardTile.text = Lang.Ins.Get("最高可领取");
      component.costTile.text = Lang.Ins.Get("已消耗");
    }
    private void InitEvent()
    {
      component.mask.OnClickUpEvent = Close;
      component.get_Btn.OnClickEvent = OnGetReward;
      component.costIcon.OnClickUpEvent = OnCostTip;
      component.rewardIcon.OnClickUpEvent = OnRewardTip;
      component.help_Btn.OnClickUpEvent = OnClickRule;
    }
    /// <summary>
    /// Stops the countdown loop, so the timer does not keep calling StartTime after unregistering.
    /// </summary>
    private void RemoveEvent()
    {
      Timer.Clear(StartTime);
    }
    private void OnClickRule()
    {
      TipsUtils.OpenCommonRulePop(88);
    }

    protected override void Close()
    {
      base.Close();
    }
    private void OnUpdatePaneData()
    {
      Timer.Clear(StartTime);
      OnShowInfo();
    }

    /// <summary>
    /// StartTime runs once immediately so the countdown text is filled before the first one-second
    /// tick.
    /// </summary>
    private void OnShowInfo()
    {
      StartTime();
      Timer.Loop(1f, StartTime);
    }

    /// <summary>
    /// The stored amount is clamped to Max for display. For example, a computed 130 with Max 100
    /// shows 100/100 and a full bar. The cost panel layout is rebuilt last, so the new text sizes
    /// take effect in the same frame.
    /// </summary>
    public void Draw()
    {
      long num = BannkData.Ins.HasCostNum / BannkData.Ins.CostNum * BannkData.Ins.GetNum + BannkData.Ins.StartNum;
      if (num >= BannkData.Ins.Max)
      {
        num = BannkData.Ins.Max;
      }
      var costItemDB = ManagedSingleton<BagData>.Ins.GetItemBaseDB(BannkData.Ins.CostId);
      var getItemDB = ManagedSingleton<BagData>.Ins.GetItemBaseDB(BannkData.Ins.GetId);
      component.title_Txt.text = BannkData.Ins.name;
      component.des_Txt.text = string.Format(Lang.Ins.Get("每消耗{0}可存入{1}"), BannkData.Ins.CostNum.ToString() + Lang.Ins.DBGet(costItemDB.name), BannkData.Ins.GetNum.ToString() + Lang.Ins.DBGet(getItemDB.name));
      component.rewardNum.text = BannkData.Ins.Max.ToString();
      component.progressBar.fillAmount = (float)num / BannkData.Ins.Max;
      component.barTxt.text = string.Format("{0}/{1}", num, BannkData.Ins.Max);
      LoadTex2d(UIAssetDefine.AtLoadItem + costItemDB.icon, component.costIcon.GetComponent<Image>());
      component.num.text = BannkData.Ins.HasCostNum.ToString();
      LoadTex2d(UIAssetDefine.AtLoadItem + getItemDB.icon, component.rewardIcon.GetComponent<Image>());
      DrawBox();
      DrawBtn();
      UnityEngine.UI.LayoutRebuilder.ForceRebuildLayoutImmediate(component.cost.GetComponent<RectTransform>());
    }
    public void GetPrizeOK()
    {
      DrawBtn();
      DrawBox();
    }
    public void DrawBG()
    {
      // param[3] names the background texture under the AtLoadBannk path.
      LoadTex2d(UIAssetDefine.AtLoadBannk + BannkData.Ins.param[3], component.bg);
    }
    public void DrawBox()
    {
      // param[4] holds two texture names separated by '='. The first is used once the reward has
      // been taken and the second before that.
      var temp = BannkData.Ins.param[4].Split('=');
      if (BannkData.Ins.IsGot)
      {
        LoadTex2d(UIAssetDefine.AtLoadBannk + temp[0], component.box.GetComponent<UnityEngine.UI.Image>());
      }
      else
      {
        LoadTex2d(UIAssetDefine.AtLoadBannk + temp[1], component.box.GetComponent<UnityEngine.UI.Image>());
      }
    }

    /// <summary>
    /// Before purchase the button shows the price prefixed with ￥. After purchase it shows the
    /// localized claim text. Once the reward is taken the button is hidden.
    /// </summary>
    public void DrawBtn()
    {
      if (BannkData.Ins.IsBuy)
      {
        component.tabBtnTxt.text = Lang.Ins.Get("领取");
      }
      else
      {
        component.tabBtnTxt.text = string.Format("￥{0}", BannkData.Ins.Rmb);
      }
      GameObjectUtil.SetActive(component.get_Btn, !BannkData.Ins.IsGot);
    }

    /// <summary>
    /// EndTime and ServerTime are compared directly, and their difference is divided by 1000 before
    /// formatting. For example, 90000 remaining becomes 90 seconds.
    /// </summary>
    private void StartTime()
    {
      if (BannkData.Ins.EndTime >= ServerTime.Ins.Time)
      {
        component.time_Txt.text = TimeUtil.TransTimeSecondIntToStringHasDay((BannkData.Ins.EndTime - ServerTime.Ins.Time) / 1000);
      }
      else
      {
        Close();
      }
    }

    /// <summary>
    /// If the reward is claimed before the stored amount reaches Max, the player is asked to
    /// confirm, because the bank stops storing afterwards. Otherwise the claim is sent at once.
    /// </summary>
    private void OnGetReward()
    {
      if (BannkData.Ins.IsBuy)
      {
        if (BannkData.Ins.HasCostNum / BannkData.Ins.CostNum *
            BannkData.Ins.GetNum + BannkData.Ins.StartNum < BannkData.Ins.Max)
        {
          TipsUtils.OpenPopView(string.Format(Lang.Ins.Get("您目前尚未存满，取出后存钱罐无法继续存入奖励，是否确认取出?")), () =>
           {
             GetReward();
           }, null, "是", "否");
        }
        else
        {
          GetReward();
        }
      }
      else
      {
        // When SDKHandler.Pay returns false, the purchase is sent through
        // DebugRequester.BuyStorage instead.
        if (!SDKHandler.Pay(BannkData.Ins.Rmb, 7, BannkData.Ins.SubID, "", BannkData.Ins.name))
        {
          BaseRequester<DebugRequester>.Ins.BuyStorage(BannkData.Ins.ID, BannkData.Ins.SubID);
        }
      }
    }
    public void GetReward()
    {
      StorageRequester.Ins.GetPrize(BannkData.Ins.ID);
    }

    public void OnCostTip()
    {
      TipsUtils.OpenCommonItemPop(BannkData.Ins.CostId);
    }
    public void OnRewardTip()
    {
      TipsUtils.OpenCommonItemPop(BannkData.Ins.GetId);
    }
  }
}
