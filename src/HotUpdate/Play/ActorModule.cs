/*
 * Sets up the guardian system with id 10. It loads four actor tables, then registers the network
 * responser and initializes ActorData and ActorRequester once they are loaded. It also holds the
 * switching rules used in play: a cooldown check, blocks during a scene transfer, picking the next
 * living team member, and manual or automatic switches that send a change request and start the
 * cooldown. AutoPutOn fills each open team cell with the best actor and equipment and sends
 * requests only where the choice differs.
 */
namespace HotUpdate.Play
{
    using System.Collections.Generic;
    public class ActorModule : SystemSingleton<ActorModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            systemId = 10;
            InitSystem();
        }

        public override void Clean()
        {
            RemoveEventOnSystemFunctionOpen();
            base.Clean();
        }


        protected override void LoadDB()
        {
            base.LoadDB();
            LoadDB<ActorDB>("Db/actor.bytes", false, systemId);
            LoadDB<ActorLvInfoDB>("Db/actorLvInfo.bytes", false, systemId);
            LoadDB<ActorStarInfoDB>("Db/actorStarInfo.bytes", false, systemId);
            LoadDB<ActorSlotInfoDB>("Db/actorSlotInfo.bytes", false, systemId);
        }

        protected override void FinishDBLoaded()
        {
            HotUpdate.Socket.SocketModule.Ins.AddResponser<ActorResponser>();
            ManagedSingleton<ActorData>.Ins.Initialize();
            BaseRequester<ActorRequester>.Ins.Initialize();
        }

        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            LoadDB();
        }

        public override void OnInitialize()
        {


            base.OnInitialize();
            // The enter for this system and for system 27 is opened only when the system is
            // opened; Module_Initialized fires in every case.
            if (systemId > 0 && systemOpened)
            {
                if (systemOpened) 
                { 
                    SystemOpener.Ins.OpenSystemEnter(systemId);
                    SystemOpener.Ins.OpenSystemEnter(27);
                }
                else SystemOpener.Ins.InitSystemEnter(systemId);
            }

            HotUpdate.Event.EventModule.Ins.TriggerEvent(EventId.Module_Initialized, null, systemId);
        }

        /// <summary>守护神切换CD中</summary>
        public bool SwitchActorInCD()
        {
            // In cooldown while server time is before ActorSwitchCDEndTime, which
            // SetActorSwitchCDEndTime sets.
            if (ServerTime.Ins.Time < ManagedSingleton<ActorData>.Ins.ActorSwitchCDEndTime) return true;
            return false;
        }

        /// <summary>此守护神是主队主力者 && 当前处于传送状态</summary>
        public bool CanSwitchActor(int teamId, int cellId)
        {
            // Blocks with a tip only when the cell is the main actor of the main team and a scene
            // transfer is in progress; every other case is allowed.
            if (ManagedSingleton<ActorData>.Ins.IsMainTeamAndMainActor(teamId, cellId)
                && LeaderUtils.SceneTransiting)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("当前状态无法切换出战古神"));
                return false;
            }

            return true;
        }
        /// <summary>此守护神是主队主力者 && 传送状态下 切换古神与装备的种族不一致</summary>
        public bool CanSwitchEquip(int teamId, EquipInfo equip)
        {
            // Blocks only when all four hold: the team is the main team, the equipment sits in the
            // main actor's cell, its race differs from that actor's, and a scene transfer is in
            // progress.
            if (ManagedSingleton<ActorData>.Ins.MainTeamId == teamId && ManagedSingleton<ActorData>.Ins.MainActor.cellId == equip.cell
            && ManagedSingleton<ActorData>.Ins.MainActor.db.race != equip.db.race && LeaderUtils.SceneTransiting)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("当前状态无法切换装备"));
                return false;
            }

            return true;
        }
        /// <summary> 获取能切换的守护神格子 </summary>
        public int HasSwitchActor()
        {
            int cellId = ManagedSingleton<ActorData>.Ins.MainActor.cellId;
            // Walks the other cells in order after the main actor's, wrapping at 3; e.g. with a
            // team of 3 and main cell 1 it checks 2 then 0 and returns the first that has an actor
            // not marked dead, or -1.
            for (int i = 0, max = ManagedSingleton<ActorData>.Ins.MainTeam.Length - 1; i < max; i++)
            {
                cellId++;
                if (cellId >= 3) cellId = 0;
                if (ManagedSingleton<ActorData>.Ins.MainTeam[cellId] != null &&
                    !ManagedSingleton<ActorData>.Ins.MainActorIsDead[cellId]) return cellId;
            }
            return -1;
        }

        public void SetActorSwitchCDEndTime(bool clear = false)
        {
            ManagedSingleton<ActorData>.Ins.SetActorSwitchCDEndTime(clear);
            HotUpdate.Event.EventModule.Ins.TriggerEvent(EventId.Actor_Change, null, null);
        }

        /// <summary> 手动换 = 打断施法 </summary>
        public void ManualSwitchActor(int cellId)
        {
            // Unlike AutoSwitchActor this checks neither the cooldown nor casting: it interrupts
            // the cast before sending the change and then starts the cooldown.
            Escrower.Ins.SetActorSwitching(true);
            BaseRequester<SkillRequester>.Ins.SelfCastInterrupt();
            BaseRequester<ActorRequester>.Ins.OnActorChange(cellId);
            ManagedSingleton<ActorData>.Ins.SetActorSwitchCDEndTime();
        }

        /// <summary> 换当前可用 can't 打断施法 </summary>
        public bool AutoSwitchActor()
        {
            // Switches only when out of cooldown and not casting, and only if HasSwitchActor finds
            // a cell; true means a change request was sent.
            if (!SwitchActorInCD() && !GlobalModule.SelfData.Unit.State.IsCasting)
            {
                int HasSwitchKey = HasSwitchActor();
                if (HasSwitchKey > -1)
                {
                    BaseRequester<ActorRequester>.Ins.OnActorChange(HasSwitchKey);
                    ManagedSingleton<ActorData>.Ins.SetActorSwitchCDEndTime();
                    return true;
                }
            }
            return false;
        }

        /// <summary>自动换上每个位置的最高战力古神</summary>
        /// <param name="exaltWuxing">强化的五行</param>
        /// <param name="limitWuxing">上阵限制五行玩法 限制</param>
        /// <param name="removeChangeNotice">预览绑定信息</param>
        public List<int> AutoPutOn(int teamId, int exaltWuxing = 0, int[] forbidRace = null, int limitWuxing = 0, bool removeChangeNotice = false)
        {
            List<int> result = new List<int>();
            EquipInfo[] equipList = ManagedSingleton<EquipData>.Ins.GetEquipByTeamId(teamId);
            ActorInfo[] actorInfos = ManagedSingleton<ActorData>.Ins.GetActorsByTeam(teamId);
            // Cells 0 to 2 are visited, skipping closed ones; the result holds, per visited cell,
            // the id of the actor sent there or the one already there, and an empty cell adds
            // nothing. Equipment is sent separately whenever it differs.
            for (int i = 0; i < 3; i++)
            {
                if (!ManagedSingleton<ActorData>.Ins.CellIsOpen(i)) continue;
                // 取出当前格子里 古神个数最多的那组古神和装备
                ManagedSingleton<EquipData>.Ins.GetMaxGroupByCell(i, out var actor, out var equip, out _, exaltWuxing, forbidRace, limitWuxing);
                if (actor != null && actor != actorInfos[i])
                {
                    // 穿戴发送
                    BaseRequester<ActorRequester>.Ins.OnTeamAddMember(teamId, i, actor.db.id, removeChangeNotice);
                    result.Add(actor.db.id);
                }
                else if (actorInfos[i] != null)
                {
                    result.Add(actorInfos[i].db.id);
                }
                if (equip != null && equip != equipList[i])
                {
                    BaseRequester<EquipRequester>.Ins.EquipPutOn(equip, teamId);
                }
            }
            var teamInfo = ManagedSingleton<GodProtectAbsData>.Ins.GetTeamInfo(teamId);
            // The best protect set is sent only if its Id differs from the team's current
            // TogetherId.
            var together = ManagedSingleton<GodProtectAbsData>.Ins.GetMaxGodProtectInfo(0);
            if (together != null && together.Id != teamInfo.TogetherId)
            {
                BaseRequester<GodProtectRequester>.Ins.SetTogether(together.Id, teamId);
            }
            return result;
        }
    }
}
