/*
 * Handles replies on module 1, with one handler registered per reply sub-id in OnInit. Most
 * handlers only read the reply's field into a local. The open-system reply is the one that acts,
 * unlocking systems through SystemOpener.
 */
using AOT;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class DebugResponser : BaseResponser
    {
        public override int ModId => 1;

        protected override void OnInit()
        {
            // Keys are reply sub-ids, separate from the request ids used in DebugRequester; 0
            // carries an error string.
            handlers.Add(1, OnGetCurrentPosOk);
            handlers.Add(2, OnGetPrizeResult);
            handlers.Add(3, OnGetItemResult);
            handlers.Add(4, OnGiveValuesResult);
            handlers.Add(0, OnCoomonErr);
            handlers.Add(9, OnPayOk);
            handlers.Add(11, OnOpenSystemOk);
        }

        void OnGetCurrentPosOk(ByteBuf buf)
        {
        }

        void OnGetPrizeResult(ByteBuf buf)
        {
            var result = buf.ReadBool();
        }

        void OnGetItemResult(ByteBuf buf)
        {
            var result = buf.ReadBool();
        }
        void OnGiveValuesResult(ByteBuf buf)
        {
            var result = buf.ReadBool();

        }

        void OnCoomonErr(ByteBuf buf)
        {
            var err = buf.ReadString();
        }

        void OnKilled(ByteBuf buf)
        {

        }

        void OnPayOk(ByteBuf buf)
        {
            // Two ints are read in order, type then id, which uses up the reply body.
            int payType = buf.ReadInt32();
            int id = buf.ReadInt32();
        }

        void OnOpenSystemOk(ByteBuf buf)
        {
            Singleton<SystemOpener>.Ins.DebugOpenSystem();
        }
    }
}
