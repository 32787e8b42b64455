/*
 * Holds guild sign-in and donation state. Initialize registers a red-dot node under the guild node
 * and parses DonateCost from the guild config's contributeValue.
 */
using System.Collections.Generic;
using System.Linq;
using AOT;
using Google.Protobuf.Collections;

namespace HotUpdate.Play
{
    //公会捐献
    public class GuildSigninData : DataSingleton<GuildSigninData>
    {
        public List<int[]> DonateCost { get; set; } = new List<int[]>();

        public int TodaySignCount { get; set; }

        public long TotalDonateCount { get; set; }

        public override void Clean()
        {
            base.Clean();
        }

        public override void Initialize()
        {
            base.Initialize();
            InitHd();
            // contributeValue is split on '_', and each piece becomes one int array through
            // ToIntArr.
            DonateCost = ManagedSingleton<GuildInfoData>.Ins.GuildDB.contributeValue.Split('_').ToList().ConvertAll(x => x.ToIntArr());
        }

        private void InitHd()
        {
            var node = Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID((long)HDType.GUILD), HDManager.GetHDID((long)HDType.GUILD_SIGNIN_RED), CheckGuildSigninHD);
            node.RegisterEvent(EventId.Guild_SignIn_Ok);
            node.RegisterEvent(EventId.Guild_Get_Ok);
            node.RegisterEvent(EventId.Guild_Leave_Ok);
        }

        //签到红点
        public bool CheckGuildSigninHD()
        {
            // The red dot is on only when the player has a guild ID and member info, and that
            // member's signInLv is 0.
            return ManagedSingleton<GuildInfoData>.Ins.ID != null &&
                   ManagedSingleton<GuildInfoData>.Ins.MGuildMemberInfo != null &&
                   ManagedSingleton<GuildInfoData>.Ins.MGuildMemberInfo.signInLv == 0;
        }
    }
}
