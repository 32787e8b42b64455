/*
 * Describes one item of the Idle kind. The constructor sets itemType, and Read fills the inherited
 * item fields plus minute and ingorePickUpTip from a ByteBuf, then returns id.
 */
namespace HotUpdate.Play
{
    public class IdleItemDB : ItemBaseDB
    {
        public IdleItemDB() { itemType = ItemType.Idle; }
        public int minute { get; set; }
        public bool ingorePickUpTip { get; set; }

        /// <summary>
        /// Overrides the base Read with this table's own layout, which mixes inherited fields with
        /// the two declared here. For example, minute sits between name and isShowToBag, so every
        /// line must keep its place.
        /// </summary>
        public override int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            name = buf.ReadUTFString();
            minute = buf.ReadInt();
            isShowToBag = buf.ReadInt();
            maxCount = buf.ReadInt();
            label = buf.ReadInt();
            quality = buf.ReadInt();
            icon = buf.ReadUTFString();
            middleIcon = buf.ReadUTFString();
            shopIcon = buf.ReadUTFString();
            dropModel = buf.ReadInt();
            useDescribe = buf.ReadUTFString();
            sourceDescribe = buf.ReadUTFString();
            available = buf.ReadInt();
            jumpWay = buf.ReadInt();
            jumpParam = buf.ReadUTFString();
            sellPrice = buf.ReadInt();
            discardable = buf.ReadInt();
            // Flag bytes map 0 to false and any other value to true.
            isSellable = buf.ReadByte() == 0 ? false : true;
            chatShow = buf.ReadInt();
            depot = buf.ReadInt();
            putToShareStashBound = buf.ReadInt();
            directUse = buf.ReadByte() == 0 ? false : true;
            ingorePickUpTip = buf.ReadByte() == 0 ? false : true;
            showNonsuchTips = buf.ReadByte() == 0 ? false : true;
            shortcut = buf.ReadInt();
            batch = buf.ReadInt();
            return id;
        }
    }
}
