/*
 * Builds and sends the stronghold battle requests. Each public method starts a buffer with
 * InitSendBuf, using the shared module id and its own sub-id from 0 to 16. It then appends its
 * arguments in a fixed order and calls DoSend. The write order alone defines each message layout,
 * so reordering writes changes what is sent. Initialize sends the stronghold fetch request (sub-id
 * 0) at once.
 */
using HotUpdate.Socket;
using Proto;
using System.Collections.Generic;

namespace HotUpdate.Play {
    public class StrongholdRequester : BaseRequester<StrongholdRequester> {
        /// <summary>
        /// Module id passed with every request and paired with a per-method sub-id to select the
        /// message.
        /// </summary>
        private readonly int ModId = 100;
        /// <summary>
        /// Overrides the base initializer so the first stronghold data request goes out at this
        /// point.
        /// </summary>
        public override void Initialize() {
            OnStrongholdGet();
        }

        /// <summary>
        /// 获取据点数据
        /// </summary>
        public void OnStrongholdGet() {
            // Sub-id 0 has an empty payload, because nothing is written between starting the
            // buffer and sending it.
            InitSendBuf(ModId, 0);
            DoSend();
        }

        /// <summary>
        /// 获取据点随机报名量
        /// </summary>
        public void OnStrongholdSignUpCountGet() {
            InitSendBuf(ModId, 1);
            DoSend();
        }

        /// <summary>
        /// 据点报名
        /// </summary>
        public void OnStrongholdSignUp() {
            InitSendBuf(ModId, 2);
            DoSend();
        }

        /// <summary>
        /// 编辑队伍
        /// </summary>
        public void OnStrongholdTeamSet(int[] actorId, int id, bool isAtkTeam) {
            // Layout is each actor id in array order, then the team id, then the attack-team flag,
            // with no count before the array. For example, actors {5,7} with id 2 give int 5, int
            // 7, int 2, bool.
            var bytes = InitSendBuf(ModId, 3);
            foreach (var item in actorId) {
                SocketByteUtil.WriteInt32(bytes, item);
            }
            SocketByteUtil.WriteInt32(bytes, id);
            SocketByteUtil.WriteBool(bytes, isAtkTeam);
            DoSend();
        }

        /// <summary>
        /// 行军
        /// </summary>
        public void OnStrongholdTeamWalk(List<int> ids) {
            // Ids are written back to back with no length prefix, so an empty list sends sub-id 4
            // with an empty payload.
            var bytes = InitSendBuf(ModId, 4);
            foreach (var item in ids) {
                SocketByteUtil.WriteInt32(bytes, item);
            }
            DoSend();
        }

        /// <summary>
        /// 返回
        /// </summary>
        public void OnStrongholdTeamBack(int id, bool isAtkTeam) {
            var bytes = InitSendBuf(ModId, 5);
            SocketByteUtil.WriteInt32(bytes, id);
            SocketByteUtil.WriteBool(bytes, isAtkTeam);
            DoSend();
        }

        /// <summary>
        /// 战斗
        /// </summary>
        public void OnStrongholdFight(int id, HeroIDProto heroId) {
            // Payload is the id, followed by HeroID, PlatformID and ServerID only when heroId is
            // given. A null heroId sends the id alone, so the two forms differ only in length.
            var bytes = InitSendBuf(ModId, 6);
            SocketByteUtil.WriteInt32(bytes, id);
            if (heroId != null) {
                SocketByteUtil.WriteInt32(bytes, heroId.HeroID);
                SocketByteUtil.WriteInt32(bytes, heroId.PlatformID);
                SocketByteUtil.WriteInt32(bytes, heroId.ServerID);
            }
            DoSend();
        }

        /// <summary>
        /// 抵抗
        /// </summary>
        public void OnStrongholdResist(int id, HeroIDProto heroId) {
            // Same layout as the fight request, sent under sub-id 7.
            var bytes = InitSendBuf(ModId, 7);
            SocketByteUtil.WriteInt32(bytes, id);
            if (heroId != null) {
                SocketByteUtil.WriteInt32(bytes, heroId.HeroID);
                SocketByteUtil.WriteInt32(bytes, heroId.PlatformID);
                SocketByteUtil.WriteInt32(bytes, heroId.ServerID);
            }
            DoSend();
        }

        /// <summary>
        /// 战略攻击
        /// </summary>
        public void OnStrongholdBattleStrikeAttack(int id, HeroIDProto heroId) {
            // Same layout as the fight request, sent under sub-id 8.
            var bytes = InitSendBuf(ModId, 8);
            SocketByteUtil.WriteInt32(bytes, id);
            if (heroId != null) {
                SocketByteUtil.WriteInt32(bytes, heroId.HeroID);
                SocketByteUtil.WriteInt32(bytes, heroId.PlatformID);
                SocketByteUtil.WriteInt32(bytes, heroId.ServerID);
            }
            DoSend();
        }

        /// <summary>
        /// 武将复活
        /// </summary>
        public void OnStrongholdActorRevive(List<int> actorId) {
            // Actor ids are written in list order with no count written first.
            var bytes = InitSendBuf(ModId, 9);
            foreach (var item in actorId) {
                SocketByteUtil.WriteInt32(bytes, item);
            }
            DoSend();
        }

        public void OnStrongholdBattleGuildRank(bool curRank, int page, int pageSize) {
            // The current-rank flag is written before page and page size, so (true, 1, 20) writes
            // bool true, int 1, int 20.
            var bytes = InitSendBuf(ModId, 10);
            SocketByteUtil.WriteBool(bytes, curRank);
            SocketByteUtil.WriteInt32(bytes, page);
            SocketByteUtil.WriteInt32(bytes, pageSize);
            DoSend();
        }

        public void OnStrongholdBattleHeroInfo(int id, HeroIDProto heroId, bool isAtk) {
            // Unlike the fight-style requests, the three hero id fields are always written here,
            // and the attack flag follows them.
            var bytes = InitSendBuf(ModId, 11);
            SocketByteUtil.WriteInt32(bytes, id);
            SocketByteUtil.WriteInt32(bytes, heroId.HeroID);
            SocketByteUtil.WriteInt32(bytes, heroId.PlatformID);
            SocketByteUtil.WriteInt32(bytes, heroId.ServerID);
            SocketByteUtil.WriteBool(bytes, isAtk);
            DoSend();
        }

        /// <summary>
        /// 据点战能量点回复
        /// </summary>
        public void OnStrongholdBattleEnergyRecove() {
            // Sub-id 12 carries no payload.
            InitSendBuf(ModId, 12);
            DoSend();
        }

        /// <summary>
        /// 获取势力基础信息
        /// </summary>
        public void OnStrongholdBattleGuildInfo(bool flag) {
            // The buffer returned by InitSendBuf is written to directly, so the payload is a
            // single bool.
            SocketByteUtil.WriteBool(InitSendBuf(ModId, 13), flag);
            DoSend();
        }
        
        /// <summary>
        /// 获取战力
        /// </summary>
        public void OnStrongholdBattleActorPowerGet(int[] actorId) {
            // Actor ids are written in array order with no count.
            var bytes = InitSendBuf(ModId, 14);
            foreach (var item in actorId) {
                SocketByteUtil.WriteInt32(bytes, item);
            }
            DoSend();
        }

        /// <summary>
        /// 获取据点队伍最大战力
        /// </summary>
        public void OnStrongholdBattlePointTeamMaxPowerGet(StrongholdInfo stronghold, List<HeroProfileProto> proto) {
            var bytes = InitSendBuf(ModId, 15);
            // The payload opens with the stronghold's db id, followed by one four-field record per
            // hero profile.
            SocketByteUtil.WriteInt32(bytes, stronghold.db.id);
            for (int i = 0; i < proto.Count; i++) {
                SocketByteUtil.WriteInt32(bytes, proto[i].Id.HeroID);
                SocketByteUtil.WriteInt32(bytes, proto[i].Id.PlatformID);
                SocketByteUtil.WriteInt32(bytes, proto[i].Id.ServerID);
                // The flag is the negation of IsSame between the occupying guild id and the hero's
                // Gid. Two heroes give the id plus two records of HeroID, PlatformID, ServerID and
                // flag, nine values in total.
                SocketByteUtil.WriteBool(bytes, !stronghold.occupyGuildId.IsSame(proto[i].Gid));
            }
            DoSend();
        }

        /// <summary>
        /// 获取英雄基础信息
        /// </summary>
        public void OnStrongholdBattleHeroBaseInfo(List<HeroIDProto> heroIds) {
            var bytes = InitSendBuf(ModId, 16);
            // Each hero adds three ints in list order, so an empty list sends sub-id 16 with no
            // payload.
            for (int i = 0; i < heroIds.Count; i++) {
                SocketByteUtil.WriteInt32(bytes, heroIds[i].HeroID);
                SocketByteUtil.WriteInt32(bytes, heroIds[i].PlatformID);
                SocketByteUtil.WriteInt32(bytes, heroIds[i].ServerID);
            }
            DoSend();
        }
    }
}
