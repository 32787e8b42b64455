/*
 * Shows the items from the latest summon in a scrolling list and lets the player summon again,
 * upgrade the pool or run auto-summon. SwitchView receives the pool's CallClientData, then fills
 * the currency, title, auto-state widgets, buttons and list. Without auto-summon, the cells are
 * revealed one at a time by a 0.03 s timer, and a click during the reveal shows them all at once.
 * The auto flag lives in CallData.IsAutoCall: while it is on, each new result queues the next
 * large summon after one second, and button refreshes and closing are held back. The time field is
 * stamped on every attempt and spaces manual and auto starts apart.
 */
using AOT;
using HotUpdate.Event;
using HotUpdate.Play;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using System.Collections.Generic;
using Proto;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class CallResultShowWindow : Window
    {
        /// <summary>
        /// Widget wrapper created in OnInited; all handlers and refreshes reach the UI through it.
        /// </summary>
        CallResultShowComponent component;
        /// <summary>
        /// Recycling list whose cells are CallBagItem objects; their delegates are shown and hidden
        /// during the reveal.
        /// </summary>
        private LoopScrollCellList listPack;
        /// <summary>
        /// Server time of the latest summon attempt, in milliseconds as the 0.001f scaling shows.
        /// It starts at construction time, so a click within one second of that is ignored.
        /// </summary>
        long time = Singleton<ServerTime>.Ins.Time;
        /// <summary>
        /// Index of the next cell to reveal; reset to 0 each time a reveal starts.
        /// </summary>
        private int nextIndex;
        /// <summary>
        /// True while the reveal timer runs; Close and every button then complete the reveal
        /// instead of acting normally.
        /// </summary>
        private bool loadIng;

        /// <summary>
        /// Handed to every CallBagItem the list creates and cleared before each new data set.
        /// </summary>
        public List<int> effectMark = new List<int>();
        private CallClientData clientData;
        /// <summary>
        /// Effect started on each show and released when the window closes.
        /// </summary>
        private Effect effect;
        private GameObject itemEffectObj;

        /// <summary>
        /// Upgrade-state effect, released on hide and before each button refresh.
        /// </summary>
        private Effect buttonEffect;

        public CallResultShowWindow() : base()
        {
            LoadViewPrefab("Call/CallResultShow.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new CallResultShowComponent(Transform);

            listPack = component.listPack.GetComponent<LoopScrollCellList>();
            // Each cell the list creates gets this window and the shared effectMark list.
            listPack.SetItemLogicDelegate(() =>
            {
                CallBagItem itemDelegate = new CallBagItem(this, effectMark);
                return itemDelegate;
            });

            // Mask clicks go through the Close override, so they first complete a reveal and do
            // nothing while auto-summon runs.
            component.mask.OnClickEvent = Close;
            component.callBtn1.OnClickEvent = OnBtn1Call;
            component.callBtn2.OnClickEvent = OnBtn2Call;
            component.autoBtn.OnClickEvent = OnBtnAutoCall;
            component.quitBtn.OnClickEvent = OnQuitBtn;
            component.upgradeBtn.OnClickEvent = OnClickUpgrade;

            component.currency.OnClickEvent = () => { TipsUtils.OpenCommonItemPop(clientData.costId); };
            component.cost1.OnClickEvent = () => { TipsUtils.OpenCommonItemPop(clientData.costId); };
            component.cost2.OnClickEvent = () => { TipsUtils.OpenCommonItemPop(clientData.costId); };
        }

        protected override void OnHide()
        {
            if (buttonEffect != null)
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
            component.upgradeBtnTxt.text = Lang.Ins.Get("升级奖池");
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // Data must be a CallClientData, since every refresh below reads clientData.
            // RefreshCom may switch auto-summon off, so it runs before RefreshState and
            // RefreshButtons, which read that flag.
            clientData = data as CallClientData;
            LoadCurrency();
            RefreshCom();
            RefreshState();
            RefreshButtons();
            RefreshPackData();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            // Hot data changes only refresh the buttons here; bag changes update the counter.
            Singleton<EventModule>.Ins.WatchEvent(EventId.Call_Hot_Change_Data, RefreshButtons);
            Singleton<EventModule>.Ins.WatchEvent(EventId.View_BagItemChange, OnBagItemChange);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Call_Upgrade_Ok, OnCallUpgradeOk);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Call_Hot_Change_Data, RefreshButtons);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.View_BagItemChange, OnBagItemChange);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Call_Upgrade_Ok, OnCallUpgradeOk);
        }

        protected override void Close()
        {
            // A close during the reveal only completes it, so a second close is needed to leave.
            if (loadIng) //正在播放动画中
            {
                QuickShow();
                return;
            }
            // While auto-summon runs, close is ignored until the quit button stops it.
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

        private void RefreshCom()
        {
            component.title_Txt.text = Lang.Ins.DBGet(clientData.tabName);
            // Scroll input stays off until the reveal ends, or until QuickShow or auto mode finds
            // more than 30 entries.
            component.viewport.raycastTarget = false;
            //正在自动召唤中，切换召唤界面，自动召唤检测积分不足，取消自动召唤
            if (ManagedSingleton<CallData>.Ins.IsAutoCall)
            {
                // Auto mode stops when fewer summons remain before the level than one large batch.
                // For example, MaxCount 50, progress 45 and callCount2 10 give 5 < 10. A zero
                // MaxCount never stops it here.
                if (clientData.proto.MaxCount != 0 && (clientData.proto.MaxCount - clientData.progress) < clientData.callCount2)
                {
                    ManagedSingleton<CallData>.Ins.IsAutoCall = false;
                }
            }
            component.callBtn1Txt.text = string.Format(Lang.Ins.Get("召唤{0}次"), clientData.callCount1);
            component.callBtn2Txt.text = string.Format(Lang.Ins.Get("召唤{0}次"), clientData.callCount2);
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(clientData.costId).icon, component.cost1Icon);
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(clientData.costId).icon, component.cost2Icon);
            if (clientData.proto.MaxCount == 0)
            {
                GameObjectUtil.SetActive(component.needCall.gameObject, false);
            }
            else
            {
                int needCount = clientData.proto.MaxCount - clientData.progress;
                GameObjectUtil.SetActive(component.needCall.gameObject);
                // Mathf.Max keeps the remaining count at zero instead of negative once progress
                // passes MaxCount.
                component.desTxt.text = $"{string.Format(Lang.Ins.Get("距离召唤升级还要：抽取{0}次"), Mathf.Max(needCount, 0))}";
            }
        }

        private void RefreshPackData()
        {
            // Cleared before the new data is set so marks from the previous result are not carried
            // into reused cells.
            effectMark.Clear();
            List<ItemProto> tempList = ManagedSingleton<CallData>.Ins.GetCallItemCache();
            listPack.SetDataList(tempList);
            // In auto mode the cells are not hidden and the next large summon is queued one second
            // later; scrolling is enabled only for more than 30 entries.
            if (ManagedSingleton<CallData>.Ins.IsAutoCall) //自动召唤，直接跳出快速展示效果
            {
                if (listPack.DataList.Count > 30)
                {
                    component.viewport.raycastTarget = true;
                }
                Timer.Once(1f, OnAutoCall);
            }
            else
            {
                LoadDataWithAnim();
            }
        }

        private void RefreshButtons()
        {
            // The bottom container is hidden during auto mode, so refreshes are skipped;
            // SwitchCallState refreshes the buttons when auto stops.
            if (ManagedSingleton<CallData>.Ins.IsAutoCall) //自动中不刷新按钮
            {
                return;
            }
            component.cost1Count.text = ManagedSingleton<BagData>.Ins.GetItemValueStr(clientData.costId, clientData.costNum * clientData.callCount1);
            component.cost2Count.text = ManagedSingleton<BagData>.Ins.GetItemValueStr(clientData.costId, clientData.costNum * clientData.callCount2);
            if (buttonEffect != null)
            {
                buttonEffect.Release();
                buttonEffect = null;
            }
            // A zero MaxCount means no upgrade step: all summon buttons are shown and upgrade is
            // hidden.
            if (clientData.proto.MaxCount == 0)
            {
                GameObjectUtil.SetActive(component.buttons);
                GameObjectUtil.SetActive(component.mid);
                GameObjectUtil.SetActive(component.right);
                GameObjectUtil.SetActive(component.upgradeBtn, false);
                (component.left.transform as RectTransform).anchoredPosition = new Vector2(-240f, 0);
            }
            else
            {
                // When progress is full, the summon buttons give way to the upgrade button and its
                // effect.
                if (clientData.progress >= clientData.proto.MaxCount)
                {
                    GameObjectUtil.SetActive(component.buttons, false);
                    GameObjectUtil.SetActive(component.upgradeBtn);
                    buttonEffect = EffectUtils.PlayEffecting(2100125, component.effectParent.transform, Vector3.zero);
                }
                else
                {
                    GameObjectUtil.SetActive(component.buttons);
                    GameObjectUtil.SetActive(component.upgradeBtn, false);
                    GameObjectUtil.SetActive(component.mid);
                    GameObjectUtil.SetActive(component.right);
                    (component.left.transform as RectTransform).anchoredPosition = new Vector2(-240f, 0);
                    // The colour is reset first because the checks below can only set it to red.
                    component.cost1Count.color = Color.white;
                    // If the stock cannot cover the larger batch, only the left button stays,
                    // centred, and it turns red if even the small batch is unaffordable. Example:
                    // costNum 10, counts 1 and 10, stock 50 covers 10 but not 100.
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
                    // The same single-button layout is used when the remaining progress is below
                    // the larger batch.
                    if (clientData.proto.MaxCount - clientData.progress < clientData.callCount2)
                    {
                        GameObjectUtil.SetActive(component.right, false);
                        GameObjectUtil.SetActive(component.mid.gameObject, false);
                        component.left.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
                    }
                }
            }
        }

        private void RefreshState()
        {
            GameObjectUtil.SetActive(component.autoTips, ManagedSingleton<CallData>.Ins.IsAutoCall);
            GameObjectUtil.SetActive(component.quitBtn, ManagedSingleton<CallData>.Ins.IsAutoCall);
            GameObjectUtil.SetActive(component.botContainer, !ManagedSingleton<CallData>.Ins.IsAutoCall);
            // needCall sits at y 12 in auto mode, when the bottom container is hidden, and at y 71
            // otherwise.
            component.needCall.GetComponent<RectTransform>().anchoredPosition = ManagedSingleton<CallData>.Ins.IsAutoCall ? new Vector2(0, 12) : new Vector2(0, 71);
        }

        private void LoadDataWithAnim()
        {
            nextIndex = 0;
            loadIng = true;
            // All cells are hidden first; SetItemActive then shows one per 0.03 s tick. For
            // example, 20 cells take about 0.6 s before the final tick ends the loop.
            List<LoopScrollCellItemDelegate> allCellItemDelegate = listPack.GetAllCellItemDelegate();

            foreach (CallBagItem cell in allCellItemDelegate)
            {
                cell.SetActive(false);
            }

            Timer.Loop(0.03F, SetItemActive);
        }

        private void PlayEffect()
        {
            effect = EffectUtils.PlayEffecting(2100006, component.effectPoint.transform, Vector3.zero);
        }

        private void QuickShow()
        {
            // Stops the reveal timer and shows every cell. Scrolling is turned on only for more
            // than 30 entries, whereas the timed path turns it on at the end regardless.
            loadIng = false;
            Timer.Clear(SetItemActive);
            List<LoopScrollCellItemDelegate> allCellItemDelegate = listPack.GetAllCellItemDelegate();
            foreach (CallBagItem cell in allCellItemDelegate)
            {
                cell.SetActive(true);
            }
            if (listPack.DataList.Count > 30)
            {
                component.viewport.raycastTarget = true;
            }
        }

        private void SetItemActive()
        {
            List<LoopScrollCellItemDelegate> allCellItemDelegate = listPack.GetAllCellItemDelegate();
            // The cell list is fetched on every tick, so the bound follows the current cell count.
            if (nextIndex < allCellItemDelegate.Count)
            {
                CallBagItem cell = allCellItemDelegate[nextIndex] as CallBagItem;
                cell.SetActive(true);
                nextIndex++;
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
            // The flag is flipped first so that RefreshState and the branch below see the new
            // state.
            ManagedSingleton<CallData>.Ins.IsAutoCall = !ManagedSingleton<CallData>.Ins.IsAutoCall;
            RefreshState();
            if (ManagedSingleton<CallData>.Ins.IsAutoCall)
            {
                OnAutoCall();
            }
            else
            {
                // Turning auto off cancels any queued summon and brings back the buttons; turning
                // it on summons immediately.
                Timer.Clear(OnAutoCall);
                RefreshButtons();
            }
        }

        private void OnAutoCall()
        {
            // Auto mode always uses the larger count.
            OnCall(clientData.callCount2);
        }

        private void OnCall(int callCount)
        {
            // Time is stamped before the checks, so even a rejected attempt restarts the button
            // spacing.
            time = Singleton<ServerTime>.Ins.Time;
            if (clientData.proto == null || !ManagedSingleton<CallData>.Ins.IsCenterActiveTime(clientData.proto))
            {
                TipsUtils.OpenTips(Lang.Ins.Get("活动已结束，无法进行召唤"));
                // Any failure during auto mode turns it off through SwitchCallState, which also
                // restores the buttons.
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
            //正在自动召唤中，切换召唤界面，自动召唤检测积分不足，取消自动召唤
            if (ManagedSingleton<CallData>.Ins.IsAutoCall)
            {
                // Repeats the RefreshCom stop check, because progress may have changed since the
                // window was filled.
                if (clientData.proto.MaxCount != 0 && (clientData.proto.MaxCount - clientData.progress) < clientData.callCount2)
                {
                    SwitchCallState();
                    return;
                }
            }
            // Sends clientData.type, so the request targets whichever pool this window was opened
            // with.
            BaseRequester<CallRequester>.Ins.OnCall(clientData.type, callCount);
        }

        private void LoadCurrency()
        {
            component.currencyTxt.text = string.Format("{0}", ManagedSingleton<BagData>.Ins.GetBagItemCount(clientData.costId));
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(clientData.costId).icon, component.icon);
        }

        private void OnBtn2Call()
        {
            if (loadIng) //正在播放动画中
            {
                QuickShow();
                return;
            }
            // Elapsed milliseconds times 0.001 gives seconds; for example, 800 ms since the last
            // attempt is 0.8 < 1, so the click is dropped.
            if ((Singleton<ServerTime>.Ins.Time - time) * 0.001f < 1f)
            {
                return;
            }
            OnCall(clientData.callCount2);
        }

        private void OnQuitBtn()
        {
            if (!ManagedSingleton<CallData>.Ins.IsAutoCall)
            {
                return;
            }
            SwitchCallState();
        }

        private void OnClickUpgrade()
        {
            BaseRequester<CallRequester>.Ins.OnCallUpgrade(clientData.type);
        }

        private void OnBtn1Call()
        {
            if (loadIng) //正在播放动画中
            {
                QuickShow();
                return;
            }
            if ((Singleton<ServerTime>.Ins.Time - time) * 0.001f < 1f)
            {
                return;
            }
            OnCall(clientData.callCount1);
        }

        private void OnBtnAutoCall()
        {
            // Unlike the summon buttons, this handler continues after completing the reveal.
            if (loadIng) //正在播放动画中
            {
                QuickShow();
            }
            // Waits until 1.5 s after the last attempt. For example, an attempt 600 ms ago gives a
            // delta of 0.9 s, and the button is disabled until the delayed toggle runs.
            float delta = (time + 1500 - Singleton<ServerTime>.Ins.Time) * 0.001f;
            if (delta > 0)
            {
                Timer.Once(delta, () =>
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
            List<int> items = data as List<int>;
            if (items.Contains(clientData.costId))
            {
                component.currencyTxt.text = string.Format("{0}", ManagedSingleton<BagData>.Ins.GetBagItemCount(clientData.costId));
                // Only the pet pool refreshes the buttons on a bag change; other pools update only
                // the counter.
                if (clientData.type == (int)CallType.CallPet)
                {
                    //宠物直接刷新全部
                    RefreshButtons();
                }
            }
        }

        private void OnCallUpgradeOk(object data)
        {
            // After an upgrade of this pool, the remaining-count text and the buttons are
            // recomputed.
            if ((int)data == clientData.type)
            {
                RefreshCom();
                RefreshButtons();
            }
        }
    }
}
