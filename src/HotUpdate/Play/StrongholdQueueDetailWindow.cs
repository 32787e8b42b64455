/*
 * Shows a stronghold's queues under three tabs: attackers, ongoing fights and garrison. SwitchView
 * stores the StrongholdInfo and turns on the tab named by Data.type. The toggle group reports that
 * to OnChildSwitch, which records the tab in type and calls the matching loader. Each loader asks
 * the server for team power and hero base info for the listed heroes, sets the tip texts, shows
 * either the shared faction list or the fight list, and binds the data. Fight events for this
 * stronghold reload the current tab, or move to the battle tab when the local hero is in the
 * newest fight. OnHide turns all tabs off and resets type.
 */
using HotUpdate.Event;
using HotUpdate.UIExtern;
using LitJson;
using Proto;
using AOT;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class StrongholdQueueDetailWindow : DoWindow
    {
        /// <summary>
        /// 打开时选中的队列页签（Data.type）
        /// </summary>
        public static class QueueType
        {
            /// <summary>
            /// 进攻队列
            /// </summary>
            public const int AttackQueue = 0;
            /// <summary>
            /// 战斗队列
            /// </summary>
            public const int BattleQueue = 1;
            /// <summary>
            /// 防守队列
            /// </summary>
            public const int DefendQueue = 2;
        }

        /// <summary>
        /// type indexes toggleGroup.childs directly, so it must be one of the QueueType values 0 to
        /// 2.
        /// </summary>
        public class Data
        {
            public int type;
            public StrongholdInfo info;
        }
        
        private StrongholdQueueDetailComponent component;
        private SliderToggleGroupEX toggleGroup;

        /// <summary>
        /// factionGroup serves both the attack and garrison tabs with HeroProfileProto cells.
        /// fightGroup holds StrongholdFightInfo cells for the battle tab.
        /// </summary>
        private LoopScrollCellList factionGroup;
        private LoopScrollCellList fightGroup;


        public StrongholdInfo info;

        /// <summary>
        /// Index of the tab currently loaded. -1 means none, so the next selection always loads.
        /// </summary>
        public int type = -1;
        
        public StrongholdQueueDetailWindow()
        {
            LoadViewPrefab("Stronghold/StrongholdQueueDetail.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new StrongholdQueueDetailComponent(Transform);

            factionGroup = component.factionGroup.GetComponent<LoopScrollCellList>();
            // Each cell is created with a reference to this window.
            factionGroup.SetItemLogicDelegate(() => { return new StrongholdDetailFactionItem(this); });

            fightGroup = component.fightGroup.GetComponent<LoopScrollCellList>();
            fightGroup.SetItemLogicDelegate(() => { return new StrongholdDetailFightItem(this); });
            
            toggleGroup = component.toggleGroup.GetComponent<SliderToggleGroupEX>();
            toggleGroup.onChildSwitch = OnChildSwitch;
            component.quitBtn.OnClickEvent = Close;
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            // Child order 0, 1, 2 matches QueueType, the switch in OnChildSwitch and the Data.type
            // index.
            toggleGroup.childs[0].transform.Find("Txt").GetComponent<Text>().text = Singleton<Lang>.Ins.Get("进攻队列");
            toggleGroup.childs[1].transform.Find("Txt").GetComponent<Text>().text = Singleton<Lang>.Ins.Get("战斗队列");
            toggleGroup.childs[2].transform.Find("Txt").GetComponent<Text>().text = Singleton<Lang>.Ins.Get("防守队列");
            component.title.text = Singleton<Lang>.Ins.Get("队列详情");
            component.tips.text = Singleton<Lang>.Ins.Get("消灭所有其他门派成员才可攻打守卫");
        }

        protected override void OnShow()
        {
            base.OnShow();
        }

        protected override void OnHide()
        {
            // Toggles are turned off while type still names the open tab, so any off callback
            // reaches that tab's Clear before type is reset to -1.
            toggleGroup.SetAllToggleExOff();
            type = -1;
            base.OnHide();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            // Every watch here has a matching RemoveEvent in OnUnRegister; adding one without the
            // other leaves a handler registered after unregistering.
            EventModule.Ins.WatchEvent(EventId.StrongholdBattleFightEnd, OnFightEnd);
            EventModule.Ins.WatchEvent(EventId.StrongholdFight, OnFightStart);
            EventModule.Ins.WatchEvent(EventId.StrongholdResist, OnResistStart);
            EventModule.Ins.WatchEvent(EventId.StrongholdStrikeAttack, OnStrikeAttackStart);
            EventModule.Ins.WatchEvent(EventId.StrongholdHeroLeaveGuild, OnLeaveGuild);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.StrongholdBattleFightEnd, OnFightEnd);
            EventModule.Ins.RemoveEvent(EventId.StrongholdFight, OnFightStart);
            EventModule.Ins.RemoveEvent(EventId.StrongholdResist, OnResistStart);
            EventModule.Ins.RemoveEvent(EventId.StrongholdStrikeAttack, OnStrikeAttackStart);
            EventModule.Ins.RemoveEvent(EventId.StrongholdHeroLeaveGuild, OnLeaveGuild);
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            Data sData = data as Data;
            info = sData.info;
            // Turning the toggle on is what loads the list, through onChildSwitch into
            // OnChildSwitch.
            toggleGroup.childs[sData.type].isOn = true;
        }

        private void OnChildSwitch(int index, bool isOn, object d)
        {
            // Re-selecting the tab that is already loaded is ignored, so the server requests are
            // not sent again.
            if (index == type && isOn)
            {
                return;
            }

            // Off events leave type unchanged, so the switch below clears the list of the tab that
            // type records, whatever index was turned off. On events record index first and then
            // load it. Example: with type 0, turning tab 1 on sets type to 1 and loads the fight
            // list.
            if (isOn)
            {
                type = index;
            }
            switch (type)
            {
                case 0: //进攻队列
                {
                    LoadAttackList(isOn);
                    break;
                }
                case 1: //战斗队列
                {
                    LoadFightList(isOn);
                    break;
                }
                case 2: //防守队列
                {
                    LoadGarrisonList(isOn);
                    break;
                }
            }
        }

        /// <summary>
        /// 进攻队列信息
        /// </summary>
        private void LoadAttackList(bool isOn)
        {
            if (true == isOn)
            {
                // Asks the server for the attackers' team power and their base info by hero id,
                // then shows the faction list bound to the attack queue.
                BaseRequester<StrongholdRequester>.Ins.OnStrongholdBattlePointTeamMaxPowerGet(info, info.attackList);
                BaseRequester<StrongholdRequester>.Ins.OnStrongholdBattleHeroBaseInfo(info.attackList.ConvertAll(x=>x.Id));
                component.tips1.text = Singleton<Lang>.Ins.Get("驻军反击不消耗体力");
                component.noListTips.text = Singleton<Lang>.Ins.Get("暂无人员进攻");
                GameObjectUtil.SetActive(component.fightGroup, false );
                GameObjectUtil.SetActive(component.factionGroup, true);
                factionGroup.SetDataList<HeroProfileProto>(info.attackList);
            }
            else
            {
                factionGroup.Clear();
            }
        }
        
        /// <summary>
        /// 战斗队列信息
        /// </summary>
        private void LoadFightList(bool isOn)
        {
            if (true == isOn)
            {
                List<HeroIDProto> id = new List<HeroIDProto>();
                List<HeroProfileProto> list = new List<HeroProfileProto>();
                // Each fight adds its attacker, and adds the defender too only when isGuard is
                // false. Example: two fights, one of them with isGuard true, give three heroes.
                foreach (var fightInfo in info.fightList)
                {
                    id.Add(fightInfo.attackInfo.Id);
                    list.Add(fightInfo.attackInfo);
                    if (fightInfo.isGuard == false)
                    {
                        list.Add(fightInfo.guardInfo);
                        id.Add(fightInfo.guardInfo.Id);
                    }
                }
                // The gathered profiles and ids go to the same two server requests the other tabs
                // use. This tab leaves noListTips as it was.
                BaseRequester<StrongholdRequester>.Ins.OnStrongholdBattlePointTeamMaxPowerGet(info, list);
                BaseRequester<StrongholdRequester>.Ins.OnStrongholdBattleHeroBaseInfo(id);
                // atk_hero_energy and atk_guard_energy fill the tip's two placeholders.
                component.tips1.text = string.Format(Singleton<Lang>.Ins.Get("攻打玩家消耗{0}点体力，攻打守卫消耗{1}点体力"), ManagedSingleton<StrongholdData>.Ins.Db.atk_hero_energy, ManagedSingleton<StrongholdData>.Ins.Db.atk_guard_energy);
                GameObjectUtil.SetActive(component.fightGroup, true );
                GameObjectUtil.SetActive(component.factionGroup, false);
                fightGroup.SetDataList<StrongholdFightInfo>(info.fightList);
            }
            else
            {
                fightGroup.Clear();
            }
        }

        /// <summary>
        /// 玩家驻守列表
        /// </summary>
        private void LoadGarrisonList(bool isOn)
        {
            if ( true == isOn)
            {
                BaseRequester<StrongholdRequester>.Ins.OnStrongholdBattlePointTeamMaxPowerGet(info, info.garrisonList);
                BaseRequester<StrongholdRequester>.Ins.OnStrongholdBattleHeroBaseInfo(info.garrisonList.ConvertAll(x=>x.Id));
                component.noListTips.text = Singleton<Lang>.Ins.Get("暂无人员驻守");
                component.tips1.text = string.Format(Singleton<Lang>.Ins.Get("攻打玩家消耗{0}点体力，攻打守卫消耗{1}点体力"), ManagedSingleton<StrongholdData>.Ins.Db.atk_hero_energy, ManagedSingleton<StrongholdData>.Ins.Db.atk_guard_energy);
                GameObjectUtil.SetActive(component.fightGroup, false);
                GameObjectUtil.SetActive(component.factionGroup, true);
                // Copies the garrison list so info.garrisonList stays unchanged, then appends one
                // null entry so the list shows one extra cell. Example: 2 garrison heroes give 3
                // cells, the last one with null data.
                List<HeroProfileProto> empty = new List<HeroProfileProto>(info.garrisonList);
                empty.Add(null);
                factionGroup.SetDataList(empty);
            }
            else
            {
                factionGroup.Clear();
            }
        }

        private void OnFightEnd(object data)
        {
            // data is the stronghold id as an int, and events for other strongholds are ignored.
            int id = (int) data;
            if (id == this.info.db.id)
            {
                // Reloads whichever tab is open. With type -1 no case matches and nothing loads.
                switch (type)
                {
                    case 0: //进攻队列
                    {
                        LoadAttackList(true);
                        break;
                    }
                    case 1: //战斗队列
                    {
                        LoadFightList(true);
                        break;
                    }
                    case 2: //防守队列
                    {
                        LoadGarrisonList(true);
                        break;
                    }
                }
            }
           
        }

        private void OnFightStart(object data)
        {
            int id = (int) data;
            if (id == this.info.db.id)
            {
                if (this.info.fightList.Count > 0)
                {
                    // Only the newest entry of fightList is checked. If the local hero is its
                    // attacker, or its defender when isGuard is false, the window switches to the
                    // battle tab.
                    var fightInfo = this.info.fightList[this.info.fightList.Count - 1];
                    if (GlobalModule.SelfData.HeroId.IsSame(fightInfo.attackInfo.Id) ||
                        (!fightInfo.isGuard && GlobalModule.SelfData.HeroId.IsSame(fightInfo.guardInfo.Id)))
                    {
                        // If type is already 1, OnChildSwitch returns without reloading.
                        toggleGroup.childs[1].isOn = true;
                    }
                }
            }
        }
        
        /// <summary>
        /// Same rule as OnFightStart, for the resist event.
        /// </summary>
        private void OnResistStart(object data)
        {
            int id = (int) data;
            if (id == this.info.db.id)
            {
                if (this.info.fightList.Count > 0)
                {
                    var fightInfo = this.info.fightList[this.info.fightList.Count - 1];
                    if (GlobalModule.SelfData.HeroId.IsSame(fightInfo.attackInfo.Id) ||
                        (!fightInfo.isGuard && GlobalModule.SelfData.HeroId.IsSame(fightInfo.guardInfo.Id)))
                    {
                        toggleGroup.childs[1].isOn = true;
                    }
                }
            }
        }
        
        /// <summary>
        /// Same rule as OnFightStart, for the strike attack event.
        /// </summary>
        private void OnStrikeAttackStart(object data)
        {
            int id = (int) data;
            if (id == this.info.db.id)
            {
                if (this.info.fightList.Count > 0)
                {
                    var fightInfo = this.info.fightList[this.info.fightList.Count - 1];
                    if (GlobalModule.SelfData.HeroId.IsSame(fightInfo.attackInfo.Id) ||
                        (!fightInfo.isGuard && GlobalModule.SelfData.HeroId.IsSame(fightInfo.guardInfo.Id)))
                    {
                        toggleGroup.childs[1].isOn = true;
                    }
                }
            }
        }

        /// <summary>
        /// Reloads only the attack or garrison tab. When the battle tab is open or no tab is,
        /// nothing is reloaded.
        /// </summary>
        private void OnLeaveGuild()
        {
            switch (type)
            {
                case 0: //进攻队列
                {
                    LoadAttackList(true);
                    break;
                }
                case 2: //防守队列
                {
                    LoadGarrisonList(true);
                    break;
                }
            }
        }
        
    }
    
}
