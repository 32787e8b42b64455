/*
 * Shows the results of a rune summon and lets the player summon again, once or repeatedly on auto.
 * Each SwitchView refreshes the cost and rune-level UI, then loads the cached result items into a
 * looping list. Without auto-call the items are revealed one per timer tick; with auto-call they
 * are all shown and another call is scheduled one second later. Close and the call buttons first
 * cut a running reveal short, and the auto button does so before toggling auto-call. Close is
 * refused while auto-call is on. The auto flag lives in shared CallData, and the time field stamps
 * the last call to pace manual and auto calls.
 */
using AOT;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using Proto;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class CallRuneResultShowWindow : Window
    {
        private CallRuneResultShowComponent component;
        /// <summary>
        /// Looping list that holds one CallRuneResultItem per result ItemProto.
        /// </summary>
        private LoopScrollCellList runePack;
        public CallRuneResultShowWindow()
        {
            LoadViewPrefab("Call/CallRuneResultShow.prefab");
        }

        /// <summary>
        /// nextIndex is the next cell to reveal, count is the size of the current batch, and
        /// loadIng stays true while the reveal timer runs.
        /// </summary>
        private int nextIndex;
        private int count;
        private bool loadIng;

        /// <summary>
        /// Server time of the last call attempt, in milliseconds given the divisions by 1000; it
        /// starts at construction time.
        /// </summary>
        private long time = ServerTime.Ins.Time;

        private CallClientData clientData;

        private Effect effect;

        protected override void OnInited()
        {
            base.OnInited();
            component = new CallRuneResultShowComponent(Transform);
            // Initial state is the manual buttons; Refresh later sets both groups from IsAutoCall.
            GameObjectUtil.SetActive(component.buttons, true);
            GameObjectUtil.SetActive(component.autoGroup, false);
            runePack = component.runePack.GetComponent<LoopScrollCellList>();
            // Supplies the list with a fresh CallRuneResultItem for each cell it creates.
            runePack.SetItemLogicDelegate(() =>
            {
                return new CallRuneResultItem();
            });
            clientData = ManagedSingleton<CallData>.Ins.GetCallClientDataByType((int)RandomSummonsType.RandomRune);
            InitBtnEvents();
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // Refresh runs before the pack is loaded, so the cost and level UI update even if the
            // reveal is then cut short.
            Refresh();
            RefreshPackData();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            EventModule.Ins.WatchEvent(EventId.Call_Hot_Change_Data, Refresh);
            EventModule.Ins.WatchEvent(EventId.View_BagItemChange, OnBagItemChange);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.Call_Hot_Change_Data, Refresh);
            EventModule.Ins.RemoveEvent(EventId.View_BagItemChange, OnBagItemChange);
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.autoTipsTxt.text = Lang.Ins.Get("自动召唤正在进行中");
            component.firthTxt.text = Lang.Ins.Get("自动召唤");
            component.quitTxt.text = Lang.Ins.Get("取消");
            component.title_Txt.text = Lang.Ins.Get("召唤符印");
            component.desTxt.text = Lang.Ins.Get("升级符印，开启下一阶段的符印召唤");
        }

        protected override void OnHide()
        {
            base.OnHide();
            if (effect != null) {
                effect.Release();
                effect = null;
            }
        }

        protected override void Close()
        {
            // A tap during the reveal finishes it instead of closing. While auto-call is on the
            // window stays open until auto is quit.
            if (loadIng) {
                QuickShow();
                return;
            }
            if (ManagedSingleton<CallData>.Ins.IsAutoCall) {
                return;
            }
            base.Close();
        }
        protected override void OnShow()
        {
            base.OnShow();
            PlayEffect();
        }

        private void InitBtnEvents()
        {
            component.mask.OnClickEvent = Close;
            component.callBtn1.OnClickEvent = OnBtn1Call;
            component.callBtn2.OnClickEvent = OnBtn2Call;
            component.autoBtn.OnClickEvent = OnBtnAutoCall;
            component.autoQuitBtn.OnClickEvent = OnQuitBtn;
            component.cost1.OnClickEvent = () => { TipsUtils.OpenCommonItemPop(clientData.costId); };
            component.cost2.OnClickEvent = () => { TipsUtils.OpenCommonItemPop(clientData.costId); };
        }

        private void RefreshPackData()
        {
            List<ItemProto> items = ManagedSingleton<CallData>.Ins.GetCallItemCache();
            // Captured so the reveal timer stops at this batch's size.
            count = items.Count;
            runePack.SetDataList<ItemProto>(items);
            if (ManagedSingleton<CallData>.Ins.IsAutoCall) {
                LoadData();
                // Schedules the next auto call one second after the results appear; OnCall may
                // switch auto off instead.
                Timer.Once(1f, OnAutoCall);
            }
            else {
                LoadDataWithAnim();
            }
        }

        private void Refresh()
        {
            component.callBtn1Txt.text = string.Format(Lang.Ins.Get("召唤{0}次"), clientData.callCount1);
            component.callBtn2Txt.text = string.Format(Lang.Ins.Get("召唤{0}次"), clientData.callCount2);
            component.cost1Num.text = ManagedSingleton<BagData>.Ins.GetItemValueStr(clientData.costId, clientData.costNum * clientData.callCount1);
            component.cost2Num.text = ManagedSingleton<BagData>.Ins.GetItemValueStr(clientData.costId, clientData.costNum * clientData.callCount2);
            component.currencyNum.text = BigInt.ToNumberStr(ManagedSingleton<BagData>.Ins.GetBagItemCount(clientData.costId), 0, 3);

            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(clientData.costId).icon, component.cost1Icon);
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(clientData.costId).icon, component.cost2Icon);
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(clientData.costId).icon, component.currencyIcon);

            GameObjectUtil.SetActive(component.buttons, !ManagedSingleton<CallData>.Ins.IsAutoCall);
            GameObjectUtil.SetActive(component.autoGroup, ManagedSingleton<CallData>.Ins.IsAutoCall);

            component.cost1Num.color = Color.white;
            // When callCount2 is unaffordable, the mid and right groups hide and the left one
            // centres. cost1 turns red only if even callCount1 is unaffordable. Example: costNum
            // 1, counts 10 and 30, 15 owned shows only left in white; 5 owned makes it red.
            if (clientData.costNum * clientData.callCount2 > ManagedSingleton<BagData>.Ins.GetBagItemCount(clientData.costId)) {
                GameObjectUtil.SetActive(component.mid.gameObject, false);
                GameObjectUtil.SetActive(component.right.gameObject, false);
                component.left.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
                if (clientData.costNum * clientData.callCount1 > ManagedSingleton<BagData>.Ins.GetBagItemCount(clientData.costId)) {
                    component.cost1Num.color = Color.red;
                }
            }
            else {
                component.left.GetComponent<RectTransform>().anchoredPosition = new Vector2(-240, 0);
                GameObjectUtil.SetActive(component.mid.gameObject, true);
                GameObjectUtil.SetActive(component.right.gameObject, true);
            }

            // Rune progress toward the next layer. Example: total 6 with need 10 gives "6/10" and
            // a fill of 0.6.
            int need = ManagedSingleton<RuneModule>.Ins.Data.GetNeedLevel(ManagedSingleton<RuneModule>.Ins.Data.Layer);
            int total = ManagedSingleton<RuneModule>.Ins.Data.GetTotalLevel(ManagedSingleton<RuneModule>.Ins.Data.Layer);
            component.barTxt.text = string.Format("{0}/{1}", total, need);
            component.lightIma.fillAmount = total / (float)need;

            LoadTex2d(UIAssetDefine.AtLoadRune + DB.Get<BigRuneDB>(BigRuneDB.GetId(ManagedSingleton<RuneModule>.Ins.Data.Layer)).icon, component.preIcon);
            // At MaxQuality the next icon repeats the current layer's icon instead of going past
            // the top.
            int tempNext = ManagedSingleton<RuneModule>.Ins.Data.Layer >= ManagedSingleton<RuneModule>.Ins.Data.MaxQuality ? ManagedSingleton<RuneModule>.Ins.Data.MaxQuality : ManagedSingleton<RuneModule>.Ins.Data.Layer + 1;
            LoadTex2d(UIAssetDefine.AtLoadRune + DB.Get<BigRuneDB>(BigRuneDB.GetId(tempNext)).icon, component.nextIcon);
        }

        private void LoadDataWithAnim()
        {
            nextIndex = 0;
            loadIng = true;
            // One cell per 0.03 s tick; a 30-item batch takes about 0.9 s.
            Timer.Loop(0.03f, SetItemActive);
        }

        private void LoadData()
        {
            for (int i = 0; i < runePack.GetAllCellItemDelegate().Count; i++) {
                (runePack.GetAllCellItemDelegate()[i] as CallRuneResultItem).SetActive(true);
            }
        }

        private void PlayEffect()
        {
            if (effect == null)
            {
                effect = EffectUtils.PlayEffecting(2100006, component.effectPoint.transform, Vector3.zero);
            }
        }

        private void QuickShow()
        {
            loadIng = false;
            // Stops the tick timer before showing every cell, so no later tick runs on a finished
            // reveal.
            Timer.Clear(SetItemActive);
            LoadData();
        }

        private void SetItemActive()
        {
            // Reveals cells in order until nextIndex reaches count, then clears loadIng and stops
            // its own timer.
            if (nextIndex < count) {
                (runePack.GetAllCellItemDelegate()[nextIndex] as CallRuneResultItem).SetActive(true);
                nextIndex++;
            }
            else {
                loadIng = false;
                Timer.Clear(SetItemActive);
            }
        }

        private void SwitchCallState()
        {
            // Turning auto off also clears any pending OnAutoCall. Turning it on re-enables the
            // auto button and calls immediately.
            if (ManagedSingleton<CallData>.Ins.IsAutoCall) {
                ManagedSingleton<CallData>.Ins.IsAutoCall = false;
                GameObjectUtil.SetActive(component.buttons, true);
                GameObjectUtil.SetActive(component.autoGroup, false);
                Timer.Clear(OnAutoCall);
            }
            else {
                ManagedSingleton<CallData>.Ins.IsAutoCall = true;
                GameObjectUtil.SetActive(component.buttons, false);
                GameObjectUtil.SetActive(component.autoGroup, true);
                component.autoBtn.enabled = true;
                OnAutoCall();
            }
        }

        private void OnBtnAutoCall()
        {
            if (loadIng) {
                QuickShow();
            }
            // Waits until 1.5 s after the last call. Example: a call at 10000 ms, now 10600, gives
            // a 0.9 s delay, and the button stays disabled until SwitchCallState re-enables it
            // when auto is turned on.
            float dTime = (time + 1500 - ServerTime.Ins.Time) / 1000f;
            if (dTime > 0)
            {
                Timer.Once(dTime, SwitchCallState);
                component.autoBtn.enabled = false;
            }
            else
            {
                SwitchCallState();
            }
        }

        private void OnAutoCall()
        {
            // Auto-call always uses the second call count.
            OnCall(clientData.callCount2);
        }

        private void OnBtn1Call()
        {
            if (loadIng) {
                QuickShow();
                return;
            }
            // One-second throttle: a call at 10000 ms followed by a tap at 10700 gives 0.7 < 1, so
            // the tap is ignored.
            if ((ServerTime.Ins.Time - time) / 1000f < 1f) {
                return;
            }
            OnCall(clientData.callCount1);
        }
        private void OnBtn2Call()
        {
            if (loadIng) {
                QuickShow();
                return;
            }
            if ((ServerTime.Ins.Time - time) / 1000f < 1f) {
                return;
            }
            OnCall(clientData.callCount2);
        }

        private void OnCall(int callCount)
        {
            // Stamped before the checks, so even a failed attempt restarts the throttle.
            time = ServerTime.Ins.Time;
            if (clientData.proto == null || !ManagedSingleton<CallData>.Ins.IsCenterActiveTime(clientData.proto))
            {
                TipsUtils.OpenTips(Lang.Ins.Get("活动已结束，无法进行召唤"));
                // A failed check turns auto-call off so the repeat loop stops rather than
                // retrying.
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
            // Sent with CallType.CallRune, while the data lookup uses
            // RandomSummonsType.RandomRune.
            BaseRequester<CallRequester>.Ins.OnCall((int)CallType.CallRune, callCount);
        }

        private void OnQuitBtn()
        {
            // Quitting acts only while auto-call is on, so this button can never turn auto on.
            if (!ManagedSingleton<CallData>.Ins.IsAutoCall) {
                return;
            }
            SwitchCallState();
        }

        private void OnBagItemChange(object data)
        {
            if ((data as System.Collections.Generic.List<int>).Contains(clientData.costId)) {
                // Only the owned count is updated here; the cost labels and their colors change on
                // the next Refresh.
                component.currencyNum.text = BigInt.ToNumberStr(ManagedSingleton<BagData>.Ins.GetBagItemCount(clientData.costId), 0, 3);
            }
        }
    }
}
