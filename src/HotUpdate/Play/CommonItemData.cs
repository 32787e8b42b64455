/*
 * Item id plus a count held in one of three widths: int, long or BigInt. Readers check BigNum
 * first, then LongNum, then IntNum. The item's config row is fetched from BagData on first use and
 * cached until Id changes. The + and * operators return new copies and leave their operands
 * unchanged.
 */
namespace HotUpdate.Play
{
    public class CommonItemData
    {
        private int id;

        public int Id
        {
            get { return id; }
            // Changing the id drops the cached config so the next read fetches the new item's row.
            set { id = value; itemBaseDB = null; }
        }

        public int IntNum { get; set; }
        public long LongNum { get; set; }
        public BigInt BigNum { get; set; }

        public bool IsCurrency { get { return ManagedSingleton<BagData>.Ins.IsCurrency(id); } }

        public bool IsReceived { get; set; }

        private ItemBaseDB itemBaseDB;
        public ItemBaseDB ItemBaseDB
        {
            get
            {
                if (itemBaseDB == null)
                {
                    itemBaseDB = ManagedSingleton<BagData>.Ins.GetItemBaseDB(Id);
                }
                return itemBaseDB;
            }
        }
        
        /// <summary>
        /// Only equip items and pet items have a level, read from the EquipDB or PetDB row they
        /// link to. Any other type, or an id with no config, gives an empty string.
        /// </summary>
        public string JieLevel
        {
            get
            {
                if (ItemBaseDB == null)
                {
                    return string.Empty;
                }
                if (ItemBaseDB.itemType == ItemType.AddEquipItem)
                {
                    return DB.Get<EquipDB>((ItemBaseDB as AddEquipItemDB).equipId).jieLevel;
                }

                if (ItemBaseDB.itemType == ItemType.PetItem)
                {
                    return DB.Get<PetDB>((ItemBaseDB as PetUpgradeItemDB).petId).jieLevel;
                }
                return string.Empty;
            }
        }
        /// <returns></returns>
        public string GetNumStr()
        {
            // A non-null BigNum wins even when it is zero. With BigNum null, LongNum 0 and IntNum
            // 5, the IntNum 5 is formatted.
            if (BigNum != null)
            {
                return ManagedSingleton<BagData>.Ins.GetItemValueStr(id, BigNum);
            }
            else if (LongNum != 0)
            {
                return ManagedSingleton<BagData>.Ins.GetItemValueStr(id, LongNum);
            }
            else
            {
                return ManagedSingleton<BagData>.Ins.GetItemValueStr(id, IntNum);
            }
        }
        /// <returns></returns>
        public long GetNum()
        {
            if (BigNum != null)
            {
                return BigNum.ToLong();
            }
            else if (LongNum > 0)
            {
                return LongNum;
            }
            else
            {
                return IntNum;
            }
        }

        public CommonItemData() { }
        public CommonItemData(int id, bool isReceived = false)
        {
            Id = id;
            IsReceived = isReceived;
        }
        public CommonItemData(int id, int count, bool isReceived = false)
        {
            Id = id;
            IntNum = count;
            IsReceived = isReceived;
        }
        public CommonItemData(int id, long count, bool isReceived = false)
        {
            Id = id;
            LongNum = count;
            IsReceived = isReceived;
        }
        public CommonItemData(int id, BigInt count, bool isReceived = false)
        {
            Id = id;
            BigNum = count;
            IsReceived = isReceived;
        }
        /// <summary>
        /// Copies every field, but BigNum is a reference type, so the copy shares the same BigInt
        /// object.
        /// </summary>
        public CommonItemData(CommonItemData data)
        {
            Id = data.Id;
            IntNum = data.IntNum;
            LongNum = data.LongNum;
            BigNum = data.BigNum;
            IsReceived = data.IsReceived;
        }

        #region
        /// <summary>
        /// If the ids or the currency flags differ, the result is an unchanged copy of p1.
        /// Otherwise each width is summed. BigNum is added only when both sides have one, so a null
        /// BigNum plus 10 stays null.
        /// </summary>
        public static CommonItemData operator +(CommonItemData p1, CommonItemData p2)
        {
            CommonItemData result = new CommonItemData(p1);
            if (p1.Id != p2.Id || p1.IsCurrency != p2.IsCurrency)
            {
                return result;
            }
            else
            {
                result.IntNum += p2.IntNum;
                result.LongNum += p2.LongNum;
                if (result.BigNum != null && p2.BigNum != null)
                {
                    result.BigNum += p2.BigNum;
                }
                return result;
            }
        }
        /// <summary>
        /// Scales all three widths, so IntNum 3 times 4 gives 12. A null BigNum stays null.
        /// </summary>
        public static CommonItemData operator *(CommonItemData p1, int n)
        {
            CommonItemData result = new CommonItemData(p1);
            result.IntNum *= n;
            result.LongNum *= n;
            if(result.BigNum != null)
            {
                result.BigNum *= n;
            }
            return result;
        }
        #endregion
    }
}
