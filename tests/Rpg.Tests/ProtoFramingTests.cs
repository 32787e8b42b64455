using HotUpdate;
using HotUpdate.Play;
using HotUpdate.Socket;
using Proto;
using Xunit;

namespace Rpg.Tests
{
    public class ProtoFramingTests
    {
        /// <summary>
        /// Builds a frame the way the client's requesters do: InitSendBuf writes modId and messageId,
        /// MessageUtils.Serialize appends the message, and DoSend puts the body's varint length in front.
        /// </summary>
        private class ItemChangeRequester : BaseRequester<ItemChangeRequester>
        {
            public byte[] Frame(int type, int idx, ItemProto item)
            {
                ByteBuf sendBuf = InitSendBuf(ItemCMD.MOD_ID, ItemCMD.S2C_INVENTORY_ITEM_CHANGED);
                SocketByteUtil.WriteInt32(sendBuf, type);
                SocketByteUtil.WriteInt32(sendBuf, idx);
                SocketByteUtil.WriteInt32(sendBuf, 1);
                MessageUtils.Serialize(item, sendBuf);

                // DoSend sends only on a connected socket; these are its framing lines.
                int dataLength = sendBuf.ReadableCount;
                int allBufLength = SocketByteUtil.GetInt32Bytes(dataLength);
                byte[] newBuf = new byte[allBufLength + dataLength];
                SocketByteUtil.WriteInt32(newBuf, dataLength, 0);
                sendBuf.GetWritedBytes(newBuf, allBufLength);
                return newBuf;
            }
        }

        /// <summary>
        /// Reads the item-change record as ItemResponser does: type, slot, op, then the ItemProto bytes.
        /// </summary>
        private class ItemChangeResponser : BaseResponser
        {
            public override int ModId => ItemCMD.MOD_ID;
            public int Type, Idx, Op;
            public ItemProto Item;

            protected override void OnInit()
            {
                handlers.Add(ItemCMD.S2C_INVENTORY_ITEM_CHANGED, buf =>
                {
                    Type = SocketByteUtil.ReadInt32(buf);
                    Idx = SocketByteUtil.ReadInt32(buf);
                    Op = SocketByteUtil.ReadInt32(buf);
                    Item = ItemProto.Parser.ParseFrom(SocketByteUtil.ReadBytes(buf));
                });
            }
        }

        /// <summary>
        /// The receiving half of SocketWorker without the network: received chunks go into receiveBuf,
        /// the decoder cuts whole frames, and the worker's queues hand them to the responders.
        /// </summary>
        private class LoopbackWorker : BaseSocketWorker
        {
            public void Deliver(byte[] chunk, int length)
            {
                receiveBuf.WriteBytes(chunk, length);
                if (Decoder == null)
                {
                    Decoder = new DefaultSocketDecoder();
                }
                byte[] bytes;
                while ((bytes = Decoder.Decode(receiveBuf)) != null)
                {
                    HandleReceiveQueue(bytes);
                }
                DistributionProto();
            }
        }

        [Fact]
        public void ItemProtoRoundTripsThroughTheSocketFraming()
        {
            var sent = new ItemProto { Id = 30012, Count = 3, Bound = true };
            sent.Poker = new PokerProto { Strengthen = 5, Exp = 1200, QualityAttr = new AttrsProto(), IsLocked = true };
            sent.Poker.QualityAttr.Type.Add(new[] { 2, 4, 300 });
            sent.Poker.QualityAttr.Value.Add(new BigIntProto { A = 1234567890123L, B = 2 });
            sent.Poker.QualityAttr.Value.Add(new BigIntProto { A = -5 });
            sent.Poker.QualityAttr.Value.Add(new BigIntProto());
            sent.Equip = new EquipProto { QhLevel = 9, CompounderName = "铸造者", CompounderID = new HeroIDProto { PlatformID = 1, ServerID = 20, HeroID = 777 } };
            sent.Equip.EffectId.Add(new[] { 11, 12 });

            byte[] frame = new ItemChangeRequester().Frame(1, 7, sent);

            var responser = new ItemChangeResponser();
            responser.Initialize();
            var worker = new LoopbackWorker();
            Assert.True(worker.AddResponser(responser));

            // The frame arrives in two pieces: the decoder waits for the rest before anything is handed on.
            int first = 3;
            byte[] tail = new byte[frame.Length - first];
            System.Array.Copy(frame, first, tail, 0, tail.Length);
            worker.Deliver(frame, first);
            Assert.Null(responser.Item);
            worker.Deliver(tail, tail.Length);

            Assert.Equal(1, responser.Type);
            Assert.Equal(7, responser.Idx);
            Assert.Equal(1, responser.Op);
            ItemProto got = responser.Item;
            Assert.NotNull(got);
            Assert.Equal(30012, got.Id);
            Assert.Equal(3, got.Count);
            Assert.True(got.Bound);
            Assert.Equal(5, got.Poker.Strengthen);
            Assert.Equal(1200, got.Poker.Exp);
            Assert.True(got.Poker.IsLocked);
            Assert.Equal(new[] { 2, 4, 300 }, got.Poker.QualityAttr.Type);
            Assert.Equal(3, got.Poker.QualityAttr.Value.Count);
            Assert.Equal(1234567890123L, got.Poker.QualityAttr.Value[0].A);
            Assert.Equal(2, got.Poker.QualityAttr.Value[0].B);
            Assert.Equal(-5L, got.Poker.QualityAttr.Value[1].A);
            Assert.Equal(0L, got.Poker.QualityAttr.Value[2].A);
            Assert.Equal(9, got.Equip.QhLevel);
            Assert.Equal("铸造者", got.Equip.CompounderName);
            Assert.Equal(777, got.Equip.CompounderID.HeroID);
            Assert.Equal(20, got.Equip.CompounderID.ServerID);
            Assert.Equal(new[] { 11, 12 }, got.Equip.EffectId);
            Assert.Null(got.WeaponSoul);
        }
    }
}
