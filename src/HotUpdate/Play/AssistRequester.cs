/*
 * Sends assist requests on module 92: command 0 fetches all events, and command 1 claims a tier by
 * timeid and id. Initialize fetches immediately.
 */
using HotUpdate.Socket;

using Proto;


namespace HotUpdate.Play
{
	public class AssistRequester : BaseRequester<AssistRequester>
	{
		public override void Initialize()
		{
			base.Initialize();
			GetData();
		}

		private readonly int ModId = 92;

		public void GetData()
		{
			InitSendBuf(ModId, 0);
			DoSend();
		}

		public void GetPrize(int timeid, int id)
		{
			var buf = InitSendBuf(ModId, 1);
			SocketByteUtil.WriteInt32(buf, timeid);
			SocketByteUtil.WriteInt32(buf, id);
			DoSend();
		}
	}
}
