/*
 * Identifies a scene by config id and sequence number. Both are read from or written to a buffer
 * as two ints in that order. IsValid treats any positive config id as set, so Clear makes the id
 * invalid.
 */
using HotUpdate.Socket;
using Proto;

namespace HotUpdate.Play
{
	public class SceneId
	{
		public int CfgId { get; private set; }
		public int Seq {get; private set; }

		public bool IsValid
		{
			get { return CfgId > 0; }
		}

		public void Initialize(ByteBuf buf)
		{
			CfgId = SocketByteUtil.ReadInt32(buf);
			Seq = SocketByteUtil.ReadInt32(buf);
		}

		public void Initialize(int cfgId, int seq)
		{
			CfgId = cfgId;
			Seq = seq;
		}

		public void Serialize(ByteBuf buf)
		{
			SocketByteUtil.WriteInt32(buf, CfgId);
			SocketByteUtil.WriteInt32(buf, Seq);

		}

		public void Clear()
		{
			CfgId = 0;
			Seq = 0;
		}
	}
}
