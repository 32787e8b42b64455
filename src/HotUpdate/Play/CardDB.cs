/*
 * An ItemBaseDB subclass tagged ItemType.Card that reads card-specific fields first and the shared
 * item fields afterwards, all from one ByteBuf. The layout opens with pokerName and the attribute
 * pool and only then reads name and the other base fields. So the order differs from the other
 * item subclasses and cannot be reused for them.
 */
using HotUpdate.Play;
using UnityEngine;

namespace HotUpdate.Play
{
    public class CardDB : ItemBaseDB
    {
        public CardDB()
        {
            itemType = ItemType.Card;
        }

        public string pokerName
        {
            get;
            set;
        }

        public int actorQuality
        {
            get;
            set;
        }

        public int group
        {
            get;
            set;
        }

        public int suitType
        {
            get;
            set;
        }

        public int isMaterial
        {
            get;
            set;
        }

        public int randomCount
        {
            get;
            set;
        }

        public string[] attrPool
        {
            get;
            set;
        }


        public override int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            pokerName = buf.ReadUTFString();
            actorQuality = buf.ReadInt();
            group = buf.ReadInt();
            suitType = buf.ReadInt();
            randomCount = buf.ReadInt();
            // isShowToBag, a base field, sits among the card fields here, before isMaterial.
            isShowToBag = buf.ReadInt();
            isMaterial = buf.ReadInt();

            //attrPool
            short attrPoolCount = buf.ReadShort();
            // A non-positive count leaves attrPool null. Reading continues with name either way.
            if (attrPoolCount > 0)
            {
                attrPool = new string[attrPoolCount];
                for (int i = 0; i < attrPoolCount; i++)
                {
                    attrPool[i] = buf.ReadUTFString();
                }
            }

            name = buf.ReadUTFString();
            maxCount = buf.ReadInt();
            label = buf.ReadInt();
            quality = buf.ReadInt();
            icon = buf.ReadUTFString();
            middleIcon = buf.ReadUTFString();
            shopIcon = buf.ReadUTFString();
            dropModel = buf.ReadInt();
            useDescribe = buf.ReadUTFString();
            flyTargetType = buf.ReadInt();
            sourceDescribe = buf.ReadUTFString();
            available = buf.ReadInt();
            jumpWay = buf.ReadInt();
            jumpParam = buf.ReadUTFString();
            sellPrice = buf.ReadInt();
            discardable = buf.ReadInt();
            // Two one-byte flags in a row, directUse then isSellable, each true for any non-zero
            // byte.
            directUse = buf.ReadByte() != 0;
            isSellable = buf.ReadByte() != 0;
            chatShow = buf.ReadInt();
            depot = buf.ReadInt();
            putToShareStashBound = buf.ReadInt();
            specialTips = buf.ReadInt();
            system = buf.ReadInt();
            isShowPopRollTip = buf.ReadInt();
            // Final value of the row, read as a string.
            commodityId = buf.ReadUTFString();
            return id;
        }
    }
}
