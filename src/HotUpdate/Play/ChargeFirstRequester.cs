/*
 * Sends the activity's requests: GetInfo asks for all data for module 35 and also runs on
 * Initialize, Buy writes an id under module 1 and command 41, and GetPrize writes the entry id
 * followed by each chosen item id.
 */
using System.Collections.Generic;
using AOT;
using Google.Protobuf;
using HotUpdate.Socket;
using Proto;
using BaseMessage = Google.Protobuf.IMessage;

namespace HotUpdate.Play
{
	public class ChargeFirstRequester : BaseRequester<ChargeFirstRequester>
	{
		private readonly int ModId = 35;

		/// <inheritdoc />
		public override void Initialize()
		{
			base.Initialize();
			GetInfo();
		}

		public void GetInfo()
		{
			InitSendBuf(ModId, 0);
			DoSend();
		}

		public void Buy(int id)
		{
			var buf = InitSendBuf(1, 41); //协议号
			buf.WriteInt32(id);
			DoSend();
		}

		public void GetPrize(int id, List<int> lst)
		{
			var buf = InitSendBuf(35, 1);
			
			buf.WriteInt32(id);
			if (lst != null &&
			    lst.Count > 0)
			{
				for (int i = 0; i < lst.Count; i++)
				{
					buf.WriteInt32(lst[i]);
				}
			}
			DoSend();
		}
		
	}
}
