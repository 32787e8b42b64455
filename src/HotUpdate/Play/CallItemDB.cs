/*
 * An ItemBaseDB subclass tagged ItemType.Call. Its Read fills base item fields and then its own
 * calls string and count from a ByteBuf, in an order specific to this item type.
 */
using HotUpdate.Play;
using UnityEngine;

namespace HotUpdate.Play
{
    public class CallItemDB : ItemBaseDB
    {
        public CallItemDB()
        {
            itemType = ItemType.Call;
        }

        public string calls
        {
            get;
            set;
        }

        public int count
        {
            get;
            set;
        }


        public override int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            name = buf.ReadUTFString();
            isShowToBag = buf.ReadInt();
            maxCount = buf.ReadInt();
            label = buf.ReadInt();
            quality = buf.ReadInt();
            icon = buf.ReadUTFString();
            shopIcon = buf.ReadUTFString();
            dropModel = buf.ReadInt();
            useDescribe = buf.ReadUTFString();
            sourceDescribe = buf.ReadUTFString();
            available = buf.ReadInt();
            jumpWay = buf.ReadInt();
            jumpParam = buf.ReadUTFString();
            sellPrice = buf.ReadInt();
            discardable = buf.ReadInt();
            isSellable = buf.ReadByte() != 0;
            chatShow = buf.ReadInt();
            depot = buf.ReadInt();
            putToShareStashBound = buf.ReadInt();
            // directUse and showNonsuchTips are one byte each, and any non-zero value reads as
            // true.
            directUse = buf.ReadByte() != 0;
            // A byte between them is read and discarded. Dropping this read would shift
            // showNonsuchTips and every later field by one byte.
            buf.ReadByte();
            showNonsuchTips = buf.ReadByte() != 0;
            shortcut = buf.ReadInt();
            batch = buf.ReadInt();
            calls = buf.ReadUTFString();
            count = buf.ReadInt();
            return id;
        }
    }
}
