/*
 * Shows the player's VIP panel: the current level badge and experience bar, a horizontal strip of
 * every VIP level, the rewards and privilege texts of the level picked in that strip, the VIP task
 * list and a countdown to the next server midnight. Level data comes from the VipData singleton
 * and the player's level from GlobalModule.SelfData. ListenerScale tracks the cell in the middle
 * of the strip every frame, keeps curVip in step with it and refreshes the reward and privilege
 * lists through OnShowVipAttDes. The events registered in OnRegister and the one-second timer
 * started from OnShow are both released in OnUnRegister.
 */
namespace HotUpdate.Play
{
    using System.Collections.Generic;
    using System.Linq;
    using AOT;
    using DG.Tweening;
    using HotUpdate.UI;
    using HotUpdate.UIExtern;
    using UnityEngine;
    using UnityEngine.UI;
    
    /// <summary>
    /// VIP特权 预设
    /// </summary>
    public class VIPPrivilegeView : UIView
    {
        private VIPPrivilegeComponent component;
        private VipLvInfo curVipInfo;
        private NormalLoopScrollCellList VipLvList;
        private LoopScrollCellList RewardList;
        private LoopScrollCellList AttList;
        private LoopScrollCellList TaskList;

        /// <summary>
        /// Level whose rewards and privileges are currently listed; it is set only when
        /// OnShowVipAttDes finds data for that level, and stays -1 until then.
        /// </summary>
        public int zsVipLv = -1;
        /// <summary>
        /// Level selected in the strip; OnChangeLevel and ListenerScale compare against it before
        /// refreshing, so selecting the same level again does no work.
        /// </summary>
        private int curVip = 0;
        private Color CurColor = new Color(0.5f, 0.22f, 0.22f, 1f);
        /// <summary>
        /// Number of blank padding cells (value 0) placed before and after the real levels, which
        /// ListenerScale skips; a level's cell index is therefore level + EMPTY_COUNT - 1.
        /// </summary>
        private const int EMPTY_COUNT = 3;
        private double ActTime;

        public VIPPrivilegeView()
        {
            this.LoadViewPrefab("VIPPrivilege/VIPPrivilege.prefab");
        }
        public void Refresh()
        {
            this.OnRefresh();
        }

        /// <summary>
        /// Selects a level from outside the strip. It is ignored when the level is already selected
        /// or below 1; otherwise it refreshes the lists and scrolls the strip, so with EMPTY_COUNT
        /// 3, level 1 goes to cell 3 and level 4 to cell 6.
        /// </summary>
        public void OnChangeLevel(int level)
        {
            if (level == this.curVip || level < 1)
            {
                return;
            }
            this.curVip = level;
            this.OnShowVipAttDes(level);
            this.VipLvList.SrollToCell(level + EMPTY_COUNT - 1, 1000);
        }

        protected override void OnInited()
        {
            base.OnInited();
            this.component = new VIPPrivilegeComponent(this.Transform);
            this.VipLvList = component.vipLvList.GetComponent<NormalLoopScrollCellList>();
            // Each strip cell gets a VIPLvItem bound to this view; the other three lists do the
            // same with their own item types.
            this.VipLvList.SetItemLogicDelegate(() =>
            {
                return new VIPLvItem(this);
            });
            // When a drag ends, any remaining scroll is stopped and the strip moves to the cell of
            // curVip, which ListenerScale has kept updated during the drag.
            this.VipLvList.ScrollRect2.OnDragEndCallback = () =>
            {
                this.VipLvList.StopScroll();
                this.VipLvList.SrollToCell(curVip + EMPTY_COUNT - 1, 1000);
            };

            this.RewardList = component.rewardList.GetComponent<NormalLoopScrollCellList>();
            this.RewardList.SetItemLogicDelegate(() =>
            {
                return new VipGoodsItem(this);
            });

            this.AttList = component.attList.GetComponent<LoopScrollCellList>();
            this.AttList.SetItemLogicDelegate(() =>
            {
                return new VipAttDesItem(this);
            });

            this.TaskList = component.taskList.GetComponent<LoopScrollCellList>();
            this.TaskList.SetItemLogicDelegate(() =>
            {
                return new VIPTaskItem(this);
            });

            InitBtnEvents();
        }

        protected override void OnShow()
        {
            // Zero offsets stretch the view to its parent's anchors; after that the level info,
            // task list and countdown are filled each time the panel is shown.
            this.RectTransform.offsetMin = Vector2.zero;
            this.RectTransform.offsetMax = Vector2.zero;
            base.OnShow();
            this.OnShowVipInfo();
            this.OnShowTaskList();
            this.OnShowTime();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            this.component.titleTxt.text = Lang.Ins.Get("奖励");
            this.component.tQTxt.text = Lang.Ins.Get("特权总览");
        }
        protected override void OnRegister()
        {
            base.OnRegister();
            // ListenerScale runs on every Unity Update while the view is registered, so the strip
            // highlight follows the scroll as it moves.
            HotUpdate.Event.EventModule.Ins.WatchEvent(HotUpdate.Event.EventUnityType.Update, this.ListenerScale);

            HotUpdate.Event.EventModule.Ins.WatchEvent(EventId.VIP_GetVipTaskStatu, OnUpdataTaskList);
            HotUpdate.Event.EventModule.Ins.WatchEvent(EventId.VIP_EXPChange, OnVipExpChange);
            HotUpdate.Event.EventModule.Ins.WatchEvent(EventId.VIP_ChangeLevel, OnVipChange);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            // Stops the one-second loop started by OnShowTime; each watcher added in OnRegister is
            // then removed with the same handler.
            Timer.Clear(StartTime);
            HotUpdate.Event.EventModule.Ins.RemoveEvent(HotUpdate.Event.EventUnityType.Update, this.ListenerScale);
            HotUpdate.Event.EventModule.Ins.RemoveEvent(EventId.VIP_GetVipTaskStatu, OnUpdataTaskList);
            HotUpdate.Event.EventModule.Ins.RemoveEvent(EventId.VIP_EXPChange, OnVipExpChange);
            HotUpdate.Event.EventModule.Ins.RemoveEvent(EventId.VIP_ChangeLevel, OnVipChange);
        }
        /// <summary>
        /// Handles a level-up: redraws the level info, then scales the badge from 0.1 to 1.5 in
        /// 0.13 s, holds for 0.1 s, settles to 1 in 0.1 s and holds another 0.1 s, so the effect
        /// plays about 0.43 s after the event.
        /// </summary>
        private void OnVipChange()
        {
            OnShowVipInfo();
            var trans = component.maxVIPImg.transform;
            var rect = component.maxVIPImg.GetComponent<RectTransform>();
            var minScale = new Vector3(0.1f, 0.1f, 0.1f);
            trans.localScale = minScale;
            var maxScale = new Vector3(1.5f, 1.5f, 1.5f);
            DOTween.Sequence().Append(DOTween.To(() => minScale, v => trans.localScale = v, maxScale, 0.13f).SetEase(Ease.InCirc)).AppendInterval(0.1f).Append(DOTween.To(() => maxScale, v => trans.localScale = v, Vector3.one, 0.1f).SetEase(Ease.InCirc)).AppendInterval(0.1f).OnComplete(() =>
            {
                PlayEffct();
            }).SetAutoKill(true).Play();
        }

        private void OnShowVipInfo()
        {
            int vip = GlobalModule.SelfData.Vip;
            // Level 0 has no entry of its own, so it borrows level 1's data for the experience
            // target and description; if the lookup fails, nothing on the panel changes.
            if (ManagedSingleton<VipData>.Ins.VipLvInfo.TryGetValue(vip == 0 ? vip + 1 : vip, out VipLvInfo info))
            {
                this.curVipInfo = info;
                this.component.maxVIPTxt.text = string.Format("V{0}", vip);
                // At or above the top level the from/to badges are hidden and only the current
                // badge is drawn; below it, the from badge shows vip and the to badge shows vip +
                // 1.
                if (vip >= ManagedSingleton<VipData>.Ins.MaxVipLv)
                {
                    GameObjectUtil.SetActive(component.leftVipImg, false);
                    GameObjectUtil.SetActive(component.rightVipImg, false);
                    this.LoadTex2d(ManagedSingleton<VipData>.Ins.GetVipIcon(vip, true), this.component.maxVIPImg, null, false);
                }
                else
                {
                    this.component.leftVipTxt.text = string.Format("V{0}", vip);
                    this.component.rightVipTxt.text = string.Format("V{0}", vip + 1);
                    this.LoadTex2d(ManagedSingleton<VipData>.Ins.GetVipIcon(vip), this.component.leftVipImg, null, false);
                    this.LoadTex2d(ManagedSingleton<VipData>.Ins.GetVipIcon(vip + 1), this.component.rightVipImg, null, false);
                    this.LoadTex2d(ManagedSingleton<VipData>.Ins.GetVipIcon(vip, true), this.component.maxVIPImg, null, false);
                }
                // curVipInfo must be assigned before this call, because the bar divides the
                // current experience by curVipInfo.db.exp.
                this.OnVipExpChange();
                // Builds the strip data; with a top level of 15 it becomes three zeros, then 1 to
                // 15, then three zeros, 21 cells in all.
                var data = Enumerable.Range(1, ManagedSingleton<VipData>.Ins.MaxVipLv).ToList();
                data.InsertRange(0, Enumerable.Repeat(0, EMPTY_COUNT).ToList());
                data.InsertRange(data.Count, Enumerable.Repeat(0, EMPTY_COUNT).ToList());
                var idx = vip + EMPTY_COUNT - 1;
                // Both branches set the same data; only above level 5 is the strip also scrolled
                // to the player's cell at vip + 2, so level 8 goes to cell 10.
                if (vip > 5)
                {
                    this.VipLvList.OnlySetData<int>(data, vip == 0 ? 0 : vip - 1, Alignment.Top);
                    this.VipLvList.SrollToCell(idx, 1000);
                }
                else
                {
                    this.VipLvList.OnlySetData<int>(data, vip == 0 ? 0 : vip - 1, Alignment.Top);
                }
                // A level-0 player sees level 1's rewards, because level 0 has no data.
                this.OnShowVipAttDes(vip == 0 ? 1 : vip);
            }
        }

        private void PlayEffct()
        {
            var wPos = this.component.uIvipEffect.transform.position;
            EffectUtils.PlayEffect(2100041, this.component.uIvipEffect.transform, wPos);
        }
        private void OnVipExpChange()
        {
            if (GlobalModule.SelfData.Vip >= ManagedSingleton<VipData>.Ins.MaxVipLv)
            {
                // At the top level the bar is drawn full with the text MAX, without reading
                // curVipInfo.
                this.component.barNumTxt.text = "MAX";
                this.component.lightIma.fillAmount = 1f;
            }
            else
            {
                // Fill is the current experience over the target in curVipInfo; for example, 300
                // of 1000 gives 0.3 and the text 300/1000.
                float amount = ((float)ManagedSingleton<VipData>.Ins.exp) / curVipInfo.db.exp;
                this.component.barNumTxt.text = string.Format("{0}/{1}", ManagedSingleton<VipData>.Ins.exp, curVipInfo.db.exp);
                this.component.lightIma.fillAmount = amount;
            }
        }

        /// <summary>
        /// Runs every frame while registered. It places a window two cells wide in the centre of
        /// the strip, tints the level cell lying within half a cell of that window's centre with
        /// CurColor, makes that cell the selected level, and tints every other cell white.
        /// </summary>
        private void ListenerScale()
        {
            var items = VipLvList.GetAllCellItemDelegate();
            var itemWidth = VipLvList.GetPrefabCellSize().x;
            var width = VipLvList.gameObject.GetComponent<RectTransform>().sizeDelta.x;
            // posX is the window's left edge, scaleMin its right edge and scaleMax its centre; a
            // strip 600 wide with cells 100 wide gives 200, 400 and 300.
            var posX = (width - itemWidth * 2) / 2;
            var scaleMin = posX + itemWidth * 2;
            var scaleMax = posX + itemWidth;
            var offsetX = VipLvList.ScrollRect2.Content.anchoredPosition.x;
            for (int i = 0; i < items.Count; i++)
            {
                var item = items[i] as VIPLvItem;
                // Padding cells carry level 0 and are left untouched.
                if (item.VipLv == 0)
                {
                    continue;
                }
                var pos = item.Transform.GetComponent<RectTransform>().anchoredPosition;
                if (pos.x > posX - offsetX && pos.x < scaleMin - offsetX)
                {
                    // With the numbers above and offsetX 0, a cell at x 260 gives |210 % 100| /
                    // 100 = 0.1 and is highlighted. A cell at 340 gives 0.9, which is flipped to
                    // 0.1 because it lies right of the centre, so it is highlighted too. A cell at
                    // 220 gives 0.7 and stays white. Abs handles the negative remainders that C#
                    // returns for negative operands.
                    var margin = Mathf.Abs((pos.x - offsetX - itemWidth / 2) % itemWidth) / itemWidth;
                    if (pos.x > scaleMax - offsetX)
                    {
                        margin = 1 - margin;
                    }
                    if (margin <= 0.5f)
                    {
                        item.SetColor(CurColor);
                        // The lists are rebuilt only when the highlighted level changes, not on
                        // every frame.
                        if (curVip != item.VipLv)
                        {
                            curVip = item.VipLv;
                            this.OnShowVipAttDes(curVip);
                        }

                    }
                    else
                    {
                        item.SetColor(Color.white);
                    }
                }
                else
                {
                    item.SetColor(Color.white);
                }
            }
        }

        private void OnShowTime()
        {
            StartTime();
            // Fills the countdown at once, then refreshes it each second until OnUnRegister clears
            // the timer.
            Timer.Loop(1f, StartTime);
        }

        private void StartTime()
        {
            var time = TimeUtil.GetDateMs(Singleton<ServerTime>.Ins.Time);
            // Time left until the next midnight of server time; at 22:30 that is 1 hour 30
            // minutes.
            var ts = time.Date.AddDays(1) - time;
            this.component.timeTxt.text = TimeUtil.GetDayString(ts);
        }

        private void OnShowTaskList()
        {
            var list = ManagedSingleton<VipData>.Ins.VipTaskInfoDic.Values.ToList();
            list.Sort(this.VipTaskInfoSort);
            this.TaskList.SetDataList(list);
        }

        //进度达成优先，任务类型ID次之
        private int VipTaskInfoSort(VipTaskInfo x, VipTaskInfo y)
        {
            // Tasks with Status 0 come first. Among them, tasks whose progress has reached the
            // target lead, so 5 of 5 (1.0) sorts before 3 of 10 (0.3); after that, lower TaskType
            // comes first.
            if (x.Status == 0 && y.Status == 0)
            {
                float Near_x = x.Progress * (1f) / x.db.TargetCount;
                float Near_y = y.Progress * (1f) / y.db.TargetCount;
                if ((Near_x >= 1f) != (Near_y >= 1f))
                {
                    return Near_x >= 1f ? -1 : 1;
                }
                else if (x.TaskType > y.TaskType)
                {
                    return 1;
                }
                else if (x.TaskType == y.TaskType)
                {
                    return 0;
                }
                return -1;
            }
            // When only one side has Status 0, that side sorts first; when neither does, TaskType
            // alone decides.
            if (x.Status == 0)
            {
                return -1;
            }
            if (y.Status == 0)
            {
                return 1;
            }
            return x.TaskType > y.TaskType ? 1 : (x.TaskType == y.TaskType ? 0 : -1);
        }

        public void OnUpdataTaskList(object data)
        {
            this.OnShowTaskList();
            // The list is always rebuilt; it also jumps to VipData.CurCellIdx only when the event
            // carries data.
            if (data == null)
            {
                return;
            }
            TaskList.MoveToCell(ManagedSingleton<VipData>.Ins.CurCellIdx,Alignment.Top);
        }

        private void OnShowVipAttDes(int vipLv)
        {
            // Missing level data leaves the reward and privilege lists as they were, but the title
            // below is still set to the requested level.
            if (ManagedSingleton<VipData>.Ins.VipLvInfo.TryGetValue(vipLv, out VipLvInfo info))
            {
                this.zsVipLv = vipLv;
                List<CommonItemData> dataList = new List<CommonItemData>();
                // Currency rewards are listed before item rewards; either table may be null, and a
                // null table is skipped.
                if (info.db.PRIZE_CurrencyStruct != null)
                {
                    foreach (var item in info.db.PRIZE_CurrencyStruct)
                    {
                        dataList.Add(new CommonItemData(item.Key, item.Value));
                    }
                }
                if (info.db.PRIZE_ItemStruct != null)
                {
                    foreach (var item in info.db.PRIZE_ItemStruct)
                    {
                        dataList.Add(new CommonItemData(item.Key, item.Value));
                    }
                }
                this.RewardList.SetDataList(dataList);
                // Privilege lines come from one localized string split on '|', with one list cell
                // per piece.
                List<string> attList = Singleton<Lang>.Ins.DBGet(info.db.attDes).Split("|").ToList();
                this.AttList.SetDataList(attList);
            }
            this.component.vIPTxt.text = string.Format("VIP{0}", vipLv);
        }
        private void InitBtnEvents()
        {
            this.component.checkBtn.OnClickEvent = this.OnOpenVipDesWin;
        }

        private void OnOpenVipDesWin()
        {
            Singleton<WindowManager>.Ins.Open<VIPPrivilegeDesWindow>(UIRootType.Top);
        }

        private void OnRefresh()
        {
        }

        private void OnOpenCardGroupPop()
        {
        }
    }

}
