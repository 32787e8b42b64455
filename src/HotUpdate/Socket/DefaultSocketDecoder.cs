/*
 * Cuts one length-prefixed packet (a varint length, then that many bytes) out of the receive
 * buffer. If the prefix or the body is incomplete, it returns null with ReadIndex back at the
 * packet start, so the next call retries.
 */
namespace HotUpdate.Socket
{
    public class DefaultSocketDecoder : ISocketDecoder
    {
        public byte[] Decode(ByteBuf buf)
        {
            if (SocketByteUtil.CanReadInt32(buf) == false)
            {
                return null;
            }
            int curReadIndex = buf.ReadIndex;
            int length = SocketByteUtil.ReadInt32(buf);
            // A length above MAX_RECEIVE_BYTES throws, after reading the ids that follow for the
            // error text.
            if (length > SocketModule.MAX_RECEIVE_BYTES)
            {
                int modId = SocketByteUtil.ReadInt32(buf);
                int messageId= SocketByteUtil.ReadInt32(buf);
                throw new System.Exception($"接收的包数据长度超上限了，之后的所有协议都异常，modId={modId}，messageId={messageId}");
            }

            if (buf.ReadableCount < length)
            {
                buf.MoveReadIndex(curReadIndex);
                return null;
            }
            
            return buf.ReadBytes(length);
        }
    }
}
