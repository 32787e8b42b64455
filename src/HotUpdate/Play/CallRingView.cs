/*
 * Drives the ring summoning screen. When shown, it reads the ring entry from the shared call data
 * and fills in the cost icons, the owned and needed amounts, the pool level and the upgrade
 * progress. It then sends call or pool-upgrade requests to the server. Events re-run the full
 * refresh after a call succeeds, after an upgrade succeeds, or when hot data changes; bag and
 * currency events only recolor the cost labels. Every handler and button lambda reads the
 * clientData field, which is assigned in OnShow, so they rely on OnShow having run first.
 */
using AOT;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using Proto;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class CallRingView : UIView
    {
        /// <summary>
        /// Widget references, built in OnInited; DoAdapt, the refreshes and the button wiring all
        /// use them.
        /// </summary>
        private CallRingComponent component;
        /// <summary>
        /// The ring entry of CallData, fetched again on every show. It supplies the cost id, the
        /// cost per call, both call counts, the level, the progress and the proto with its
        /// MaxCount.
        /// </summary>
        private CallClientData clientData;

        /// <summary>
        /// Effect that plays only while the pool is ready to upgrade. It is released before any
        /// replay and on hide, so at most one instance is held.
        /// </summary>
        private Effect buttonEffect;

        public CallRingView()
        {
            LoadViewPrefab("Call/CallRing.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            // Built after base init so Transform is available, and before InitBtnEvents, which
            // wires this component's buttons.
            component = new CallRingComponent(Transform);

            InitBtnEvents();
        }

        protected override void DoAdapt(float topHeight, float botHeight)
        {
            // Only the background is stretched to the screen; the top and bottom heights play no
            // part here.
            ImageAdapter.AdaptScreen(component.bg.GetComponent<RectTransform>());
        }

        protected override void OnHide()
        {
            // Drops the upgrade-ready effect so it does not outlive the view.
            if (buttonEffect != null) {
                buttonEffect.Release();
                buttonEffect = null;
            }
            base.OnHide();
        }

        protected override void OnShow()
        {
            base.OnShow();
            // Zero offsets make the view fill its parent's anchor rectangle.
            RectTransform.offsetMax = Vector2.zero;
            RectTransform.offsetMin = Vector2.zero;

            // Re-read on each show so the level and progress reflect the latest data.
            clientData = ManagedSingleton<CallData>.Ins.GetCallClientDataByType((int)RandomSummonsType.RandomRing);

            OnRefresh();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            // Each subscription here is removed with the same handler in OnUnRegister; keep the
            // two lists in step.
            EventModule.Ins.WatchEvent(EventId.Call_Ok, OnCallResultShow);
            EventModule.Ins.WatchEvent(EventId.Call_Upgrade_Ok, OnCallUpgradeOk);
            EventModule.Ins.WatchEvent(EventId.Call_Hot_Change_Data, OnRefresh);
            EventModule.Ins.WatchEvent(EventId.View_BagItemChange, OnBagItemChange);
            EventModule.Ins.WatchEvent(EventId.View_CurrencyChange, OnCurrencyChange);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.Call_Ok, OnCallResultShow);
            EventModule.Ins.RemoveEvent(EventId.Call_Upgrade_Ok, OnCallUpgradeOk);
            EventModule.Ins.RemoveEvent(EventId.Call_Hot_Change_Data, OnRefresh);
            EventModule.Ins.RemoveEvent(EventId.View_BagItemChange, OnBagItemChange);
            EventModule.Ins.RemoveEvent(EventId.View_CurrencyChange, OnCurrencyChange);
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.upgradeBtnTxt.text = Lang.Ins.Get("升级奖池");
        }

        private void InitBtnEvents()
        {
            component.searchBtn.OnClickEvent += OnOpenRingGroupPop;
            // Plain assignment replaces any handler already on the button, while += appends. The
            // lambdas read clientData at click time, so they use the entry from the latest OnShow.
            component.upgradeBtn.OnClickEvent = OnClickUpgrade;
            component.callBtn1.OnClickEvent += () => { OnBtnCall(clientData.callCount1); };
            component.callBtn2.OnClickEvent += () => { OnBtnCall(clientData.callCount2); };
            component.currency.OnClickEvent = () => { TipsUtils.OpenCommonItemPop(clientData.costId); };
            component.cost1.OnClickEvent = () => { TipsUtils.OpenCommonItemPop(clientData.costId); };
            component.cost2.OnClickEvent = () => { TipsUtils.OpenCommonItemPop(clientData.costId); };
        }

        private void OnRefresh()
        {
            // With no entry or no proto, nothing is updated and the view keeps its previous
            // contents.
            if (clientData != null && clientData.proto != null)
            {
                // The same cost item icon is loaded into the currency slot and both cost slots.
                ItemBaseDB itemDB = ManagedSingleton<BagData>.Ins.GetItemBaseDB(clientData.costId);
                LoadTex2d(UIAssetDefine.AtLoadItem + itemDB.icon, component.currencyIcon);
                LoadTex2d(UIAssetDefine.AtLoadItem + itemDB.icon, component.cost1Icon);
                LoadTex2d(UIAssetDefine.AtLoadItem + itemDB.icon, component.cost2Icon);
                component.callBtn1Txt.text = string.Format(Lang.Ins.Get("召唤{0}次"), clientData.callCount1);
                component.callBtn2Txt.text = string.Format(Lang.Ins.Get("召唤{0}次"), clientData.callCount2);
                component.lvTxt.text = string.Format("{0}", clientData.level);
                RefreshCosItem();
                // Cleared before the branches so that only the ready-to-upgrade case ends with a
                // live effect.
                if (buttonEffect != null) {
                    buttonEffect.Release();
                    buttonEffect = null;
                }
                // A MaxCount of 0 is treated as max level: full bar, the call buttons and right
                // group shown, the upgrade button hidden, and the left group shifted to -160 to
                // sit beside the right.
                if (clientData.proto.MaxCount == 0) {
                    component.progressTxt.text = Lang.Ins.Get("已满级");
                    component.progressBar.GetComponent<ProcessBar>().SetProcess(1f);
                    GameObjectUtil.SetActive(component.buttons, true);
                    GameObjectUtil.SetActive(component.right, true);
                    GameObjectUtil.SetActive(component.upgradeBtn, false);
                    (component.left.transform as RectTransform).anchoredPosition = new Vector2(-160, 0);
                } else {
                    // Example: progress 30 with MaxCount 120 gives 0.25 and the text "30/120".
                    float process = (float)clientData.progress / (float)clientData.proto.MaxCount;
                    component.progressTxt.text = string.Format("{0}/{1}", clientData.progress, clientData.proto.MaxCount);
                    component.progressBar.GetComponent<ProcessBar>().SetProcess(process);
                    // Once progress reaches MaxCount, calls are hidden and only the upgrade
                    // button, with its effect, is offered.
                    if (clientData.progress >= clientData.proto.MaxCount) {
                        GameObjectUtil.SetActive(component.buttons, false);
                        GameObjectUtil.SetActive(component.upgradeBtn, true);
                        buttonEffect = EffectUtils.PlayEffecting(2100125, component.effectParent.transform, Vector3.zero);
                    } else {
                        GameObjectUtil.SetActive(component.buttons, true);
                        GameObjectUtil.SetActive(component.upgradeBtn, false);
                        // Hides the second call button when the room left is smaller than
                        // callCount2. Example: MaxCount 100, progress 95, callCount2 10 leaves
                        // room 5 < 10, so the left group is centred alone. At progress 80, room 20
                        // shows both, with left at -160.
                        if (clientData.proto.MaxCount - clientData.progress < clientData.callCount2) {
                            GameObjectUtil.SetActive(component.right, false);
                            (component.left.transform as RectTransform).anchoredPosition = Vector2.zero;
                        }
                        else {
                            GameObjectUtil.SetActive(component.right, true);
                            (component.left.transform as RectTransform).anchoredPosition = new Vector2(-160f, 0);
                        }
                    }
                }
            }  
        }

        private void OnCallUpgradeOk(object data)
        {
            // The upgrade event carries a summoning type id; only the entry this view shows
            // reacts.
            if ((int)data == clientData.type) {
                TipsUtils.OpenCallUpgradeWin(clientData.type);
                OnRefresh();
            }
        }

        private void OnOpenRingGroupPop()
        {
            // Odds data comes back through out parameters and is handed unchanged to the odds
            // popup.
            ManagedSingleton<CallData>.Ins.GetOddsPoolsData(clientData.type, out int qulityType, out float[] groupWeight, out float[] allRandomGroup);
            
            TipsUtils.OpenCallOddsPopView(Lang.Ins.Get("戒指召唤概率"), Lang.Ins.Get("继续召唤可提升奖池等级，即可获得更高阶级的戒指"), qulityType, groupWeight, allRandomGroup);
        }

        private void OnBtnCall(int count)
        {
            // No request is sent without a proto or outside the active time; a tip is shown
            // instead.
            if (clientData.proto == null || !ManagedSingleton<CallData>.Ins.IsCenterActiveTime(clientData.proto))
            {
                TipsUtils.OpenTips(Lang.Ins.Get("活动已结束，无法进行召唤"));
                return;
            }
            // The total cost scales with the call count. Example: costNum 5 × count 10 checks for
            // 50 of costId.
            if (!TipsUtils.CheckItemEnough(clientData.costId, clientData.costNum * count, true, Lang.Ins.Get("{0}数量不足，无法召唤"))) {
                return;
            }
            // The request uses CallType.CallRing, while the data lookup uses
            // RandomSummonsType.RandomRing.
            BaseRequester<CallRequester>.Ins.OnCall((int)CallType.CallRing, count);
        }

        private void OnCallResultShow()
        {
            // In auto-call the result window opens at once; otherwise it opens from the blink mask
            // callback. OnRefresh runs immediately in both cases.
            if (ManagedSingleton<CallData>.Ins.IsAutoCall) {
                WindowManager.Ins.Open<CallResultShowWindow>(UIRootType.PopUI, clientData);
            }
            else {
                TipsUtils.OpenBlinkMask(() => {
                    WindowManager.Ins.Open<CallResultShowWindow>(UIRootType.PopUI, clientData);
                });
            }            
            OnRefresh();
        }

        private void OnBagItemChange(object data)
        {
            // The bag event payload is a list of changed item ids; the labels refresh only if the
            // cost item is among them.
            if ((data as System.Collections.Generic.List<int>).Contains(clientData.costId)) {
                RefreshCosItem();
            }
        }

        private void OnCurrencyChange(object data)
        {
            // The currency event payload is a single id.
            if((int)data == clientData.costId) {
                RefreshCosItem();
            }
        }

        private void OnClickUpgrade()
        {
            BaseRequester<CallRequester>.Ins.OnCallUpgrade(clientData.type);
        }

        private void RefreshCosItem()
        {
            // Currencies and bag items are counted from different stores, so the comparisons
            // branch on IsCurrency.
            component.currencyNum.text = ManagedSingleton<BagData>.Ins.GetValuesStr(clientData.costId);
            component.cost1Num.text = ManagedSingleton<BagData>.Ins.GetItemValueStr(clientData.costId, clientData.costNum * clientData.callCount1);
            component.cost2Num.text = ManagedSingleton<BagData>.Ins.GetItemValueStr(clientData.costId, clientData.costNum * clientData.callCount2);
            if (ManagedSingleton<BagData>.Ins.IsCurrency(clientData.costId)) {
                // Red marks an unaffordable call. Example: 5 × 10 = 50 needed against 40 owned
                // turns cost1 red.
                component.cost1Num.color = clientData.costNum * clientData.callCount1 > ManagedSingleton<BagData>.Ins.GetValues(clientData.costId) ? Color.red : Color.white;
                component.cost2Num.color = clientData.costNum * clientData.callCount2 > ManagedSingleton<BagData>.Ins.GetValues(clientData.costId) ? Color.red : Color.white;
            }
            else {
                component.cost1Num.color = clientData.costNum * clientData.callCount1 > ManagedSingleton<BagData>.Ins.GetBagItemCount(clientData.costId) ? Color.red : Color.white;
                component.cost2Num.color = clientData.costNum * clientData.callCount2 > ManagedSingleton<BagData>.Ins.GetBagItemCount(clientData.costId) ? Color.red : Color.white;
            }
        }
    }
}
