/*
 * Command codes for module 4 (MOD_ID), split into two groups by the C2S and S2C name prefixes.
 * Each group counts up from 0 without gaps: C2S runs to 11 and S2C to 29. The constants are listed
 * so that each C2S code is followed by the S2C codes named after it. Some S2C codes, such as the
 * view, fence and monster messages, have no C2S code of the same name.
 */
namespace HotUpdate.Play
{
    public static class SceneCMD
    {
        public const int MOD_ID = 4;
        /// <summary>
        /// This and C2S_ENTER_SCENE_READY are both 0 because values repeat across the two groups,
        /// so one switch cannot use constants from both groups as case labels without a
        /// duplicate-label error.
        /// </summary>
        public const int S2C_ENTER_SCENE_PREPARE = 0;
        public const int C2S_ENTER_SCENE_READY = 0;
        public const int S2C_ENTER_SCENE = 1;
        public const int C2S_UPDATE_VIEW = 1;
        public const int S2C_SCENE_OBJ_ENTER_VIEW = 2;
        public const int S2C_SCENE_OBJ_LEAVE_VIEW = 3;
        public const int S2C_SCENE_OBJ_MOVING_PATH = 4;
        public const int S2C_SCENE_OBJ_STOP_MOVING = 5;
        public const int C2S_HERO_MOVE = 2;
        public const int S2C_HERO_MOVE_ERR = 6;
        public const int C2S_HERO_STOP_MOVING = 3;
        public const int C2S_TELEPORT_BY_GATE = 4;
        public const int S2C_TELEPORT_BY_GATE_ERR = 7;
        public const int C2S_TELEPORT_BY_MAP = 5;
        public const int S2C_TELEPORT_BY_MAP_ERR = 8;
        public const int S2C_TELEPORT_ERR = 9;
        public const int S2C_TELEPORT_IN_SCENE = 10;
        public const int C2S_JUMP_BY_JUMP_POINT = 6;
        public const int S2C_JUMP_BY_JUMP_POINT_ERR = 11;
        public const int S2C_JUMP_BY_JUMP_POINT_OK = 12;
        public const int S2C_SCENE_OBJ_HP_CHANGED = 13;
        public const int C2S_SCENE_MONSTER_TRIGGER = 7;
        public const int S2C_SCENE_FENCE_ADD = 14;
        public const int S2C_SCENE_FENCE_REMOVE = 15;
        public const int S2C_MONSTER_BA_TI_CHANGED = 16;
        public const int S2C_MONSTER_AI_STATUS_CHANGED = 17;
        public const int S2C_OBJECT_PROVOKE = 18;
        public const int S2C_MONSTER_TRANSFIGURATION = 19;
        public const int S2C_MONSTER_RETREAT = 20;
        public const int S2C_MONSTER_REVIVE = 21;
        public const int C2S_TELEPORT_TO_POINT = 8;
        public const int S2C_TELEPORT_TO_POINT_ERR = 22;
        public const int C2S_TELEPORT_LAST_SCENE = 9;
        public const int S2C_TELEPORT_LAST_SCENE_ERR = 23;
        public const int C2S_TASK_DUNGEON_SCENE_ENTER = 10;
        public const int S2C_TASK_DUNGEON_ENTER_ERR = 24;
        public const int S2C_SCENE_WUXING_CHANGE_BROADCAST = 25;
        public const int C2S_SCENE_PK_MODE_CHANGE = 11;
        public const int S2C_SCENE_PK_MODE_CHANGE_ERR = 26;
        public const int S2C_SCENE_PK_MODE_CHANGE_OK = 27;
        public const int S2C_PET_AI_CHANGE = 28;
        /// <summary>
        /// S2C ends at 29 and C2S at 11, so new codes would take 30 and 12.
        /// </summary>
        public const int S2C_GOD_PROTECT_AI_CHANGE = 29;
    }
}
