/*
 * Message codes for module 46. C2S codes and S2C codes each count up from 0 on their own, with the
 * S2C codes in declaration order. A request usually has an ERR and an OK reply that follow it.
 * Some S2C codes have no request paired with them: the active broadcast, the change broadcast and
 * full HP.
 */
namespace HotUpdate.Play
{
    public static class ActorCMD
    {
        public const int MOD_ID = 46;

        /// <summary>
        /// These two constants share the value 0, as do several other C2S and S2C pairs. A bare
        /// code identifies a message only together with its direction and MOD_ID.
        /// </summary>
        public const int C2S_ACTOR_GET_ALL = 0;
        public const int S2C_ACTOR_GET_ALL_OK = 0;
        public const int S2C_ACTOR_ACTIVE_BROADCAST = 1;
        public const int C2S_ACTOR_STAR_UPGRADE = 1;
        public const int S2C_ACTOR_STAR_UPGRADE_ERR = 2;
        public const int S2C_ACTOR_STAR_UPGRADE_OK = 3;
        public const int C2S_ACTOR_STAR_UPGRADE_QUICK = 2;
        public const int S2C_ACTOR_STAR_UPGRADE_QUICK_ERR = 4;
        public const int S2C_ACTOR_STAR_UPGRADE_QUICK_OK = 5;
        public const int C2S_ACTOR_TEAM_ADD_MEMBER = 3;
        public const int S2C_ACTOR_TEAM_ADD_MEMBER_ERR = 6;
        public const int S2C_ACTOR_TEAM_ADD_MEMBER_OK = 7;
        public const int C2S_ACTOR_TEAM_REMOVE_MEMBER = 4;
        public const int S2C_ACTOR_TEAM_REMOVE_MEMBER_ERR = 8;
        public const int S2C_ACTOR_TEAM_REMOVE_MEMBER_OK = 9;
        public const int C2S_ACTOR_TEAM_CHANGE = 5;
        public const int S2C_ACTOR_TEAM_CHANGE_ERR = 10;
        public const int S2C_ACTOR_TEAM_CHANGE_OK = 11;
        public const int C2S_ACTOR_CHANGE = 6;
        public const int S2C_ACTOR_CHANGE_ERR = 12;
        public const int S2C_ACTOR_CHANGE_OK = 13;
        /// <summary>
        /// This request has no ERR or OK constant of its own. The next S2C code, 14, is the change
        /// broadcast.
        /// </summary>
        public const int C2S_ACTOR_FIGHT_CHANGE = 7;
        public const int S2C_ACTOR_CHANGE_BROADCAST = 14;
        public const int C2S_ACTOR_LEADER_SET = 8;
        public const int S2C_ACTOR_LEADER_SET_ERR = 15;
        public const int S2C_ACTOR_LEADER_SET_OK = 16;
        //助战
        public const int C2S_ACTOR_ASSIST_TEAM_ADD_MEMBER = 9;
        public const int S2C_ACTOR_ASSIST_TEAM_ADD_MEMBER_ERR = 17;
        public const int S2C_ACTOR_ASSIST_TEAM_ADD_MEMBER_OK = 18;
        public const int C2S_ACTOR_ASSIST_TEAM_REMOVE_MEMBER = 10;
        public const int S2C_ACTOR_ASSIST_TEAM_REMOVE_MEMBER_ERR = 19;
        public const int S2C_ACTOR_ASSIST_TEAM_REMOVE_MEMBER_OK = 20;
        /// <summary>
        /// This is the highest S2C value, 21. The highest C2S value is 10. A new code in either
        /// direction takes the next free number in its own sequence.
        /// </summary>
        public const int S2C_ACTOR_FULL_HP = 21;
    }
}
