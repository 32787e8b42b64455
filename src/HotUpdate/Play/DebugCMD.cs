/*
 * Message codes for the debug module: C2S codes run unbroken from 0 to 50 and S2C codes from 0 to
 * 11, each in declaration order. Most requests have no S2C code with their stem; those that do are
 * listed next to it, as C2S_EDITOR_MONSTER_CALL (20) with S2C_EDITOR_MONSTER_CALL_OK (5). Because
 * both directions start at 0, a value alone, such as 9, names both C2S_ADD_MONSTER and
 * S2C_CHARGE_OK.
 */
namespace HotUpdate.Play
{
public static class DebugCMD
{
	public const int MOD_ID = 1;
	/// <summary>
	/// S2C_ERR_MSG takes S2C value 0 and shares no stem with any request.
	/// </summary>
	public const int S2C_ERR_MSG = 0;
	public const int C2S_GET_CURRENT_POS = 0;
	public const int S2C_GET_CURRENT_POS_OK = 1;
	public const int C2S_GIVE_PRIZE = 1;
	public const int S2C_GIVE_PRIZE_RESULT = 2;
	public const int C2S_GIVE_ITEM = 2;
	public const int S2C_GIVE_ITEM_RESULT = 3;
	public const int C2S_GIVE_VALUE = 3;
	public const int S2C_GIVE_VALUE_RESULT = 4;
	public const int C2S_ADD_EXP = 4;
	public const int C2S_ADD_BUFF = 5;
	public const int C2S_TELEPORT = 6;
	public const int C2S_KILL = 7;
	public const int C2S_GIVE_MAIL = 8;
	public const int C2S_ADD_MONSTER = 9;
	public const int C2S_FENCE_ADD = 10;
	public const int C2S_FENCE_REMOVE = 11;
	public const int C2S_ANSWER_START = 12;
	public const int C2S_INVENTORY_CLEAR = 13;
	public const int C2S_TASK_GIVE = 14;
	public const int C2S_TASK_COMPLETE = 15;
	public const int C2S_FEI_SHENG = 16;
	public const int C2S_SAVE_HERO_DATA = 17;
	public const int C2S_ARENA_CLEAR = 18;
	public const int C2S_DEBUG_ATTRS_ADD = 19;
	public const int C2S_EDITOR_MONSTER_CALL = 20;
	public const int S2C_EDITOR_MONSTER_CALL_OK = 5;
	public const int C2S_EDITOR_MONSTER_SPELL_CAST = 21;
	public const int S2C_EDITOR_MONSTER_SPELL_CAST_OK = 6;
	public const int C2S_EDITOR_MONSTER_SPELL_SET = 22;
	public const int S2C_EDITOR_MONSTER_SPELL_SET_OK = 7;
	/// <summary>
	/// S2C_EDITOR_MONSTER_BA_TI_CHANGED (8) has no request of its own and sits among the editor
	/// replies.
	/// </summary>
	public const int S2C_EDITOR_MONSTER_BA_TI_CHANGED = 8;
	public const int C2S_CARD_MONTH_ACTIVE = 23;
	public const int C2S_CHARGE = 24;
	public const int S2C_CHARGE_OK = 9;
	public const int C2S_ARENA_3V3_CLEAR = 25;
	public const int C2S_LIVENESS_BUY = 26;
	public const int C2S_LIVENESS_ADD_EXP = 27;
	public const int C2S_ARENA_3V3_SECTION_SET = 28;
	public const int C2S_ADD_LEVEL = 29;
	public const int C2S_ADD_ANGRY = 30;
	public const int C2S_ADD_ENERGY = 31;
	/// <summary>
	/// S2C_ADD_ENERGY reuses the request's stem with no _OK suffix, taking S2C value 10.
	/// </summary>
	public const int S2C_ADD_ENERGY = 10;
	public const int C2S_ADD_ALL_PET = 32;
	public const int C2S_SALE_BUY = 33;
	public const int C2S_TALENT_ADD = 34;
	public const int C2S_ADD_SPELL_POINT = 35;
	public const int C2S_MAIN_DUNGEON_SKIP = 36;
	public const int C2S_PASS_BUY = 37;
	public const int C2S_PASS_SET_COUNT = 38;
	public const int C2S_ADD_VIP_LEVEL = 39;
	public const int C2S_SHOP_RMB_BUY = 40;
	public const int C2S_CHARGE_FIRST_BUY = 41;
	public const int C2S_DUNGEON_SKIP = 42;
	public const int C2S_SYSTEM_OPEN_DEBUG_TOGGLE = 43;
	public const int S2C_SYSTEM_OPEN_DEBUG_TOGGLE_OK = 11;
	public const int C2S_HERO_REPLACE = 44;
	public const int C2S_STORAGE_BUY = 45;
	public const int C2S_ASSIST_BUY = 46;
	public const int C2S_SAVAGE_LAND_TASK_GIVE = 47;
	public const int C2S_SAVAGE_LAND_POST_OPEN = 48;
	public const int C2S_DAILY_CHARGE_BUY = 49;
	public const int C2S_ARENA_3V3_STAR_ADD = 50;
}
}
