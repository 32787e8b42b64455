/*
 * Displays the items won by an equipment summon in a scrolling list, and lets the player summon
 * again with either batch size or switch automatic summoning on and off. SwitchView takes the
 * CallClientData from the caller and then fills in the currency, header, auto-call state, cost
 * buttons and, last, the item list from CallData's cached results. In manual mode the cells appear
 * one per timer tick while loadIng is true, and a tap on the mask or a call button during that
 * reveal only finishes it through QuickShow. In auto mode the list appears at once and a
 * one-second timer starts the next batch; a failed check inside OnCall turns auto mode off. The
 * time field holds the server time of the last call attempt and rate-limits the call and auto
 * buttons.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using AOT;
using Cysharp.Threading.Tasks;
using Spine;
using System;
using HotUpdate.Event;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
using Proto;
using static UnityEngine.EventSystems.EventTrigger;
using Enum = System.Enum;
using Random = UnityEngine.Random;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class CallEquipResultShowWindow : Window
    {
        private CallEquipResultShowComponent component;
        private LoopScrollCellList listPack;
        /// <summary>
        /// Index of the next cell that SetItemActive will reveal; LoadDataWithAnim sets it back to
        /// 0 before each reveal.
        /// </summary>
        private int nextIndex = 0;
        /// <summary>
        /// True while the staggered reveal is running. Close and the call buttons check this flag,
        /// so a tap during the reveal completes it instead of doing its usual action.
        /// </summary>
        private bool loadIng = false;
        private CallClientData clientData = null;
        /// <summary>
        /// Handle of the effect started in OnShow; Close releases it only when it actually closes,
        /// that is, when auto-call is off.
        /// </summary>
        private Effect effect = null;
        private GameObject itemEffectObj = null;
        private Effect buttonEffect = null;
        /// <summary>
        /// Millisecond server time of the last OnCall, as the 0.001f conversions show. Because it
        /// is first set when the window object is built, the one-second click limit also applies
        /// right after construction.
        /// </summary>
        private long time = ServerTime.Ins.Time;
        /// <summary>
        /// The same list object is handed to every CallBagItem the list creates, and
        /// RefreshPackData empties it before each new batch.
        /// </summary>
        public List<int> effectMark = new List<int>();

        public CallEquipResultShowWindow() 
        {
            LoadViewPrefab("Call/CallEquipResultShow.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new CallEquipResultShowComponent(Transform);
            listPack = component.listPack.GetComponent<LoopScrollCellList>();
            // The loop list calls this factory for each cell it builds, so every cell shares this
            // window and the effectMark list.
            listPack.SetItemLogicDelegate(() =>
            {
                return new CallBagItem(this, effectMark);
            });
            // The mask goes through the overridden Close, which either finishes the reveal or
            // closes the window only when auto-call is off.
            component.mask.OnClickEvent = Close;
            component.callBtn1.OnClickEvent = OnBtn1Call;
            component.callBtn2.OnClickEvent = OnBtn2Call;
            component.autoBtn.OnClickEvent = OnBtnAutoCall;
            component.quitBtn.OnClickEvent = OnQuitBtn;
            // The currency display and both cost buttons open the popup for the same cost item.
            component.currency.OnClickEvent = () =>
            {
                TipsUtils.OpenCommonItemPop(clientData.costId);
            };
            component.cost1.OnClickEvent = () =>
            {
                TipsUtils.OpenCommonItemPop(clientData.costId);
            };
            component.cost2.OnClickEvent = () =>
            {
                TipsUtils.OpenCommonItemPop(clientData.costId);
            };
        }

        protected override void OnHide()
        {
            if(buttonEffect != null)
            {
                buttonEffect.Release();
                buttonEffect = null;
            }
            base.OnHide();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.autoTxt.text = Lang.Ins.Get("自动召唤");
            component.quitTxt.text = Lang.Ins.Get("取消自动");
            component.backTxt.text = Lang.Ins.Get("点击任意区域关闭");
            component.autoTipsTxt.text = Lang.Ins.Get("自动召唤正在进行中");
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // Every refresh step below reads clientData, so the caller must pass a CallClientData
            // here.
            clientData = data as CallClientData;
            LoadCurrency();
            RefreshCom();
            RefreshState();
            RefreshButtons();
            // The list refresh comes last because it starts a timer: either the staggered reveal
            // or the next auto-call.
            RefreshPackData();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            // OnUnRegister removes these same three handlers, so each pair must name the same
            // method.
            EventModule.Ins.WatchEvent(EventId.Call_Hot_Change_Data, RefreshButtons);
            EventModule.Ins.WatchEvent(EventId.View_BagItemChange, OnBagItemChange);
            EventModule.Ins.WatchEvent(EventId.Call_Upgrade_Ok, OnCallUpgradeOk);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.Call_Hot_Change_Data, RefreshButtons);
            EventModule.Ins.RemoveEvent(EventId.View_BagItemChange, OnBagItemChange);
            EventModule.Ins.RemoveEvent(EventId.Call_Upgrade_Ok, OnCallUpgradeOk);
        }

        protected override void Close()
        {
            // While the reveal runs, the first close request only shows every item; a later tap
            // goes on to the auto-call check.
            if(loadIng == true)
            {
                QuickShow();
                return;
            }
            // During auto-call the window stays open; the quit button has to end auto mode before
            // a tap can close it.
            if (!ManagedSingleton<CallData>.Ins.IsAutoCall)
            {
                base.Close();
                effect.Release();
            }
        }

        protected override void OnShow()
        {
            base.OnShow();
            PlayEffect();
        }

        /// <summary>
        /// 刷新界面
        /// </summary>
        private void RefreshCom()
        {
            component.title_Txt.text = Lang.Ins.DBGet(clientData.tabName);
            // Stops the viewport graphic from taking pointer input. SetItemActive turns it back on
            // at the end of the reveal, and QuickShow or auto mode turn it on only for lists
            // longer than 30.
            component.viewport.raycastTarget = false;
            component.callBtn1Txt.text = string.Format(Lang.Ins.Get("召唤{0}次"), clientData.callCount1);
            component.callBtn2Txt.text = string.Format(Lang.Ins.Get("召唤{0}次"), clientData.callCount2);
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(clientData.costId).icon, component.cost1Icon);
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(clientData.costId).icon, component.cost2Icon);
            // A MaxCount of 0 means the pool has no further upgrade, so the countdown row is
            // hidden and the method stops here.
            if (clientData.proto.MaxCount == 0)
            {
                GameObjectUtil.SetActive(component.needCall.gameObject, false);
                return;
            }
            // For example, MaxCount 100 and progress 37 give 63. A progress of 120 gives -20,
            // which MathF.Max shows as 0.
            int needCallCount = clientData.proto.MaxCount - clientData.progress; 
            GameObjectUtil.SetActive(component.needCall.gameObject, true);
            component.desTxt.text = string.Format(Lang.Ins.Get("距离召唤升级还要：抽取{0}次"), MathF.Max(needCallCount, 0)) ?? "";
        }

        /// <summary>
        /// 滑动列表刷新数据
        /// </summary>
        private void RefreshPackData()
        {
            // Bound to the cached results of the latest call; in auto mode there is no staggered
            // reveal.
            effectMark.Clear();
            var itemProtos = ManagedSingleton<CallData>.Ins.GetCallItemCache();
            listPack.SetDataList<ItemProto>(itemProtos);
            if (ManagedSingleton<CallData>.Ins.IsAutoCall)
            {
                // With 35 results the viewport takes input at once; with 10 it stays off as
                // RefreshCom left it.
                if(listPack.DataList.Count > 30)
                {
                    component.viewport.raycastTarget = true;
                }
                // Schedules the next batch one second later. SwitchCallState clears this timer
                // when auto mode ends.
                Timer.Once(1f, OnAutoCall);
            }
            else
            {
                LoadDataWithAnim();
            }
        }

        /// <summary>
        /// 刷新按钮
        /// </summary>
        private void RefreshButtons()
        {
            // In auto mode RefreshState hides the bottom container, so the cost texts are not
            // updated.
            if (ManagedSingleton<CallData>.Ins.IsAutoCall)
                return;
            // The amount shown is the cost per summon times the batch size; for example, costNum
            // 100 with callCount1 1 shows 100.
            component.cost1Count.text = ManagedSingleton<BagData>.Ins.GetItemValueStr(clientData.costId, clientData.costNum * clientData.callCount1) ?? "";
            component.cost2Count.text = ManagedSingleton<BagData>.Ins.GetItemValueStr(clientData.costId, clientData.costNum * clientData.callCount2) ?? "";
            if (buttonEffect != null)
            {
                buttonEffect.Release();
                buttonEffect = null;
            }
            // When MaxCount is 0 the layout is reset and the method returns before the
            // affordability check below.
            if (clientData.proto.MaxCount == 0)
            {
                GameObjectUtil.SetActive(component.mid, true);
                GameObjectUtil.SetActive(component.right, true);
                (component.left.transform as RectTransform).anchoredPosition = new Vector2(-240, 0f);
                return;
            }
            GameObjectUtil.SetActive(component.mid, true);
            GameObjectUtil.SetActive(component.right, true);
            (component.left.transform as RectTransform).anchoredPosition = new Vector2(-240, 0f);
            component.cost1Count.color = Color.white;

            // If the larger batch is unaffordable, only the left button stays, moved to the
            // center; its cost turns red if even the smaller batch cannot be paid.
            if (!TipsUtils.CheckItemEnough(clientData.costId, clientData.costNum * clientData.callCount2))
            {
                GameObjectUtil.SetActive(component.mid.gameObject, false);
                GameObjectUtil.SetActive(component.right.gameObject, false);
                component.left.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
                if (!TipsUtils.CheckItemEnough(clientData.costId, clientData.costNum * clientData.callCount1))
                {
                    component.cost1Count.color = Color.red;
                }
            }
        }

        /// <summary>
        /// 刷新自动召唤菜单
        /// </summary>
        private void RefreshState()
        {
            // The auto tips and quit button show only in auto mode and the bottom buttons only in
            // manual mode; the countdown row moves to y 12 or y 71 to match.
            GameObjectUtil.SetActive(component.autoTips, ManagedSingleton<CallData>.Ins.IsAutoCall);
            GameObjectUtil.SetActive(component.quitBtn, ManagedSingleton<CallData>.Ins.IsAutoCall);
            GameObjectUtil.SetActive(component.botContainer, !ManagedSingleton<CallData>.Ins.IsAutoCall);
            component.needCall.GetComponent<RectTransform>().anchoredPosition = ManagedSingleton<CallData>.Ins.IsAutoCall ? new Vector2(0,12f) : new Vector2(0, 71f);
        }

        /// <summary>
        /// 列表本地刷新
        /// </summary>
        private void LoadDataWithAnim()
        {
            nextIndex = 0;
            loadIng = true;
            // Every created cell is hidden first so that SetItemActive can show them one by one.
            foreach (var item in listPack.GetAllCellItemDelegate())
            {
                (item as CallBagItem).SetActive(false);
            }
            // At 0.03 s per tick, 30 cells are all visible after about 0.9 s.
            Timer.Loop(0.03f, SetItemActive);
        }

        private void PlayEffect()
        {
            effect = EffectUtils.PlayEffecting(2100006, component.effectPoint.transform, Vector3.zero);
        }

        /// <summary>
        /// 快速展示所有
        /// </summary>
        private void QuickShow()
        {
            // Ends the reveal early: the loop timer stops and every cell is shown. Viewport input
            // comes back only when there are more than 30 results.
            loadIng = false;
            Timer.Clear(SetItemActive);
            foreach (var item in listPack.GetAllCellItemDelegate())
            {
                (item as CallBagItem).SetActive(true);
            }
            if (listPack.DataList.Count > 30)
            {
                component.viewport.raycastTarget = true;
            }
        }

        /// <summary>
        /// 定时器每次显示一个
        /// </summary>
        private void SetItemActive()
        {
            // Each tick shows the cell at nextIndex. Once nextIndex passes the last cell, the tick
            // turns viewport input on, clears loadIng and stops its own timer.
            List<LoopScrollCellItemDelegate> datas = listPack.GetAllCellItemDelegate();
            if (nextIndex < datas.Count)
            {
                (datas[nextIndex] as CallBagItem).SetActive(true);
                nextIndex += 1;
            }
            else
            {
                component.viewport.raycastTarget = true;
                loadIng = false;
                Timer.Clear(SetItemActive);
            }
        }

        private void SwitchCallState()
        {
            // IsAutoCall lives on the shared CallData, and CallEquipView also reads it to decide
            // how to open this window.
            ManagedSingleton<CallData>.Ins.IsAutoCall = !ManagedSingleton<CallData>.Ins.IsAutoCall;
            RefreshState();
            // Turning auto on calls at once. Turning it off cancels any pending auto timer and
            // brings back the cost texts.
            if (ManagedSingleton<CallData>.Ins.IsAutoCall)
            {
                OnAutoCall();
            }
            else
            {
                Timer.Clear(OnAutoCall);
                RefreshButtons();
            }
        }

        private void OnAutoCall()
        {
            // Auto mode always summons the larger batch, callCount2.
            OnCall(clientData.callCount2);
        }

        private void OnCall(int callCount) 
        {
            // The timestamp is set before the checks, so a rejected attempt also restarts the
            // one-second limit.
            time = ServerTime.Ins.Time;
            // Each failed check below shows a tip and, in auto mode, turns auto off, which stops
            // the repeat loop.
            if(clientData.proto == null || !ManagedSingleton<CallData>.Ins.IsCenterActiveTime(clientData.proto))
            {
                TipsUtils.OpenTips(Lang.Ins.Get("活动已结束，无法进行召唤"));
                if (ManagedSingleton<CallData>.Ins.IsAutoCall)
                {
                    SwitchCallState();
                }
                return;
            }
            if (!TipsUtils.CheckItemEnough(clientData.costId, clientData.costNum * callCount, true, Lang.Ins.Get("{0}数量不足，无法召唤")))
            {
                if (ManagedSingleton<CallData>.Ins.IsAutoCall)
                {
                    SwitchCallState();
                }
                return;
            }
            // Free slots are the capacity minus the current count; with 200 and 195 there are 5
            // free, so a batch of 10 is refused.
            if (ManagedSingleton<BagData>.Ins.EquipMaxCount - ManagedSingleton<BagData>.Ins.EquipCount < callCount)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("装备背包已满，请及时清理"));
                if (ManagedSingleton<CallData>.Ins.IsAutoCall)
                {
                    SwitchCallState();
                }
                return;
            }
            BaseRequester<CallRequester>.Ins.OnCall(clientData.type, callCount);
        }

        private void LoadCurrency()
        {
            component.currencyTxt.text = $"{ManagedSingleton<BagData>.Ins.GetBagItemCount(clientData.costId)}";
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(clientData.costId).icon, component.icon);
        }

        private void OnBtn2Call()
        {
            if (loadIng == true)
            {
                QuickShow();
                return;
            }
            // If the last call was at 10000 ms and the time is now 10600, 0.6 s have passed, so
            // the click is ignored.
            if ((ServerTime.Ins.Time - time) * 0.001f < 1f)
                return;
            OnCall(clientData.callCount2);
        }

        private void OnQuitBtn()
        {
            if (!ManagedSingleton<CallData>.Ins.IsAutoCall)
                return;
            SwitchCallState();
        }

        private void OnBtn1Call()
        {
            if (loadIng == true)
            {
                QuickShow();
                return;
            }
            if ((ServerTime.Ins.Time - time) * 0.001f < 1f)
                return;
            OnCall(clientData.callCount1);
        }

        private void OnBtnAutoCall() 
        {
            if (loadIng == true)
            {
                QuickShow();
            }
            // Seconds left until 1.5 s after the last call. A last call at 10000 with the time now
            // 10600 gives 0.9, so the toggle waits 0.9 s with the button disabled. A negative
            // result toggles at once, and this also applies after a QuickShow.
            var diff = (time + 1500 - ServerTime.Ins.Time) * 0.001f;
            if(diff > 0f)
            {
                Timer.Once(diff, () =>
                {
                    SwitchCallState();
                    component.autoBtn.enabled = true;
                });
                component.autoBtn.enabled = false;
            }
            else
            {
                SwitchCallState();
            }
        }

        private void OnBagItemChange(object data)
        { 
            // data is the list of changed item ids; only a change to the cost item matters here.
            if((data as List<int>).Contains(clientData.costId))
            {
                component.currencyTxt.text = $"{ManagedSingleton<BagData>.Ins.GetBagItemCount(clientData.costId)}";
                // The cost texts are refreshed only for pool type 2.
                if (clientData.type == 2)
                {
                    RefreshButtons();
                }
            }
        }

        private void OnCallUpgradeOk(object data)
        {
            // The upgrade event carries the pool type; only an upgrade of this window's pool
            // refreshes it.
            if((int)data == clientData.type)
            {
                RefreshCom();
                RefreshButtons();
            }
        }
    }
}
