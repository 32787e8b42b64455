/*
 * Module 0, with one request and its ERR reply, both numbered 0.
 */
namespace HotUpdate.Play
{
    public static class BossDungeonCMD
    {
        public const int MOD_ID = 0;

        public const int C2S_BOSS_DUNGEON_ENTER = 0;
        public const int S2C_BOSS_DUNGEON_ENTER_ERR = 0;
    }
}
