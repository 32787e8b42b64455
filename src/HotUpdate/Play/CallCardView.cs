/*
 * Runs the summon panel: on show it loads the client data for summon type 3 and draws the call
 * buttons, costs, level, progress bar and upgrade state from it. Button handlers check the
 * activity period, the cost item and card bag space before sending call or upgrade requests
 * through CallRequester. Events raised after a call, an upgrade, a data change or a currency
 * change run OnRefresh again, so the display follows server results. The upgrade button effect is
 * owned here and released on every refresh and on hide.
 */
using AOT;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class CallCardView : UIView
    {
        /// <summary>
        /// Built in OnInited from the view's Transform, so every other member that touches the UI
        /// depends on OnInited having run first.
        /// </summary>
        private CallCardComponent component;
        /// <summary>
        /// Reassigned on each OnShow; the click lambdas read this field when clicked, so they
        /// always use the latest data.
        /// </summary>
        private CallClientData clientData; // 召唤数据
        /// <summary>
        /// Non-null only while progress has reached the pool maximum; OnRefresh and OnHide release
        /// it so at most one instance exists.
        /// </summary>
        private Effect buttonEffect;

        public CallCardView() : base()
        {
            LoadViewPrefab("Call/CallCard.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new CallCardComponent(Transform);
            InitBtnEvents();
        }

        protected override void DoAdapt(float topHeight, float botHeight)
        {
            ImageAdapter.AdaptScreen(component.bg.GetComponent<RectTransform>());
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.upgradeBtnTxt.text = Lang.Ins.Get("升级奖池");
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

        protected override void OnShow()
        {
            base.OnShow();
            // Zero offsets make the rect fill its parent's anchor area each time the view is
            // shown.
            RectTransform.offsetMax = Vector2.zero;
            RectTransform.offsetMin = Vector2.zero;
            // Type 3 matches the literal sent by OnBtnCall, while upgrade and odds requests use
            // clientData.type.
            clientData = CallData.Ins.GetCallClientDataByType(3);
            OnRefresh();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            // Each watch here has a matching RemoveEvent in OnUnRegister; a new event needs both
            // lines or its handler outlives the view.
            Singleton<EventModule>.Ins.WatchEvent(EventId.Call_Ok, OnCallResultShow);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Call_Upgrade_Ok, OnCallUpgradeOk);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Call_Hot_Change_Data, OnRefresh);
            Singleton<EventModule>.Ins.WatchEvent(EventId.View_CurrencyChange, OnCurrencyChange);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Call_Ok, OnCallResultShow);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Call_Upgrade_Ok, OnCallUpgradeOk);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Call_Hot_Change_Data, OnRefresh);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.View_CurrencyChange, OnCurrencyChange);
        }

        /// <summary>
        /// 初始化按钮点击事件
        /// </summary>
        private void InitBtnEvents()
        {
            component.upgradeBtn.OnClickEvent = OnClickUpgrade;
            component.searchBtn.OnClickEvent = OnOpenCardGroupPop;
            component.callBtn1.OnClickEvent = () => OnBtnCall(clientData.callCount1);
            component.callBtn2.OnClickEvent = () => OnBtnCall(clientData.callCount2);
            component.currency.OnClickEvent = () => TipsUtils.OpenCommonItemPop(clientData.costId);
            component.cost1.OnClickEvent = () => TipsUtils.OpenCommonItemPop(clientData.costId);
            component.cost2.OnClickEvent = () => TipsUtils.OpenCommonItemPop(clientData.costId);
        }

        /// <summary>
        /// 刷新
        /// </summary>
        private void OnRefresh()
        {
            // Without data or proto nothing is updated, and the panel keeps whatever it showed
            // before.
            if (clientData != null && clientData.proto != null)
            {
                component.callBtn1Txt.text = string.Format(Lang.Ins.Get("召唤{0}次"), clientData.callCount1);
                component.callBtn2Txt.text = string.Format(Lang.Ins.Get("召唤{0}次"), clientData.callCount2);

                component.currencyNum.text = BagData.Ins.GetValuesStr(clientData.costId);

                // 刷新自己的消耗
                component.cost1Num.text = $"{new BigInt(clientData.costNum * clientData.callCount1).ToString(2, false)}";
                // Red only when the cost is strictly greater than the held amount; an exact match
                // stays white.
                component.cost1Num.color = clientData.costNum * clientData.callCount1 > BagData.Ins.GetValues(clientData.costId).ToLong() ? Color.red : Color.white;
                component.cost2Num.text = $"{new BigInt(clientData.costNum * clientData.callCount2).ToString(2, false)}";
                component.cost2Num.color = ((clientData.costNum * clientData.callCount2) > BagData.Ins.GetValues(clientData.costId).ToLong()) ? Color.red : Color.white;

                component.lvTxt.text = $"{clientData.level}";
                ItemBaseDB itemBase = BagData.Ins.GetItemBaseDB(clientData.costId);
                LoadTex2d(UIAssetDefine.AtLoadItem + itemBase.icon, component.currencyIcon);
                LoadTex2d(UIAssetDefine.AtLoadItem + itemBase.icon, component.cost1Icon);
                LoadTex2d(UIAssetDefine.AtLoadItem + itemBase.icon, component.cost2Icon);

                // Cleared before branching so repeated refreshes never stack effects; only the
                // upgrade-ready branch creates a new one.
                if (buttonEffect != null)
                {
                    buttonEffect.Release();
                    buttonEffect = null;
                }

                // MaxCount 0 is treated as max level, which also keeps the division in the else
                // branch from dividing by zero.
                if (clientData.proto.MaxCount == 0) // 满级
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
                    // E.g. progress 30 and MaxCount 40 give a bar value of 0.75 and the text
                    // "30/40".
                    float process = clientData.progress / (float)clientData.proto.MaxCount;
                    component.progressTxt.text = string.Format("{0}/{1}", clientData.progress, clientData.proto.MaxCount);
                    component.progressBar.GetComponent<ProcessBar>().SetProcess(process);
                 
                    // Reaching or passing MaxCount hides the call buttons, shows the upgrade
                    // button and plays the effect under effectParent.
                    if (clientData.progress >= clientData.proto.MaxCount) // 变成升级按钮的状态
                    {
                        GameObjectUtil.SetActive(component.buttons, false);
                        GameObjectUtil.SetActive(component.upgradeBtn, true);
                        buttonEffect = EffectUtils.PlayEffecting(2100125, component.effectParent.transform);
                    }
                    else
                    {
                        GameObjectUtil.SetActive(component.buttons, true);
                        GameObjectUtil.SetActive(component.upgradeBtn, false);
                        // When fewer than callCount2 calls remain, the right group is hidden and
                        // left is centred; e.g. MaxCount 40, progress 35, callCount2 10 leaves 5,
                        // so right is hidden.
                        if (clientData.proto.MaxCount - clientData.progress < clientData.callCount2)
                        {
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
        }

        /// <summary>
        /// 升级点击按钮
        /// </summary>
        private void OnClickUpgrade()
        {
            BaseRequester<CallRequester>.Ins.OnCallUpgrade(clientData.type);
        }

        /// <summary>
        /// 卡组抽卡概率界面
        /// </summary>
        private void OnOpenCardGroupPop()
        {
            int displayLevels;
            float[] displayCards, displayNotCards;
            // The three out values go straight to the odds popup, with no transformation.
            CallData.Ins.GetOddsPoolsData(clientData.type, out displayLevels, out displayCards, out displayNotCards);
            TipsUtils.OpenCallOddsPopView(Lang.Ins.Get("卡牌召唤概率"), Lang.Ins.Get("继续召唤可提升奖池等级，即可获得更高阶级的卡牌"), displayLevels, displayCards, displayNotCards);
        }

        /// <summary>
        /// 召唤
        /// </summary>
        /// <param name="count"></param>
        private void OnBtnCall(int count)
        {
            // Checks run in order: activity period, cost item, then bag space; the first failure
            // shows its message and no request is sent.
            if (clientData.proto == null || !CallData.Ins.IsCenterActiveTime(clientData.proto))
            {
                TipsUtils.OpenTips(Lang.Ins.Get("活动已结束，无法进行召唤"));
                return;
            }
            // The total cost passed in is costNum times count, the same product shown in the cost
            // labels.
            if (!TipsUtils.CheckItemEnough(clientData.costId, clientData.costNum * count, true, Lang.Ins.Get("{0}数量不足，无法召唤")))
                return;
            // Free slots are CardMaxCount minus CardCount; e.g. 95 of 100 used with count 10
            // leaves 5, so the call is refused.
            if (BagData.Ins.CardMaxCount - BagData.Ins.CardCount < count)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("当前卡牌背包空间不足"));
                return;
            }
            BaseRequester<CallRequester>.Ins.OnCall(3, count);
        }

        /// <summary>
        /// 单抽十连
        /// </summary>
        private void OnCallResultShow()
        {
            // With auto call the result window opens at once, otherwise only inside the blink mask
            // callback; OnRefresh runs immediately in both cases.
            if (CallData.Ins.IsAutoCall)
            {
                WindowManager.Ins.Open<CallCardResultShowWindow>(UIRootType.PopUI, clientData); // 打开动画获得物品面板
            }
            else
            {
                TipsUtils.OpenBlinkMask(() => { WindowManager.Ins.Open<CallCardResultShowWindow>(UIRootType.PopUI, clientData); });
            }
            OnRefresh();
        }

        /// <summary>
        /// 升级界面打开
        /// </summary>
        /// <param name="data"></param>
        private void OnCallUpgradeOk(object data)
        {
            // The payload is cast to int, and upgrades for other summon types are ignored.
            int id = (int)data;
            if (id == clientData.type)
            {
                TipsUtils.OpenCallUpgradeWin(clientData.type); // 打开动画面板
                OnRefresh();
            }
        }

        /// <summary>
        /// 金币消耗消耗事件变化
        /// </summary>
        private void OnCurrencyChange(object data)
        {
            // Only a change to the cost item triggers a refresh; other currencies are ignored.
            if ((int)data == clientData.costId) OnRefresh();
        }
    }
}
