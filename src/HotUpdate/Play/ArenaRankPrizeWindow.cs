/*
 * Shows the arena reward tables for a daily and a season tab, and the player's own rank with the
 * rewards that rank earns. Switching tabs clears RankingData and asks for the chosen ranking type.
 * The OnRankGetOk event then runs RefreshMyRank, which fills pooled prize slots. A countdown
 * refreshes once per timer tick while the window is shown. On hide the window resets its tab state
 * and calls ArenaRankWindow.OnShowView. That re-registers and re-shows the rank window, which
 * unregistered itself before opening this one.
 */
using System;
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
  public class ArenaRankPrizeWindow : DoWindow
  {
    /// <summary>
    /// Built in OnInited from the prefab transform, so every field below is unusable before
    /// OnInited runs.
    /// </summary>
    ArenaRankPrizeComponent component;
    LoopScrollCellList rankPrizeGroup;
    ToggleGroupEX toggleGroup;
    ArenaData arenaData;
    /// <summary>
    /// Current tab; OnChildSwitch, RefreshMyRank, Countdown and OnOpenRulePop all branch on it.
    /// </summary>
    RankingType rankingType;

    /// <summary>
    /// Prize slot objects reused across refreshes; slot 0 is the prefab's own prizeItem and later
    /// slots are clones.
    /// </summary>
    List<GameObject> pool = new List<GameObject>();

    public ArenaRankPrizeWindow()
    {
      LoadViewPrefab("Arena/ArenaRankPrize.prefab");
    }

    public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
    {
      areas.Add(AreaType.MainArea, RectTransform);
    }

    protected override void OnInited()
    {
      base.OnInited();

      component = new ArenaRankPrizeComponent(Transform);
      toggleGroup = component.labelBtn_ToggleGroup;
      toggleGroup.onChildSwitch = OnChildSwitch;

      // Each toggle carries its RankingType as data, which OnChildSwitch casts back; child 0 is
      // the daily tab and child 1 the season tab.
      toggleGroup.childs[0].data = RankingType.ArenaDay;
      toggleGroup.childs[1].data = RankingType.ArenaSeason;

      arenaData = ManagedSingleton<ArenaData>.Ins;

      // Seeds the pool with the template so the first reward reuses it instead of cloning.
      pool.Add(component.prizeItem.gameObject);
      GameObjectUtil.SetActive(component.openTxt, false);
      // Starts in the not-ranked state until a rank response arrives.
      GameObjectUtil.SetActive(component.emptyTxt, true);
      GameObjectUtil.SetActive(component.selfRankInfo, false);
      rankPrizeGroup = component.rankPrizeGroup.GetComponent<LoopScrollCellList>();
      rankPrizeGroup.SetItemLogicDelegate(() => new ArenaRankPrizeItem(this));

      component.quiBtn.OnClickEvent = Close;
      component.help_Btn.OnClickEvent = OnOpenRulePop;
    }

    protected override void DoAdapt(float topHeight, float botHeight)
    {
      base.DoAdapt(topHeight, botHeight);
    }

    protected override void OnShow()
    {
      base.OnShow();

      // Turning the season toggle on goes through OnChildSwitch, which requests the rank and fills
      // the list. This works after OnHide because OnHide set rankingType to a value that is
      // neither tab, so the early return there does not fire.
      toggleGroup.childs[1].isOn = true;

      Countdown();
      // Countdown is called once right away so the text is filled before the first tick; OnHide
      // removes the same delegate.
      Timer.Loop(1, Countdown);
    }

    protected override void OnRegister()
    {
      base.OnRegister();
      Singleton<EventModule>.Ins.WatchEvent(EventId.OnRankGetOk, OnRankGetOk);
    }

    protected override void OnUnRegister()
    {
      base.OnUnRegister();
      Singleton<EventModule>.Ins.RemoveEvent(EventId.OnRankGetOk, OnRankGetOk);
    }

    protected override void OnHide()
    {
      base.OnHide();
      // Dungeon matches neither tab, so the next show's toggle switch is treated as a real change.
      rankingType = RankingType.Dungeon;
      ToggleGroupExtend.SetAllToggleExOff(toggleGroup);
      Timer.Clear(Countdown);

      // Hands control back to the rank window, which re-registers its events and re-runs its
      // OnShow. That OnShow re-requests the daily ranking this window replaced in RankingData.
      Singleton<WindowManager>.Ins.Get<ArenaRankWindow>().OnShowView();
    }

    protected override void OnFixedLanguage()
    {
      base.OnFixedLanguage();
      component.countDownTxt.text = Singleton<Lang>.Ins.Get("倒计时：");
      toggleGroup.childs[0].transform.Find("Txt").GetComponent<Text>().text = Singleton<Lang>.Ins.Get("每日奖励");
      toggleGroup.childs[1].transform.Find("Txt").GetComponent<Text>().text = Singleton<Lang>.Ins.Get("每周奖励");
      component.selfRankTxt.text = Singleton<Lang>.Ins.Get("我的排名");
      component.emptyTxt.text = Singleton<Lang>.Ins.Get("未上榜");
    }

    /// <summary>
    /// Runs after each rank response. If the player has a CurRankingInfo, it shows the rank badge
    /// and lists the rewards for that rank from the current tab's table; otherwise it shows the
    /// not-ranked text.
    /// </summary>
    void RefreshMyRank()
    {
      var ranking = ManagedSingleton<RankingData>.Ins;
      if (ranking.CurRankingInfo != null)
      {
        GameObjectUtil.SetActive(component.emptyTxt, false);
        GameObjectUtil.SetActive(component.selfRankInfo, true);
        // Ranks 1 to 3 get a colored background, an icon and a colored number; higher ranks show
        // only plain text. For example, rank 2 shows colorBg, rankIcon and a tagged "2", while
        // rank 7 hides both images and sets rankTxt to "7".
        GameObjectUtil.SetActive(component.colorBg, ranking.CurRankingInfo.Rank <= 3);
        GameObjectUtil.SetActive(component.rankIcon, ranking.CurRankingInfo.Rank <= 3);
        GameObjectUtil.SetActive(component.rankTxt, ranking.CurRankingInfo.Rank > 3);
        if (ranking.CurRankingInfo.Rank <= 3)
        {
          component.rankNum.text = "<color=" + UIConfigure.GetRankingColor(ranking.CurRankingInfo.Rank) + ">" +
                                   ranking.CurRankingInfo.Rank.ToString() + "</color>";

          LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingColorBg(ranking.CurRankingInfo.Rank),
            component.colorBg,
            null, false);
          LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingIcon(ranking.CurRankingInfo.Rank),
            component.rankIcon,
            null, false);
        }
        else
        {
          component.rankTxt.text = ranking.CurRankingInfo.Rank.ToString();
        }

        // The season tab reads the season table and any other tab reads the daily table. Either
        // may give null dictionaries, which the checks below skip.
        Dictionary<int, BigInt> rewards = null;
        Dictionary<int, int> itemRewards = null;
        if (rankingType == RankingType.ArenaSeason)
        {
          var rankAwardDb = arenaData.GetSeasonPrizeDbByRank(ranking.CurRankingInfo.Rank);
          rewards = rankAwardDb.PRIZE_CurrencyStruct;
          itemRewards = rankAwardDb.PRIZE_ItemStruct;
        }
        else
        {
          var rankAwardDb = arenaData.GetDayPrizeDbByRank(ranking.CurRankingInfo.Rank);
          rewards = rankAwardDb.PRIZE_CurrencyStruct;
          itemRewards = rankAwardDb.PRIZE_ItemStruct;
        }

        // Hides every slot first so slots left over from a longer earlier reward list stay hidden.
        foreach (var g in pool)
          GameObjectUtil.SetActive(g, false);

        // One running index spans both dictionaries, so item slots follow currency slots. For
        // example, 2 currencies and 1 item fill slots 0, 1 and 2.
        int i = 0;
        if (rewards != null)
        {
          foreach (var comp in rewards)
          {
            LoadPrizeItem(i, comp.Key, ManagedSingleton<BagData>.Ins.GetItemValueStr(comp.Key, comp.Value));
            i++;
          }
        }

        if (itemRewards != null)
        {
          foreach (var itemPair in itemRewards)
          {
            LoadPrizeItem(i, itemPair.Key, ManagedSingleton<BagData>.Ins.GetItemValueStr(itemPair.Key, itemPair.Value));
            i++;
          }
        }
      }
      else
      {
        GameObjectUtil.SetActive(component.emptyTxt, true);
        GameObjectUtil.SetActive(component.selfRankInfo, false);
      }
    }

    /// <summary>
    /// Fills pool slot index with an item's quality frame, icon, amount text and a click that opens
    /// the item popup. The slot is cloned under prizeGroup when it does not exist yet.
    /// </summary>
    void LoadPrizeItem(int index, int itemId, string num)
    {
      // Indexes arrive in order from 0, so at most one clone is needed per call. For example, with
      // pool.Count 1 and index 1, one clone becomes slot 1.
      if (pool.Count < (index + 1))
      {
        pool.Add(GameObject.Instantiate(component.prizeItem.gameObject, component.prizeGroup.transform));
      }

      GameObjectUtil.SetActive(pool[index], true);
      ItemBaseDB baseDb = ManagedSingleton<BagData>.Ins.GetItemBaseDB(itemId);
      LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(baseDb.quality),
        pool[index].transform.GetComponent<Image>(), null, false);
      LoadTex2d(UIAssetDefine.AtLoadItem + baseDb.icon,
        pool[index].transform.Find("PrizeIcon").GetComponent<Image>(), null, false);
      pool[index].transform.Find("PrizeTxt").GetComponent<Text>().text = num;
      // The lambda captures this call's itemId, so each slot opens its own item.
      pool[index].GetComponent<S3Button>().OnClickEvent = () => { OnOpenItemPop(itemId); };
    }

    void Countdown()
    {
      // Season end is the season start plus 7 days in milliseconds (7 × 24 × 3600 × 1000 =
      // 604,800,000).
      DateTime endTime = TimeUtil.GetDateMs(ManagedSingleton<ArenaData>.Ins.SeasonStartTime + 7 * 24 * 3600 * 1000L);
      DateTime curDateTime = TimeUtil.GetDateMs(Singleton<ServerTime>.Ins.Time);
      TimeSpan ts = endTime - curDateTime;

      if (rankingType == RankingType.ArenaSeason)
      {
        // The season tab shows the whole remaining span as a day string.
        component.timeTxt.text = TimeUtil.GetDayString(ts);
      }
      else if (rankingType == RankingType.ArenaDay)
      {
        // The daily tab formats only the hour, minute and second parts of the same span. For
        // example, 2 days 5:03:09 left shows "05:03:09". Math.Abs keeps the parts unsigned once
        // the end has passed. Other rankingType values leave the text unchanged.
        component.timeTxt.text = string.Format("{0:00}:{1:00}:{2:00}", Math.Abs(ts.Hours), Math.Abs(ts.Minutes),
          Math.Abs(ts.Seconds));
      }
    }

    #region === pannel event ===

    void OnChildSwitch(int index, bool isOn, object d)
    {
      RankingType type = (RankingType)d;
      // Ignores repeat events for the tab already shown, and events for a tab being switched off.
      if (rankingType == type)
        return;
      if (isOn == true)
      {
        rankingType = type;

        // Clears the old rank data before the new request; its response arrives through
        // OnRankGetOk.
        ManagedSingleton<RankingData>.Ins.Clear();
        BaseRequester<RankingRequester>.Ins.GetTypeRank(type, 1, 1);

        if (rankingType == RankingType.ArenaSeason)
        {
          rankPrizeGroup.SetDataList(arenaData.SeasonPrizeDB);
          component.group_Txt.text = Singleton<Lang>.Ins.Get("每周奖励");
          component.tipsTxt.text = Singleton<Lang>.Ins.Get("每周排行奖励通过邮件方式发送");
        }
        else if (rankingType == RankingType.ArenaDay)
        {
          rankPrizeGroup.SetDataList(arenaData.DayPrizeDB);
          component.group_Txt.text = Singleton<Lang>.Ins.Get("每日奖励");
          component.tipsTxt.text = Singleton<Lang>.Ins.Get("每日排行奖励通过邮件方式发送");
        }

        // Refreshes the countdown now so its format matches the new tab without waiting for the
        // next tick.
        Countdown();
      }
    }

    void OnRankGetOk()
    {
      RefreshMyRank();
    }

    void OnOpenItemPop(int prizeId)
    {
      TipsUtils.OpenCommonItemPop(prizeId);
    }

    void OnOpenRulePop()
    {
      // The daily tab opens rule id 64 and any other tab opens 65.
      if (rankingType == RankingType.ArenaDay)
        TipsUtils.OpenCommonRulePop(64);
      else
        TipsUtils.OpenCommonRulePop(65);
    }

    #endregion
  }
}
