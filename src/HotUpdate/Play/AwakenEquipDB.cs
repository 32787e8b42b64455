/*
 * Describes an equipment item as a subclass of ItemBaseDB. The constructor tags it ItemType.Equip,
 * and the overriding Read fills both inherited and own fields from one ByteBuf. The read order
 * interleaves base and derived fields, so this layout belongs to this item type and is not shared
 * with the other ItemBaseDB subclasses.
 */
using HotUpdate.Play;
using UnityEngine;

namespace HotUpdate.Play
{
    public class AwakenEquipDB : ItemBaseDB
    {
        /// <summary>
        /// Fixes itemType at construction, so it is set before Read runs and is never taken from
        /// the buffer.
        /// </summary>
        public AwakenEquipDB()
        {
            itemType = ItemType.Equip;
        }

        public int type
        {
            get;
            set;
        }

        public int typeCopy
        {
            get;
            set;
        }

        public int jieLevel
        {
            get;
            set;
        }

        public string describe
        {
            get;
            set;
        }


        public int isAutoEquip
        {
            get;
            set;
        }

        public int suitId
        {
            get;
            set;
        }

        public string[] FJ_PRIZE_item
        {
            get;
            set;
        }

        public string qualityAttrGroup
        {
            get;
            set;
        }

        public string gradeStr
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
            type = buf.ReadInt();
            typeCopy = buf.ReadInt();
            label = buf.ReadInt();
            heroRace = buf.ReadInt();
            needLevel = buf.ReadInt();
            jieLevel = buf.ReadInt();
            quality = buf.ReadInt();
            icon = buf.ReadUTFString();
            middleIcon = buf.ReadUTFString();
            shopIcon = buf.ReadUTFString();
            dropModel = buf.ReadInt();
            flyTargetType = buf.ReadInt();
            describe = buf.ReadUTFString();
            // This int is read and discarded. The read must stay so that sourceDescribe and
            // everything after it line up with the data.
            buf.ReadInt();
            sourceDescribe = buf.ReadUTFString();
            sellPrice = buf.ReadInt();
            discardable = buf.ReadInt();
            // A single byte, where non-zero means true, unlike the int-sized flags around it.
            isSellable = buf.ReadByte() != 0;
            chatShow = buf.ReadInt();
            depot = buf.ReadInt();
            putToShareStashBound = buf.ReadInt();
            superAward = buf.ReadInt();
            isAutoEquip = buf.ReadInt();
            isShowPopRollTip = buf.ReadInt();
            suitId = buf.ReadInt();

            //FJ_PRIZE_item
            short FJ_PRIZE_itemCount = buf.ReadShort();
            // A non-positive count leaves FJ_PRIZE_item null. The two strings after it are read
            // either way.
            if (FJ_PRIZE_itemCount > 0)
            {
                FJ_PRIZE_item = new string[FJ_PRIZE_itemCount];
                for (int i = 0; i < FJ_PRIZE_itemCount; i++)
                {
                    FJ_PRIZE_item[i] = buf.ReadUTFString();
                }
            }

            qualityAttrGroup = buf.ReadUTFString();

            gradeStr = buf.ReadUTFString();

            return id;
        }
    }
}
