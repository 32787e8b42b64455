/*
 * Message codes for module 48. Requests 0 to 6 each have an ERR and an OK reply, except GET_ALL,
 * which has only OK. S2C code 1 is a broadcast with no paired request.
 */
namespace HotUpdate.Play
{
    public static class ActorEquipCMD
    {
        public const int MOD_ID = 48;

        public const int C2S_ACTOR_EQUIP_GET_ALL = 0;
        public const int S2C_ACTOR_EQUIP_GET_ALL_OK = 0;
        public const int S2C_ACTOR_EQUIP_ACTIVE_BROADCAST = 1;
        public const int C2S_ACTOR_EQUIP_UPGRADE = 1;
        public const int S2C_ACTOR_EQUIP_UPGRADE_ERR = 2;
        /// <summary>
        /// This OK reply answers C2S_ACTOR_EQUIP_UPGRADE even though its name adds LEVEL. Code that
        /// matches names by pattern will not pair the two.
        /// </summary>
        public const int S2C_ACTOR_EQUIP_LEVEL_UPGRADE_OK = 3;
        public const int C2S_ACTOR_EQUIP_STRENGTH = 2;
        public const int S2C_ACTOR_EQUIP_STRENGTH_ERR = 4;
        public const int S2C_ACTOR_EQUIP_STRENGTH_OK = 5;
        public const int C2S_ACTOR_EQUIP_COMPOSE = 3;
        public const int S2C_ACTOR_EQUIP_COMPOSE_ERR = 6;
        public const int S2C_ACTOR_EQUIP_COMPOSE_OK = 7;
        public const int C2S_ACTOR_EQUIP_PUT_ON = 4;
        public const int S2C_ACTOR_EQUIP_PUT_ON_ERR = 8;
        public const int S2C_ACTOR_EQUIP_PUT_ON_OK = 9;
        public const int C2S_ACTOR_EQUIP_TAKE_OFF = 5;
        public const int S2C_ACTOR_EQUIP_TAKE_OFF_ERR = 10;
        public const int S2C_ACTOR_EQUIP_TAKE_OFF_OK = 11;
        public const int C2S_ACTOR_EQUIP_UPGRADE_QUICK = 6;
        public const int S2C_ACTOR_EQUIP_UPGRADE_QUICK_ERR = 12;
        public const int S2C_ACTOR_EQUIP_UPGRADE_QUICK_OK = 13;
    }
}
