/*
 * Shows the results of a card summon for call type 3 and lets the player summon again, upgrade the
 * pool or run automatic summons. SwitchView updates the progress text, button layout, auto-mode
 * controls and card list in that order. Outside auto mode, list cells are revealed one by one
 * every 0.03 s until the list ends or QuickShow runs. Auto mode is the IsAutoCall flag on
 * CallData: each RefreshPackData while it is set schedules OnAutoCall one second later, which
 * sends another largest-batch call. SwitchCallState is the single toggle, and OnCall turns auto
 * mode off through it when a check fails.
 */
using System;
using System.Collections.Generic;
using AOT;
using DG.Tweening;
using Proto;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.Event;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class CallCardResultShowWindow : Window
    {
        private CallCardResultShowComponent component;
        private CallClientData clientData;
        //获取抽卡的奖励信息
        private List<ItemProto> itemProtos;
        /// <summary>
        /// Background effect started in OnShow and released in Close (outside auto mode) and in
        /// Destroy.
        /// </summary>
        private Effect effect;
        /// <summary>
        /// Effect on the upgrade button while progress has reached MaxCount; RefreshButtons and
        /// OnHide release it and set it to null so it is not released again.
        /// </summary>
        private Effect buttonEffect;
        private LoopScrollCellList listPack;
        /// <summary>
        /// Index of the next cell SetItemActive reveals; LoadDataWithAnim resets it to 0.
        /// </summary>
        private int nextIndex ;
        /// <summary>
        /// True while cells are still being revealed; Close uses it to finish the reveal instead of
        /// closing.
        /// </summary>
        private bool loadIng;
        /// <summary>
        /// Handed to every CallCardItem the list creates and cleared before each new data set, so
        /// the items start each result with an empty list.
        /// </summary>
        public List<int> effectMark=new List<int>();
        public CallCardResultShowWindow()
        {
            LoadViewPrefab("Call/CallCardResultShow.prefab");
        }
        protected override void OnInited()
        {
            base.OnInited();
            component = new CallCardResultShowComponent(Transform);
            listPack = component.listPack.GetComponent<LoopScrollCellList>();
            // The list builds each cell's logic object through this delegate, giving it this
            // window and the shared effectMark list.
            listPack.SetItemLogicDelegate(() =>
            {
                return new CallCardItem(this,effectMark);
            });
            GameObjectUtil.SetActive(component.botContainer, true);//第一次打开显示控制按钮
            itemProtos=ManagedSingleton<CallData>.Ins.GetCallItemCache();//获取召唤缓存数据
            // clientData is assigned only here, to call type 3, so every refresh and call in this
            // window uses that pool.
            clientData= ManagedSingleton<CallData>.Ins.GetCallClientDataByType(3);//数据
            InitBtnEvents();
        }
        
        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.autoTxt.text= Lang.Ins.Get("自动召唤");
            component.quitTxt.text= Lang.Ins.Get("取消自动");
            component.backTxt.text = Lang.Ins.Get("点击任意区域关闭");
            component.autoTipsTxt.text = Lang.Ins.Get("自动召唤正在进行中");
            component.upgradeBtnTxt.text = Lang.Ins.Get("升级奖池");
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            Singleton<EventModule>.Ins.WatchEvent(EventId.Call_Hot_Change_Data, RefreshButtons);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Call_Upgrade_Ok, OnCallUpgradeOk);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Call_Hot_Change_Data, RefreshButtons);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Call_Upgrade_Ok, OnCallUpgradeOk);
        }

        protected override void Close()
        {
            // A close during the reveal only finishes it. A later close closes the window unless
            // auto mode is running, in which case it is ignored.
            if (loadIng ) {
                QuickShow();
                return;
            }
            if (!ManagedSingleton<CallData>.Ins.IsAutoCall) {
                base.Close();
                effect.Release();
            }
        }

        protected override void OnShow()
        {
            base.OnShow();
            InitCom();
            PlayEffect();
        }
        protected override void OnHide()
        {
            if (buttonEffect!=null)
            {
                buttonEffect.Release();
                buttonEffect = null;
            }
            base.OnHide();
        }

        public override bool Destroy()
        {
            effect.Release();
            if (buttonEffect != null)
            {
                buttonEffect.Release();
            }
            return base.Destroy();
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // RefreshCom runs first because it may switch auto mode off, and RefreshButtons,
            // RefreshState and RefreshPackData all read that flag.
            RefreshCom();
            RefreshButtons();
            RefreshState();
            RefreshPackData();
        }
        
        private void RefreshCom()
        {
            // Auto mode stops when fewer calls remain before MaxCount than the larger batch, e.g.
            // MaxCount 100, progress 95 and callCount2 10 give 5 < 10.
            if (ManagedSingleton<CallData>.Ins.IsAutoCall&&
                clientData.proto.MaxCount != 0 && 
                clientData.proto.MaxCount - clientData.progress < clientData.callCount2) {
                ManagedSingleton<CallData>.Ins.IsAutoCall = false;
            }

            // A MaxCount of 0 means the pool has no upgrade target, so the progress text is
            // hidden.
            if (clientData.proto.MaxCount == 0)
            {
                GameObjectUtil.SetActive(component.needCall.gameObject , false);
                return;
            }
            
            var needCount = clientData.proto.MaxCount - clientData.progress;
            GameObjectUtil.SetActive(component.needCall.gameObject , true);
            // MathF.Max clamps the remainder at 0, so progress beyond MaxCount shows 0.
            component.desTxt.text = string.Format(Singleton<Lang>.Ins.Get("距离召唤升级还要：抽取{0}次"), MathF.Max(needCount, 0)) ?? "";
        }

        private void InitBtnEvents()
        {
            component.mask.OnClickEvent = Close;
            // Both lambdas read clientData's batch sizes at click time.
            component.callBtn1.OnClickEvent = () => { OnCall(clientData.callCount1); };
            component.callBtn2.OnClickEvent = () => { OnCall(clientData.callCount2); };
            component.autoBtn.OnClickEvent = OnBtnAutoCall;
            component.quitBtn.OnClickEvent = OnQuitBtn;
            component.upgradeBtn.OnClickEvent = OnClickUpgrade;
        }

        private void InitCom()
        {
            // Runs on every show, reloading the title, the batch labels and the cost item icon
            // into three slots.
            component.title_Txt.text = Lang.Ins.DBGet(clientData.tabName);
            component.callBtn1Txt.text = string.Format(Singleton<Lang>.Ins.Get("召唤{0}次"), clientData.callCount1);
            component.callBtn2Txt.text = string.Format(Singleton<Lang>.Ins.Get("召唤{0}次"), clientData.callCount2);
            LoadTex2d(UIAssetDefine.AtLoadItem+ManagedSingleton<BagData>.Ins.GetItemBaseDB(clientData.costId).icon,component.icon);
            LoadTex2d(UIAssetDefine.AtLoadItem+ManagedSingleton<BagData>.Ins.GetItemBaseDB(clientData.costId).icon,component.cost1Icon);
            LoadTex2d(UIAssetDefine.AtLoadItem+ManagedSingleton<BagData>.Ins.GetItemBaseDB(clientData.costId).icon,component.cost2Icon);
        }

        //刷新按钮额状态
        private void RefreshButtons()
        {
            // Skipped in auto mode, so the bottom controls keep their state while hidden.
            // Otherwise there are three layouts: MaxCount 0 shows both batch buttons without
            // upgrade. Progress at or past MaxCount swaps the buttons for the upgrade button and
            // its effect. Below MaxCount the buttons stay but may collapse to the left one.
            if (ManagedSingleton<CallData>.Ins.IsAutoCall)
            {
                return;
            }

            // Releases the previous upgrade effect before any branch can create a new one, so at
            // most one exists.
            if (buttonEffect!=null)
            {
                buttonEffect.Release();
                buttonEffect = null;
            }
            component.cost1Count.text = ManagedSingleton<BagData>.Ins.GetItemValueStr(clientData.costId, clientData.costNum * clientData.callCount1) ?? "";
            component.cost2Count.text = ManagedSingleton<BagData>.Ins.GetItemValueStr(clientData.costId, clientData.costNum * clientData.callCount2) ?? "";
            if (clientData.proto.MaxCount == 0)
            {
                GameObjectUtil.SetActive(component.buttons, true);
                GameObjectUtil.SetActive(component.mid, true);
                GameObjectUtil.SetActive(component.right, true);
                GameObjectUtil.SetActive(component.upgradeBtn, false);
                (component.left.transform as RectTransform).anchoredPosition = new Vector2(-240, 0);
                return;
            }
            else if(clientData.progress >= clientData.proto.MaxCount)
            {
                GameObjectUtil.SetActive(component.buttons, false);
                GameObjectUtil.SetActive(component.upgradeBtn, true);
                buttonEffect = EffectUtils.PlayEffecting(2100125 ,component.effectParent.transform);
                return;
            }
            else
            {
                GameObjectUtil.SetActive(component.buttons, true);
                GameObjectUtil.SetActive(component.upgradeBtn, false);
            }
            
            GameObjectUtil.SetActive(component.mid, true);
            GameObjectUtil.SetActive(component.right, true);
            (component.left.transform as RectTransform).anchoredPosition = new Vector2(-240, 0);
            component.cost1Count.color = Color.white;
            // If the larger batch is unaffordable, the middle and right parts are hidden and the
            // left button is centred; its cost turns red only when the smaller batch is
            // unaffordable too.
            if (!TipsUtils.CheckItemEnough(clientData.costId, clientData.costNum * clientData.callCount2, false)) {
                GameObjectUtil.SetActive(component.mid.gameObject, false);
                GameObjectUtil.SetActive(component.right.gameObject, false);
                component.left.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
                if (!TipsUtils.CheckItemEnough(clientData.costId, clientData.costNum * clientData.callCount1, false)) {
                    component.cost1Count.color = Color.red;
                }
            }
            // Also collapses to the left button when fewer calls remain before MaxCount than the
            // larger batch, e.g. 3 remaining against callCount2 10.
            if (clientData.proto.MaxCount - clientData.progress < clientData.callCount2) {
                GameObjectUtil.SetActive(component.right, false);
                GameObjectUtil.SetActive(component.mid.gameObject, false);
                component.left.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            }
        }

        private void RefreshPackData()
        {
            component.coinTxt.text=ManagedSingleton<BagData>.Ins.GetValuesStr(clientData.costId);
            effectMark.Clear();
            // Reloads the cache and clears effectMark before the list receives the new items.
            itemProtos = ManagedSingleton<CallData>.Ins.GetCallItemCache();
            listPack.SetDataList(itemProtos);
            // Auto mode skips the reveal animation. Viewport raycasts are switched on only above
            // 30 entries and otherwise keep their previous state. The next auto call follows one
            // second later.
            if (ManagedSingleton<CallData>.Ins.IsAutoCall)
            {
                if (listPack.DataList.Count>30)
                {
                    component.viewport.raycastTarget = true;
                }
                Timer.Once(1f, OnAutoCall);
                return;
            }
            LoadDataWithAnim();
        }


        //设置更新数据
        private void LoadDataWithAnim()
        {
            // Hides every created cell and blocks viewport input, then reveals one cell every 0.03
            // s through SetItemActive, so 20 cells take about 0.6 s.
            nextIndex = 0;
            loadIng = true;
            component.viewport.raycastTarget = false;
            foreach (var delegate1 in listPack.GetAllCellItemDelegate())
            {
                (delegate1 as CallCardItem).SetActive(false);
            }
            Timer.Loop(0.03f, SetItemActive);
           
        }
        //召唤抽卡全部打开
        private void QuickShow()
        {
            // Stops the reveal and shows every cell at once. Like RefreshPackData, it enables
            // viewport raycasts only above 30 entries, while a completed SetItemActive run enables
            // them unconditionally.
            loadIng = false;
            Timer.Clear(SetItemActive);
            foreach (var delegate1 in listPack.GetAllCellItemDelegate())
            {
                (delegate1 as CallCardItem).SetActive(true);
            }
            if (listPack.DataList.Count>30)
            {
                component.viewport.raycastTarget = true;
            }
        }
        
        //逐一打开
        private void SetItemActive()
        {
            // Each tick shows one created cell; the tick after the last cell stops the loop,
            // clears loadIng and enables viewport input.
            var cellList = listPack.GetAllCellItemDelegate();
            if (nextIndex < cellList.Count) {
                (cellList[nextIndex] as CallCardItem).SetActive(true);
                nextIndex++;
            }
            else {
                //加载完了
                component.viewport.raycastTarget = true;
                loadIng = false;
                Timer.Clear(SetItemActive);
            }
        }
        private void PlayEffect()
        {
            effect=  EffectUtils.PlayEffecting(2100006 ,component.effectPoint.transform);
        }

        private void OnCall(int callCount)
        {
            // Checks run in order: pool active, enough cost items, free card space, and in auto
            // mode enough calls left before MaxCount. Each failure while auto mode is on turns it
            // off through SwitchCallState.
            if (clientData.proto == null ||!ManagedSingleton<CallData>.Ins.IsCenterActiveTime(clientData.proto)) {
                TipsUtils.OpenTips(Lang.Ins.Get("活动已结束，无法进行召唤"));
                if (ManagedSingleton<CallData>.Ins.IsAutoCall)
                {
                    SwitchCallState();
                }
                return;
            }
            // needMount is a long, so costNum times callCount is computed in 64 bits.
            long needMount = clientData.costNum ;
            // Passing true lets CheckItemEnough show its own shortage tip.
            if (!TipsUtils.CheckItemEnough(clientData.costId, needMount * callCount, true, Lang.Ins.Get("{0}数量不足，无法召唤"))) {
                if (ManagedSingleton<CallData>.Ins.IsAutoCall) {
                    SwitchCallState();
                }
                return;
            }

            // Free space is CardMaxCount minus CardCount, e.g. 200 and 195 leave 5, so a 10-card
            // call is refused.
            if (ManagedSingleton<BagData>.Ins.CardMaxCount - ManagedSingleton<BagData>.Ins.CardCount < callCount) {
                TipsUtils.OpenTips(Lang.Ins.Get("当前卡牌背包空间不足"));
                if (ManagedSingleton<CallData>.Ins.IsAutoCall) {
                    SwitchCallState();
                }
                return;
            }

            // This last check only stops auto mode, with no tip, before a batch could overshoot
            // MaxCount.
            if (ManagedSingleton<CallData>.Ins.IsAutoCall && 
                clientData.proto.MaxCount != 0 &&
                clientData.proto.MaxCount - clientData.progress < clientData.callCount2) {
                SwitchCallState();
                return;
            }

            BaseRequester<CallRequester>.Ins.OnCall(3, callCount);

        }

        private void OnBtnAutoCall()
        {
            // Auto mode always draws callCount2, so card space is checked against that batch
            // before turning it on.
            if (ManagedSingleton<BagData>.Ins.CardMaxCount -  ManagedSingleton<BagData>.Ins.CardCount < clientData.callCount2) {
                TipsUtils.OpenTips(Lang.Ins.Get("当前卡牌背包空间不足"));
                return;
            }
            SwitchCallState();
        }

        private void OnQuitBtn()
        {
            // Only turns auto mode off; pressing quit outside auto mode does nothing.
            if (!ManagedSingleton<CallData>.Ins.IsAutoCall) {
                return;
            }
            SwitchCallState();
        }
        
        private void SwitchCallState()
        {
            // Turning on sends the first call at once through OnAutoCall. Turning off cancels any
            // pending OnAutoCall timer and rebuilds the buttons that RefreshButtons skipped while
            // auto mode was on.
            ManagedSingleton<CallData>.Ins.IsAutoCall = !ManagedSingleton<CallData>.Ins.IsAutoCall;
            RefreshState();
            if (ManagedSingleton<CallData>.Ins.IsAutoCall) {
                OnAutoCall();
                return;
            }
            
            Timer.Clear(OnAutoCall);
            RefreshButtons();
        }

        private void OnClickUpgrade()
        {
            // The response arrives as the Call_Upgrade_Ok event handled by OnCallUpgradeOk.
            BaseRequester<CallRequester>.Ins.OnCallUpgrade(clientData.type);
        }

        private void OnAutoCall()
        {
            OnCall(clientData.callCount2);
        }

        private void OnCallUpgradeOk(object data)
        {
            // data is the upgraded pool type; upgrades of other pools are ignored.
            if ((int)data==clientData.type) {
                RefreshCom();
                RefreshButtons();
            }
            
        }

        private void RefreshState()
        {
            // Auto mode shows the auto tip and quit button, hides the bottom container, and moves
            // the progress text to y 12 instead of 71.
            GameObjectUtil.SetActive(component.autoTips, ManagedSingleton<CallData>.Ins.IsAutoCall);
            GameObjectUtil.SetActive(component.quitBtn, ManagedSingleton<CallData>.Ins.IsAutoCall);
            GameObjectUtil.SetActive(component.botContainer, !ManagedSingleton<CallData>.Ins.IsAutoCall);
            component.needCall.GetComponent<RectTransform>().anchoredPosition = ManagedSingleton<CallData>.
                Ins.IsAutoCall ? new Vector2(0, 12) : new Vector2(0, 71);
        }   
    }
}
