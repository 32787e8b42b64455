/*
 * Full-screen window that hosts three tabbed child views, GuildInfoView, GuildRankView and
 * GuildRankPrizeView, inside one container. A toggle group calls OnChildSwitch with the tab index
 * and its on/off state. The handler opens the matching view when a tab turns on and closes it when
 * it turns off, rewiring the title text and help button each time. OnShow turns on tab 0, and the
 * window closes itself when Guild_Leave_Ok fires.
 */
namespace HotUpdate.Play
{
  using AOT;
  using Google.Protobuf.Collections;
  using Proto;
  using UI;

  /// <summary>
  /// 家族信息页 => 系统开启窗口
  /// </summary>
  public class GuildInfoMainWindow : DoWindow
  {
    #region 数据
    private GuildInfoMainComponent component;
    private UIExtern.SliderToggleGroupEX labelToggleGroup;
    /// <summary>
    /// Index of the selected tab, or -1 when none is selected. DoClose resets it so the next
    /// OnShow's selection of tab 0 is not ignored as a repeat.
    /// </summary>
    private int curSubId = -1;
    #endregion

    #region UI

    private BaseView currentChildView;
    private BaseView openedChildView;
    #endregion

    #region 系统函数
    /// <summary>
    /// 初始化
    /// </summary>
    public GuildInfoMainWindow() : base()
    {
      LoadViewPrefab("Guild/GuildInfo/GuildInfoMain.prefab");
    }
    public override void OnInitArea(System.Collections.Generic.Dictionary<AreaType, UnityEngine.RectTransform> areas)
    {
      areas.Add(AreaType.MainArea, RectTransform);
    }
    /// <summary>
    /// 初始化组件
    /// </summary>
    protected override void OnInited()
    {
      base.OnInited();
      IsFullScreen = true;
      component = new GuildInfoMainComponent(Transform);
      // Tab changes arrive through OnChildSwitch, and the close button calls Close directly.
      labelToggleGroup = component.labelBtn_ToggleGroup.GetComponent<UIExtern.SliderToggleGroupEX>();
      labelToggleGroup.onChildSwitch = OnChildSwitch;
      component.quiBtn.OnClickEvent = Close;
    }
    /// <summary>
    /// 多语言刷新
    /// </summary>
    protected override void OnFixedLanguage()
    {
      base.OnFixedLanguage();
      component.txt.text = Singleton<Lang>.Ins.Get("信息");
      component.ToggleEX2TxtT.text = Singleton<Lang>.Ins.Get("门派排名");
      component.ToggleEX3TxtT.text = Singleton<Lang>.Ins.Get("排名奖励");
    }
    /// <summary>
    /// 显示，默认选中信息页
    /// </summary>
    protected override void OnShow()
    {
      base.OnShow();
      // Turning on the first toggle fires OnChildSwitch with index 0, which opens GuildInfoView.
      labelToggleGroup.childs[0].isOn = true; // 默认显示信息页
    }

    /// <summary>
    /// 窗口关闭
    /// </summary>
    protected override void DoClose()
    {
      // Toggles and the tab index are reset together, so the next show starts with no tab
      // selected.
      UIExtern.ToggleGroupExtend.SetAllToggleExOff(labelToggleGroup);
      currentChildView = null;
      openedChildView = null;
      curSubId = -1;
      base.DoClose();
    }
    protected override void OnRegister()
    {
      base.OnRegister();
      // Leaving the guild closes this window; OnUnRegister removes the watch with the same
      // handler.
      Singleton<Event.EventModule>.Ins.WatchEvent(EventId.Guild_Leave_Ok, Close);
    }

    protected override void OnUnRegister()
    {
      base.OnUnRegister();
      Singleton<Event.EventModule>.Ins.RemoveEvent(EventId.Guild_Leave_Ok, Close);
    }
    #endregion

    #region 通用事件处理
    /// <summary>
    /// 子标签页切换
    /// </summary>
    /// <param name="index"></param>
    /// <param name="isOn"></param>
    private void OnChildSwitch(int index, bool isOn, object d)
    {
      // Re-selecting the current tab is ignored. An off event leaves curSubId unchanged and is
      // routed by it, so the old view closes correctly only if its off event arrives before the
      // new tab's on event.
      if (index == curSubId && isOn)
      {
        return;
      }
      if (isOn)
      {
        curSubId = index;
      }

      switch (curSubId)
      {
        case 0:
          OnOpenInfoView(isOn);
          break;
        case 1:
          OnOpenRankView(isOn);
          break;
        case 2:
          OnOpenRankPrizeView(isOn);
          break;
        default:
          break;
      }
    }
    /// <summary>
    /// 打开基础信息界面
    /// </summary>
    /// <param name="succ"></param>
    private void OnOpenInfoView(bool succ)
    {
      if (succ)
      {
        // Each tab sets the title, rebinds the help button to its own rule popup id, and opens its
        // view inside component.container.
        component.group_Txt.text = ManagedSingleton<GuildInfoData>.Ins.Name ?? "";
        component.help_Btn.OnClickEvent = () =>
        {
          TipsUtils.OpenCommonRulePop(20, null);
        };
        ViewManager.Ins.Open<GuildInfoView>(RootType, component.container.transform);
      }
      else
      {
        ViewManager.Ins.Close<GuildInfoView>();
      }
    }
    /// <summary>
    /// 打开排名榜
    /// </summary>
    /// <param name="succ"></param>
    private void OnOpenRankView(bool succ)
    {
      if (succ)
      {
        component.group_Txt.text = Singleton<Lang>.Ins.Get("门派排名") ?? "";
        component.help_Btn.OnClickEvent = () =>
        {
          TipsUtils.OpenCommonRulePop(21, null);
        };
        ViewManager.Ins.Open<GuildRankView>(RootType, component.container.transform);
      }
      else
      {
        ViewManager.Ins.Close<GuildRankView>();
      }
    }

    private void OnOpenRankPrizeView(bool succ)
    {
      if (succ)
      {
        component.group_Txt.text = Singleton<Lang>.Ins.Get("排名奖励") ?? "";
        component.help_Btn.OnClickEvent = () =>
        {
          TipsUtils.OpenCommonRulePop(22, null);
        };
        ViewManager.Ins.Open<GuildRankPrizeView>(RootType, component.container.transform);
      }
      else
      {
        ViewManager.Ins.Close<GuildRankPrizeView>();
      }
    }

    private void CloseOpenedChildView(BaseView view)
    {
      currentChildView = view;
      if (openedChildView != null)
      {
        UIController.Ins.CloseView(openedChildView);
      }
      openedChildView = currentChildView;
    }
    #endregion
  }
}
