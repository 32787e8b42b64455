/*
 * Builds and sends the client's guild requests over the game socket. Each public method starts a
 * send buffer tagged with module 22 and a per-request command number, appends that request's
 * fields in a fixed order through SocketByteUtil or the id types' Encode, and then calls DoSend.
 * Calls hold no state apart from the shared module id. Each call writes its whole buffer before
 * sending it.
 */
using Google.Protobuf;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class GuildRequester : BaseRequester<GuildRequester>
    {
        /// <summary>
        /// Every request here is sent under this module number. The second argument to InitSendBuf
        /// chooses the command within the module.
        /// </summary>
        readonly int ModId = 22;

        /// <summary>
        /// Initialization sends the command-1 guild fetch straight away, so a request goes out as
        /// soon as this runs.
        /// </summary>
        public override void Initialize()
        {
            OnGuildGet();
        }

        public void OnGuildListGet()
        {
            // Command 0 carries one bool, which is always false here. The buffer InitSendBuf
            // returns is written to directly because no other field follows.
            SocketByteUtil.WriteBool(InitSendBuf(ModId, 0), false);
            DoSend();
        }

        public void OnGuildGet()
        {
           // Command 1 carries no body, only the module and command header.
           InitSendBuf(ModId, 1);
            DoSend();
        }

        public void OnGuildCreate(string name, int totem, string declaration, int mode, int mainDungeonLayer)
        {
            // The fields go back to back in call order (string, int, string, int, int). That
            // sequence is the body layout, so reordering or adding writes changes the message.
            var buf = InitSendBuf(ModId, 2);
            SocketByteUtil.WriteString(buf, name);
            SocketByteUtil.WriteInt32(buf, totem);
            SocketByteUtil.WriteString(buf, declaration);
            SocketByteUtil.WriteInt32(buf, mode);
            SocketByteUtil.WriteInt32(buf, mainDungeonLayer);
            DoSend();
        }

        /// <summary>
        /// This overload takes a GuildId and sends command 3. The HeroId-plus-bool overload below
        /// sends command 5, so the argument types decide which command goes out.
        /// </summary>
        public void OnGuildApply(GuildId guildId)
        {
            var buf = InitSendBuf(ModId, 3);
            guildId.Encode(buf);
            DoSend();
        }

        public void OnGuildApplyGet()
        {
            InitSendBuf(ModId, 4);
            DoSend();
        }

        public void OnGuildApply(HeroId heroId, bool accept)
        {
            var buf = InitSendBuf(ModId, 5);
            heroId.Encode(buf);
            // The accept flag follows the encoded hero id.
            SocketByteUtil.WriteBool(buf, accept);
            DoSend();
        }

        /// <summary>
        /// Taking a HeroId selects command 6. The GuildId overload below selects command 7.
        /// </summary>
        public void OnGuildInvite(HeroId heroId)
        {
            var buf = InitSendBuf(ModId, 6);
            heroId.Encode(buf);
            DoSend();
        }

        public void OnGuildInvite(GuildId guildId)
        {
            var buf = InitSendBuf(ModId, 7);
            guildId.Encode(buf);
            DoSend();
        }

        public void OnGuildLeave()
        {
            InitSendBuf(ModId, 8);
   
            DoSend();
        }

        public void OnGuildAnnouncementEdit(string text)
        {
            var buf = InitSendBuf(ModId, 9);
            SocketByteUtil.WriteString(buf, text);
            DoSend();
        }

        public void OnGuildKick(HeroId heroId)
        {
            var buf = InitSendBuf(ModId, 10);
            heroId.Encode(buf);
            DoSend();
        }

        public void OnGuildDeclarationEdit(string text)
        {
            var buf = InitSendBuf(ModId, 11);
            SocketByteUtil.WriteString(buf, text);
            DoSend();
        }

        /// <summary>
        /// Mode and mainDungeonLayer are written in the same order as the last two fields of the
        /// create request.
        /// </summary>
        public void OnGuildJoinSet(int mode, int mainDungeonLayer)
        {
            var buf = InitSendBuf(ModId, 12);
            SocketByteUtil.WriteInt32(buf, mode);
            SocketByteUtil.WriteInt32(buf, mainDungeonLayer);
            DoSend();
        }

        /// <summary>
        /// The position is written as an Int32 after the encoded hero id.
        /// </summary>
        public void OnGuildAppoint(HeroId heroId, int position)
        {
            var buf = InitSendBuf(ModId, 13);
            heroId.Encode(buf);
            SocketByteUtil.WriteInt32(buf, position);
            DoSend();
        }

        public void OnGuildLeaderChange(HeroId heroId)
        {
            var buf = InitSendBuf(ModId, 14);
            heroId.Encode(buf);
            DoSend();
        }

        /// <summary>
        /// The index is written as a single Int32.
        /// </summary>
        public void OnGuildContribute(int idx)
        {
            var buf = InitSendBuf(ModId, 15);

            SocketByteUtil.WriteInt32(buf, idx);
            DoSend();
        }

        public void OnGuildGetInfo()
        {
            InitSendBuf(ModId, 16);

            DoSend();
        }

        public void OnGuildLevelUpgrade()
        {
            InitSendBuf(ModId, 17);

            DoSend();
        }

        public void OnGuildShopUpgrade()
        {
            InitSendBuf(ModId, 18);

            DoSend();
        }

        public void OnGuildDissolve()
        {
            InitSendBuf(ModId, 19);

            DoSend();
        }

        public void OnGuildImpeach()
        {
            InitSendBuf(ModId, 20);

            DoSend();
        }

        public void OnGuildRandom()
        {
            InitSendBuf(ModId, 21);

            DoSend();
        }

        public void OnGuildRandomPrizeGet()
        {
            InitSendBuf(ModId, 22);

            DoSend();
        }

        public void OnGuildSignIn()
        {
            InitSendBuf(ModId, 23);

            DoSend();
        }

        public void OnGuildDrink()
        {
            InitSendBuf(ModId, 24);

            DoSend();
        }

        /// <summary>
        /// The index is written as a single Int32.
        /// </summary>
        public void OnGuildDrinkLock(int index)
        {
            var buf = InitSendBuf(ModId, 25);
            SocketByteUtil.WriteInt32(buf, index);
            DoSend();
        }

        public void OnGuildTotemModify(int totem)
        {
            var buf = InitSendBuf(ModId, 26);
            SocketByteUtil.WriteInt32(buf, totem);
            DoSend();
        }


        /// <summary>
        /// This method sends command 28 and the next one sends 27. Numbers are fixed per method,
        /// not by their order in the file.
        /// </summary>
        public void OnGuildToGPTUP(int type,int idx,int toLevel)
        {
            var buf = InitSendBuf(ModId, 28);
            SocketByteUtil.WriteInt32(buf, type);
            SocketByteUtil.WriteInt32(buf, idx);
            SocketByteUtil.WriteInt32(buf, toLevel);
            DoSend();
        }

        /// <summary>
        /// The type is written first, then the count, both as Int32.
        /// </summary>
        public void OnGuildToPETUP(int type,int count)
        {
            var buf = InitSendBuf(ModId, 27);
            SocketByteUtil.WriteInt32(buf, type);
            SocketByteUtil.WriteInt32(buf, count);
            DoSend();
        }
    }
}
