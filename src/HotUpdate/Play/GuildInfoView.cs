/*
 * Child view showing the player's guild: totem images, level, member count against capacity, money
 * progress, an attribute bonus, an impeachment banner and a scrolling member list. OnShow requests
 * fresh data from GuildRequester, and the Guild_Get_Ok event then fills the view from
 * GuildInfoData. Other guild events refresh only the parts they affect. The impeachment countdown
 * runs as a one-second Timer loop on StartTime, cleared when impeachment ends or fails or the view
 * unregisters.
 */
namespace HotUpdate.Play
{
  using AOT;
  using Google.Protobuf;
  using UIExtern;
  using UnityEngine;
  using UnityEngine.UI;
  using Proto;
  using System.Collections.Generic;
  using System.Linq;

  /// <summary>
  /// 家族信息页
  /// </summary>
  public class GuildInfoView : UIView
  {
    #region 数据
    private GuildInfoComponent component;
    /// <summary>
    /// Scroll list whose cells are GuildMemberItem instances created by the delegate set in
    /// OnInited; it is fed GuildInfoData.GuildMemberList.
    /// </summary>
    private LoopScrollCellList memberLoopList;
    //搜索面板
    private InputField searchInput;
    private List<GuildInfo> searchList = new System.Collections.Generic.List<GuildInfo>();
    private ToggleEX toggle;
    #endregion
    #region UI

    #endregion
    #region 系统函数
    /// <summary>
    /// 初始化
    /// </summary>
    public GuildInfoView() : base()
    {
      LoadViewPrefab("Guild/GuildInfo/GuildInfo.prefab");
    }
    public void RefreshNoticeText()
    {
    }
    /// <summary>
    /// 初始化组件
    /// </summary>
    protected override void OnInited()
    {
      base.OnInited();
      component = new GuildInfoComponent(Transform);
      memberLoopList = component.memberGroup.GetComponent<LoopScrollCellList>();
      // The edit button starts hidden, and RefreshGuildInfo shows it only for positions 1 and 2.
      GameObjectUtil.SetActive(component.editBtn, false);
      memberLoopList.SetItemLogicDelegate(() => { return new GuildMemberItem(this); });
      InitButtonEvents();
    }

    /// <summary>
    /// 关闭
    /// </summary>
    protected override void DoClose()
    {
      base.DoClose();
    }
    /// <summary>
    /// 多语言刷新
    /// </summary>
    protected override void OnFixedLanguage()
    {
      base.OnFixedLanguage();
      component.lvNameTxt.text = Singleton<Lang>.Ins.Get("门派等级：");

      component.attrName.text = Singleton<Lang>.Ins.Get("门派【攻防血】加成");
      component.memberTxt.text = Singleton<Lang>.Ins.Get("人数：");
      component.expTxt.text = Singleton<Lang>.Ins.Get("门派经验");
      component.noticeTxt.text = Singleton<Lang>.Ins.Get("以武会友，以德服人。同门一心，其利断金。望诸位谨记门规，勤修武艺，扬我门威。");
    }
    /// <summary>
    /// 显示
    /// </summary>
    protected override void OnShow()
    {
      base.OnShow();
      // Zero offsets stretch the view to fill the container it was opened into.
      RectTransform.offsetMin = Vector2.zero;
      RectTransform.offsetMax = Vector2.zero;
      // Only a request is sent here; the panel is filled when Guild_Get_Ok arrives.
      BaseRequester<GuildRequester>.Ins.OnGuildGet();
    }
    protected override void OnRegister()
    {
      base.OnRegister();
      Singleton<HotUpdate.Event.EventModule>.Ins.WatchEvent(EventId.Guild_Get_Ok, OnGetGuildOk);
      Singleton<HotUpdate.Event.EventModule>.Ins.WatchEvent(EventId.Guild_Totem_Modify_Ok, OnTotemChange);
      Singleton<HotUpdate.Event.EventModule>.Ins.WatchEvent(EventId.Guild_Kick_Ok, OnKickOk);
      Singleton<HotUpdate.Event.EventModule>.Ins.WatchEvent(EventId.Guild_Leader_Change_Ok, OnLeaderChangeOk);
      Singleton<HotUpdate.Event.EventModule>.Ins.WatchEvent(EventId.Guild_Impeach_Ok, OnGuildImpeachOk);
      Singleton<HotUpdate.Event.EventModule>.Ins.WatchEvent(EventId.Guild_Impeached_Ok, OnGuildImpeachedOk);
      Singleton<HotUpdate.Event.EventModule>.Ins.WatchEvent(EventId.Guild_Impeached_Fail, OnGuildImpeachedFail);

    }

    protected override void OnUnRegister()
    {
      base.OnUnRegister();
      Singleton<HotUpdate.Event.EventModule>.Ins.RemoveEvent(EventId.Guild_Get_Ok, OnGetGuildOk);
      Singleton<HotUpdate.Event.EventModule>.Ins.RemoveEvent(EventId.Guild_Totem_Modify_Ok, OnTotemChange);
      Singleton<HotUpdate.Event.EventModule>.Ins.RemoveEvent(EventId.Guild_Kick_Ok, OnKickOk);
      Singleton<HotUpdate.Event.EventModule>.Ins.RemoveEvent(EventId.Guild_Leader_Change_Ok, OnLeaderChangeOk);
      Singleton<HotUpdate.Event.EventModule>.Ins.RemoveEvent(EventId.Guild_Impeach_Ok, OnGuildImpeachOk);
      Singleton<HotUpdate.Event.EventModule>.Ins.RemoveEvent(EventId.Guild_Impeached_Ok, OnGuildImpeachedOk);
      Singleton<HotUpdate.Event.EventModule>.Ins.RemoveEvent(EventId.Guild_Impeached_Fail, OnGuildImpeachedFail);
      // Clearing the timer stops the impeachment countdown once the view is unregistered.
      Timer.Clear(StartTime);
    }
    private void InitButtonEvents()
    {
      component.freshBtn.OnClickEvent = OpenTotemSelectPop;
      component.managerBtn.OnClickEvent = OnBtnManager;
      component.editBtn.OnClickEvent = OnOPenNoticeEditPop;
      component.infoBtn.OnClickEvent = OnOPenGuildInfoPop;
    }

    /// <summary>
    /// 刷新门派信息
    /// </summary>
    private void RefreshGuildInfo()
    {
      // Totem flag and icon come from the GangtotemDB row for TotemID; OnTotemChange repeats the
      // same lookup.
      GangtotemDB gangTotemDB = DB.Get<GangtotemDB>(ManagedSingleton<GuildInfoData>.Ins.TotemID);
      LoadTex2d(UIAssetDefine.AtLoadGuild + gangTotemDB.flag, component.totem);
      LoadTex2d(UIAssetDefine.AtLoadGuild + gangTotemDB.icon, component.logo);
      LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(103).icon, component.moneyIcon);
      // 刷新显示数据
      // 家族等级及成员数量
      component.lvTxt.text = string.Format("Lv.{0}", ManagedSingleton<GuildInfoData>.Ins.Level);
      // Shows the member count over the capacity of the current level's GuildlevelDB row; for
      // example, 18 members at a level with capacity 30 shows 18/30.
      component.memberCount.text = string.Format("{0}/{1}", ManagedSingleton<GuildInfoData>.Ins.MenberCount, DB.Get<GuildlevelDB>(ManagedSingleton<GuildInfoData>.Ins.Level).capacity);
      // 刷新进度条
      GuildlevelDB guildlevelDB = DB.Get<GuildlevelDB>(ManagedSingleton<GuildInfoData>.Ins.Level);
      component.expBarTxr.text = string.Format("{0}/{1}", ManagedSingleton<GuildInfoData>.Ins.Money, guildlevelDB.levelUpGuildMoney);
      // 刷新经验条
      component.lightBar.fillAmount = (float)ManagedSingleton<GuildInfoData>.Ins.Money / (float)guildlevelDB.levelUpGuildMoney;
      // 更新属性数据
      component.attrValue.text = AttrUtils.GetAttrValueStr(guildlevelDB.ATTR_AttributeStruct.First().Key, guildlevelDB.ATTR_AttributeStruct.First().Value, false);

      //弹劾显示与直接刷新的列表时间还是不相同的
      if (ManagedSingleton<GuildInfoData>.Ins.ImpeachTime != 0)
      {
        GameObjectUtil.SetActive(component.impeachTips, true);
        component.impeachTxt.text = string.Format(Singleton<Lang>.Ins.Get("会长正被【{0}】弹劾中..."), ManagedSingleton<GuildInfoData>.Ins.ImpeachName) ?? "";
        // Calling StartTime once before starting the loop fills in the countdown immediately
        // rather than after the first second.
        StartTime();
        Timer.Loop(1f, StartTime);
      }
      else
      {
        GameObjectUtil.SetActive(component.impeachTips, false);
        Timer.Clear(StartTime);
      }
      // Positions 1 and 2 get the manage label plus the totem and edit buttons; everyone else sees
      // quit. OnBtnManager applies the same test.
      if (ManagedSingleton<GuildInfoData>.Ins.MGuildMemberInfo.pos == 1 || ManagedSingleton<GuildInfoData>.Ins.MGuildMemberInfo.pos == 2)
      {
        component.managerTxt.text = Singleton<Lang>.Ins.Get("管理");
        GameObjectUtil.SetActive(component.freshBtn, true);
        GameObjectUtil.SetActive(component.editBtn, true);
      }
      else
      {
        component.managerTxt.text = Singleton<Lang>.Ins.Get("退出");
        GameObjectUtil.SetActive(component.freshBtn, false);
        GameObjectUtil.SetActive(component.editBtn, false);

      }
    }
    private void RefreshList()
    {
      // Sorts the shared member list by money descending, then by earlier joinTime. For example,
      // money 300 comes before 100, and with equal money a joinTime of 10 comes before 20. This
      // replaces any order left by GetMemberHurtRankOfWeek.
      ManagedSingleton<GuildInfoData>.Ins.GuildMemberList.Sort((a, b) =>
      {
        if (a.money != b.money)
        {
          return b.money - a.money;
        }
        else
        {
          return a.joinTime.CompareTo(b.joinTime);
        }
      });
      // The list passed in is the one stored in GuildInfoData, not a copy.
      memberLoopList.SetDataList(ManagedSingleton<GuildInfoData>.Ins.GuildMemberList);
    }
    /// <summary>
    /// 管理or退出
    /// </summary>
    private void OnBtnManager()
    {
      if (ManagedSingleton<GuildInfoData>.Ins.MGuildMemberInfo.pos == 1 || ManagedSingleton<GuildInfoData>.Ins.MGuildMemberInfo.pos == 2)
      {
        WindowManager.Ins.Open<GuildManagerPopWindow>(UIRootType.PopUI);
      }
      else
      {
        WindowManager.Ins.Open<GuildQuitPopWindow>(UIRootType.PopUI);
      }
    }

    /// <summary>
    /// 获得家族数据消息
    /// </summary>
    private void OnGetGuildOk()
    {
      // A full guild refresh updates both the header and the list. A kick does the same, since the
      // header shows the member count.
      RefreshGuildInfo();
      RefreshList();
    }
    /// <summary>
    /// 图腾变更成功
    /// </summary>
    private void OnTotemChange()
    {
      GangtotemDB gangTotemDB = DB.Get<GangtotemDB>(ManagedSingleton<GuildInfoData>.Ins.TotemID);
      LoadTex2d(UIAssetDefine.AtLoadGuild + gangTotemDB.flag, component.totem);
      LoadTex2d(UIAssetDefine.AtLoadGuild + gangTotemDB.icon, component.logo);
    }

    /// <summary>
    /// 踢人成功
    /// </summary>
    private void OnKickOk()
    {
      RefreshGuildInfo();
      RefreshList();
    }

    /// <summary>
    /// 职位变更成功
    /// </summary>
    private void OnLeaderChangeOk()
    {
      // A position change only re-sorts the list; the header and button visibility stay as they
      // were.
      RefreshList();
    }

    /// <summary>
    /// 弹劾返回成功
    /// </summary>
    private void OnGuildImpeachOk()
    {
      // Same banner and countdown setup as the ImpeachTime branch of RefreshGuildInfo, using the
      // ImpeachName already held in GuildInfoData.
      GameObjectUtil.SetActive(component.impeachTips, true);
      component.impeachTxt.text = string.Format(Singleton<Lang>.Ins.Get("会长正被【{0}】弹劾中..."), ManagedSingleton<GuildInfoData>.Ins.ImpeachName) ?? "";
      StartTime();
      Timer.Loop(1f, StartTime);
    }

    /// <summary>
    /// 弹劾列表刷新返回成功
    /// </summary>
    private void OnGuildImpeachedOk()
    {
      // When impeachment is resolved, the list is re-sorted and the banner and timer are cleared.
      // The failure handler below clears them without touching the list.
      RefreshList();
      GameObjectUtil.SetActive(component.impeachTips, false);
      Timer.Clear(StartTime);
    }

    /// <summary>
    /// 弹劾返回失败
    /// </summary>
    private void OnGuildImpeachedFail()
    {
      GameObjectUtil.SetActive(component.impeachTips, false);
      Timer.Clear(StartTime);
    }

    /// <summary>
    /// 开启图腾选择弹窗
    /// </summary>
    private void OpenTotemSelectPop()
    {
      WindowManager.Ins.Open<GuildTotemSelectPopWindow>(UIRootType.PopUI);
    }

    /// <summary>
    /// 开启公告编辑窗口
    /// </summary>
    private void OnOPenNoticeEditPop()
    {
      WindowManager.Ins.Open<GuildNoticeEditWindow>(UIRootType.PopUI);
    }

    /// <summary>
    /// 开启帮派等级界面
    /// </summary>
    private void OnOPenGuildInfoPop()
    {
      WindowManager.Ins.Open<GuildLevelUpPopWindow>(UIRootType.PopUI);
    }

    /// <summary>
    /// 弹劾时间
    /// </summary>
    private void StartTime()
    {
      // The deadline is ImpeachTime plus impeachDelay times 60*60*1000; for example, a delay of 24
      // adds 86,400,000. Subtracting server time gives the remaining span, which GetDayString
      // formats every second.
      var waitTime = TimeUtil.GetDateMs(ManagedSingleton<GuildInfoData>.Ins.ImpeachTime + ManagedSingleton<GuildInfoData>.Ins.GuildDB.impeachDelay * 60 * 60 * 1000);
      var nowTime = TimeUtil.GetDateMs(Singleton<ServerTime>.Ins.Time);
      var finallyTime = waitTime - nowTime;
      component.time.text = TimeUtil.GetDayString(finallyTime);
    }
    #endregion
  }
}
