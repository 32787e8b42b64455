/*
 * Holds one payment product row, filled by Read in column order and keyed by id.
 */
namespace HotUpdate.Play
{
    public class PayDB: IDB
    {
        public int id { get; set; }

        public int type { get; set; }

        public int commodityType { get; set; }

        public string commodityName { get; set; }

        public string commodityTypeIcon { get; set;}

        public string loopName { get; set; }

        public string loopIcon { get; set; }

        public int groupId { get; set; }

        public string showIcon { get; set; }

        public string background { get; set; }

        public int platform { get; set; }

        public string qd { get; set; }

        public string subQd { get; set; }
        /// <summary>
        /// 充值额度
        /// </summary>
        public int rechargeAmount { get; set; }
        /// <summary>
        /// 充值额度UI
        /// </summary>
        public string rechargeAmountUI { get; set; }

        public int rechargeGold { get; set; }

        public int firstChargeFreeGold { get; set; }

        public string discount { get; set; }

        public int freeGold { get; set; }

        public int index { get; set; }

        /// <summary>
        /// Every field is read in declaration order. A new column has to be read at the same
        /// position it holds in the data, or every later field shifts.
        /// </summary>
        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            type = buf.ReadInt();
            commodityType = buf.ReadInt();
            commodityName = buf.ReadUTFString();
            commodityTypeIcon = buf.ReadUTFString();
            loopName = buf.ReadUTFString();
            loopIcon = buf.ReadUTFString();
            groupId = buf.ReadInt();
            showIcon = buf.ReadUTFString();
            background = buf.ReadUTFString();
            platform = buf.ReadInt();
            qd = buf.ReadUTFString();
            subQd = buf.ReadUTFString();
            // rechargeAmount is an int, and rechargeAmountUI is a separate string. Both come from
            // the data, and neither is derived from the other.
            rechargeAmount = buf.ReadInt();
            rechargeAmountUI = buf.ReadUTFString();
            rechargeGold = buf.ReadInt();
            firstChargeFreeGold = buf.ReadInt();
            // discount is kept as text and is not parsed into a number.
            discount = buf.ReadUTFString();
            freeGold = buf.ReadInt();
            index = buf.ReadInt();
            return id;
        }
    }
}
