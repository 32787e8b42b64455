/*
 * Holds codes for inventory, item and equipment requests under module id 5. C2S codes run 0 to 22
 * and S2C codes run 0 to 50, two series numbered apart, so 4 is both C2S_ITEM_SPLIT and
 * S2C_INVENTORY_ITEM_CHANGED. Most requests take an ERR code and then an OK code. Several S2C
 * codes stand alone, such as item changed, give, auto FJ and store max broadcast.
 */
namespace HotUpdate.Play
{
    public static class ItemCMD
	{
		/// <summary>
		/// Module id 5; no other class in this document declares it.
		/// </summary>
		public const int MOD_ID = 5;
		public const int C2S_INVENTORY_GET = 0;
		public const int S2C_INVENTORY_GET_ERR = 0;
		public const int S2C_INVENTORY_GET_OK = 1;
		public const int C2S_INVENTORY_SORT = 1;
		public const int S2C_INVENTORY_SORT_ERR = 2;
		public const int S2C_INVENTORY_SORT_OK = 3;
		public const int S2C_INVENTORY_ITEM_CHANGED = 4;
		public const int C2S_INVENTORY_OR_STASH_UNLOCK = 2;
		public const int S2C_INVENTORY_OR_STASH_UNLOCK_ERR = 5;
		public const int S2C_INVENTORY_OR_STASH_UNLOCK_OK = 6;
		public const int C2S_ITEM_DISCARD = 3;
		public const int S2C_ITEM_DISCARD_ERR = 7;
		public const int S2C_ITEM_DISCARD_OK = 8;
		public const int C2S_ITEM_SPLIT = 4;
		public const int S2C_ITEM_SPLIT_ERR = 9;
		public const int S2C_ITEM_SPLIT_OK = 10;
		public const int C2S_ITEM_MOVE = 5;
		public const int S2C_ITEM_MOVE_ERR = 11;
		public const int S2C_ITEM_MOVE_OK = 12;
		public const int C2S_ITEM_USE = 6;
		public const int S2C_ITEM_USE_ERR = 13;
		public const int S2C_ITEM_USE_OK = 14;
		public const int S2C_ITEM_GIVE = 15;
		public const int C2S_ITEM_SELL = 7;
		public const int S2C_ITEM_SELL_ERR = 16;
		public const int S2C_ITEM_SELL_OK = 17;
		/// <summary>
		/// Use-values get and equips get (417) are the two requests with only an OK reply.
		/// </summary>
		public const int C2S_ITEM_USE_VALUES_GET = 8;
		public const int S2C_ITEM_USE_VALUES_GET_OK = 18;
		public const int C2S_ITEM_FJ = 9;
		public const int S2C_ITEM_FJ_ERR = 19;
		public const int S2C_ITEM_FJ_OK = 20;
		/// <summary>
		/// Auto FJ OK (21) sits right after the FJ replies and has no request of its own.
		/// </summary>
		public const int S2C_ITEM_AUTO_FJ_OK = 21;
		public const int C2S_EQUIPS_GET = 10;
		public const int S2C_EQUIPS_GET_OK = 22;
		public const int C2S_EQUIP_PUT_ON = 11;
		public const int S2C_EQUIP_PUT_ON_ERR = 23;
		public const int S2C_EQUIP_PUT_ON_OK = 24;
		public const int C2S_EQUIP_TAKE_OFF = 12;
		public const int S2C_EQUIP_TAKE_OFF_ERR = 25;
		public const int S2C_EQUIP_TAKE_OFF_OK = 26;
		public const int C2S_EQUIP_QH = 13;
		public const int S2C_EQUIP_QH_ERR = 27;
		public const int S2C_EQUIP_QH_OK = 28;
		/// <summary>
		/// QH and compound each add a BROADCAST code after OK, which moves every later reply up by
		/// one.
		/// </summary>
		public const int S2C_EQUIP_QH_BROADCAST = 29;
		public const int C2S_EQUIP_FJ = 14;
		public const int S2C_EQUIP_FJ_ERR = 30;
		public const int S2C_EQUIP_FJ_OK = 31;
		public const int C2S_COMPOUND = 15;
		public const int S2C_COMPOUND_ERR = 32;
		public const int S2C_COMPOUND_OK = 33;
		public const int S2C_COMPOUND_BROADCAST = 34;
		public const int C2S_EQUIP_WASH_LOCK = 16;
		public const int S2C_EQUIP_WASH_LOCK_ERR = 35;
		public const int S2C_EQUIP_WASH_LOCK_OK = 36;
		public const int C2S_EQUIP_WASH = 17;
		public const int S2C_EQUIP_WASH_ERR = 37;
		public const int S2C_EQUIP_WASH_OK = 38;
		/// <summary>
		/// Passive effect code 39 follows the wash replies and has no C2S partner; the total-level
		/// request at 18 then replies with 40 and 41.
		/// </summary>
		public const int S2C_COMPOUND_EQUIP_PASSIVE_EFFECT = 39;
		public const int C2S_EQUIP_ACTIVE_QH_TOTAL_LEVEL = 18;
		public const int S2C_EQUIP_ACTIVE_QH_TOTAL_LEVEL_ERR = 40;
		public const int S2C_EQUIP_ACTIVE_QH_TOTAL_LEVEL_OK = 41;
		public const int C2S_EQUIP_ACTIVE_WASH_TOTAL_STAR = 19;
		public const int S2C_EQUIP_ACTIVE_WASH_TOTAL_STAR_ERR = 42;
		public const int S2C_EQUIP_ACTIVE_WASH_TOTAL_STAR_OK = 43;
		public const int C2S_EQUIP_TARGET_ACTIVE = 20;
		public const int S2C_EQUIP_TARGET_ACTIVE_ERR = 44;
		public const int S2C_EQUIP_TARGET_ACTIVE_OK = 45;
		public const int C2S_ITEM_CHOOSE = 21;
		public const int S2C_ITEM_CHOOSE_ERR = 46;
		public const int S2C_ITEM_CHOOSE_OK = 47;
		/// <summary>
		/// Store max broadcast (48) is a standalone S2C code, which leaves 49 and 50 for furnace,
		/// the last pair. The next free values are C2S 23 and S2C 51.
		/// </summary>
		public const int S2C_ITEM_STORE_MAX_BROADCAST = 48;
		public const int C2S_ITEM_FURNACE = 22;
		public const int S2C_ITEM_FURNACE_ERR = 49;
		public const int S2C_ITEM_FURNACE_OK = 50;
	}
}
