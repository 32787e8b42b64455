/*
 * Module 10 spell codes: C2S runs 0 to 4 and S2C runs 0 to 10. S2C_SPELL_ERR takes S2C 0 ahead of
 * any reply, so the GET reply is 1, unlike modules where GET and GET_OK share 0.
 */
namespace HotUpdate.Play
{
    public static class SpellCMD
    {
        public const int MOD_ID = 10;
        public const int S2C_SPELL_ERR = 0;
        public const int C2S_SPELL_GET = 0;
        public const int S2C_SPELL_GET_OK = 1;
        public const int S2C_SPELL_POINT_CHANGED = 2;
        public const int C2S_SPELL_ACTIVATE_OR_UPGRADE = 1;
        public const int S2C_SPELL_ACTIVATE_OR_UPGRADE_OK = 3;
        public const int C2S_SPELL_RESET = 2;
        public const int S2C_SPELL_RESET_OK = 4;
        public const int C2S_SPELL_CAST = 3;
        public const int S2C_SPELL_CAST_ERR = 5;
        public const int S2C_SPELL_CAST_OK = 6;
        public const int C2S_SPELL_CAST_INTERRUPT = 4;
        public const int S2C_SPELL_CAST_INTERRUPTED = 7;
        /// <summary>
        /// S2C 2 and 8 to 10 follow no listed request.
        /// </summary>
        public const int S2C_SPELL_CD_REFRESHED = 8;
        public const int S2C_ANGRY_CHANGED = 9;
        public const int S2C_SPELL_UPGRADE_BROADCAST = 10;
    }
}
