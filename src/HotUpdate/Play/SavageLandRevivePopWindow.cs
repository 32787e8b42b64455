/*
 * Popup for reviving an elite or boss monster in SavageLand. A revive is either free, drawn from a
 * shared daily allowance once the monster's revive time has passed, or immediate at the cost of an
 * item. SwitchView reads the monster guid, template and times from a Data object, shows the item
 * cost, then calls SetButton to pick the free button's state: out of uses, ready, or counting
 * down. While counting down, SetTimeTxt ticks each second until the button is ready, and
 * isHasCount and isCD carry the state to OnClickFree. The popup closes after a revive request or
 * when the monster's unit enters view, and OnHide stops the countdown timer.
 */
using System;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;

namespace HotUpdate.Play
{
    public class SavageLandRevivePopWindow : Window
    {
        private SavageLandRevivePopComponent component;
        /// <summary>
        /// Monster template; type 1 is treated as elite and any other value as boss.
        /// </summary>
        MonsterTemplateDB db;
        private int guid;
        /// <summary>
        /// Revive item id and count, parsed from the template in SwitchView.
        /// </summary>
        int costId;
        int costNum;
        private long reviveTime; // 复活时间，服务端通知
        private long deadTime; // 怪物死亡时间，服务端通知
        /// <summary>
        /// False when the free uses for this monster type are spent.
        /// </summary>
        bool isHasCount;
        /// <summary>
        /// True while the free revive time has not yet passed.
        /// </summary>
        bool isCD;
        public SavageLandRevivePopWindow()
        {
            LoadViewPrefab("SavageLand/SavageLandRevivePop.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new SavageLandRevivePopComponent(Transform);
            component.freeRevive_btn.OnClickEvent = OnClickFree;
            component.revive_btn.OnClickEvent = OnClickRevive;
            component.cost.OnClickEvent = OpenItemPop;
            component.close_btn.OnClickEvent = Close;
        }

        protected override void OnHide()
        {
            base.OnHide();
            // Stops the one-second countdown started by SetButton.
            Timer.Clear(SetTimeTxt);
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.revive_btn_txt.text = AOT.Singleton<Lang>.Ins.Get("立即复活");
            component.freeRevive_btnRevive_btn_txtT.text = AOT.Singleton<Lang>.Ins.Get("免费复活");
            component.bot_txt.text = AOT.Singleton<Lang>.Ins.Get("注：所有层共享同一复活次数，道具复活不会消耗怪物复活次数");
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            AOT.Singleton<EventModule>.Ins.WatchEvent(Events.Scene_Monster_Enter_View, OnSceneMonsterEnter);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            AOT.Singleton<EventModule>.Ins.RemoveEvent(Events.Scene_Monster_Enter_View, OnSceneMonsterEnter);
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // data must be a Data instance; otherwise temp is null and the next line throws.
            var temp = data as SavageLandRevivePopWindow.Data;
            guid = temp.guid;
            db = temp.db;
            reviveTime = temp.reveveTime;
            deadTime = temp.deadTime;
            component.des_txt.text = string.Format(AOT.Singleton<Lang>.Ins.Get("是否立即复活{0}"), AOT.Singleton<Lang>.Ins.DBGet(db.name));
            if( db.type == 1)
            {
                component.title_txt.text = AOT.Singleton<Lang>.Ins.Get("精英复活");
            }
            else
            {
                component.title_txt.text = AOT.Singleton<Lang>.Ins.Get("Boss复活");
            }

            if (!string.IsNullOrEmpty(db.MANUAL_REVIVE_COST_item))
            {
                // The cost is written as id=count: 1001=3 gives item 1001 and a need of 3.
                int[] cost = db.MANUAL_REVIVE_COST_item.ToIntArr('=');
                costId = cost[0];
                costNum = cost[1];
                ItemBaseDB item = ManagedSingleton<BagData>.Ins.GetItemBaseDB(costId);
                LoadTex2d(UIAssetDefine.AtLoadItem + item.icon, component.starIcon_Ima);
                LoadTex2d(UIAssetDefine.AtLoadMonaterHead + db.icon, component.item_icon);
                int cur = ManagedSingleton<BagData>.Ins.GetBagItemCount(costId);
                component.starNeed_Txt.text = string.Format("{0}/{1}", cur, costNum);
                // White when the bag holds enough, red otherwise: 2 owned of 3 needed shows 2/3 in
                // red.
                string color = cur >= costNum ? "FFFFFF" : "fa3939";
                component.starNeed_Txt.color = ColorUtil.HexToColor(color);
            }
            SetButton(temp);
            string showtxt = temp.db.type == 1 ? AOT.Singleton<Lang>.Ins.Get("精英怪") : "Boss";
            // Free revive allowances come from SavageLand table row 1.
            var dict = DB.Get<SavageLandDB>(1);
            if (temp.db.type == 1)
            {
                // Remaining free elite revives: 3 allowed with 1 used shows 2/3 with the 2 in
                // green; 0 left turns it red.
                int eliteFreeReviveTimes_can = dict.eliteFreeReviveTimes - ManagedSingleton<SavageLandData>.Ins.eliteUsedTimes;
                var eliteFreeReviveTimes_nowStr = eliteFreeReviveTimes_can == 0 ? string.Format("<color=#fa3939>{0}</color>", eliteFreeReviveTimes_can) : string.Format("<color=#2bc117>{0}</color>", eliteFreeReviveTimes_can);
                component.freetxt.text = string.Format("{0}{1}:{2}/{3}", showtxt, AOT.Singleton<Lang>.Ins.Get("免费复活"), eliteFreeReviveTimes_nowStr, dict.eliteFreeReviveTimes);
            }
            else
            {
                // The same count for bosses, using the separate boss allowance.
                int bossFreeReviveTimes_can = dict.bossFreeReviveTimes -  ManagedSingleton<SavageLandData>.Ins.bossUsedTimes;
                var bossFreeReviveTimes_nowStr = bossFreeReviveTimes_can == 0 ? string.Format("<color=#fa3939>{0}</color>", bossFreeReviveTimes_can) : string.Format("<color=#2bc117>{0}</color>", bossFreeReviveTimes_can);
                component.freetxt.text = string.Format("{0}{1}:{2}/{3}", showtxt, AOT.Singleton<Lang>.Ins.Get("免费复活"), bossFreeReviveTimes_nowStr, dict.bossFreeReviveTimes);
            }
        }

        // 设置复活按钮状态
        private void SetButton(SavageLandRevivePopWindow.Data temp)
        {
            var dict = DB.Get<SavageLandDB>(1);
            // A nonzero reviveTime is the end time itself; otherwise the end is deadTime plus the
            // template's reviveTime, e.g. 1000 + 300 = 1300 in the same time unit.
            long endTimer = 0;
            if (reviveTime != 0)
            {
                endTimer = reviveTime;
            }
            else
            {
                endTimer = deadTime + int.Parse(db.reviveTime);
            }
            isHasCount = true;
            isCD = false;
            // The exhausted-uses check comes first, so a spent allowance keeps the button gray
            // even after the revive time has passed.
            if (temp.db.type == 1 ? ManagedSingleton<SavageLandData>.Ins.eliteUsedTimes == dict.eliteFreeReviveTimes : ManagedSingleton<SavageLandData>.Ins.bossUsedTimes == dict.bossFreeReviveTimes)
            {
                component.freeRevive_btn.SetGray();
                component.freeRevive_btnRevive_btn_txtT.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor("5d5b5b"));
                component.freeRevive_btnRevive_btn_txtT.text = AOT.Singleton<Lang>.Ins.Get("免费复活");
                isHasCount = false;
            }
            else if (ServerTime.Ins.Time > endTimer)
            {
                // The revive time has passed, so the free button is enabled.
                component.freeRevive_btn.SetDefault();
                component.freeRevive_btnRevive_btn_txtT.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor("268b6f"));
                component.freeRevive_btnRevive_btn_txtT.text = AOT.Singleton<Lang>.Ins.Get("免费复活");
            }
            else
            {
                component.freeRevive_btn.SetGray();
                component.freeRevive_btnRevive_btn_txtT.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor("5d5b5b"));
                isCD = true;
                // Draws the countdown once now, so the text is right before the first timer tick.
                SetTimeTxt();
                // 计时器
                Timer.Loop(1f, SetTimeTxt);
            }
        }

        public void SetTimeTxt()
        {
            // Recomputes the end time the same way as SetButton on each tick.
            long endTimer = 0;
            if (reviveTime != 0)
            {
                endTimer = reviveTime;
            }
            else
            {
                endTimer = deadTime + int.Parse(db.reviveTime);
            }
            if (endTimer >= ServerTime.Ins.Time)
            {
                var enddata = TimeUtil.GetDateMs(endTimer);
                var curdata = TimeUtil.GetDateMs(ServerTime.Ins.Time);
                // Shown as hours:minutes:seconds; 3725 seconds left shows 01:02:05.
                TimeSpan t = enddata - curdata;
                component.freeRevive_btnRevive_btn_txtT.text = string.Format("{0:00}:{1:00}:{2:00}", Mathf.Abs(t.Hours), Mathf.Abs(t.Minutes), Mathf.Abs(t.Seconds));
            }
            else
            {
                // Once the end time passes, the timer stops itself and the button returns to its
                // enabled look.
                isCD = false;
                Timer.Clear(SetTimeTxt);
                component.freeRevive_btn.SetDefault();
                component.freeRevive_btnRevive_btn_txtT.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor("268b6f"));
                component.freeRevive_btnRevive_btn_txtT.text = AOT.Singleton<Lang>.Ins.Get("免费复活");
            }
        }

        void OnClickRevive()
        {
            if (ManagedSingleton<BagData>.Ins.GetBagItemCount(costId) < costNum)
            {
                TipsUtils.OpenCommonItemLackTips(costId, AOT.Singleton<Lang>.Ins.Get("{0}不足，无法复活"));
            }
            else
            {
                // The local monster unit, if present, is removed before the revive request is
                // sent.
                var data = AOT.Singleton<UnitManager>.Ins.GetUnit(guid, UnitType.MONSTER);
                if (data != null)
                {
                    AOT.Singleton<UnitManager>.Ins.RemoveUnit(guid, UnitType.MONSTER);
                }
                BaseRequester<ReviveRequester>.Ins.OnReviveMonster(guid);
                Close();
            }
        }

        void OnClickFree()
        {
            // Exhausted uses are reported before a running countdown.
            if (!isHasCount)
            {
                if (db.type == 1)
                {
                    TipsUtils.OpenTips("您今日精英免费复活次数已用完,无法复活");
                }
                else
                {
                    TipsUtils.OpenTips("您今日Boss免费复活次数已用完,无法复活");
                }
            }
            else if (isCD)
            {
                TipsUtils.OpenTips("未到可复活时间");
            }
            else
            {
                // The used counter is raised locally right after the request, and
                // SavageLand_FreeRevive is triggered for other listeners.
                BaseRequester<ReviveRequester>.Ins.BossRevive(guid);
                if (db.type == 1)
                {
                    ManagedSingleton<SavageLandData>.Ins.eliteUsedTimes++;
                }
                else
                {
                    ManagedSingleton<SavageLandData>.Ins.bossUsedTimes++;
                }
                AOT.Singleton<EventModule>.Ins.TriggerEvent(EventId.SavageLand_FreeRevive);
                Close();
            }
        }

        void OpenItemPop()
        {
            TipsUtils.OpenCommonItemPop(costId);
        }

        /// <summary>
        /// Open argument for this popup; reveveTime feeds reviveTime, where zero means deadTime
        /// plus the template's delay.
        /// </summary>
        public class Data
        {
            public int guid;
            public long reveveTime;
            public MonsterTemplateDB db;
            public long deadTime;
        }

        private void OnSceneMonsterEnter(object data)
        {
            // The popup closes when the unit with its guid enters view.
            if((data as MonsterData).Guid == guid)
            {
                Close();
            }
        }
    }
}
