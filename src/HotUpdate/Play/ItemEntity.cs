/*
 * Holds one item as the UI sees it: config record, count, binding flag, optional server protos and
 * derived equipment-wash figures. The constructors cover preview items built only from an id,
 * items built from a server ItemProto, and currency entries. Each constructor resolves the config
 * record and item type. Only the ItemProto path also counts wash stars from the equip proto.
 * CopyFrom duplicates an entity and gives the weapon-soul and immortal-stone protos fresh objects.
 * The logic-data properties read straight through itemBaseDB.
 */
using AOT;
using Google.Protobuf.Collections;
using Proto;
using UnityEngine;

namespace HotUpdate.Play
{
    [System.Serializable]
    public class ItemEntity : IResItemData
    {
        public int itemId;
        /// <summary>
        /// Slot index inside a bag. No constructor here sets it; CopyFrom carries it over.
        /// </summary>
        public int idx;
        /// <summary>
        /// 货币数量使用long 否则太大显示的时候会异常
        /// </summary>
        public long count;
        /// <summary>
        /// 物品绑定情况
        /// </summary> 
        public bool Bound;
        /// <summary>
        /// 是否是预览物品 
        /// 存在邮件预览物品
        /// </summary>
        public bool isPreShow;
        public StashType stashType; 
        public ItemType itemType;
        
        /// <summary>
        /// Stays null when the config lookup fails in the id or ItemProto constructors. isEmpty
        /// reports that case. iconPath, quality, itemName and typeName dereference it and so need
        /// it set.
        /// </summary>
        public ItemBaseDB itemBaseDB;
        public Proto.EquipProto equipClientProto;
        public Proto.ItemProto itemProto;
        public Proto.WeaponSoulProto weaponSpiritProto;
        public Proto.ImmortalStoneProto ImmortalStoneProto;
        /// <summary>
        /// 自定义参数:显示其他逻辑
        /// </summary>
        public object customParam;

        /// <summary>
        /// 是否是套装装备
        /// </summary>
        public bool IsEquipGroup =>(itemType == ItemType.Equip && (itemBaseDB as AwakenEquipDB).suitId > 0);
        
        /// <summary>
        /// 装备洗炼属性星数
        /// </summary>
        public int equipStars { get; set; }
        /// <summary>
        /// 装备洗炼属性上限总数
        /// </summary>
        public int equipStarsLimit { get; set; }
        /// <summary>
        /// 基础战力
        /// </summary>
        public long BasicPower { get; set; }
        /// <summary>
        /// 装备洗练后战力
        /// </summary>
        public long TotalPower { get; set; }
        
        /// <summary>
        /// Leaves itemBaseDB and every proto null. CopyFrom uses it and then fills the fields
        /// itself.
        /// </summary>
        public ItemEntity()
        {
            equipStars = 0;
            equipStarsLimit = 0;
            stashType = StashType.Showed;
        }

        /// <summary>
        /// 伪数据物品新增接口 不会同步到后端
        /// </summary>
        public ItemEntity(int id, int cou = 0, bool isManufactureEquip = false)
        {
            // Marks the entity as a preview before anything else. If the config is missing, the
            // item becomes CommonItem without logging, unlike the ItemProto constructor.
            isPreShow = true;
            itemId = id;
            count = cou;
            equipStars = 0;
            stashType = StashType.Showed;
            itemBaseDB = BagData.Ins.GetItemBaseDB(itemId);
            if (itemBaseDB == null)
            {
                itemType = ItemType.CommonItem;
                return;
            }
            itemType = itemBaseDB.itemType;
        }

        /// <summary>
        /// 设置物品新增接口
        /// </summary> 
        public ItemEntity(Proto.ItemProto itemClientProto, bool _isPreShow = false)
        {
            isPreShow = _isPreShow;
            itemProto = itemClientProto;
            itemId = itemClientProto.Id;
            count = itemClientProto.Count;
            Bound = itemClientProto.Bound;
            equipStars = 0;
            equipStarsLimit = 0;
            stashType = StashType.Showed;
            itemBaseDB = BagData.Ins.GetItemBaseDB(itemId);

            // Returning here leaves equipClientProto, weaponSpiritProto and ImmortalStoneProto
            // null even when the proto carries them.
            if (itemBaseDB == null)
            {
                itemType = ItemType.CommonItem;
                LogUtil.LogError(string.Format("该物品配置找不到：{0}", itemId));
                return;
            }
            itemType = itemBaseDB.itemType;
            equipClientProto = itemClientProto.Equip;
            //可装备才获取
            if (equipClientProto != null && equipClientProto.QualityAttr != null)
            {
                // The limit is the number of wash attributes on the equipment. Each attribute
                // whose AttrColorShow rank is 4 or more adds one star. For example, three
                // attributes ranked 2, 4 and 5 give equipStarsLimit 3 and equipStars 2. Value[i]
                // is read with the same index as Type[i], so the two lists must line up.
                equipStarsLimit = equipClientProto.QualityAttr.Type.Count;
                var attrDbId = UIConfigure.GetAttrDbId((itemBaseDB as AwakenEquipDB).type, (itemBaseDB as AwakenEquipDB).jieLevel);
                var dict = UIDataHelper.GetRareRankDict(equipClientProto.QualityAttr, attrDbId);
                for (int i = 0, ct = equipClientProto.QualityAttr.Type.Count; i < ct; i++)
                {
                    // attrDbId is reused here to hold each attribute's rank, after its first value
                    // has been used to build dict.
                    attrDbId = AttrUtils.AttrColorShow(equipClientProto.QualityAttr.Type[i],
                        new BigInt(equipClientProto.QualityAttr.Value[i]),
                        dict);
                    if (attrDbId >= 4)
                        equipStars++;
                }
            }
            weaponSpiritProto = itemClientProto.WeaponSoul;
            ImmortalStoneProto = itemClientProto.ImmortalStone;
        }

        /// <summary>
        /// 货币构造实例ID为货币类型
        /// </summary> 
        public ItemEntity(CurrencyType currencyType, long count = 0)
        {
            itemBaseDB = new ItemBaseDB();
            // The empty ItemBaseDB from the line above is replaced at once by the CurrencyDB
            // lookup. The currency enum value then serves as itemId and subType.
            itemBaseDB = DB.Get<CurrencyDB>((int)currencyType);
            itemBaseDB.subType = (int)currencyType;
            this.count = count;
            itemId = (int)currencyType;
            itemType = ItemType.Currency;
            stashType = StashType.Showed;
        }
        
        /// <summary>
        /// 装备数据是否为空
        /// </summary>
        /// <returns></returns>
        public bool IsEquipProNullOrEmpty()
        {
            // True when there is no equip proto, or when it has no wash attributes, strengthen
            // level 0, no compounder ID and no compounder name.
            return equipClientProto == null
                || (equipClientProto.QualityAttr == null && equipClientProto.QhLevel == 0
                    && equipClientProto.CompounderID == null && string.IsNullOrEmpty(equipClientProto.CompounderName)); 
        }

        public override int GetHashCode()
        {
            // Keeps the reference-based hash from object, since Equals is not overridden here.
            return base.GetHashCode();
        }

        /// <summary>
        /// Most fields are copied by reference, including itemProto, itemBaseDB, equipClientProto
        /// and customParam. isPreShow is not copied, so the copy is always false for it.
        /// </summary>
        public ItemEntity CopyFrom()
        {
            ItemEntity item = new ItemEntity();
            item.idx = idx;
            item.itemId = itemId;
            item.Bound = Bound;
            item.count = count;
            item.stashType = stashType;
            item.itemType = itemType;
            item.itemProto = itemProto;
            item.itemBaseDB = itemBaseDB;
            item.equipClientProto = equipClientProto;
            item.ImmortalStoneProto = ImmortalStoneProto;
            if (weaponSpiritProto != null)
            {
                item.weaponSpiritProto = new ();
                item.weaponSpiritProto.ActorId = weaponSpiritProto.ActorId;
                item.weaponSpiritProto.IsOperated = weaponSpiritProto.IsOperated;
                item.weaponSpiritProto.Level = weaponSpiritProto.Level;
                item.weaponSpiritProto.Star = weaponSpiritProto.Star;
            }
            // This replaces the reference assigned a few lines earlier with a new proto holding
            // QhLevel and QualityAttr. QualityAttr itself is still shared with the source.
            if (ImmortalStoneProto != null)
            {
                item.ImmortalStoneProto = new ();
                item.ImmortalStoneProto.QhLevel = ImmortalStoneProto.QhLevel;
                item.ImmortalStoneProto.QualityAttr = ImmortalStoneProto.QualityAttr;
            }

            item.equipStars = equipStars;
            item.equipStarsLimit = equipStarsLimit;
            item.BasicPower = BasicPower;
            item.TotalPower = TotalPower;
            item.customParam = customParam;
            return item;
        }

        #region 逻辑数据
        public string iconPath => UIAssetDefine.AtLoadItem + itemBaseDB.icon;

        public int quality => itemBaseDB.quality;

        public string itemName => Lang.Ins.DBGet(itemBaseDB.name);

        public string typeName => UIConfigure.GetItemTypeDes(itemBaseDB.itemType);

        public bool isEmpty => itemBaseDB == null;

        /// <summary>
        /// 物品战力
        /// </summary>
        public long power => 0;  
        /// <summary>
        /// Fixed at -1 for every item, just as power is fixed at 0.
        /// </summary>
        public int star => -1; 
        #endregion
        /// <summary>
        /// Narrows the long count for IResItemData. Counts beyond the int range do not survive the
        /// cast.
        /// </summary>
        int IResItemData.count => (int)count; 
        int IResItemData.itemId => itemId;
    }
}
