/*
 * Drives the summon screen for one call pool. SwitchView looks up the pool's client data from the
 * integer it is given. OnRefresh then rebuilds the batch buttons, cost texts, guarantee progress
 * and advert free-call panel, and for the OPEN_CALLPASSIVITY system it also shows a countdown to
 * the pool's end time. Call results, hot data changes and bag changes arrive as events and route
 * back into OnRefresh or RefreshCosItem. Two once-per-second timers, updataLimit and
 * OnAdCountDown, are started by OnRefresh and cleared in OnHide.
 */
using AOT;
using Google.Protobuf.Collections;
using Proto;
using System;
using System.Collections.Generic;
using System.Linq;
using HotUpdate.Event;
using LitJson;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using HotUpdate.UIExtern;
using TMPro;


namespace HotUpdate.Play
{
    public class CallActorView : UIView
    {
        private CallActorComponent component;

        /// <summary>
        /// Set only by SwitchView; until a switch passes data it stays null and OnRefresh returns
        /// early.
        /// </summary>
        private CallClientData clientData;
        /// <summary>
        /// callCount1 is the smaller and callCount2 the larger batch size; both are chosen by
        /// RefreshCount and are 0 before the first refresh.
        /// </summary>
        private int callCount1;
        private int callCount2;

        public CallActorView()
        {
            LoadViewPrefab("Call/CallActor.prefab");
        }

        public void Refresh()
        {
            OnRefresh();
        }

        protected override void OnInited()
        {
            base.OnInited();
            // The component wraps the loaded prefab's Transform, so it must exist before
            // InitBtnEvents wires its buttons.
            this.component = new CallActorComponent(Transform);
            InitBtnEvents();
        }

        protected override void DoAdapt(float topHeight, float botHeight)
        {
            // Only the background is fitted to the screen; the top and bottom heights passed in
            // are not used here.
            ImageAdapter.AdaptScreen(component.bg.GetComponent<RectTransform>());
        }

        protected override void OnShow()
        {
            base.OnShow();
            // Zeroing both offsets stretches the view to fill its parent's anchor rectangle.
            RectTransform.offsetMax = Vector2.zero;
            RectTransform.offsetMin = Vector2.zero;
        }


        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // data must be a boxed int call type for the cast to succeed; without data the
            // previous pool is kept and nothing is refreshed.
            if (data != null)
            {
                clientData = ManagedSingleton<CallData>.Ins.GetCallClientDataByType((int)data);
                // For the OPEN_CALLPASSIVITY pool, the fourth ClientParam entry, when non-empty,
                // is appended to the call asset path to load the icon.
                if (clientData.systemId == (int)FunctionOpenId.OPEN_CALLPASSIVITY&&!string.IsNullOrEmpty(clientData.proto.ClientParam[3]))
                {
                    LoadTex2d(UIAssetDefine.AtLoadCall+clientData.proto.ClientParam[3],component.icon);
                }
                // The second background shows only for call type 11, the same type OnBtnCall and
                // OnOpenActorGroupPop use for the OPEN_CALLPASSIVITY system.
                GameObjectUtil.SetActive(component.bg2, (int)data == 11);
                
                OnRefresh();
            }
        }

        protected override void OnHide()
        {
            base.OnHide();
            // Stops both loops that OnRefresh may have started, so they no longer write to the
            // hidden view.
            Timer.Clear(updataLimit);
            Timer.Clear(OnAdCountDown);
        }


        protected override void OnRegister()
        {
            base.OnRegister();
            // Call_Ok refreshes the view and queues the result windows, a hot data change only
            // refreshes, and a bag change updates only the cost texts.
            Singleton<EventModule>.Ins.WatchEvent(EventId.Call_Ok, OnCallResultShow);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Call_Hot_Change_Data, OnRefresh);
            Singleton<EventModule>.Ins.WatchEvent(EventId.View_BagItemChange, OnBagItemChange);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Call_Ok, OnCallResultShow);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Call_Hot_Change_Data, OnRefresh);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.View_BagItemChange, OnBagItemChange);
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.searchTxt.text = Lang.Ins.Get("卡池详情");
        }


        private void InitBtnEvents()
        {
            component.searchBtn.OnClickEvent = OnOpenActorGroupPop;
            component.freeBtn.OnClickEvent += OnClickFreeBtn;
            // The lambdas read callCount1 and callCount2 when clicked, so they use the values from
            // the latest RefreshCount, not the values at wiring time.
            component.callBtn1.OnClickEvent = () => { OnBtnCall(callCount1); };
            component.callBtn2.OnClickEvent = () => { OnBtnCall(callCount2); };
        }


        private void RefreshCount()
        {
            // Float division gives how many calls the bag can pay for; a costNum of 0 makes this
            // infinite (top tier) or NaN when the count is also 0, which fails every comparison
            // and lands in the last tier.
            float count = (float)ManagedSingleton<BagData>.Ins.GetBagItemCount(clientData.costId) /
                          (float)clientData.costNum;
            // Picks the button pair from the highest threshold reached, e.g. 120 items at cost 10
            // give 12, which is at least 10 but below 50, so the buttons become 5 and 10; below 10
            // affordable calls the pair is always 1 and 5.
            if (count >= 100)
            {
                callCount2 = 100;
                callCount1 = 50;
            }
            else if (count >= 50)
            {
                callCount2 = 50;
                callCount1 = 10;
            }
            else if (count >= 10)
            {
                callCount2 = 10;
                callCount1 = 5;
            }
            else
            {
                callCount2 = 5;
                callCount1 = 1;
            }
        }


        private void OnRefresh()
        {
            if (clientData == null || clientData.proto == null)
            {
                return;
            }

            RefreshCount();
            component.callBtn1Txt.text = string.Format(Singleton<Lang>.Ins.Get("召唤{0}次"), callCount1);
            component.callBtn2Txt.text = string.Format(Singleton<Lang>.Ins.Get("召唤{0}次"), callCount2);
            component.currencyNum.text =
                $"{ManagedSingleton<BagData>.Ins.GetBagItemCount(clientData.costId)}";
           
            // Only the first Promise entry is used; the second argument is a run of spaces that
            // leaves a gap in the sentence, and quaTxt is filled separately with the quality
            // sprite text.
            component.promiseTxt.text = string.Format(Singleton<Lang>.Ins.Get("{0}次召唤以内，必得 {1} 古神（{2}/{3}）"),
                clientData.proto.Promise[0].MinCount, "          ", clientData.promise,
                clientData.proto.Promise[0].MinCount);
            component.quaTxt.text = UIConfigure.GetSpriteByQua(clientData.proto.Promise[0].Quality);
            var ItemDb = ManagedSingleton<BagData>.Ins.GetItemBaseDB(clientData.costId);
            // The cost item's icon is loaded into all three slots: the currency display and both
            // cost labels.
            LoadTex2d(UIAssetDefine.AtLoadItem + ItemDb.icon, component.currencyIcon);
            LoadTex2d(UIAssetDefine.AtLoadItem + ItemDb.icon, component.cost1Icon);
            LoadTex2d(UIAssetDefine.AtLoadItem + ItemDb.icon, component.cost2Icon);
           
            component.currency.OnClickEvent = () => { TipsUtils.OpenCommonItemPop(clientData.costId); };
          
            
            var advertInfo = ManagedSingleton<AdvertData>.Ins.GetAdvertInfoById(clientData.proto.AdId);
            // With an advert for the pool, the left free button is shown and the middle and right
            // parts sit at x 0 and 240; without one, the left is hidden and the other two move to
            // -150 and 150.
            if (advertInfo != null)
            {
                GameObjectUtil.SetActive(component.left, true);
                component.mid.transform.localPosition =
                    new Vector3(0, component.mid.transform.localPosition.y, 0);
                component.right.transform.localPosition =
                    new Vector3(240, component.right.transform.localPosition.y, 0);
                component.advertTxt.text = $"{advertInfo.surplusCount}/{advertInfo.maxCount}";
                // A future advert time means a cooldown is running, so the countdown text replaces
                // the free label and updates every second until OnAdCountDown stops itself.
                if (advertInfo.time > Singleton<ServerTime>.Ins.Time)
                {
                    component.freeBtn.SetGray(false);
                    OnAdCountDown();
                    Timer.Loop(1, OnAdCountDown);
                }
                else
                {
                    // A maxCount of 0 means no use limit. Both branches show the same free-count
                    // label and differ only in SetGray(false) versus SetDefault on the button.
                    if (advertInfo.maxCount != 0&&advertInfo.useCount >= advertInfo.maxCount)
                    {
                        component.freeBtn.SetGray(false);
                        component.txt.text =
                            string.Format(Singleton<Lang>.Ins.Get("免费{0}次"),
                                clientData.proto.AdCount);
                    }
                    else
                    {
                        component.freeBtn.SetDefault();
                        component.txt.text =
                            string.Format(Singleton<Lang>.Ins.Get("免费{0}次"),
                                clientData.proto.AdCount);
                    }
                }
            }
            else
            {
                GameObjectUtil.SetActive(component.left, false);
                component.mid.transform.localPosition =
                    new Vector3(-150, component.mid.transform.localPosition.y, 0);
                component.right.transform.localPosition =
                    new Vector3(150, component.right.transform.localPosition.y, 0);
            }

            RefreshCosItem();
            
            // For the OPEN_CALLPASSIVITY pool the limit banner is shown, and updataLimit is called
            // once first so the text is filled before the first one-second tick.
            if (clientData.systemId==(int)FunctionOpenId.OPEN_CALLPASSIVITY)
            {
                GameObjectUtil.SetActive(component.limitbg, true);
                updataLimit();
                Timer.Loop(1,updataLimit);
                return;
            }
            GameObjectUtil.SetActive(component.limitbg, false);
        }

        private void updataLimit()
        {
            // Once server time passes EndTime, the loop stops and the last written text stays;
            // otherwise the remaining difference is formatted, e.g. EndTime 1000 and Time 940 pass
            // 60 to FormatTime3.
            if (Singleton<ServerTime>.Ins.Time>clientData.proto.EndTime)
            {
                Timer.Clear(updataLimit);
                return;
            }
            component.limitTxt.text = string.Format(Singleton<Lang>.Ins.Get("剩余时间:{0}"),
                 TimeUtil.FormatTime3(clientData.proto.EndTime- Singleton<ServerTime>.Ins.Time));
        }

        private void RefreshCosItem()
        {
            component.cost1Num.text =
                ManagedSingleton<BagData>.Ins.GetItemValueStr(clientData.costId, clientData.costNum * callCount1);
            component.cost2Num.text =
                ManagedSingleton<BagData>.Ins.GetItemValueStr(clientData.costId, clientData.costNum * callCount2);
            // A cost turns red when costNum times its batch exceeds the bag count. RefreshCount
            // never picks a callCount2 above the affordable count except in its last tier (e.g. 3
            // affordable calls against a batch of 5). Red can also appear after OnBagItemChange,
            // which recolors without picking the counts again.
            component.cost1Num.color = clientData.costNum * callCount1 >
                                       ManagedSingleton<BagData>.Ins.GetBagItemCount(clientData.costId)
                ? Color.red
                : Color.white;
            component.cost2Num.color = clientData.costNum * callCount2 >
                                       ManagedSingleton<BagData>.Ins.GetBagItemCount(clientData.costId)
                ? Color.red
                : Color.white;
        }

        private void OnClickFreeBtn()
        {
            // The use limit is checked before the cooldown, so an exhausted pool shows the limit
            // tip even during a cooldown; the advert is requested only when both checks pass.
            var advertInfo = ManagedSingleton<AdvertData>.Ins.GetAdvertInfoById(clientData.proto.AdId);
            if (advertInfo.maxCount != 0&&advertInfo.useCount >= advertInfo.maxCount)
            {
                TipsUtils.OpenLangTips("今日广告次数已用尽，请明日再来");
                return;
            }

            if (advertInfo.time > Singleton<ServerTime>.Ins.Time)
            {
                TipsUtils.OpenLangTips("广告CD中");
                return;
            }

            ManagedSingleton<AdvertModule>.Ins.WatchAdvert(advertInfo.id);
        }


        private void OnOpenActorGroupPop()
        {
            // The detail pop receives 11 for the OPEN_CALLPASSIVITY pool and 0 otherwise, matching
            // the types OnBtnCall sends.
            if (clientData.systemId ==(int)FunctionOpenId.OPEN_CALLPASSIVITY)
            {
                Singleton<WindowManager>.Ins.Open<CallActorInfoPopWindow>(UIRootType.UI, 11);
                return;
            }

            Singleton<WindowManager>.Ins.Open<CallActorInfoPopWindow>(UIRootType.UI, 0);
        }



        private void OnBtnCall(int count)
        {
            // Refuses when the pool has no proto or IsCenterActiveTime rejects it, then when
            // costNum times count exceeds the bag count. Only then is the request sent, with type
            // 11 or 0. Results come back through the Call_Ok event, not here.
            if (clientData.proto == null || !ManagedSingleton<CallData>.Ins.IsCenterActiveTime(clientData.proto))
            {
                TipsUtils.OpenTips(Lang.Ins.Get("活动已结束，无法进行召唤"));
                return;
            }

            int hadCount = ManagedSingleton<BagData>.Ins.GetBagItemCount(clientData.costId);
            if (clientData.costNum * count > hadCount)
            {
                TipsUtils.OpenCommonItemLackTips(clientData.costId, Lang.Ins.Get("{0}数量不足，无法召唤"));
                return;
            }

            if (clientData.systemId == (int)FunctionOpenId.OPEN_CALLPASSIVITY)
            {
                BaseRequester<CallRequester>.Ins.OnCall(11,count);
                return;
            }

            BaseRequester<CallRequester>.Ins.OnCall(0,count);
        }

        private void OnCallResultShow()
        {
            // Refreshes first so the counts and costs reflect the spent items, then scans the
            // cached call results for new actors.
            OnRefresh();
            var itemList = ManagedSingleton<CallData>.Ins.GetCallItemCache();
            List<ActorDB> actorList = new List<ActorDB>();
            for (int i = 0; i < itemList.Count; i++)
            {
                // Items without an AddActorItemDB entry are not actors and are skipped; only
                // actors whose quality is 5 get their own showcase window.
                if (DB.Get<AddActorItemDB>(itemList[i].Id) != null)
                {
                    int actorId = DB.Get<AddActorItemDB>(itemList[i].Id).actorId;
                    var temp = ManagedSingleton<ActorData>.Ins.GetActorByActorId(actorId);
                    if (temp.db.quality == 5)
                    {
                        actorList.Add(temp.db);
                    }
                }
            }

            if (actorList.Count > 0)
            {
                 foreach (var actor in actorList)
                {
                    // Each lambda captures its own foreach variable, so each queued window opens
                    // with a different actor.
                    Singleton<QueueWindowModule>.Ins.OpenWindowByQueue<CallActorShowWindow>(() =>
                    {
                        Singleton<WindowManager>.Ins.Open<CallActorShowWindow>(UIRootType.UI, actor);
                    }, true);
                }
            }
            
           
                 
            // Queued after the showcase windows, so the result window for this pool type follows
            // them.
            Singleton<QueueWindowModule>.Ins.OpenWindowByQueue<CallActorResultShowWindow>(() =>
            {
                Singleton<WindowManager>.Ins.Open<CallActorResultShowWindow>(UIRootType.UI, clientData.type);
            },true);
        }
        
        private void OnBagItemChange(object data)
        {
            // data is the list of changed item ids. Only a change to the cost item updates the
            // count text and cost colors; the batch sizes and button labels stay as they were.
            var type = data as List<int>;
            if (type.Contains(clientData.costId))
            {
                 component.currencyNum.text =
                $"{ManagedSingleton<BagData>.Ins.GetBagItemCount(clientData.costId)}";
                 RefreshCosItem();
            }
        }

        private void OnAdCountDown()
        {
            var advertInfo =ManagedSingleton<AdvertData>.Ins.GetAdvertInfoById(clientData.proto.AdId);
            // When the advert time is reached, the loop stops itself and restores the free label.
            // Otherwise the difference between advert time and server time, both converted with
            // GetDateMs, is shown through GetDayString.
            if (advertInfo.time<= Singleton<ServerTime>.Ins.Time)
            {
                Timer.Clear(OnAdCountDown);
                component.freeBtn.SetDefault();
                component.txt.text = string.Format(Singleton<Lang>.Ins.Get("免费{0}次"),
                    clientData.proto.AdCount);
                return;
            }
            
            var date = TimeUtil.GetDateMs(advertInfo.time);
            var date2 = TimeUtil.GetDateMs(Singleton<ServerTime>.Ins.Time);
            TimeSpan sp = date.Subtract(date2);
            component.txt.text = TimeUtil.GetDayString(sp);
        }
        
    }
}
