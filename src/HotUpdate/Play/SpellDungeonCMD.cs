/*
 * Module 54 codes, numbered like the silver dungeon module (C2S 0 to 2 and S2C 0 to 4, in the same
 * order), plus one extra S2C code, 5.
 */
namespace HotUpdate.Play
{
    public static class SpellDungeonCMD
    {
        public const int MOD_ID = 54;
        public const int C2S_SPELL_DUNGEON_GET = 0;
        public const int S2C_SPELL_DUNGEON_GET_OK = 0;
        public const int C2S_SPELL_DUNGEON_ENTER = 1;
        public const int S2C_SPELL_DUNGEON_ENTER_ERR = 1;
        public const int C2S_SPELL_DUNGEON_SWEEP = 2;
        public const int S2C_SPELL_DUNGEON_SWEEP_ERR = 2;
        public const int S2C_SPELL_DUNGEON_SWEEP_OK = 3;
        public const int S2C_SPELL_DUNGEON_END = 4;
        public const int S2C_SPELL_DUNGEON_ADVERTISEMENT_UPDATE = 5;
    }
}
