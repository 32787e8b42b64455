/*
 * Runs the rune summon page. It shows the cost of two summon amounts, the player's stock of the
 * cost item, rune layer progress and an advert-based free summon. The constructor loads the
 * prefab. OnInited builds the component and wires the buttons, and OnShow fetches the client data
 * for summon type 4 and calls OnRefresh. OnRefresh rebuilds every label, colour, icon and cost
 * click handler from that data. Events then keep the page current: a finished summon shows results
 * and refreshes, a data change refreshes, and a bag change updates only the stock figure. Summon
 * clicks check that the activity is running and that the player has enough items before sending a
 * type 4 request.
 */
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    public class CallRuneView : UIView
    {
        /// <summary>
        /// Created in OnInited and used by every handler afterwards, so no handler may run before
        /// initialisation.
        /// </summary>
        private CallRuneComponent  component;
        /// <summary>
        /// Stays null until OnShow, so OnRefresh guards against null. Other handlers assume OnShow
        /// has already set it.
        /// </summary>
        private CallClientData     clientData;

        public CallRuneView()
        {
            LoadViewPrefab("Call/CallRune.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new CallRuneComponent(Transform);
            InitBtnEvents();
        }

        protected override void DoAdapt(float topHeight, float botHeight)
        {
            // Only the background is fitted to the screen. The top and bottom heights passed in
            // are not used here.
            ImageAdapter.AdaptScreen(component.bg.GetComponent<UnityEngine.RectTransform>());
        }

        protected override void OnShow()
        {
            base.OnShow();
            // Zeroing both offsets puts the view's edges exactly on its anchors, so any offset
            // left over from loading is cleared each time the view is shown.
            RectTransform.offsetMax = UnityEngine.Vector2.zero;
            RectTransform.offsetMin = UnityEngine.Vector2.zero;

            // Type 4 matches the type sent in OnCall inside OnBtnCall. The data is fetched again
            // on every show, so the page never keeps a stale object between openings.
            clientData = ManagedSingleton<CallData>.Ins.GetCallClientDataByType(4);
            OnRefresh();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            // Each watch is paired with a RemoveEvent in OnUnRegister that uses the same method. A
            // handler added here and not removed there would keep firing after the view is gone.
            Singleton<EventModule>.Ins.WatchEvent(EventId.Call_Ok,               OnCallResultShow);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Call_Hot_Change_Data,  OnRefresh);
            Singleton<EventModule>.Ins.WatchEvent(EventId.View_BagItemChange,    OnBagItemChange);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Call_Ok,              OnCallResultShow);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Call_Hot_Change_Data, OnRefresh);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.View_BagItemChange,   OnBagItemChange);
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            // Only the static title goes here. Labels that include counts are built in OnRefresh,
            // because they depend on clientData.
            component.txt.text = Singleton<Lang>.Ins.Get("符印");
        }

        private void InitBtnEvents()
        {
            component.searchBtn.OnClickEvent += OnOpenActorGroupPop;
            component.freeBtn.OnClickEvent += OnClickFreeBtn;
            // The lambdas read clientData when clicked, not when wired. This means they use the
            // data set later in OnShow, even though InitBtnEvents runs in OnInited before
            // clientData exists.
            component.callBtn1.OnClickEvent += () => { OnBtnCall(clientData.callCount1); };
            component.callBtn2.OnClickEvent += () => { OnBtnCall(clientData.callCount2); };
            component.goRuneBtn.OnClickEvent += OnGoRuneWind;
        }

        private void OnRefresh()
        {
            // Before OnShow, or when no configuration is present for type 4, nothing is drawn.
            if (clientData == null || clientData.proto == null)
            {
                return;
            }
            component.callBtn1Txt.text = string.Format(Singleton<Lang>.Ins.Get("召唤{0}次"), clientData.callCount1);
            component.callBtn2Txt.text = string.Format(Singleton<Lang>.Ins.Get("召唤{0}次"), clientData.callCount2);
            component.FreeBtnTxtT.text = string.Format(Singleton<Lang>.Ins.Get("免费{0}次"), clientData.proto.AdCount);

            component.currencyNum.text = BigInt.ToNumberStr(ManagedSingleton<BagData>.Ins.GetBagItemCount(clientData.costId));
            // The cost shown is the unit cost times the summon count. For example, a unit cost of
            // 10 and a count of 10 gives 100. The amount turns red when the bag holds less than
            // that, such as 99, and white otherwise. A null value string falls back to empty text.
            component.cost1Num.text = ManagedSingleton<BagData>.Ins.GetItemValueStr(clientData.costId, clientData.costNum * clientData.callCount1) ?? "";
            component.cost1Num.color = clientData.costNum * clientData.callCount1 > ManagedSingleton<BagData>.Ins.GetBagItemCount(clientData.costId) ? UnityEngine.Color.red : UnityEngine.Color.white;
            component.cost2Num.text = ManagedSingleton<BagData>.Ins.GetItemValueStr(clientData.costId, clientData.costNum * clientData.callCount2) ?? "";
            component.cost2Num.color = clientData.costNum * clientData.callCount2 > ManagedSingleton<BagData>.Ins.GetBagItemCount(clientData.costId) ? UnityEngine.Color.red : UnityEngine.Color.white;


            // Handlers are assigned with = rather than +=, so calling OnRefresh repeatedly
            // replaces the popup handler each time instead of stacking duplicates.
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


            // The cost item's icon is loaded into all three slots: the stock display and both cost
            // buttons.
            var item = ManagedSingleton<BagData>.Ins.GetItemBaseDB(clientData.costId);
            LoadTex2d($"{UIAssetDefine.AtLoadItem}{item.icon}", component.currencyIcon);
            LoadTex2d($"{UIAssetDefine.AtLoadItem}{item.icon}", component.cost1Icon);
            LoadTex2d($"{UIAssetDefine.AtLoadItem}{item.icon}", component.cost2Icon);

            //符文
            LoadTex2d($"{UIAssetDefine.AtLoadRune}{DB.Get<BigRuneDB>(BigRuneDB.GetId(ManagedSingleton<RuneModule>.Ins.Data.Layer)).icon}", component.preIcon);
            // At or above the maximum layer, the next rune icon is hidden. The summon buttons are
            // hidden only once the total level also reaches the level needed for that layer, in
            // which case the bar shows MAX and is filled completely.
            if (ManagedSingleton<RuneModule>.Ins.Data.Layer >= ManagedSingleton<RuneModule>.Ins.Data.MaxQuality) //满阶显示不显示下阶级
            {
                GameObjectUtil.SetActive(component.nextIcon, false);
                int needInt = ManagedSingleton<RuneModule>.Ins.Data.GetNeedLevel(ManagedSingleton<RuneModule>.Ins.Data.Layer);  //进阶需要的等级
                int totalLevel = ManagedSingleton<RuneModule>.Ins.Data.GetTotalLevel(ManagedSingleton<RuneModule>.Ins.Data.Layer);
                if (totalLevel >= needInt)    //满级满阶
                {
                    component.desTxt.text = Singleton<Lang>.Ins.Get("符印系统满级") ?? "";
                    component.barTxt.text = "MAX";
                    component.lightIma.fillAmount = 1;
                    GameObjectUtil.SetActive(component.buttons, false);
                }
                else
                {
                    GameObjectUtil.SetActive(component.buttons, true);
                    component.desTxt.text = Singleton<Lang>.Ins.Get("升级符印，开启下一阶段的符印召唤") ?? "";
                    component.barTxt.text = string.Format("{0}/{1}", totalLevel, needInt);
                    // The bar fill is the ratio of total level to needed level. For example, 3 of
                    // 5 shows "3/5" and a fill of 0.6.
                    component.lightIma.fillAmount = (float)totalLevel / (float)needInt;
                }
            }
            else
            {
                GameObjectUtil.SetActive(component.nextIcon, true);
                GameObjectUtil.SetActive(component.buttons,  true);
                int needInt = ManagedSingleton<RuneModule>.Ins.Data.GetNeedLevel(ManagedSingleton<RuneModule>.Ins.Data.Layer);  //进阶需要的等级
                int totalLevel = ManagedSingleton<RuneModule>.Ins.Data.GetTotalLevel(ManagedSingleton<RuneModule>.Ins.Data.Layer);
                component.barTxt.text = string.Format("{0}/{1}", totalLevel, needInt);
                component.lightIma.fillAmount = (float)totalLevel / (float)needInt;
                // In this branch Layer is below MaxQuality, so the result is Layer + 1. For
                // example, layer 2 loads the icon of layer 3.
                int nextLayer = ManagedSingleton<RuneModule>.Ins.Data.Layer >= ManagedSingleton<RuneModule>.Ins.Data.MaxQuality ? ManagedSingleton<RuneModule>.Ins.Data.MaxQuality : ManagedSingleton<RuneModule>.Ins.Data.Layer + 1;
                LoadTex2d($"{UIAssetDefine.AtLoadRune}{DB.Get<BigRuneDB>(BigRuneDB.GetId(nextLayer)).icon}", component.nextIcon);
                component.desTxt.text = Singleton<Lang>.Ins.Get("升级符印，开启下一阶段的符印召唤") ?? "";
            }
            // The advert label shows remaining uses over the maximum. An unknown advert id leaves
            // the label unchanged and only logs an error.
            AdvertInfo info = ManagedSingleton<AdvertData>.Ins.GetAdvertInfoById(clientData.proto.AdId);
            if (info != null)
            {
                component.advertTxt.text = string.Format("{0}/{1}", info.surplusCount, info.maxCount);
            }
            else
            {
                LogUtil.LogError($"不存在广告id={clientData.proto.AdId}");
            }
        }

        private void OnOpenActorGroupPop()
        {
            Singleton<WindowManager>.Ins.Open<CallRuneInfoPopWindow>();
        }

        private void OnBtnCall(int count)
        {
            // Whether the activity is running is checked before the cost, so an ended activity
            // shows its own message rather than a shortage message.
            if (clientData.proto == null || ManagedSingleton<CallData>.Ins.IsCenterActiveTime(clientData.proto) == false)
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("活动已结束，无法进行召唤"));
                return;
            }

            // The required amount is the unit cost times the count, the same product shown on the
            // buttons. When this check returns false, no request is sent.
            if (TipsUtils.CheckItemEnough(clientData.costId, clientData.costNum * count, true, Singleton<Lang>.Ins.Get("{0}数量不足，无法召唤")) == false)
            {
                return;
            }
            BaseRequester<CallRequester>.Ins.OnCall(4, count);
        }

        private void OnCallResultShow()
        {
            // During auto summon, the result window opens at once and receives clientData.
            // Otherwise it opens behind a blink mask without data.
            if (ManagedSingleton<CallData>.Ins.IsAutoCall)
            {
                Singleton<WindowManager>.Ins.Open<CallRuneResultShowWindow>(UIRootType.UI, clientData);
            }
            else
            {
                TipsUtils.OpenBlinkMask(() => { Singleton<WindowManager>.Ins.Open<CallRuneResultShowWindow>(); });
            }
            // Refreshing after the result updates the stock, the cost colours and the rune
            // progress after the summon.
            OnRefresh();
        }
        
        private void OnGoRuneWind()
        {
            // The summon window is closed and the bottom bar event fires with -1 before system 56
            // is opened. The callback passed to that call opens system 62.
            Singleton<WindowManager>.Ins.Close<CallMainWindow>(true);
            Singleton<EventModule>.Ins.TriggerEvent(EventId.MainBot_Change, null, -1);
            SystemId.Open(56,null,()=>
            {
                SystemId.Open(62);
            });
        }
        private void OnBagItemChange(object data)
        {
            // data is treated as the list of changed item ids. Only a change to the cost item
            // matters, and only the stock figure is updated here, not the cost colours.
            if (!(data as List<int>).Contains(clientData.costId))
            {
                return;
            }
            component.currencyNum.text = BigInt.ToNumberStr(ManagedSingleton<BagData>.Ins.GetBagItemCount(clientData.costId));
        }
        private void OnClickFreeBtn()
        {
            AdvertInfo advertInfo = ManagedSingleton<AdvertData>.Ins.GetAdvertInfoById(clientData.proto.AdId);
            // A maxCount of 0 skips the limit. Otherwise, once useCount reaches maxCount (for
            // example 3 of 3), a tip is shown and no advert is started.
            if (advertInfo.maxCount != 0 && advertInfo.useCount >= advertInfo.maxCount)
            {
                TipsUtils.OpenLangTips("今日广告次数已用尽，请明日再来");
                return;
            }
            ManagedSingleton<AdvertModule>.Ins.WatchAdvert(advertInfo.id);
        }
    }
}
