/*
 * Decodes the pet module's server replies. OnInit maps each response code to a handler, and each
 * handler reads 32-bit ints from the ByteBuf in a fixed order. Success handlers write into
 * PetAbsData, which raises the change events, while error handlers read one code and show the
 * matching tip text, with a generic text for unlisted codes. The handlers look pets up in
 * PetAbsData, so its tables must be built by Initialize, and the get-all reply is what starts
 * PetModule.
 */
using HotUpdate.Socket;
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    public class PetResponser : BaseResponser
    {
        public override int ModId => (int)ServerModId.Pet;

        /// <summary>
        /// These response codes are numbered separately from the sub-command numbers PetRequester
        /// sends.
        /// </summary>
        protected override void OnInit()
        {
            handlers.Add(0, OnPetGetAllOk);
            handlers.Add(1, OnPetUpgradeErr);
            handlers.Add(2, OnPetUpgradeOk);
            handlers.Add(3, OnPetComposeErr);
            handlers.Add(4, OnPetComposeOk);
            handlers.Add(5, OnPetActive);
            handlers.Add(6, OnPetUpgradeQuickErr);
            handlers.Add(7, OnPetUpgradeQuickOk);
            handlers.Add(8, OnPetTeamAddMemberErr);
            handlers.Add(9, OnPetTeamAddMemberOk);
            handlers.Add(10, OnPetTeamRemoveMemberErr);
            handlers.Add(11, OnPetTeamRemoveMemberOk);
        }

        /// <summary>
        /// Each record is the id, the level and a team count, followed by that many teamId and
        /// teamCell pairs. Records repeat until the buffer is empty.
        /// </summary>
        private void OnPetGetAllOk(ByteBuf buf)
        {
            while (buf.ReadableCount > 0)
            {
                int id = SocketByteUtil.ReadInt32(buf);
                int lv = SocketByteUtil.ReadInt32(buf);
                PetInfo petInfo = ManagedSingleton<PetAbsData>.Ins.GetPetInfo(id);
                if(petInfo != null)
                {
                    // Unknown ids are skipped, but their team pairs are still read so the stream
                    // stays aligned. SetTeamInfo below is only called for known ids.
                    petInfo.Level = lv;
                }

                var teamNum = SocketByteUtil.ReadInt32(buf);
                for (int i = 0; i < teamNum; ++i)
                {
                    var teamId = SocketByteUtil.ReadInt32(buf);
                    var teamCell = SocketByteUtil.ReadInt32(buf);
                    if (petInfo != null)
                    {
                        ManagedSingleton<PetAbsData>.Ins.SetTeamInfo(id, teamId, teamCell);
                    }
                }
            }

            // Pet_GetAll_Ok is raised only after every record has been applied, and PetModule is
            // initialized after that.
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Pet_GetAll_Ok, null, null, false);
            ManagedSingleton<PetModule>.Ins.OnInitialize();
        }
        private void OnPetActive(ByteBuf buf)
        {
            int id = SocketByteUtil.ReadInt32(buf);
            // SetLevel's default level 1 marks the pet as owned and raises Pet_Level_Update if the
            // level changed, before Pet_Active is raised.
            ManagedSingleton<PetAbsData>.Ins.SetLevel(id);
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Pet_Active, null, null, false);
        }
        private void OnPetTeamAddMemberOk(ByteBuf buf)
        {
            int id = SocketByteUtil.ReadInt32(buf);
            int teamId = SocketByteUtil.ReadInt32(buf);
            int teamCell = SocketByteUtil.ReadInt32(buf);
            // This applies the server-confirmed placement; SetTeamInfo evicts any different pet
            // already in that cell.
            ManagedSingleton<PetAbsData>.Ins.SetTeamInfo(id, teamId, teamCell);
        }
        private void OnPetTeamAddMemberErr(ByteBuf buf)
        {
            // Only codes 1 to 5 have specific texts; any other code shows the generic one.
            int code = SocketByteUtil.ReadInt32(buf);
            switch (code)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("id非法", code);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("队伍id非法", code);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("位置非法", code);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("已经在目标队伍中了", code);
                    break;
                case 5:
                    TipsUtils.ServerErrorCodeOpenTips("同id的宠物已经在队伍中了", code);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("未知错误", code);
                    break;
            }
        }

        private void OnPetTeamRemoveMemberOk(ByteBuf buf)
        {
            int teamId = SocketByteUtil.ReadInt32(buf);
            int teamCell = SocketByteUtil.ReadInt32(buf);
            // RemoveTeamInfo raises Pet_Team_Change only if the cell was occupied.
            ManagedSingleton<PetAbsData>.Ins.RemoveTeamInfo(teamId, teamCell);
        }

        private void OnPetTeamRemoveMemberErr(ByteBuf buf)
        {
            int code = SocketByteUtil.ReadInt32(buf);
            switch (code)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("队伍id非法", code);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("位置非法", code);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("没在目标队伍中", code);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("未知错误", code);
                    break;
            }
        }

        private void OnPetUpgradeOk(ByteBuf buf)
        {
            int id = SocketByteUtil.ReadInt32(buf);
            int lv = SocketByteUtil.ReadInt32(buf);
            // Records left from the last quick upgrade are cleared before SetLevel raises
            // Pet_Level_Update.
            ManagedSingleton<PetAbsData>.Ins.ClearUpgradeRecord();
            ManagedSingleton<PetAbsData>.Ins.SetLevel(id, lv);
        }

        private void OnPetUpgradeErr(ByteBuf buf)
        {
            int code = SocketByteUtil.ReadInt32(buf);
            switch (code)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("id非法", code);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("已经到达满级了", code);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("材料不足，无法升级", code);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("未激活", code);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("未知错误", code);
                    break;
            }
        }

        private void OnPetComposeOk(ByteBuf buf)
        {
            // The id read is the pet that was composed from, and its config's targetId is the pet
            // produced.
            int id = DB.Get<PetDB>(SocketByteUtil.ReadInt32(buf)).targetId;
            // The target is set to level 1 only if it was not owned yet (level 0 or below), and an
            // owned target keeps its level. The event then carries the target id.
            if (ManagedSingleton<PetAbsData>.Ins.GetPetInfo(id).Level <= 0)
            {
                ManagedSingleton<PetAbsData>.Ins.SetLevel(id, 1);
            }

            Singleton<EventModule>.Ins.TriggerEvent(EventId.Pet_Compose_New, null, id, false);
        }

        private void OnPetComposeErr(ByteBuf buf)
        {
            int code = SocketByteUtil.ReadInt32(buf);
            switch (code)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("id非法", code);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("等级不够", code);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("材料不足，无法合成", code);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("没有合成目标了", code);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("未知错误", code);
                    break;
            }
        }

        private void OnPetUpgradeQuickOk(ByteBuf buf)
        {
            // The payload is an upgrade count and that many id and level pairs, followed by
            // compose id and count pairs until the buffer is empty. An id repeated within either
            // part makes Dictionary.Add throw.
            int upgradeCount = SocketByteUtil.ReadInt32(buf);
            Dictionary<int, int> upgrades = new Dictionary<int, int>();
            Dictionary<int, int> composes = new Dictionary<int, int>();
            for (int i = 0; i < upgradeCount; ++i)
            {
                int id = SocketByteUtil.ReadInt32(buf);
                int count = SocketByteUtil.ReadInt32(buf);
                upgrades.Add(id, count);
            }

            while (buf.ReadableCount > 0)
            {
                int id = SocketByteUtil.ReadInt32(buf);
                int count = SocketByteUtil.ReadInt32(buf);
                composes.Add(id, count);
            }

            // SetRecord has to run before HandleUpgrade so that each record's OldNum holds the
            // level before the upgrade.
            ManagedSingleton<PetAbsData>.Ins.SetRecord(upgrades, composes);
            ManagedSingleton<PetAbsData>.Ins.HandleUpgrade(upgrades);
            ManagedSingleton<PetAbsData>.Ins.HandleCompose(composes);
        }

        private void OnPetUpgradeQuickErr(ByteBuf buf)
        {
            // Code 1 has its own text, and every other code shows the generic one.
            int code = SocketByteUtil.ReadInt32(buf);
            switch (code)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("没有可升级的装备", code);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("未知错误", code);
                    break;
            }
        }
    }
}
