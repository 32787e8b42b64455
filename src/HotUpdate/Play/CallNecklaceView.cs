/*
 * Shows the necklace summon page (call type 7) inside the summon window: pool level, progress
 * toward the next pool upgrade, two call buttons with their costs, and the held amount of the cost
 * item. OnShow fetches the type-7 client data and OnRefresh lays out the page from it. Once
 * progress reaches the pool's MaxCount, the call buttons give way to an upgrade button with an
 * effect. Calls and upgrades go out through CallRequester, and the Call_Ok, Call_Upgrade_Ok,
 * hot-data, bag and currency events bring the page up to date.
 */
using System.Collections.Generic;
using AOT;
using DG.Tweening;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    public class CallNecklaceView : UIView
    {
        private CallNecklaceComponent component;
        private CallClientData clientData;
        /// <summary>
        /// Effect on the upgrade button, kept so it can be released before a refresh replaces it
        /// and when the view hides.
        /// </summary>
        private Effect buttonEffect;
        public CallNecklaceView() {
            LoadViewPrefab("Call/CallNecklace.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new CallNecklaceComponent(Transform);
            InitBtnEvents();
        }

        protected override void DoAdapt(float topHeight, float botHeight)
        {
            // Only the background is adapted to the screen; the bar heights are not used.
            ImageAdapter.AdaptScreen(component.bg.GetComponent<RectTransform>());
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

        protected override void OnShow()
        {
            base.OnShow();
            // Zero offsets make the view exactly fill its anchor area in the parent.
            RectTransform.offsetMax = Vector2.zero;
            RectTransform.offsetMin = Vector2.zero;
            // Read again on each show, so the page uses the current client data for type 7.
            clientData = ManagedSingleton<CallData>.Ins.GetCallClientDataByType(7);
            OnRefresh();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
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

        void InitBtnEvents()
        {
            component.searchBtn.OnClickEvent += OnOpenNecklaceGroupPop;
            component.upgradeBtn.OnClickEvent = OnClickUpgrade;
            // The call buttons read callCount1 and callCount2 at click time, so they follow
            // refreshed client data.
            component.callBtn1.OnClickEvent += () => {
                OnBtnCall(clientData.callCount1);
            };
            component.callBtn2.OnClickEvent += () => {
                OnBtnCall(clientData.callCount2);
            };
            // The currency label and both cost labels open the same item popup for the cost item.
            component.currency.OnClickEvent = () =>
            {
                TipsUtils.OpenCommonItemPop(clientData.costId, null);
            };
            component.cost1.OnClickEvent = () =>
            {
                TipsUtils.OpenCommonItemPop(clientData.costId, null);
            };
            component.cost2.OnClickEvent = () =>
            {
                TipsUtils.OpenCommonItemPop(clientData.costId, null);
            };
        }

        void OnRefresh()
        {
            // Nothing is updated while the client data or its proto is missing.
            if (clientData != null && clientData.proto != null)
            {
                var item = BagData.Ins.GetItemBaseDB(clientData.costId);
                // All three icons show the cost item.
                LoadTex2d(UIAssetDefine.AtLoadItem + item.icon, component.currencyIcon);
                LoadTex2d(UIAssetDefine.AtLoadItem + item.icon, component.cost1Icon);
                LoadTex2d(UIAssetDefine.AtLoadItem + item.icon, component.cost2Icon);

                component.callBtn1Txt.text = string.Format(Lang.Ins.Get("召唤{0}次"), clientData.callCount1);
                component.callBtn2Txt.text = string.Format(Lang.Ins.Get("召唤{0}次"), clientData.callCount2);
                component.lvTxt.text = string.Format("{0}", clientData.level);
                RefreshCosItem();
                // The previous effect is released on every refresh, so at most one exists at a
                // time.
                if(buttonEffect != null)
                {
                    buttonEffect.Release();
                    buttonEffect = null;
                }
                // A MaxCount of 0 is treated as the top pool level: a full bar, both call groups
                // shown and no upgrade button.
                if(clientData.proto.MaxCount == 0)
                {
                    component.progressTxt.text = Lang.Ins.Get("已满级");
                    component.progressBar.GetComponent<ProcessBar>().SetProcess(1);
                    GameObjectUtil.SetActive(component.buttons, true);
                    GameObjectUtil.SetActive(component.right, true);
                    GameObjectUtil.SetActive(component.upgradeBtn, false);
                    (component.left.transform as RectTransform).anchoredPosition = new Vector2(-160, 0);
                }
                else
                {
                    // For example, progress 30 with MaxCount 100 fills the bar to 0.3 and shows
                    // 30/100.
                    var value = (clientData.progress * 1.0f) / clientData.proto.MaxCount;
                    component.progressTxt.text = string.Format("{0}/{1}", clientData.progress, clientData.proto.MaxCount);
                    component.progressBar.GetComponent<ProcessBar>().SetProcess(value);
                    // Once progress reaches MaxCount, the call buttons are hidden and the upgrade
                    // button with its effect is shown; the return skips the layout of the right
                    // group.
                    if(clientData.progress >= clientData.proto.MaxCount)
                    {
                        GameObjectUtil.SetActive(component.buttons, false);
                        GameObjectUtil.SetActive(component.upgradeBtn, true);
                        buttonEffect = EffectUtils.PlayEffecting(2100125, component.effectParent.transform);
                        return;
                    }
                    else
                    {
                        GameObjectUtil.SetActive(component.buttons, true);
                        GameObjectUtil.SetActive(component.upgradeBtn, false);
                    }
                    // When fewer calls remain than callCount2, the right group is hidden and the
                    // left group moves to x 0. With MaxCount 100, progress 95 and callCount2 10,
                    // only 5 remain, so it is hidden. Otherwise left sits at -160 beside right.
                    if(clientData.proto.MaxCount - clientData.progress < clientData.callCount2) {
                        GameObjectUtil.SetActive(component.right, false);
                        (component.left.transform as RectTransform).anchoredPosition = new Vector2(0, 0);
                    }
                    else
                    {
                        GameObjectUtil.SetActive(component.right, true);
                        (component.left.transform as RectTransform).anchoredPosition = new Vector2(-160, 0);
                    }
                }
            }
        }

        void OnCallUpgradeOk(object data)
        {
            // The upgrade event carries a call type; upgrades of other types are ignored.
            if((int)data == clientData.type)
            {
                TipsUtils.OpenCallUpgradeWin(clientData.type);
                OnRefresh();
            }
        }

        void OnOpenNecklaceGroupPop()
        {
            // Fetches the pool level and the current and next odds pools for the popup.
            ManagedSingleton<CallData>.Ins.GetOddsPoolsData(clientData.type,out var level,out var curOddsPool,out var nextOddsPool);
            TipsUtils.OpenCallOddsPopView(Lang.Ins.Get("项链召唤概率"),Lang.Ins.Get("继续召唤可提升奖池等级，即可获得更高阶级的项链"), level, curOddsPool, nextOddsPool);
        }

        void OnBtnCall(int count)
        {
            // Calls are refused with a tip when the proto is gone or IsCenterActiveTime rejects
            // it.
            if(clientData.proto == null || !ManagedSingleton<CallData>.Ins.IsCenterActiveTime(clientData.proto))
            {
                TipsUtils.OpenTips(Lang.Ins.Get("活动已结束，无法进行召唤"));
                return;
            }
            // The amount needed is costNum times count; 20 per call and 10 calls need 200.
            if (!TipsUtils.CheckItemEnough(clientData.costId, clientData.costNum * count, true, Lang.Ins.Get("{0}数量不足，无法召唤")))
            {
                return;
            }
            // Results are shown by OnCallResultShow, which is registered for Call_Ok.
            CallRequester.Ins.OnCall(7, count);
        }

        void OnCallResultShow() {
            // With auto call on, the result window opens directly; otherwise it opens from the
            // blink mask's callback. OnRefresh runs straight away in both cases, not after the
            // mask.
            if(ManagedSingleton<CallData>.Ins.IsAutoCall)
            {
                WindowManager.Ins.Open<CallResultShowWindow>(UIRootType.PopUI, clientData);
            }
            else
            {
                TipsUtils.OpenBlinkMask(() =>
                {
                    WindowManager.Ins.Open<CallResultShowWindow>(UIRootType.PopUI, clientData);
                });
            }
            OnRefresh();
        }

        void OnBagItemChange(object data)
        {
            // The bag event carries the list of changed item ids; the cost labels refresh only
            // when the cost item is among them.
            var arry = data as List<int>;
            if (arry.Contains(clientData.costId))
            {
                RefreshCosItem();
            }
        }

        void OnCurrencyChange(object data)
        {
            int currencyId = (int)data;
            if (currencyId == clientData.costId)
            {
                RefreshCosItem();
            }
        }

        void OnClickUpgrade()
        {
            CallRequester.Ins.OnCallUpgrade(clientData.type);
        }

        void RefreshCosItem()
        {
            // Currencies are counted with GetValues and other items by bag count. A cost label
            // turns red when its button's total cost exceeds the holding; 10 calls at 20 each need
            // 200.
            component.currencyNum.text = BagData.Ins.GetValuesStr(clientData.costId);
            component.cost1Num.text = BagData.Ins.GetItemValueStr(clientData.costId, clientData.costNum * clientData.callCount1);
            component.cost2Num.text = BagData.Ins.GetItemValueStr(clientData.costId, clientData.costNum * clientData.callCount2);
            if (BagData.Ins.IsCurrency(clientData.costId))
            {
                component.cost1Num.color = clientData.costNum * clientData.callCount1 > BagData.Ins.GetValues(clientData.costId) ? Color.red : Color.white;
                component.cost2Num.color = clientData.costNum * clientData.callCount2 > BagData.Ins.GetValues(clientData.costId) ? Color.red : Color.white;
            }
            else
            {
                component.cost1Num.color = clientData.costNum * clientData.callCount1 > BagData.Ins.GetBagItemCount(clientData.costId) ? Color.red : Color.white;
                component.cost2Num.color = clientData.costNum * clientData.callCount2 > BagData.Ins.GetBagItemCount(clientData.costId) ? Color.red : Color.white;
            }
        }
    }
}
