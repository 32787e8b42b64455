/*
 * Describes one item of the ImmortalStone kind. The constructor sets itemType, and Read fills the
 * inherited item fields and this class's own fields from a ByteBuf in one fixed order, then
 * returns id. FJ_PRIZE_item is a string list stored with a count in front, and it stays null when
 * that count is not positive.
 */
namespace HotUpdate.Play
{
    public class ImmortalStoneDB : ItemBaseDB
    {
        public ImmortalStoneDB() { itemType = ItemType.ImmortalStone; }
        public int showId { get; set; }
        public int type { get; set; }
        public int jieLevel { get; set; }
        public string describe { get; set; }
        public int getTips { get; set; }
        public int isAutoEquip { get; set; }
        public string[] FJ_PRIZE_item { get; set; }
        public string qualityAttrGroup { get; set; }
        public string gradeStr { get; set; }

        /// <summary>
        /// This layout puts showId right after id and type between maxCount and label. Each line
        /// must match this table's order, not that of other item tables.
        /// </summary>
        public override int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            showId = buf.ReadInt();
            name = buf.ReadUTFString();
            isShowToBag = buf.ReadInt();
            maxCount = buf.ReadInt();
            type = buf.ReadInt();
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
            getTips = buf.ReadInt();
            sourceDescribe = buf.ReadUTFString();
            sellPrice = buf.ReadInt();
            discardable = buf.ReadInt();
            isSellable = buf.ReadByte() == 0 ? false : true;
            chatShow = buf.ReadInt();
            depot = buf.ReadInt();
            putToShareStashBound = buf.ReadInt();
            superAward = buf.ReadInt();
            isAutoEquip = buf.ReadInt();
            isShowPopRollTip = buf.ReadInt();
            // A short count gives how many strings follow. A count of 0 or less skips the loop and
            // leaves FJ_PRIZE_item null rather than an empty array.
            short length = buf.ReadShort();
            if (length > 0)
            {
                FJ_PRIZE_item = new string[length];
                for (int i = 0; i < length; i++)
                {
                    FJ_PRIZE_item[i] = buf.ReadUTFString();
                }
            }

            // These two strings come after the list, so a wrong count would misread both of them.
            qualityAttrGroup = buf.ReadUTFString();
            gradeStr = buf.ReadUTFString();
            return id;
        }
    }
}
