/*
 * Head bar shown over a tombstone unit, driven by a SavageLandDB row and SavageLandData counters.
 * It shows how the unit can be revived (free revives left, a revive item count, or neither) and
 * counts down to the revive time. OnInit finds the three text meshes, parses the revive item cost,
 * subscribes to events and calls RefreshData. RefreshData fills revive_txt, works out the target
 * time and starts a timer that runs OnTimerCd, which ticks the countdown and, once the time has
 * passed, says which revive is available and stops the timer. GetCostItem updates the item line
 * when the bag changes, and Release removes the same timer and subscriptions.
 */
using System;
using AOT;
using DG.Tweening;
using HotUpdate.Event;
using Sirenix.OdinInspector;
using SuperScrollView;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class TombstoneHead : BaseHead
    {
        private SuperTextMesh time_txt;
        private SuperTextMesh revive_txt;
        private SuperTextMesh tip_txt;
        /// <summary>
        /// Row 1 of SavageLandDB, read in OnInit. It supplies the free revive allowances for elite
        /// and boss tombstones.
        /// </summary>
        private SavageLandDB SavageDB;
        private TombstoneData data;
        /// <summary>
        /// Target revive time, compared against ServerTime.Ins.Time. It is set by RefreshData and
        /// keeps its previous value when no rule there assigns it.
        /// </summary>
        private long time;
        /// <summary>
        /// Item id parsed from MANUAL_REVIVE_COST_item. It stays at its default of zero when that
        /// string is empty, and the same value builds the bag-change event key in both OnInit and
        /// Release.
        /// </summary>
        private int costId;
        /// <summary>
        /// Required item count from the same cost string, shown as the denominator of the item
        /// line.
        /// </summary>
        private int costCount;


        public override void Release()
        {
            // Release undoes every subscription made in OnInit, including the timer. The bag event
            // key is rebuilt from costId, so costId must not change between the two calls.
            Timer.Clear(OnTimerCd);
            Singleton<EventModule>.Ins.RemoveEvent(Events.Monster_BossRevive,OnMonsterRevive);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Setting_LanguageSelected, OnChangeLanguage);
            Singleton<EventModule>.Ins.RemoveEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.BagItemChangeEventKey, costId), GetCostItem);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.SavageLand_ReviveReset, RefreshData);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.SavageLand_FreeRevive, RefreshData);
            base.Release();
        }

        protected override string GetPrefabPath()
        {
            return "UI/Fight/HeadBar/TombstoneHeadBar.prefab";
        }

        protected override void OnInit()
        {
            base.OnInit();
            HeadRoot.transform.localScale = Vector3.one;
            // The text meshes are found by child name, so the prefab must contain revive_txt,
            // time_txt and tip_txt children.
            revive_txt= HeadRoot.transform.Find("revive_txt").GetComponent<SuperTextMesh>();
            time_txt= HeadRoot.transform.Find("time_txt").GetComponent<SuperTextMesh>();
            tip_txt= HeadRoot.transform.Find("tip_txt").GetComponent<SuperTextMesh>();
            HeadRoot.name = string.Format("{0}_{1}", unit.Unit.Type, unit.Unit.Guid);
            SavageDB = DB.Get<SavageLandDB>(1);
            BoxCollider boxCollider = HeadRoot.GetComponent<BoxCollider>();
            if (boxCollider != null)
            {
                boxCollider.enabled = true;
            }
            Singleton<EventModule>.Ins.WatchEvent(Events.Monster_BossRevive,OnMonsterRevive);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Setting_LanguageSelected,OnChangeLanguage);
            // data must be set before the cost is parsed and before RefreshData runs, since both
            // read it.
            data = unit as TombstoneData;
            if (!String.IsNullOrEmpty(data.db.MANUAL_REVIVE_COST_item))
            {
                // The cost is stored as id=count. For example, 1001=5 gives costId 1001 and
                // costCount 5.
                int[] costArr = StringExtensions.ToIntArr(data.db.MANUAL_REVIVE_COST_item, '=');
                 costId = costArr[0];
                 costCount = costArr[1];
            }
            Singleton<EventModule>.Ins.WatchEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.BagItemChangeEventKey,costId),GetCostItem);
            // RefreshData runs once now, before the reset and free-revive events are watched, so
            // the bar is filled immediately.
            RefreshData();
            Singleton<EventModule>.Ins.WatchEvent(EventId.SavageLand_ReviveReset, RefreshData);
            Singleton<EventModule>.Ins.WatchEvent(EventId.SavageLand_FreeRevive, RefreshData);
        }

        private void RefreshData()
        {
            string name;
            // A db.type of 1 uses the localized elite label and any other type uses Boss. The name
            // appears only in the free-revive lines.
            if (data.db.type == 1)
            {
                name = Singleton<Lang>.Ins.Get("精英怪");
            }
            else
            {
                name = "Boss";
            }

            // Item line: chosen when this kind's free revives are all used (the used count equals
            // the allowance) and the bag holds at least one cost item. It shows the item name and
            // bag count over costCount, for example 2/1.
            if ((data.db.type == 1&& SavageDB.eliteFreeReviveTimes==ManagedSingleton<SavageLandData>.Ins.eliteUsedTimes
                 ||data.db.type != 1&& SavageDB.bossFreeReviveTimes==ManagedSingleton<SavageLandData>.Ins.bossUsedTimes)&&
                 ManagedSingleton<BagData>.Ins. GetBagItemCount(costId)>0)
            {
                var itemDB = ManagedSingleton<BagData>.Ins.GetItemBaseDB(costId);
                revive_txt.color = ColorUtil.HexToColor("47E92E");
                revive_txt.text =
                    string.Format("{0}:{1}/{2}", itemDB.name, ManagedSingleton<BagData>.Ins.GetBagItemCount(costId), costCount);
            }
            else if(data.db.type == 1)
            {
                // Free-revive line: the remaining count is the allowance minus the used count, so
                // an allowance of 3 with 1 used reads 2/3. When the used count equals the
                // allowance the fa3939 colour is applied; otherwise the 47E92E colour is applied.
                if (SavageDB.eliteFreeReviveTimes==ManagedSingleton<SavageLandData>.Ins.eliteUsedTimes)
                {
                    revive_txt.color = ColorUtil.HexToColor("fa3939");
                }
                else
                {
                    revive_txt.color = ColorUtil.HexToColor("47E92E");
                }
                revive_txt.text =
                    String.Format("{0}{1}:{2}/{3}",name,Singleton<Lang>.Ins.Get("免费复活"),SavageDB.eliteFreeReviveTimes-ManagedSingleton<SavageLandData>.Ins.eliteUsedTimes,SavageDB.eliteFreeReviveTimes);
            }
            else
            {
                if (SavageDB.bossFreeReviveTimes==ManagedSingleton<SavageLandData>.Ins.bossUsedTimes)
                {
                    revive_txt.color = ColorUtil.HexToColor("fa3939");
                }
                else
                {
                    revive_txt.color = ColorUtil.HexToColor("47E92E");
                }
                revive_txt.text =
                    String.Format("{0}{1}:{2}/{3}",name,Singleton<Lang>.Ins.Get("免费复活"),SavageDB.bossFreeReviveTimes-ManagedSingleton<SavageLandData>.Ins.bossUsedTimes,SavageDB.bossFreeReviveTimes);
            }

            // A revive time already on the data takes precedence. Otherwise reviveType selects how
            // the time is computed from db.reviveTime.
            if (data.reviveTime != 0)
            {
                time = data.reviveTime;
            }
            else if (data.db.reviveType == 1||data.db.reviveType==3)
            {
                // Types 1 and 3 add the parsed reviveTime to the current server time.
                time= Singleton<ServerTime>.Ins.Time+Int32.Parse(data.db.reviveTime);
            }
            else if(data.db.reviveType == 2)
            {
                // Type 2 reads a list of hours separated by '='. With 8=12=20 at hour 10, the
                // first later hour is 12, so time becomes today at 12:00. Past the last listed
                // hour no entry matches and time keeps its previous value.
                var times = StringExtensions.ToIntArr(data.db.reviveTime, '=');
                var hours = TimeUtil.GetDateMs(Singleton<ServerTime>.Ins.Time).Hour;
                for (int i = 0; i < times.Length; i++)
                {
                    if (hours < times[i])
                    {
                        time=TimeUtil.GetMilliseconds(DateTime.Today.AddHours(times[i]));
                        break;
                    }
                }
            }

            // Once reviveCount reaches db.reviveCount, no timer is started: the countdown is
            // hidden and revive_txt moves up to y 4.3. Otherwise the countdown is shown and
            // revive_txt sits at y 3.8.
            if (data.reviveCount >= data.db.reviveCount)
            {
                tip_txt.text = string.Format(Singleton<Lang>.Ins.Get("可复活{0}"), $"{data.reviveCount}/{data.db.reviveCount}");
                revive_txt.transform.localPosition = new Vector3(0,4.3f,0);
                GameObjectUtil.SetActive(time_txt,false);
            }
            else
            {
                tip_txt.text =  Singleton<Lang>.Ins.Get("复活倒计时");
                revive_txt.transform.localPosition = new Vector3(0,3.8f,0);
                GameObjectUtil.SetActive(time_txt,true);
                // Clearing first keeps repeated refreshes from registering OnTimerCd twice. The
                // direct call fills time_txt before the first 1f interval elapses.
                Timer.Clear(OnTimerCd);
                OnTimerCd();
                Timer.Loop(1f,OnTimerCd);
            }
            
           
            
        }
        
        protected override void DoValidatePosition()
        {
            Vector3 unitPosition;
            // Without a live binder, the head follows the unit body's position.
            if (binder == null || binder.gameObject == null)
            {
                unitPosition = unit.Unit.Body.Position3D;
            }
            else
            {
                unitPosition = binder.position;
            }

            if (HeadRoot)
            {
                HeadRoot.transform.position = unitPosition;
                // Copying the camera rotation keeps the bar facing the camera.
                HeadRoot.transform.rotation = cameraTrans.rotation;
            }
        }
        
        private void OnMonsterRevive(object data)
        {
            // The payload is a boxed int id. The parameter hides the data field, so inside this
            // method data means the event argument. Only the tombstone whose Guid matches is
            // removed.
            var id = (int)data;
            if (id == unit.Guid)
            {
                Singleton<UnitManager>.Ins.RemoveUnit(unit.Guid, UnitType.TOMBSTONE);
            }
        }
        
         private void OnChangeLanguage()
        {
           // Language changes rewrite revive_txt with the remaining revives, db.reviveCount minus
           // reviveCount; values of 5 and 2 give 3/5. The local data hides the field.
           if(unit == null)
                return;
            TombstoneData data = unit as TombstoneData;
            revive_txt.text = String.Format(Singleton<Lang>.Ins.Get("今日剩余复活次数：{0}/{1}"), data.db.reviveCount - data.reviveCount, data.db.reviveCount);
        }
        
        /// <summary>
        /// Bag-change handler: it updates revive_txt only when free revives are used up and the
        /// item is in the bag. Otherwise it changes nothing.
        /// </summary>
        private void GetCostItem()
        {
            if ((data.db.type == 1&& SavageDB.eliteFreeReviveTimes==ManagedSingleton<SavageLandData>.Ins.eliteUsedTimes
                 ||data.db.type != 1&& SavageDB.bossFreeReviveTimes==ManagedSingleton<SavageLandData>.Ins.bossUsedTimes)&&
                ManagedSingleton<BagData>.Ins. GetBagItemCount(costId)>0)
            {
                var itemDB = ManagedSingleton<BagData>.Ins.GetItemBaseDB(costId);
                revive_txt.color = ColorUtil.HexToColor("47E92E");
                revive_txt.text =
                    string.Format("{0}:{1}/{2}", itemDB.name, ManagedSingleton<BagData>.Ins.GetBagItemCount(costId), costCount);
                // While the countdown is still running, time_txt keeps showing it. Only a finished
                // countdown switches to the item-revive text.
                if (time >= Singleton<ServerTime>.Ins.Time)
                {
                    return;
                }
                time_txt.color = ColorUtil.HexToColor("47E92E");
                time_txt.text =
                    Singleton<Lang>.Ins.Get("可道具复活");
            }
        }

        private void OnTimerCd()
        {
            // Countdown branch: the remaining span is shown from its Hours, Minutes and Seconds
            // components, so 2 h 3 min 4 s left reads 02:03:04. Whole days are not part of Hours.
            if (time>=Singleton<ServerTime>.Ins.Time)
            {
                time_txt.color = ColorUtil.HexToColor("fa3939");
                var endTime = TimeUtil.GetDateMs(time);
                var startTime =TimeUtil.GetDateMs(Singleton<ServerTime>.Ins.Time);
                var ss = endTime - startTime;
                
                time_txt.text = String.Format("{0:00}:{1:00}:{2:00}",Math.Abs(ss.Hours),Math.Abs( ss.Minutes),Math.Abs(ss.Seconds));
            }
            else
            {
                // Once the time has passed, free revives left take priority, then a cost item in
                // the bag, then the no-free-times text. The timer is cleared so the loop stops
                // until RefreshData starts it again.
                tip_txt.text = string.Format(Singleton<Lang>.Ins.Get("可复活{0}"), $"{data.reviveCount}/{data.db.reviveCount}");
                if ((data.db.type == 1&& ! (SavageDB.eliteFreeReviveTimes==ManagedSingleton<SavageLandData>.Ins.eliteUsedTimes)
                     ||data.db.type != 1&& !(SavageDB.bossFreeReviveTimes==ManagedSingleton<SavageLandData>.Ins.bossUsedTimes)))
                {
                    time_txt.color = ColorUtil.HexToColor("47E92E");
                    time_txt.text =
                        Singleton<Lang>.Ins.Get("可免费复活");
                }else if (ManagedSingleton<BagData>.Ins. GetBagItemCount(costId)>0)
                {
                    time_txt.color = ColorUtil.HexToColor("47E92E");
                    time_txt.text =
                        Singleton<Lang>.Ins.Get("可道具复活");
                }
                else
                {
                    time_txt.color = ColorUtil.HexToColor("fa3939");
                    time_txt.text =
                        Singleton<Lang>.Ins.Get("无免费次数");
                }
                Timer.Clear(OnTimerCd);
            }

        }

    }
}
