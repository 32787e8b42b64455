/*
 * Holds ranking entries decoded from a server byte buffer. The base Decode reads rank and
 * loveCount as int32 values, then a HeroProfileProto message that fills the hero fields.
 * Subclasses call the base first and then read their own int32 values, so the buffer layout must
 * follow that same order.
 */
using AOT;

namespace HotUpdate.Play
{
    using System;
    using HotUpdate.Socket;

    public class RankingBaseInfo
    {
        public RankingType Type;

        public int Rank { get; set; }

        public int loveCount;

        public HeroId HeroId { get; set; }

        public string Name { get; set; }

        public int Race { get; set; }

        public int Level { get; set; }

        public BigInt Power { get; set; }

        public int FrameId { get; set; }

        public int VipLv { get; set; }

        public int MyRank { get; set; }

        public int MainDungeonLayer { get; set; }

        public int MainDungeonWave { get; set; }

        public int HeadId { get; set; }

        public int TitleId { get; set; }

        public int TeamID { get; set; }

        /// 是否是队长
        public bool IsLeader { get; set; }

        public bool IsGuild { get; set; }
        public long GuildId { get; set; }
        public string GuildName { get; set; }

        public int GuildPosition { get; set; }

        public int WearTitle { get; set; }


        /// <summary>
        /// Name is decoded from the profile bytes as UTF-8; Type, MyRank, TeamID, IsLeader and the
        /// guild fields are not set by this method.
        /// </summary>
        public virtual void Decode(ByteBuf buf)
        {
            Rank = SocketByteUtil.ReadInt32(buf);
            loveCount = SocketByteUtil.ReadInt32(buf);
            var profile = buf.DeSerialize<Proto.HeroProfileProto>();
            HeroId heroId = new HeroId();
            heroId.Decode(profile.Id);
            HeroId = heroId;
            Name = profile.Name.ToStringUtf8();
            Race = profile.Race;
            Level = profile.Level;
            Power = new BigInt(profile.Power);
            FrameId = profile.FrameID;
            VipLv = profile.VipLevel;
            MainDungeonLayer = profile.MainDungeonLayer;
            MainDungeonWave = profile.MainDungeonWave;
            HeadId = profile.HeadID;
            TitleId = profile.TitleID;
            WearTitle = profile.WearTitle;
        }
    }

    public class RankingActorInfo : RankingBaseInfo
    {
        public int ActorId { get; set; }

        public int ActorStar { get; set; }

        public int ActorLevel { get; set; }

        public RankingActorInfo()
        {
            // The subclass constructor fixes Type, which the base Decode leaves untouched.
            this.Type = RankingType.Actor;
        }


        public override void Decode(ByteBuf buf)
        {
            // ActorId and ActorStar follow the base fields in the buffer; ActorLevel is not read
            // here.
            base.Decode(buf);
            ActorId = SocketByteUtil.ReadInt32(buf);
            ActorStar = SocketByteUtil.ReadInt32(buf);
        }
    }

    /// <summary>
    /// 竞技场排行
    /// </summary>
    public class RankingArenaInfo : RankingBaseInfo
    {
        public int score { get; set; }

        public override void Decode(ByteBuf buf)
        {
            base.Decode(buf);
            // score is the one int32 read after the base fields.
            score = SocketByteUtil.ReadInt32(buf);
        }
    }
}
