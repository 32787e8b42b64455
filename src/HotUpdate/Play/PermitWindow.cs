/*
 * Shows the permit reward window and reuses one view for two sets of four tabs. SwitchView's data
 * value of 6 or 155 chooses the labels and the system id stored on each tab. It then registers red
 * dots, refreshes lock state and tips, selects a tab and starts a one-second countdown, which
 * OnHide stops. Selecting a tab sets curSystemId. GetPermitType maps that id to a PermitType, and
 * nearly every refresh and config lookup derives from it, including the PermitBuyDB row, which is
 * the type value plus one. The reward list is a LoopListView2 filled from lstPermitInfos by
 * PermitRewardItem rows. Buy, prize, progress and dungeon events refresh the affected rows and the
 * bottom buttons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using AOT;
using HotUpdate.Event;
using SuperScrollView;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    /// <summary>
    /// 赛季战令界面
    /// </summary>
    public class PermitWindow : UIView
    {
        private PermitComponent component;
        private SliderToggleGroupEX labelToggleGroup;
        /// <summary>
        /// Created with zero items in OnInited. RefreshRewardList resizes it whenever the selected
        /// type changes.
        /// </summary>
        private LoopListView2 loopListReward;
        /// <summary>
        /// The three top tip texts in display order; RefreshTopTip fills them by index.
        /// </summary>
        private List<Text> lstTip;
        /// <summary>
        /// 检测战令界面指引需求 打开战令界面跳转窗口
        /// </summary>
        public bool CheckMoveToCenter { get; private set; } = false;

        /// <summary>
        /// Backing data for the reward list, replaced on each RefreshRewardList; the item factory
        /// indexes it directly.
        /// </summary>
        private List<PermitInfo> lstPermitInfos;
        /// <summary>
        /// -1 means no tab applied yet. SwitchView resets it so the first selection always rebuilds
        /// even if it is the same tab as before.
        /// </summary>
        private int curSystemId = -1;
        /// <summary>
        /// Reused every second by RefreshTimer to build the countdown text.
        /// </summary>
        private StringBuilder timerStr = new StringBuilder();
        /// <summary>
        /// The first line of the rule tips; its "{time}" placeholder is replaced by the countdown.
        /// </summary>
        private string timeFormat;

        LoopListViewItem2 killMonsterItem;
        /// <summary>
        /// The data passed to SwitchView: 6 or 155 picks the tab set, and 6 also picks the rule
        /// popup's row.
        /// </summary>
        private int curWinType;

        public PermitWindow()
        {
            LoadViewPrefab("Permit/Permit.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new PermitComponent(Transform);
            component.buy_Btn.OnClickEvent = OnClickBuyPermit;
            component.getAll_Btn.OnClickEvent = OnClickGetAllLevelPrize;
            component.tip_Btn.OnClickEvent = OnClickRulePop;

            loopListReward = component.rewardScrollView.GetComponent<LoopListView2>();
            // The list starts empty; OnGetRewardItemByIndex builds rows once a count is set.
            loopListReward.InitListView(0, OnGetRewardItemByIndex);
            lstTip = new List<Text>
            {
                component.topTip1_Txt,
                component.topTip2_Txt,
                component.topTip3_Txt
            };
            labelToggleGroup = component.labelBtn_ToggleGroup.GetComponent<SliderToggleGroupEX>();
            // The toggle group reports each switch here along with the tab's data, which
            // SwitchView sets to a system id.
            labelToggleGroup.onChildSwitch = OnChildSwitch;
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.buyDes_Txt.text = Lang.Ins.Get("购买通行证");
            component.midTitle3_Txt.text = Lang.Ins.Get("增益卡奖励");
            component.midTitle2_Txt.text = Lang.Ins.Get("免费奖励");
            component.getAll_Txt.text = Lang.Ins.Get("全部领取");
        }

        protected override void OnShow()
        {
            base.OnShow();
            // The window's bottom edge is moved 200 units below its parent's bottom edge, and its
            // top edge sits flush.
            RectTransform.offsetMin = new Vector2(0, -200f);
            RectTransform.offsetMax = Vector2.zero;
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // data must be a boxed int. Values other than 6 or 155 leave the labels and tab ids
            // from the previous switch.
            curWinType = (int)data;
            if (curWinType == 6)
            {
                component.buy_prize_group.SetActive(false);
                component.txt.text = Lang.Ins.Get("狩猎增益卡");
                component.Toggle2TxtT.text = Lang.Ins.Get("关卡增益卡");
                component.Toggle3TxtT.text = Lang.Ins.Get("等级增益卡");
                component.Toggle4TxtT.text = Lang.Ins.Get("召唤增益卡");
                // These ids feed GetPermitType, the red-dot keys and the unlock checks, so the
                // order of children fixes which tab shows which permit.
                labelToggleGroup.childs[0].data = SystemId.PERMIT_HUNT;
                labelToggleGroup.childs[1].data = SystemId.PERMIT_DUNGEON;
                labelToggleGroup.childs[2].data = SystemId.PERMIT_LEVEL;
                labelToggleGroup.childs[3].data = SystemId.PERMIT_CALL;
            }
            else if (curWinType == 155)
            {
                // Only the 155 set shows the buy-prize group, which LoadBuyPrize needs before it
                // will run.
                component.buy_prize_group.SetActive(true);
                component.txt.text = Lang.Ins.Get("古神战令");
                component.Toggle2TxtT.text = Lang.Ins.Get("装备战令");
                component.Toggle3TxtT.text = Lang.Ins.Get("宠物战令");
                component.Toggle4TxtT.text = Lang.Ins.Get("神契战令");
                labelToggleGroup.childs[0].data = SystemId.ACTOR_BATTLE_PASS;
                labelToggleGroup.childs[1].data = SystemId.EQUIP_BATTLE_PASS;
                labelToggleGroup.childs[2].data = SystemId.PET_BATTLE_PASS;
                labelToggleGroup.childs[3].data = SystemId.CARD_BATTLE_PASS;
            }
            // Red dots are released and then registered again for each tab's current system id.
            UnRegisterHD();
            RegisterHD();
            
            RefreshSystemOpen();//多个界面复用 需要刷新解锁状态
            RefreshTopTip();//顶部提示框
            RefreshTimer();//活动倒计时
            
            // Cleared so that the OnChildSwitch call from PriorSelectItem is never skipped as a
            // repeat of the last tab.
            curSystemId = -1;
            PriorSelectItem();
            //启动倒计时
            Timer.Loop(1, RefreshTimer);
        }

        protected override void OnHide()
        {
            base.OnHide();
            // Turning every toggle off lets the next show select a tab again from scratch.
            labelToggleGroup.SetAllTogglesOff(true);
            effect?.Release();
            effect = null;
            // Stops the one-second countdown started in SwitchView.
            Timer.Clear(RefreshTimer);
        }

        protected override void DoAdapt(float topHeight, float botHeight)
        {
            base.DoAdapt(topHeight, botHeight);
            var trans = component.midArea.transform as RectTransform;
            // The top edge moves down by half of the extra height. For example, a 1434-unit rect
            // gives an offset of 100 and lowers offsetMax.y by 50.
            float offset = RectTransform.rect.height - 1334f;
            var top = trans.offsetMax.y - offset / 2f;
            trans.offsetMax = new Vector2(trans.offsetMax.x, top);
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            EventModule.Ins.WatchEvent(EventId.Permit_Buy_State_Update, OnBuyStateUpdate);
            EventModule.Ins.WatchEvent(EventId.Permit_Prize_Status_Update, OnPrizeStatusUpdate);
            EventModule.Ins.WatchEvent(EventId.Permit_Progress_Update, OnProgressUpdate);
            EventModule.Ins.WatchEvent(EventId.MainDungeon_Data_Change, OnMainDungeonDataChange);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.Permit_Buy_State_Update, OnBuyStateUpdate);
            EventModule.Ins.RemoveEvent(EventId.Permit_Prize_Status_Update, OnPrizeStatusUpdate);
            EventModule.Ins.RemoveEvent(EventId.Permit_Progress_Update, OnProgressUpdate);
            EventModule.Ins.RemoveEvent(EventId.MainDungeon_Data_Change, OnMainDungeonDataChange);
            // Red dots are released here as well as in SwitchView, so hiding leaves no tab
            // registered.
            UnRegisterHD();
        }

        //注册红点
        protected void RegisterHD()
        {
            for (int i = 0; i < labelToggleGroup.childs.Count; i++)
            {
                // Each tab child must have an "HD" child to hold its red dot.
                var node = labelToggleGroup.childs[i].transform.Find("HD").gameObject;
                // Each tab's data holds its system id, which keys its red dot.
                HDManager.Ins.RegisterHD(HDManager.GetHDID((int)labelToggleGroup.childs[i].data), node);
            }
        }

        //解除红点
        protected void UnRegisterHD()
        {
            for (int i = 0; i < labelToggleGroup.childs.Count; i++)
            {
                var node = labelToggleGroup.childs[i].transform.Find("HD").gameObject;
                HDManager.Ins.ReleaseHD(HDManager.GetHDID((int)labelToggleGroup.childs[i].data), node);
            }
        }

        private void OnChildSwitch(int index, bool isOn, object d)
        {
            // Toggle-off callbacks and tabs without data are ignored.
            if (d == null || !isOn)
            {
                return;
            }

            int systemId = (int)d;
            // Reselecting the current tab skips the rebuild and the scroll reposition.
            if (systemId == curSystemId)
            {
                return;
            }
            curSystemId = systemId;
            // curSystemId must be set first, because each of these steps calls GetPermitType.
            LoadBuyPrize();
            RefreshTab();
            RefreshBotButton();
            RefreshTitleInfo();//按钮解锁后需要刷新主界面信息
        }

        private void LoadBuyPrize()
        {
            if (!component.buy_prize_group.gameObject.activeSelf)
            {
                return;
            }

            var permitType = GetPermitType();
            PermitSummaryInfo permitSummaryInfo = ManagedSingleton<PermitData>.Ins.GetPermitSummaryInfo(permitType);
            // The mask covers the purchase reward once the pass is bought.
            component.item_mask.SetActive(permitSummaryInfo.HasBuy);
            // The row id is the PermitType value plus one. For example, a type with value 2 reads
            // row 3.
            var permitBuyDB = DB.Get<PermitBuyDB>((int)permitType + 1);
            int itemId = 0;
            int itemNum = 0;
            // A positive fragment count takes priority over PRIZE_item and is shown with item id
            // 16.
            if (permitBuyDB.PRIZE_poker_fragment > 0)
            {
                itemId = 16;
                itemNum = permitBuyDB.PRIZE_poker_fragment;
            }
            else if (!string.IsNullOrEmpty(permitBuyDB.PRIZE_item))
            {
                //以下是解析配置表里的奖励字符串PRIZE_item
                string[]? strs = permitBuyDB.PRIZE_item.Split('_','=');
                // The string is split on both '_' and '=', so the odd positions hold values. For
                // example, "a=1001_b=5" gives id 1001 and count 5.
                itemId = int.Parse(strs[1]);
                itemNum = int.Parse(strs[3]);
            }
            // If neither field is set, itemId stays 0 and row 0 is looked up.
            var itemBaseDB = DB.Get<ItemBaseDB>(itemId);
            LoadTex2d(UIAssetDefine.AtLoadItem + itemBaseDB.icon, component.item_icon);
            LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(itemBaseDB.quality), component.prize_item);
            component.item_count.text = ManagedSingleton<BagData>.Ins.GetItemValueStr(itemId,itemNum);
        }

        private void PriorSelectItem()
        {
            // Checks Hunt, Dungeon, Level and Call in that order and selects the first tab with a
            // claimable prize. If none has one, it falls back to tab 0.
            int index;
            if (ManagedSingleton<PermitData>.Ins.CanGetPrize(PermitType.Hunt))
            {
                index = 0;
                labelToggleGroup.childs[0].isOn = true;
            }
            else if (ManagedSingleton<PermitData>.Ins.CanGetPrize(PermitType.Dungeon))
            {
                index = 1;
                labelToggleGroup.childs[1].isOn = true;
            }
            else if (ManagedSingleton<PermitData>.Ins.CanGetPrize(PermitType.Level))
            {
                index = 2;
                labelToggleGroup.childs[2].isOn = true;
            }
            else if (ManagedSingleton<PermitData>.Ins.CanGetPrize(PermitType.Call))
            {
                index = 3;
                labelToggleGroup.childs[3].isOn = true;
            }
            else
            {
                index = 0;
                labelToggleGroup.childs[0].isOn = true;//默认选中第一个
            }
            //先让Toggle的OnChild事件执行。不然获取不到systemid。
            OnChildSwitch(index, true, labelToggleGroup.childs[index].data);
        }

        private void RefreshSystemOpen()
        {
            for (int i = 0; i < labelToggleGroup.childs.Count; i++)
            {
                // Each tab's data must already be a boxed int system id, which SwitchView sets
                // beforehand.
                var systemId = (int)(labelToggleGroup.childs[i].data);
                var isOpen = SystemOpener.Ins.IsOpened(systemId, false);
                var node = labelToggleGroup.childs[i].transform.Find("Lock_Ima").gameObject;
                node.SetActive(!isOpen);
                // Passes the open state together with a callback that shows this system's unlock
                // tip.
                labelToggleGroup.childs[i].ToggleStateChange(isOpen, true, () =>
                {
                    // systemId is declared inside the loop, so each tab's callback captures its
                    // own id.
                    TipsUtils.OpenTips(SystemOpener.Ins.GetUnSystemOpenTip(systemId));
                });
            }
        }

        /// <summary>
        /// Maps the selected tab's system id to a PermitType; unknown ids give None.
        /// </summary>
        private PermitType GetPermitType()
        {
            switch (curSystemId)
            {
                case SystemId.PERMIT_HUNT:
                    return PermitType.Hunt;
                case SystemId.PERMIT_DUNGEON:
                    return PermitType.Dungeon;
                case SystemId.PERMIT_LEVEL:
                    return PermitType.Level;
                case SystemId.PERMIT_CALL:
                    return PermitType.Call;
                case SystemId.ACTOR_BATTLE_PASS:
                    return PermitType.Actor;
                case SystemId.EQUIP_BATTLE_PASS:
                    return PermitType.Equip;
                case SystemId.PET_BATTLE_PASS:
                    return PermitType.Pet;
                case SystemId.CARD_BATTLE_PASS:
                    return PermitType.Card;
                default:
                    return PermitType.None;
            }
        }
        
        private void RefreshTab()
        {
            RefreshRewardList();
        }
        
        private void RefreshRewardList()
        {
            // Fetches this type's rows, with an empty string as the second argument.
            lstPermitInfos = ManagedSingleton<PermitData>.Ins.GetPermitInfos(GetPermitType(), string.Empty);
            RefreshTitleTxt();
            // The list is resized only when the row count differs; otherwise the shown rows are
            // rebound in place.
            if (loopListReward.ItemTotalCount != lstPermitInfos.Count)
            {
                loopListReward.SetListItemCount(lstPermitInfos.Count,true);
            }
            else
            {
                loopListReward.RefreshAllShownItem();
            }
            
            // Scroll target, in order: the first row whose progress is finished and whose free
            // prize is unclaimed; otherwise the first unfinished row; otherwise the last row. For
            // example, if rows 0 to 2 are claimed and row 3 is finished but unclaimed, the list
            // moves to row 3. Only the free claim flag is checked.
            for (int i = 0; i < lstPermitInfos.Count; i++)
            {
                var permitInfo = lstPermitInfos[i];
                //找到可以领取的奖励，定位到可以领取的地方
                if (ManagedSingleton<PermitData>.Ins.CheckProgressFinish(permitInfo) && !permitInfo.FreePrizeStatus)
                {
                    loopListReward.MovePanelToItemIndex(i, 0);
                    return;
                }
            }
            for (int i = 0; i < lstPermitInfos.Count; i++)
            {
                var permitInfo = lstPermitInfos[i];
                //定位到未完成的地方
                if (!ManagedSingleton<PermitData>.Ins.CheckProgressFinish(permitInfo))
                {
                    loopListReward.MovePanelToItemIndex(i, 0);
                    return;
                }
            }
            //全部领取完了定位到最后
            loopListReward.MovePanelToItemIndex(lstPermitInfos.Count - 1, 0);
        }

        private void RefreshTitleTxt()
        {
            var permitBuyDB = DB.Get<PermitBuyDB>((int)GetPermitType() + 1);
            component.topTitle_Txt.text = Lang.Ins.DBGet(permitBuyDB.name);
        }

        /// <summary>
        /// Updates the bottom bar from two values: the claimable count and whether the pass is
        /// bought.
        /// </summary>
        private void RefreshBotButton()
        {
            int count = ManagedSingleton<PermitData>.Ins.GetCanGetPrizeCount(GetPermitType());
            component.getAllHD_Txt.text = count.ToString();
            component.getAll_Btn.gameObject.SetActive(count > 0);
            if (count > 0)
            {
                // The effect is created only once while the claim-all button is shown and is
                // released when the count drops to 0.
                if (effect == null)
                    effect = EffectUtils.PlayEffecting(2100044, component.getAll_Btn.transform, Vector2.zero);
            }
            else
            {
                effect?.Release();
                effect = null;
            }
            var permitType = GetPermitType();
            PermitSummaryInfo permitSummaryInfo = ManagedSingleton<PermitData>.Ins.GetPermitSummaryInfo(permitType);
            component.buy_Btn.gameObject.SetActive(!permitSummaryInfo.HasBuy);
            if (!permitSummaryInfo.HasBuy)
            {
                var permitBuyDB = DB.Get<PermitBuyDB>((int)permitType + 1);
                if (permitBuyDB != null) 
                {
                    component.prize_Txt.text = "￥" + permitBuyDB.rmb.ToString();
                    // The VIP experience shown is the price times rmb2VipExp. For example, 30 × 10
                    // displays "+300".
                    component.add1_Txt.text = "+"+(permitBuyDB.rmb*GlobalModule.rmb2VipExp).ToString();
                    // clientParams[2] names the buy button image.
                    LoadTex2d(UIAssetDefine.AtLoadSeasonPermit + permitBuyDB.clientParams[2], component.buy_Btn_Ima, null, true);
                    // Logged with a last argument of 1 on every refresh while the pass is
                    // unbought. OnBuyContinue logs the same row with 2.
                    BackstageModule.Ins.Goodslog(4, permitBuyDB.id, permitBuyDB.name, permitBuyDB.rmb, 1);
                }
            }
            // The bar hides only when the pass is bought and nothing is left to claim.
            component.bottomGroup.SetActive(!permitSummaryInfo.HasBuy || count>0);
        }

        private void RefreshTitleInfo()
        {
            RefreshTitleTxt();
            var permitBuyDB = DB.Get<PermitBuyDB>((int)GetPermitType() + 1);
            // clientParams[0] is a language key for the free-column title, and clientParams[1]
            // names the top background image.
            component.midTitle1_Txt.text = Lang.Ins.DBGet(permitBuyDB.clientParams[0]);
            LoadTex2d(UIAssetDefine.AtLoadSeasonPermit + permitBuyDB.clientParams[1], component.topBg_Ima, null, true);
            // The description background is shown only for the Hunt type.
            component.desBg.SetActive(GetPermitType() == PermitType.Hunt);
        }

        private void RefreshTopTip()
        {
            // Rule row 17 is split by line, and each line fills one tip slot in order. Slots
            // beyond the number of lines are hidden.
            var lstTips = Lang.Ins.DBGet(DB.Get<RuleDescribeDB>(17).describe).Split("\n");
            for (int i = 0; i < lstTip.Count; i++)
            {
                lstTip[i].transform.parent.gameObject.SetActive(i < lstTips.Length);
                if (i < lstTips.Length)
                {
                    lstTip[i].text = lstTips[i];
                }
            }

            // The first tip line doubles as the countdown template, and RefreshTimer rewrites
            // topTip1_Txt from it.
            timeFormat = lstTips[0];
        }
        
        private void RefreshTimer()
        {
            // Does nothing until RefreshTopTip has set a non-empty template.
            if (string.IsNullOrEmpty(timeFormat))
            {
                return;
            }
        
            var zeroTime = ManagedSingleton<PermitData>.Ins.Today; 
                // When PermitData's stored day differs from today, the day rollover is handled in
                // place of a countdown. Only the Hunt list is rebuilt afterwards.
                if (zeroTime != System.DateTime.Now.Date)
                {
                    ManagedSingleton<PermitData>.Ins.CheckNewDate();
                    if (GetPermitType() == PermitType.Hunt)
                        RefreshRewardList();
                }
                else
                {
                    // The time left is measured to the next local midnight.
                    var newZeroTime = System.DateTime.Now.AddDays(1).Date;
                    TimeSpan zeroRemain = newZeroTime.Subtract(System.DateTime.Now);
                    timerStr.Clear();
                    // Shows hours and minutes, both zero-padded, while at least one minute
                    // remains, and seconds alone in the last minute. For example, 3h05m40s left
                    // gives "03" + hours + "05" + minutes, and 42s left gives "42" + seconds.
                    if (zeroRemain.Hours > 0 || zeroRemain.Minutes > 0)
                    {
                        if (zeroRemain.Hours >= 0 && zeroRemain.Hours < 10)
                        {
                            timerStr.Append("0" + zeroRemain.Hours);
                        }
                        else
                        {
                            timerStr.Append(zeroRemain.Hours);
                        }

                        timerStr.Append(Lang.Ins.Get("小时"));
                        if (zeroRemain.Minutes >= 0 && zeroRemain.Minutes < 10)
                        {
                            timerStr.Append("0" + zeroRemain.Minutes);
                        }
                        else
                        {
                            timerStr.Append(zeroRemain.Minutes);
                        }

                        timerStr.Append(Lang.Ins.Get("分钟"));
                    }
                    else
                    {
                        if (zeroRemain.Seconds >= 0 && zeroRemain.Seconds < 10)
                        {
                            timerStr.Append("0" + zeroRemain.Seconds);
                        }
                        else
                        {
                            timerStr.Append(zeroRemain.Seconds);
                        }

                        timerStr.Append(Lang.Ins.Get("秒"));
                    }

                    // Replaces "{time}" in the template with the countdown text.
                    component.topTip1_Txt.text = timeFormat.Replace("{time}" ,timerStr.ToString());
                }
        }

        /// <summary>
        /// The list view's factory. Each pooled item keeps one PermitRewardItem, created on first
        /// use, which is then rebound to the PermitInfo at this index.
        /// </summary>
        private LoopListViewItem2 OnGetRewardItemByIndex(LoopListView2 listView, int index)
        {
            if (listView == null || index < 0)
            {
                return null;
            }
            
            PermitInfo permitInfo = lstPermitInfos[index];
            if (permitInfo == null)
            {
                return null;
            }

            // "PermitRewardItem" must match the prefab name registered in the LoopListView2.
            var itemPool = listView.NewListViewItem("PermitRewardItem");
            var itemLogic = itemPool.Delegater ?? (itemPool.Delegater = new PermitRewardItem(this));
            // ItemIndex is written into the shared PermitInfo before binding. With a single row,
            // index 0 is both first and last and gets 1.
            if (index == 0)
            {
                permitInfo.ItemIndex = 1; //1表示第一个
            }
            else if (index == lstPermitInfos.Count-1)
            {
                permitInfo.ItemIndex = 3; //3表示最后一个
            }
            else
            {
                permitInfo.ItemIndex = 2; //2表示中间
            }
            
            itemLogic.SetData(permitInfo);
            return itemPool;
        }
        
        /// <summary>
        /// 这里做了优化处理，不用每次都刷新，知道是那个机关类型的。
        /// </summary>
        /// <param name="data"></param>
        private void OnProgressUpdate(object data)
        {
            // Rows are located by the 1-based Index, and events for other permit types are
            // ignored.
            PermitInfo permitInfo = data as PermitInfo;
            if (permitInfo == null)
            {
                return;
            }

            if (GetPermitType() != permitInfo.Type)
            {
                return;
            }

            // A progress of 0 on a non-first row refreshes the previous row (Index - 2), otherwise
            // the row itself (Index - 1). For example, Index 5 with ItemIndex 2 and progress 0
            // refreshes list position 3.
            if (ManagedSingleton<PermitData>.Ins.GetProgressPercent(permitInfo) == 0)
            {
                if (permitInfo.ItemIndex == 1)
                {
                    killMonsterItem = loopListReward.GetShownItemByItemIndex(permitInfo.Index - 1);
                }
                else
                {
                    killMonsterItem = loopListReward.GetShownItemByItemIndex(permitInfo.Index - 2);
                }
            }
            else
            {
                killMonsterItem = loopListReward.GetShownItemByItemIndex(permitInfo.Index - 1);
            }

            // The lookup returns null when that row is scrolled out of view, and then only the
            // bottom bar updates.
            if (killMonsterItem != null)
            {
                (killMonsterItem.Delegater as PermitRewardItem)!.RefreshData();
            }

            RefreshBotButton();
        }

        private void OnMainDungeonDataChange()
        {
            // Dungeon progress affects only the Dungeon tab, and there every visible row is
            // refreshed.
            if (GetPermitType() != PermitType.Dungeon)
            {
                return;
            }

            for (int i = 0; i < loopListReward.ShownItemCount; i++)
            {
                (loopListReward.GetShownItemByIndex(i).Delegater as PermitRewardItem)!.RefreshData();    
            }
            RefreshBotButton();
        }

        private void OnBuyStateUpdate(object data)
        {
            // data must be a boxed PermitType, and other types are ignored.
            if ((PermitType)data != GetPermitType())
            {
                return;
            }
            loopListReward.RefreshAllShownItem();
            RefreshBotButton();
        }

        private void OnPrizeStatusUpdate(object data)
        {
            PermitInfo permitInfo = data as PermitInfo;
            // Index is 1-based, so the list position is Index - 1.
            loopListReward.RefreshItemByItemIndex(permitInfo.Index-1);
            RefreshBotButton();
        }

        /// <summary>
        /// The claim-all button's effect. RefreshBotButton creates and releases it, and OnHide
        /// releases it too.
        /// </summary>
        Effect effect;
        //购买赛季通行证
        void OnClickBuyPermit()
        {
            // Opens the purchase confirmation, passing OnBuyContinue as the callback to continue.
            PermitBuyDB permitBuyDB = DB.Get<PermitBuyDB>((int)GetPermitType() + 1);
            TipsUtils.OpenVoucherPopWindow(4, permitBuyDB.id, permitBuyDB.rmb,0, OnBuyContinue);
        }

        void OnBuyContinue()
        {
            PermitBuyDB permitBuyDB = DB.Get<PermitBuyDB>((int)GetPermitType() + 1);
            // When SDKHandler.Pay returns false, the permit is bought directly through the
            // requester. The log and the reward popup follow in either case.
            if (!SDKHandler.Pay(permitBuyDB.rmb,4,permitBuyDB.id,"",permitBuyDB.name))
                BaseRequester<PermitRequester>.Ins.BuyPermit(GetPermitType());
            BackstageModule.Ins.Goodslog(4, permitBuyDB.id, permitBuyDB.name, permitBuyDB.rmb, 2);
            ShowBugReward();
        }

        /// <summary>
        /// Builds the purchase reward list from the PermitBuyDB row. PRIZE_item is read as two
        /// '='-pairs joined by '_', so "a=1001_b=5" gives item 1001 ×5. Unlike LoadBuyPrize,
        /// fragments (item 16) are added as well, not instead.
        /// </summary>
        List<CommonItemData> GetRewardSlist()
        {
            List<CommonItemData> list = new List<CommonItemData>();
            var enemyBaseDB = DB.Get<PermitBuyDB>((int)GetPermitType() + 1);

            if (!string.IsNullOrEmpty(enemyBaseDB.PRIZE_item))
            {
                string[] strs = enemyBaseDB.PRIZE_item.Split('_');
                string[] iTemp = strs[0].Split('=');
                string[] iNumTemp = strs[1].Split('=');
                list.Add(new CommonItemData(iTemp[1].ToInt(), iNumTemp[1].ToInt(), false));
            }
            if (enemyBaseDB.PRIZE_poker_fragment > 0)
            {
                list.Add(new CommonItemData(16, enemyBaseDB.PRIZE_poker_fragment, false));
            }
            return list;
        }

        void ShowBugReward()
        {
            TipsUtils.OpenCommonPrizeWindow(TipsUtils.TipRewardTitleString,GetRewardSlist());
        }

        //一键领取所有奖励
        void OnClickGetAllLevelPrize()
        {
            // Claims every available prize of the selected type.
            ManagedSingleton<PermitData>.Ins.GetAllPrize(GetPermitType());
        }
        void OnClickRulePop()
        {
            // Window type 6 shows rule row 13, and any other type shows row 104.
            var ruleDesDB = DB.Get<RuleDescribeDB>(curWinType==6 ? 13:104);
            Singleton<WindowManager>.Ins.Open<ContentPopWindow>(UIRootType.PopUI, new ContentPopWindow.Data
            {
                title = Lang.Ins.DBGet(ruleDesDB.name),
                content = Lang.Ins.DBGet(ruleDesDB.describe),
            });
        }
    }

    /// <summary>
    /// An id with two counts, both starting at -1 until they are assigned.
    /// </summary>
    public class PetRecord
    {
        public int Id { get; set; }
        public int OldNum { get; set; } = -1;
        public int NewNum { get; set; } = -1;
    }
}
