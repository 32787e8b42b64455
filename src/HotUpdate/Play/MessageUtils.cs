/*
 * Converts protobuf messages to and from bytes: Serialize writes a message's bytes into a ByteBuf
 * through SocketByteUtil.WriteBytes, and the ByteBuf overload of DeSerialize reads bytes through
 * SocketByteUtil.ReadBytes before merging them into a new message.
 */
using Google.Protobuf;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public static class MessageUtils
    {

        /// <summary>
        /// 反序列化
        /// </summary>
        public static T DeSerialize<T>(this ByteBuf buf) where T : IMessage, new()
        {
            byte[] bytes = SocketByteUtil.ReadBytes(buf);
            T obj = new T();
            // MergeFrom fills a freshly created empty message, so the result holds only what the
            // bytes contain.
            MessageExtensions.MergeFrom(obj, bytes);
            return obj;
        }

        public static T DeSerialize<T>(byte[] bytes) where T : IMessage, new()
        {
            T obj = new T();
            MessageExtensions.MergeFrom(obj, bytes);
            return obj;
        }

        public static void Serialize(IMessage message, ByteBuf buf)
        {
            var array = MessageExtensions.ToByteArray(message);
            SocketByteUtil.WriteBytes(buf, array);
        }
        
        public static long ToHeroIdLong(Proto.HeroIDProto proto)
        {
            // Builds the long hero id from the proto's hero, platform and server ids.
            return HeroId.ToLong(proto.HeroID, proto.PlatformID, proto.ServerID);
        }


    }
}
