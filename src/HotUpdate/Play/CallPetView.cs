/*
 * Shows the pet summon screen. On each show it fetches the pet pool's data from CallData and
 * redraws the currency, per-button costs, pool level, progress bar and free-advert counter. Button
 * handlers check the activity window and the item stock before sending a summon request for one of
 * the two configured counts. Replies arrive as events: one opens the result window, one triggers a
 * full redraw and one opens the upgrade window. The clientData field is read by every handler and
 * lambda, so OnShow must set it before they run. A looping effect for the upgrade state is kept in
 * buttonEffect and released before each redraw and on hide.
 */
using AOT;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using Proto;
using System.Collections.Generic;
using UnityEngine;


namespace HotUpdate.Play
{
    /// <summary>
    /// 召唤界面
    /// </summary>
    public class CallPetView : UIView
    {
        /// <summary>
        /// Built over the view's Transform in OnInited; every handler reaches its widgets through
        /// it, so nothing may use it before initialisation.
        /// </summary>
        CallPetComponent component = null;

        /// <summary>
        /// Pet pool data, replaced on every OnShow; it stays null until the first show, which
        /// OnRefresh and OnBagItemChange check for.
        /// </summary>
        private CallClientData clientData = null;
        /// <summary>
        /// Upgrade-state effect, released and nulled both in OnHide and before each progress redraw
        /// so an old instance never stays attached.
        /// </summary>
        private Effect buttonEffect;

        public CallPetView() : base()
        {
            LoadViewPrefab("Call/CallPet.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            // Button wiring reads widgets from the component, so it must be created first.
            component = new CallPetComponent(Transform);
            InitBtnEvents();
        }

        protected override void DoAdapt(float topHeight, float botHeight)
        {
            // The top and bottom heights are not used; only the background image is fitted to the
            // screen.
            ImageAdapter.AdaptScreen(component.bg.GetComponent<RectTransform>());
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
            // Zero offsets on both corners make the view fill its parent rect.
            RectTransform.offsetMax = Vector2.zero;
            RectTransform.offsetMin = Vector2.zero;
            // The view always works on the pet (CallPet) summon pool, and the data is fetched again on
            // each show so a reopened view never keeps an older pool.
            clientData = ManagedSingleton<CallData>.Ins.GetCallClientDataByType((int)CallType.CallPet);
            OnRefresh();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            // A summon result opens the result window, a hot data change redraws everything, and a
            // bag change only updates the counter and cost colours.
            Singleton<EventModule>.Ins.WatchEvent(EventId.Call_Ok, OnCallResultShow);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Call_Upgrade_Ok, OnCallUpgradeOk);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Call_Hot_Change_Data, OnRefresh);
            Singleton<EventModule>.Ins.WatchEvent(EventId.View_BagItemChange, OnBagItemChange);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Call_Ok, OnCallResultShow);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Call_Upgrade_Ok, OnCallUpgradeOk);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Call_Hot_Change_Data, OnRefresh);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.View_BagItemChange, OnBagItemChange);
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.upgradeBtnTxt.text = Lang.Ins.Get("升级奖池");
        }

        private void InitBtnEvents()
        {
            component.searchBtn.OnClickEvent += OnOpenPetGroupPop;
            component.freeBtn.OnClickEvent += OnClickFreeBtn;
            // The upgrade and cost handlers are assigned with '=', replacing any earlier handler,
            // while the others are added with '+='.
            component.upgradeBtn.OnClickEvent = OnClickUpgrade;
            // These lambdas read clientData when clicked, not when wired, so they use the pool
            // fetched by the latest OnShow.
            component.callBtn1.OnClickEvent += () => { OnBtnCall(clientData.callCount1); };
            component.callBtn2.OnClickEvent += () => { OnBtnCall(clientData.callCount2); };
            component.currency.OnClickEvent = () => { TipsUtils.OpenCommonItemPop(clientData.costId); };
            component.cost1.OnClickEvent = () => { TipsUtils.OpenCommonItemPop(clientData.costId); };
            component.cost2.OnClickEvent = () => { TipsUtils.OpenCommonItemPop(clientData.costId); };
        }

        private void OnRefresh()
        {
            // Until both the client data and its server proto exist, the redraw is skipped and the
            // screen keeps its old content.
            if (clientData == null) return;
            if (clientData.proto == null) return;

            // All three icons use the same cost item, because both buttons and the currency
            // counter spend costId.
            ItemBaseDB itemBase = ManagedSingleton<BagData>.Ins.GetItemBaseDB(clientData.costId);
            LoadTex2d(UIAssetDefine.AtLoadItem + itemBase.icon, component.currencyIcon);
            LoadTex2d(UIAssetDefine.AtLoadItem + itemBase.icon, component.cost1Icon);
            LoadTex2d(UIAssetDefine.AtLoadItem + itemBase.icon, component.cost2Icon);
            component.callBtn1Txt.text = string.Format(Lang.Ins.Get("召唤{0}次"), clientData.callCount1);
            component.callBtn2Txt.text = string.Format(Lang.Ins.Get("召唤{0}次"), clientData.callCount2);
            // The free label shows AdCount from the pool proto, while the counter at the end shows
            // the advert's remaining and max counts.
            component.txt.text = string.Format(Lang.Ins.Get("免费{0}次"), clientData.proto.AdCount);
            component.currencyNum.text = ManagedSingleton<BagData>.Ins.GetBagItemCount(clientData.costId).ToString();

            component.lvTxt.text = string.Format("{0}", clientData.level);
            RefreshCosItem();
            if (buttonEffect != null)
            {
                buttonEffect.Release();
                buttonEffect = null;
            }
            // A MaxCount of zero means the pool has no next level. The bar is shown full, both
            // summon buttons sit in their normal positions and upgrade is hidden. This branch also
            // avoids the division by zero below.
            if (clientData.proto.MaxCount == 0)
            {
                component.progressTxt.text = Lang.Ins.Get("已满级");
                component.progressBar.GetComponent<ProcessBar>().SetProcess(1);
                GameObjectUtil.SetActive(component.buttons);
                GameObjectUtil.SetActive(component.right);
                GameObjectUtil.SetActive(component.upgradeBtn, false);
                (component.left.transform as RectTransform).anchoredPosition = new Vector2(-240f, 0);
                (component.mid.transform as RectTransform).anchoredPosition = new Vector2(0, 0);
            }
            else
            {
                // Example: progress 35 with MaxCount 50 gives 0.7 on the bar and "35/50" in the
                // text.
                float process = (float)clientData.progress / (float)clientData.proto.MaxCount;
                component.progressTxt.text = string.Format("{0}/{1}", clientData.progress, clientData.proto.MaxCount);
                component.progressBar.GetComponent<ProcessBar>().SetProcess(process);
                RefreshCosItem();
                // Once progress reaches MaxCount, the summon buttons are hidden and only the
                // upgrade button with its effect is shown.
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
                    // When fewer summons remain than the larger count, the right button is hidden
                    // and the other two move to -150 and 150. For example, MaxCount 50 and
                    // progress 45 leave 5, and with callCount2 of 10 the right button is hidden.
                    if (clientData.proto.MaxCount - clientData.progress < clientData.callCount2)
                    {
                        GameObjectUtil.SetActive(component.right, false);
                        (component.left.transform as RectTransform).anchoredPosition = new Vector2(-150f, 0);
                        (component.mid.transform as RectTransform).anchoredPosition = new Vector2(150f, 0);
                    }
                    else
                    {
                        GameObjectUtil.SetActive(component.right);
                        (component.left.transform as RectTransform).anchoredPosition = new Vector2(-240f, 0);
                        (component.mid.transform as RectTransform).anchoredPosition = new Vector2(0, 0);
                    }
                }
            }

            // A missing advert entry is only logged, and the counter keeps its previous text.
            AdvertInfo advert = ManagedSingleton<AdvertData>.Ins.GetAdvertInfoById(clientData.proto.AdId);
            if (advert != null)
            {
                component.advertTxt.text = string.Format("{0}/{1}", advert.surplusCount, advert.maxCount);
            }
            else
            {
                LogUtil.LogError(string.Format("不存在广告id={0}", clientData.proto.AdId));
            }
        }


        private void OnCallUpgradeOk(object data)
        {
            // The payload is the upgraded pool's type, so upgrades of other pools are ignored.
            if ((int)data == clientData.type)
            {
                TipsUtils.OpenCallUpgradeWin(clientData.type);
                OnRefresh();
            }
        }

        private void OnOpenPetGroupPop()
        {
            // CallData supplies the current level and two arrays through out parameters; the popup
            // title and hint are fixed texts.
            ManagedSingleton<CallData>.Ins.GetOddsPoolsData(clientData.type, out int level, out var oddsArray, out var proArray);
            TipsUtils.OpenCallOddsPopView(Lang.Ins.Get("宠物召唤概率"), Lang.Ins.Get("继续召唤可提升奖池等级，即可获得更高阶级的宠物"), level, oddsArray, proArray);
        }

        private void OnBtnCall(int count)
        {
            // The activity window is checked before the cost, so an ended activity shows that
            // message rather than a shortage tip.
            if (clientData.proto == null || !ManagedSingleton<CallData>.Ins.IsCenterActiveTime(clientData.proto))
            {
                TipsUtils.OpenTips(Lang.Ins.Get("活动已结束，无法进行召唤"));
                return;
            }
            // The total cost is the per-summon cost times the count; for example, costNum 100 with
            // count 10 needs 1000. The shortage message is passed along with a {0} slot.
            if (!TipsUtils.CheckItemEnough(clientData.costId, clientData.costNum * count, true, Lang.Ins.Get("{0}数量不足，无法召唤")))
            {
                return;
            }
            // No local state changes here; the screen updates only when the reply events arrive.
            BaseRequester<CallRequester>.Ins.OnCall((int)CallType.CallPet, count);
        }

        private void OnCallResultShow()
        {
            // During auto-summon the result window opens at once. Otherwise a blink mask plays
            // first and the window opens from its callback. In both cases the same clientData is
            // passed, and this view redraws immediately.
            if (ManagedSingleton<CallData>.Ins.IsAutoCall)
            {
                Singleton<WindowManager>.Ins.Open<CallResultShowWindow>(UIRootType.PopUI, clientData);
            }
            else
            {
                TipsUtils.OpenBlinkMask(() =>
                {
                    Singleton<WindowManager>.Ins.Open<CallResultShowWindow>(UIRootType.PopUI, clientData);
                });
            }
            OnRefresh();
        }

        private void OnBagItemChange(object data)
        {
            if (clientData != null)
            {
                // The payload is the list of changed item ids; only a change to the cost item
                // updates the counter and cost colours.
                List<int> items = data as List<int>;
                if (items.Contains(clientData.costId))
                {
                    component.currencyNum.text = ManagedSingleton<BagData>.Ins.GetBagItemCount(clientData.costId).ToString();
                    RefreshCosItem();
                }
            }
        }

        private void OnClickUpgrade()
        {
            BaseRequester<CallRequester>.Ins.OnCallUpgrade(clientData.type);
        }

        private void OnClickFreeBtn()
        {
            AdvertInfo advert = ManagedSingleton<AdvertData>.Ins.GetAdvertInfoById(clientData.proto.AdId);
            // A maxCount of zero skips the use check, so the advert is requested without comparing
            // use counts.
            if (advert.maxCount != 0)
            {
                if (advert.useCount >= advert.maxCount)
                {
                    TipsUtils.OpenLangTips("今日广告次数已用尽，请明日再来");
                    return;
                }
            }
            ManagedSingleton<AdvertModule>.Ins.WatchAdvert(advert.id);
        }

        private void RefreshCosItem()
        {
            component.cost1Num.text = ManagedSingleton<BagData>.Ins.GetItemValueStr(clientData.costId, clientData.costNum * clientData.callCount1);
            component.cost2Num.text = ManagedSingleton<BagData>.Ins.GetItemValueStr(clientData.costId, clientData.costNum * clientData.callCount2);
            // Cost text turns red only when the batch cost exceeds the stock; a stock exactly
            // equal to the cost stays white.
            component.cost1Num.color = clientData.costNum * clientData.callCount1 > ManagedSingleton<BagData>.Ins.GetBagItemCount(clientData.costId) ? Color.red : Color.white;
            component.cost2Num.color = clientData.costNum * clientData.callCount2 > ManagedSingleton<BagData>.Ins.GetBagItemCount(clientData.costId) ? Color.red : Color.white;
        }
    }
}
