/*
 * Defines pet upgrade items as an item type of their own. The class adds petId to the base item
 * fields and reads its own column layout.
 */
namespace HotUpdate.Play
{
    public class PetUpgradeItemDB : ItemBaseDB
    {
        public int petId
        {
            get;
            set;
        }
        /// <summary>
        /// Tags every instance as ItemType.PetItem before any data is read.
        /// </summary>
        public PetUpgradeItemDB()
        {
            this.itemType = ItemType.PetItem;
        }

        /// <summary>
        /// Replaces the base reading entirely. petId comes third, right after name. isSellable and
        /// isOpenLackTips are single bytes where non-zero means true, while the other flags are
        /// read as ints.
        /// </summary>
        public override int Read(ByteBuf buf)
        {
            this.id = buf.ReadInt();
            this.name = buf.ReadUTFString();
            this.petId = buf.ReadInt();
            this.maxCount = buf.ReadInt();
            this.isShowToBag = buf.ReadInt();
            this.label = buf.ReadInt();
            this.quality = buf.ReadInt();
            this.icon = buf.ReadUTFString();
            this.middleIcon = buf.ReadUTFString();
            this.shopIcon = buf.ReadUTFString();
            this.dropModel = buf.ReadInt();
            this.useDescribe = buf.ReadUTFString();
            this.sourceDescribe = buf.ReadUTFString();
            this.available = buf.ReadInt();
            this.jumpWay = buf.ReadInt();
            this.jumpParam = buf.ReadUTFString();
            this.sellPrice = buf.ReadInt();
            this.discardable = buf.ReadInt();
            this.isSellable = buf.ReadByte() != 0;
            this.chatShow = buf.ReadInt();
            this.depot = buf.ReadInt();
            this.putToShareStashBound = buf.ReadInt();
            this.specialTips = buf.ReadInt();
            this.system = buf.ReadInt();
            this.isShowPopRollTip = buf.ReadInt();
            this.isOpenLackTips = buf.ReadByte() != 0;
            this.commodityId = buf.ReadUTFString();
            return id;
        }
}
}
