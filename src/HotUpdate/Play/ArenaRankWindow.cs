/*
 * Arena main screen. Each show clears RankingData, requests the daily arena ranking, shows the
 * remaining challenge reward count and a name chosen by weekday, and starts a countdown to the
 * next server midnight. When OnRankGetOk fires, the first three entries go into fixed podium
 * slots, the rest go into a scrolling list, and the player's own entry fills a separate block.
 * Opening the reward window first unregisters this window's events through OnHideView. The reward
 * window later calls OnShowView to register again and re-run OnShow. The record button sends a
 * request, and its ArenaBattleRecordOk event opens the record popup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AOT;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using Proto;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
  public class ArenaRankWindow : DoWindow
  {
    ArenaRankComponent component;
    LoopScrollCellList rankGroup;

    ArenaData arenaData;

    public ArenaRankWindow()
    {
      LoadViewPrefab("Arena/ArenaRank.prefab");
    }

    public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
    {
      areas.Add(AreaType.MainArea, RectTransform);
    }

    /// <summary>
    /// Re-activates the window from outside the window manager by calling the register and show
    /// hooks directly; it is the counterpart of OnHideView.
    /// </summary>
    public void OnShowView()
    {
      OnRegister();
      OnShow();
    }

    /// <summary>
    /// Only unregisters events. While the reward window is open, its rank responses then do not
    /// rebuild this window's lists.
    /// </summary>
    public void OnHideView()
    {
      OnUnRegister();
    }

    protected override void OnInited()
    {
      base.OnInited();
      IsFullScreen = true;
      component = new ArenaRankComponent(Transform);
      rankGroup = component.rankGroup.GetComponent<LoopScrollCellList>();
      rankGroup.SetItemLogicDelegate(() => new ArenaRankItem());

      GameObjectUtil.SetActive(component.selfRankInfo, false);
      GameObjectUtil.SetActive(component.unExistTxt, true);
      arenaData = ManagedSingleton<ArenaData>.Ins;
      InitButtonEvents();
    }

    protected override void DoAdapt(float topHeight, float botHeight)
    {
      base.DoAdapt(topHeight, botHeight);
    }

    protected override void OnFixedLanguage()
    {
      base.OnFixedLanguage();
      component.challentTxt.text = Singleton<Lang>.Ins.Get("每日挑战奖励");
      component.shopBtnTxt.text = Singleton<Lang>.Ins.Get("商店");
      component.prizeBtnTxt.text = Singleton<Lang>.Ins.Get("奖励");
      component.recordBtnTxt.text = Singleton<Lang>.Ins.Get("战绩");
      component.unExistTxt.text = Singleton<Lang>.Ins.Get("未上榜");
      component.tipsTxt.text = Singleton<Lang>.Ins.Get("每日排行奖励倒计时");
      component.prepareBtnTxt.text = Singleton<Lang>.Ins.Get("备战");
      component.emptyTxt.text = Singleton<Lang>.Ins.Get("未有玩家上榜");
    }

    protected override void OnShow()
    {
      base.OnShow();
      ManagedSingleton<RankingData>.Ins.Clear();
      BaseRequester<RankingRequester>.Ins.GetTypeRank(RankingType.ArenaDay, 1, 100);

      // Rewards left are the limit minus challenges used, floored at 0. For example, a limit of 5
      // with 7 challenges gives "0/5".
      int availablePrizeCount = Math.Max(arenaData.ArenaDB.challengePrizeCount - arenaData.ChallengeTimes, 0);
      component.challentCount.text = string.Format("{0}/{1}", availablePrizeCount,
        arenaData.ArenaDB.challengePrizeCount);


      var now = TimeUtil.GetDateMs(Singleton<ServerTime>.Ins.Time);
      // DayOfWeek counts Sunday as 0; subtracting 1 and wrapping makes Monday 0 and Sunday 6. For
      // example, Sunday gives -1, which becomes 6.
      var weekDay = (int)now.DayOfWeek - 1;
      if (weekDay < 0)
        weekDay += 7;

      // Only the first value of the weekday's entry is used, as the element passed to
      // WuXing.GetNameByWuxing.
      int[] godAttackPer = arenaData.AddGodAttackPer[weekDay];
      component.group_Txt.text = Singleton<Lang>.Ins.Get("竞技场") + "-" + WuXing.GetNameByWuxing(godAttackPer[0]);

      Countdown();
      // Ticks until OnHide clears the same delegate.
      Timer.Loop(1, Countdown);
    }

    protected override void OnHide()
    {
      base.OnHide();
      Timer.Clear(Countdown);
    }

    protected override void OnRegister()
    {
      base.OnRegister();
      // The record popup opens only when the record response event fires, not when the button is
      // pressed.
      Singleton<EventModule>.Ins.WatchEvent(EventId.ArenaBattleRecordOk, OnOpenRecordPop);
      Singleton<EventModule>.Ins.WatchEvent(EventId.OnRankGetOk, OnRankGetOk);
    }

    protected override void OnUnRegister()
    {
      base.OnUnRegister();
      Singleton<EventModule>.Ins.RemoveEvent(EventId.ArenaBattleRecordOk, OnOpenRecordPop);
      Singleton<EventModule>.Ins.RemoveEvent(EventId.OnRankGetOk, OnRankGetOk);
    }

    protected override void OnRegisterHD()
    {
      base.OnRegisterHD();
      // The arena banner id is registered as a multi-target entry and the shop banner as a single
      // one.
      Singleton<HDManager>.Ins.RegisterMultHD(HDManager.GetHDID((int)BannerCategory.Arena, (int)BannerType.Arena),
        component.hD.gameObject);
      Singleton<HDManager>.Ins.RegisterHD(HDManager.GetHDID((int)BannerCategory.NODESHOP, (int)BannerType.Store), component.shopHD.gameObject);
    }

    protected override void OnUnRegisterHD()
    {
      base.OnUnRegisterHD();
      Singleton<HDManager>.Ins.ReleaseMultHD(HDManager.GetHDID((int)BannerCategory.Arena, (int)BannerType.Arena), component.hD.gameObject);
    }

    #region === data update ===

    /// <summary>
    /// 初始化UI中的所有按钮事件
    /// </summary>
    private void InitButtonEvents()
    {
      component.info_Btn.OnClickEvent = () => { TipsUtils.OpenCommonRulePop(62); };
      component.quitBtn.OnClickEvent = Close;
      component.challentPrize.OnClickEvent = OnOpenChallengePrizePop;
      component.prepareBtn.OnClickEvent = OnOpenArenaSelectPop;
      component.recordBtn.OnClickEvent = OnGetRecord;
      component.prizeBtn.OnClickEvent = OnOpenRankPrize;
      component.shopBtn.OnClickEvent = OnOpenShop;
    }

    /// <summary>
    /// Called for each ranking response. A missing podium entry is passed as null so the slot shows
    /// an empty state. For example, 5 entries fill podium slots from indexes 0 to 2 and give 2 list
    /// rows. With 3 or fewer entries the list gets null.
    /// </summary>
    void RefreshRankList()
    {
      var ranking = ManagedSingleton<RankingData>.Ins;
      LoadRankItem(component.no1.transform, 1,
        ranking.RankingList.Count > 0 ? ranking.RankingList[0] : null);
      LoadRankItem(component.no2.transform, 2,
        ranking.RankingList.Count > 1 ? ranking.RankingList[1] : null);
      LoadRankItem(component.no3.transform, 3,
        ranking.RankingList.Count > 2 ? ranking.RankingList[2] : null);

      List<RankingBaseInfo> followers = null;
      if (ranking.RankingList.Count > 3)
      {
        followers = ranking.RankingList.GetRange(3, ranking.RankingList.Count - 3);
      }

      rankGroup.SetDataList(followers);
      LoadSelfRank();
    }

    /// <summary>
    /// Fills one podium slot. The rank icon and number are always set from the slot's fixed rank;
    /// the player parts are shown only when info is present.
    /// </summary>
    void LoadRankItem(Transform transform, int rank, RankingBaseInfo info)
    {
      var bg = transform.GetComponent<Image>();
      var head = transform.Find("HeadIcon").GetComponent<Image>();
      var headBgScoreIcon = transform.Find("Score/ScoreIcon").GetComponent<Image>();
      var titleIconBg = transform.Find("TitleIcon").GetComponent<Image>();
      var headIconBgkuang = transform.Find("HeadIcon/KuangIcon").GetComponent<Image>();
      var rankIcon = transform.Find("rank_icon_img").GetComponent<Image>();
      var rankTxt = transform.Find("rank_icon_img/RankTxt").GetComponent<Text>();
      var titleTitleTxt = transform.Find("TitleIcon/Title_Txt").GetComponent<Text>();
      var name = transform.Find("Name").GetComponent<Text>();
      var score = transform.Find("Score/ScoreNum").GetComponent<Text>();

      GameObjectUtil.SetActive(head, info != null);
      GameObjectUtil.SetActive(headBgScoreIcon, info != null);
      GameObjectUtil.SetActive(score, info != null);
      GameObjectUtil.SetActive(titleIconBg, info != null);

      LoadTex2dAndSetNative(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingIcon(rank), rankIcon, null, false);
      rankTxt.text = rank.ToString();

      if (info != null)
      {
        // Frame and score come from the arena-specific subtype, while head, name, hero id and
        // title come from the base info.
        var arenaInfo = info as RankingArenaInfo;

        LoadTex2d(UIConfigure.GetHeadIcon(info.HeadId), head, null, false);
        LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(204).icon, headBgScoreIcon,
          null, false);
        UIConfigure.SetHeadFrameIcon(arenaInfo.FrameId, this, headIconBgkuang);
        score.text = arenaInfo.score.ToString();
        name.text = info.Name;
        transform.GetComponent<S3Button>().OnClickEvent = () =>
        {
          // The watcher is added before the brief-info request is sent so the reply cannot arrive
          // unheard. If the reply payload is not a RankingBaseInfo, the popup falls back to the
          // list entry.
          Singleton<EventModule>.Ins.WatchEvent(EventId.RoleBaseInfo, (obj) =>
          {
            var briefInfo = (obj as RankingBaseInfo);
            if (briefInfo != null)
            {
              TipsUtils.OpenPalyerPop(briefInfo);
            }
            else
            {
              TipsUtils.OpenPalyerPop(info);
            }
          }, 1);
          BaseRequester<MiscRequester>.Ins.GetOtherBriefInfo(info.HeroId);
        };

        // A WearTitle of 0 means no title, so the title badge is hidden.
        if (info.WearTitle != 0)
        {
          GameObjectUtil.SetActive(titleIconBg, true);

          TitleDB dB = DB.Get<TitleDB>(info.WearTitle);
          LoadTex2d(UIAssetDefine.AtLoadTitle + dB.icon, titleIconBg, null, false);
          titleTitleTxt.text = Singleton<Lang>.Ins.DBGet(dB.colorname);
          titleTitleTxt.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(dB.OutLineColor));
        }
        else
        {
          GameObjectUtil.SetActive(titleIconBg, false);
        }
      }
      else
      {
        // An empty slot drops the click handler so it cannot open a popup with stale data.
        transform.GetComponent<S3Button>().OnClickEvent = null;
        name.text = "???";
      }
    }

    /// <summary>
    /// Switches between the player's own rank block and the not-ranked text. Unlike the reward
    /// window, every rank here uses the colored number format.
    /// </summary>
    void LoadSelfRank()
    {
      var ranking = ManagedSingleton<RankingData>.Ins;
      GameObjectUtil.SetActive(component.selfRankInfo, ranking.CurRankingInfo != null);
      GameObjectUtil.SetActive(component.unExistTxt, ranking.CurRankingInfo == null);

      if (ranking.CurRankingInfo != null)
      {
        var info = ranking.CurRankingInfo as RankingArenaInfo;
        LoadTex2d(UIConfigure.GetHeadIcon(ranking.CurRankingInfo.HeadId), component.headPhoto, null, false);
        LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingIcon(ranking.CurRankingInfo.Rank),
          component.rankIcon, null, false);
        LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(204).icon,
          component.selfScoreIcon, null, false);
        component.rankNum.text = string.Format("<color={0}>{1}</color>",
          UIConfigure.GetRankingColor(ranking.CurRankingInfo.Rank), ranking.CurRankingInfo.Rank);
        component.selfScoreTxt.text = info.score.ToString();
        component.selfName.text = ranking.CurRankingInfo.Name;
        UIConfigure.SetHeadFrameIcon(ranking.CurRankingInfo.FrameId, this, component.kuang);

        if (ranking.CurRankingInfo.WearTitle != 0)
        {
          GameObjectUtil.SetActive(component.HeadBgTitleIconI, true);

          TitleDB dB = DB.Get<TitleDB>(ranking.CurRankingInfo.WearTitle);
          LoadTex2d(UIAssetDefine.AtLoadTitle + dB.icon, component.HeadBgTitleIconI, null, false);
          component.TitleIconTitle_TxtT2.text = Singleton<Lang>.Ins.DBGet(dB.colorname);
          component.TitleIconTitle_TxtT2.GetComponent<TextOutline>()
            .ModifyOutlineColor(ColorUtil.HexToColor(dB.OutLineColor));
        }
        else
        {
          GameObjectUtil.SetActive(component.HeadBgTitleIconI, false);
        }
      }
    }

    #endregion

    /// <summary>
    /// Time left until the next server midnight. For example, 21:15:30 leaves 02:44:30.
    /// </summary>
    void Countdown()
    {
      DateTime curDateTime = TimeUtil.GetDateMs(Singleton<ServerTime>.Ins.Time);
      var ts = curDateTime.Date.AddDays(1) - curDateTime;

      component.timeTxt.text = string.Format("{0:00}:{1:00}:{2:00}", Math.Abs(ts.Hours), Math.Abs(ts.Minutes),
        Math.Abs(ts.Seconds));
    }

    void OnOpenArenaSelectPop()
    {
      Singleton<WindowManager>.Ins.Open<ArenaSelectPopWindow>(UIRootType.PopUI);
    }


    /// <summary>
    /// 打开战报
    /// </summary>
    private void OnGetRecord()
    {
      BaseRequester<ArenaRequester>.Ins.OnArenaBattleRecord();
    }

    private void OnOpenRecordPop()
    {
      Singleton<WindowManager>.Ins.Open<ArenaRecordPopWindow>(UIRootType.PopUI);
    }

    private void OnOpenShop()
    {
      Singleton<WindowManager>.Ins.Open<ArenaShopWindow>(UIRootType.UI);
    }

    void OnOpenRankPrize()
    {
      // Unregisters first so the reward window's rank requests, which clear RankingData, do not
      // trigger RefreshRankList here.
      OnHideView();
      Singleton<WindowManager>.Ins.Open<ArenaRankPrizeWindow>(UIRootType.PopUI);
    }

    void OnOpenChallengePrizePop()
    {
      // The challenge reward config string is split on '_' and the parts are passed to the reward
      // popup as they are.
      List<string> prizeStruct =
        arenaData.ArenaDB.challengePrize.Split('_', StringSplitOptions.None).ToList();
      TipsUtils.OpenCommonPrizePopWindow(Singleton<Lang>.Ins.Get("每日挑战奖励"), prizeStruct);
    }

    /// <summary>
    /// Handler for the ranking response event, registered in OnRegister.
    /// </summary>
    void OnRankGetOk()
    {
      RefreshRankList();
    }
  }
}
