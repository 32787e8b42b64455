/*
 * Two named int constants, 82 and 83, and no other members.
 */
namespace HotUpdate.Play
{
    public static class SundryClientDefine
    {
        public const int OFFLINE_REWARD_TOTAL_HOUR = 82;
        public const int MAIN_DUNGEON_EFFECT_LIMIT = 83;
    }
}
