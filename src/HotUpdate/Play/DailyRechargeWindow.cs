/*
 * Shows the daily recharge popup: one tab per tier from DailyRechargeData, the selected tier's
 * prizes, a button that either buys the tier or claims its prize, and a countdown that closes the
 * window when the activity ends. OnInited builds the component and the tab group once. SwitchView
 * rebuilds the tabs and turns one on, and selecting a tab reaches OnChildSwitch through the
 * group's callback and then RefreshInfo. Purchases go through a voucher popup and then the SDK or
 * DailyRechargeRequester. BuyOk and GetPrizeOk events refresh the view when they concern the shown
 * tier.
 */
using System;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using HotUpdate.Event;

namespace HotUpdate.Play
{
	public class DailyRechargeWindow : DoWindow
	{
    private DailyRechargeComponent component;
    private DailyRechargeInfo info;
    private List<ToggleEX> toggles = new List<ToggleEX>();
    private SliderToggleGroupEX labelToggleGroup;
    private List<DailyRechargeRewardItem> oneDayReward = new List<DailyRechargeRewardItem>();
    private Dictionary<int, List<DailyRechargeRewardItem>> manyDayReward = new Dictionary<int, List<DailyRechargeRewardItem>>();
    private GameObject RewardPerfab;
    /// <summary>
    /// Despite its name, this holds the selected tier's id, not a tab index; GetReward looks the
    /// tier up by it.
    /// </summary>
    private int curIndex = -1;
    /// <summary>
    /// RMB, buyId and costName are copied from a Status 0 tier in RefreshBuyBtn, and the voucher
    /// popup and payment steps read them.
    /// </summary>
    private int RMB = -1;
    private int buyId = -1;
    private string costName = string.Empty;
    private bool isCanBug;
    private Effect effect1;
    private Effect effect2;

    public DailyRechargeWindow()
    {
      LoadViewPrefab("DailyRecharge/DailyRecharge.prefab");
    }

    public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
    {
      areas.Add(AreaType.PopArea, component.mainArea.GetComponent<RectTransform>());
    }

    /// <summary>
    /// When data is given, it is a tab index into the group's childs; without it, PriorSelectTab
    /// picks the tab. The tabs are rebuilt and all turned off first, so the chosen tab is switched
    /// on from a known state.
    /// </summary>
    public override void SwitchView(int systemId, object data = null)
    {
      RefreshSystemOpen();
      labelToggleGroup.SetAllTogglesOff(true);
      if (data == null)
      {
        PriorSelectTab();
        return;
      }
      int vIndex = (int)data;
      labelToggleGroup.childs[vIndex].isOn = true;
    }

    protected override void OnInited()
    {
      base.OnInited();
      Inited = true;
      component = new DailyRechargeComponent(Transform);
      component.closeBtn.OnClickEvent = Close;
      component.blackMask.OnClickEvent = Close;
      // Every reward slot already in the prefab is wrapped once and pooled in oneDayReward.
      // RefreshReward clones RewardPerfab only when the prize count exceeds this pool.
      List<GameObject> rewards = component.rewardGroupContent.GetAllChild();
      for (int i = 0; i < rewards.Count; ++i)
      {
        oneDayReward.Add(new DailyRechargeRewardItem(rewards[i].transform, this));
      }
      RewardPerfab = component.rewardItem.gameObject;
      InitToggle();
    }

    protected override void OnShow()
    {
      base.OnShow();
      info = null;
      // Clearing info lets the next selection refresh even when it picks the same tier as last
      // time, since OnChildSwitch skips a tier that is already shown.
      curIndex = -1;
      component.blackMask.SetActive(true);
      SetTime();
      Timer.Loop(1, SetTime);
      SetBg();
    }

    protected override void OnHide()
    {
      base.OnHide();
      component.blackMask.SetActive(false);
      // Stopping the timer keeps SetTime from running, and possibly calling Close, while the
      // window is hidden.
      Timer.Clear(SetTime);
      labelToggleGroup.SetAllTogglesOff(true);
      ReleaseEffect();
      ReleaseRewardEffect();
      GameStateModule.Ins.NextEnterGameTriggerLogic();
    }

    protected override void OnRegister()
    {
      base.OnRegister();
      EventModule.Ins.WatchEvent(EventId.DailyRecharge_BuyOk, OnRewardStatusChange);
      EventModule.Ins.WatchEvent(EventId.DailyRecharge_GetPrizeOk, OnRewardStatusChange);
    }

    protected override void OnUnRegister()
    {
      base.OnUnRegister();
      EventModule.Ins.RemoveEvent(EventId.DailyRecharge_BuyOk, OnRewardStatusChange);
      EventModule.Ins.RemoveEvent(EventId.DailyRecharge_GetPrizeOk, OnRewardStatusChange);
    }

    protected override void OnRegisterHD()
    {
      base.OnRegisterHD();
    }

    protected override void OnUnRegisterHD()
    {
      base.OnUnRegisterHD();
    }

    protected override void OnFixedLanguage()
    {
      base.OnFixedLanguage();
      component.closeTipTxt.text = Lang.Ins.Get("点击空白区域关闭界面");
      component.txt.text = Lang.Ins.Get("已领取");
    }

    /// <summary>
    /// Ignores toggles turning off and toggles without data; d carries the tier id that
    /// RefreshSystemOpen set.
    /// </summary>
    private void OnChildSwitch(int index, bool isOn, object d)
    {
      if (d == null || !isOn)
      {
        return;
      }
      int vId = (int)d;
      if (info != null && info.id == vId)
      {
        return;
      }
      curIndex = vId;
      info = ManagedSingleton<DailyRechargeData>.Ins.GetInfo(vId);
      RefreshColor();
      RefreshInfo();
    }

    private void InitToggle()
    {
      toggles.Add(component.toggleEx.transform.GetComponent<ToggleEX>());
      labelToggleGroup = component.labelBtn_ToggleGroup.GetComponent<SliderToggleGroupEX>();
      labelToggleGroup.onChildSwitch = OnChildSwitch;
    }

    private void RefreshColor()
    {
      foreach (ToggleEX vT in toggles)
      {
        Text vText = vT.transform.Find("ItemTitleTxt").GetComponent<Text>();
        if ((int)vT.data == info.id)
        {
          vText.color = ColorUtil.HexToColor("fcf5fd");
        }
        else
        {
          vText.color = ColorUtil.HexToColor("977897");
        }
      }
    }

		/// <summary>
		/// Sizes the slider to one tab's share of the layout width: a 600 wide layout and 3 tiers
		/// give a 200 by 40 slider at x 100. It then hides every toggle and shows, clones and fills
		/// one toggle per tier, in GetAllInfo order.
		/// </summary>
		private void RefreshSystemOpen()
    {
      int vCount = ManagedSingleton<DailyRechargeData>.Ins.GetDicInfoCount();
      RectTransform vLayout = component.toggleLayout.GetComponent<RectTransform>();
      RectTransform vSilder = component.slider.GetComponent<RectTransform>();
      vSilder.sizeDelta = new Vector2(vLayout.rect.width / vCount, 40);
      vSilder.anchoredPosition = new Vector2(vSilder.sizeDelta.x / 2, vSilder.anchoredPosition.y);
      foreach (ToggleEX vT in toggles)
      {
        vT.SetActive(false);
      }
      List<DailyRechargeInfo> vInfos = ManagedSingleton<DailyRechargeData>.Ins.GetAllInfo();
      for (int i = 0; i < vCount; i++)
      {
        if (toggles.Count < i + 1) // 如果不够用，复制Toggle
        {
          ToggleEX vNewItemToggle = GameObject.Instantiate(component.toggleEx.gameObject, component.toggleLayout.transform).GetComponent<ToggleEX>();
          toggles.Add(vNewItemToggle);
          labelToggleGroup.AddChild(vNewItemToggle);
        }
        toggles[i].SetActive(true);
        Text vName = toggles[i].transform.Find("ItemTitleTxt").GetComponent<Text>();
        Transform vLockTran = toggles[i].transform.Find("Lock_Ima");
        var HDi = toggles[i].transform.Find("HD").gameObject;
        // Each tab's HD child is registered under an id built from the system id and the tier id.
        HDManager.Ins.RegisterHD(HDManager.GetHDID(SystemId.DailyRecharge, vInfos[i].id), HDi);
        vLockTran.SetActive(false);
        if (i < vInfos.Count)
        {
          toggles[i].data = vInfos[i].id;
          vName.text = Lang.Ins.DBGet(vInfos[i].name);
        }
      }
      // Rebuilding the layout at once lets the toggle positions settle in this frame.
      LayoutRebuilder.ForceRebuildLayoutImmediate(vLayout);
    }

    /// <summary>
    /// Picks the first tier with a claimable prize, else the first whose Status is not 2, else the
    /// first tab. The indices assume childs follow GetAllInfo order, as RefreshSystemOpen fills
    /// them.
    /// </summary>
    private void PriorSelectTab()
    {
      List<DailyRechargeInfo> vTemp = ManagedSingleton<DailyRechargeData>.Ins.GetAllInfo();
      int vIndex = 0;
      foreach (var item in vTemp)
      {
        if (item.HasPrizeCanGet)
        {
          labelToggleGroup.childs[vIndex].isOn = true;
          return;
        }
        vIndex++;
      }
      vIndex = 0;
      foreach (var item in vTemp)
      {
        if (item.Status != 2)
        {
          labelToggleGroup.childs[vIndex].isOn = true;
          return;
        }
        vIndex++;
      }
      labelToggleGroup.childs[0].isOn = true;
    }

    private void RefreshInfo()
    {
      component.titleTxt.text = Lang.Ins.DBGet(ManagedSingleton<DailyRechargeData>.Ins.GetName());
      component.vipGroup.SetActive(false);
      ReleaseRewardEffect();
      RefreshReward();
      RefreshBuyBtn();
      component.tip1Txt.text = Lang.Ins.DBGet(info.GetDes());
      BackstageModule.Ins.Goodslog(9, info.id, info.name, info.Rmb, 1);
    }

    /// <summary>
    /// Hides all pooled slots, then fills one slot per prize item and clones the template when the
    /// pool runs out. For example, 3 pooled slots and 5 prizes add 2 clones, which stay in the pool
    /// for later tiers.
    /// </summary>
    private void RefreshReward()
    {
      component.rewardPanel1.SetActive(true);
      component.quaTxt.text = "";
      List<CommonItemData> vTemp = CommonUtil.GetPrizeItemData(info.prize, false);
      foreach (DailyRechargeRewardItem item in oneDayReward)
      {
        item.Transform.SetActive(false);
      }
      for (int i = 0; i < vTemp.Count; i++)
      {
        if (oneDayReward.Count > i)
        {
          oneDayReward[i].Transform.SetActive(true);
          oneDayReward[i].SetData(info, vTemp[i]);
        }
        else
        {
          GameObject vGo = GameObject.Instantiate(RewardPerfab, component.rewardGroupContent.transform);
          DailyRechargeRewardItem vNew = new DailyRechargeRewardItem(vGo.transform, this);
          vNew.SetData(info, vTemp[i]);
          oneDayReward.Add(vNew);
        }
      }
    }

    /// <summary>
    /// Status 0 shows the price and wires Buy, and any other status wires GetReward. Status 2 greys
    /// the button and shows lvMaxImg, and only Status 1 shows the button's HD image.
    /// </summary>
    private void RefreshBuyBtn()
    {
      if (info == null)
      {
        return;
      }
      component.lvMaxImg.SetActive(info.Status == 2);
      component.vipGroup.SetActive(false);
      if (info.Status == 0)
      {
        component.buyTxt.text = "￥" + info.Rmb.ToString();
        component.buyBtn.OnClickEvent = Buy;
        // isCanBug is set only here, so Buy does nothing until some tier has been shown with
        // Status 0.
        isCanBug = true;
        buyId = info.id;
        RMB = info.Rmb;
        costName = info.name;
      }
      else
      {
        component.buyTxt.text = Lang.Ins.Get("领取奖励");
        component.buyBtn.OnClickEvent = GetReward;
      }
      if (info.Status == 2)
      {
        component.buyBtn.SetGray(true);
      }
      else
      {
        component.buyBtn.SetDefault();
      }
      component.BuyBtnHDI.gameObject.SetActive(info.Status == 1);
    }

    /// <summary>
    /// Nulling each effect after it is released makes repeated calls, as from OnHide, do nothing.
    /// </summary>
    public override void ReleaseEffect()
    {
      if (effect1 != null)
      {
        effect1.Release();
        effect1 = null;
      }
      if (effect2 != null)
      {
        effect2.Release();
        effect2 = null;
      }
    }

    private void ReleaseRewardEffect()
    {
      foreach (DailyRechargeRewardItem item in oneDayReward)
      {
        item.ReleaseEffect();
      }
      foreach (var x in manyDayReward.Values)
      {
        foreach (var item in x)
        {
          item.ReleaseEffect();
        }
      }
    }

    private void GotoShop()
    {
      SystemId.Open(SystemId.SHOP, ShopType.Charge);
    }

    /// <summary>
    /// Opens a voucher popup for the cached tier and price, with OnBuyContinue passed as its
    /// callback.
    /// </summary>
    private void Buy()
    {
      if (isCanBug)
      {
        TipsUtils.OpenVoucherPopWindow(9, buyId, RMB, 0, OnBuyContinue);
      }
    }

    private void OnBuyContinue()
    {
      // When SDKHandler.Pay returns false, the purchase request goes to the server through
      // DailyRechargeRequester instead.
      if (!SDKHandler.Pay(RMB, 9, buyId, "", costName))
      {
        DailyRechargeRequester.Ins.Buy(info.id);
      }
      BackstageModule.Ins.Goodslog(9, buyId, costName, RMB, 2);
    }

    /// <summary>
    /// Re-reads the tier by curIndex, which holds an id, so the checks use the latest data. Status
    /// 0 tiers are skipped, and tiers with nothing claimable show a tip.
    /// </summary>
    private void GetReward()
    {
      info = ManagedSingleton<DailyRechargeData>.Ins.GetInfo(curIndex);
      if (info == null || info.Status == 0)
      {
        return;
      }
      if (!info.HasPrizeCanGet)
      {
        TipsUtils.OpenTips(Lang.Ins.Get("奖励已领取，请勿重复操作"));
        return;
      }
      ManagedSingleton<DailyRechargeData>.Ins.GetReward(info.id);
    }

    private void OnBuyTimeChange(object d)
    {
      int vId = (int)d;
      if (info == null || info.id != vId)
      {
        return;
      }
      RefreshReward();
      RefreshBuyBtn();
    }

    private void OnTotalRmbChange(object d)
    {
      _ = (int)d;
      RefreshReward();
      RefreshBuyBtn();
    }

    /// <summary>
    /// The payload is a tier id from BuyOk or GetPrizeOk; events for other tiers are ignored.
    /// </summary>
    private void OnRewardStatusChange(object d)
    {
      int vId = (int)d;
      if (info == null || info.id != vId)
      {
        return;
      }
      RefreshReward();
      RefreshBuyBtn();
    }

    private void OnSystemResetDaily(object d)
    {
      RefreshReward();
      RefreshBuyBtn();
    }

    /// <summary>
    /// Under UGUI ordering, moving the mask to the last sibling draws it over its siblings, and
    /// moving it to the first sibling draws it beneath them.
    /// </summary>
    public void ShowMask(bool isShow)
    {
      if (isShow)
      {
        component.blackMask.transform.SetAsLastSibling();
      }
      else
      {
        component.blackMask.transform.SetAsFirstSibling();
      }
    }

    private void SetBg()
    {
      LoadTex2d(UIAssetDefine.AtLoadDailyRecharge + ManagedSingleton<DailyRechargeData>.Ins.GetBg(), component.mainArea);
      component.titleTxt.text = Lang.Ins.DBGet(ManagedSingleton<DailyRechargeData>.Ins.GetName());
    }

    /// <summary>
    /// endTime minus the server time is divided by 1000 before formatting, so 90000 becomes 90. At
    /// zero or below, the loop stops and the window closes.
    /// </summary>
    private void SetTime()
    {
      long vLeftTime = ManagedSingleton<DailyRechargeData>.Ins.endTime - ServerTime.Ins.Time;
      if (vLeftTime <= 0)
      {
        Timer.Clear(SetTime);
        Close();
        return;
      }
      string vTime = TimeUtil.TransTimeSecondIntToString(vLeftTime / 1000);
      component.time.text = string.Format(Lang.Ins.Get("活动剩余时间:{0}"), vTime);
    }
  }
}
