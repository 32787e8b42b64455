/*
 * Gives scene replies the names the scene responser dispatches on. Each field copies one SceneCMD
 * constant, and as a const it can serve as a case label. Where a name here differs from its
 * SceneCMD name, the SceneCMD name decides the meaning.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// Scene reply ids (SceneCMD) under the names SceneResponser uses.
    /// </summary>
    public static class Protocol
    {
        /// <summary>
        /// ENTER_SCENE_PERPARE takes the prepare reply, which is separate from ENTER_SCENE.
        /// </summary>
        public const int ENTER_SCENE_PERPARE = SceneCMD.S2C_ENTER_SCENE_PREPARE;
        public const int ENTER_SCENE = SceneCMD.S2C_ENTER_SCENE;
        /// <summary>
        /// The add and remove view names take the object enter view and leave view ids.
        /// </summary>
        public const int ADD_SCENE_OBJ_VIEW = SceneCMD.S2C_SCENE_OBJ_ENTER_VIEW;
        public const int REMOVE_SCENE_OBJ_VIEW = SceneCMD.S2C_SCENE_OBJ_LEAVE_VIEW;
        public const int OBJECT_MOVING_PATH = SceneCMD.S2C_SCENE_OBJ_MOVING_PATH;
        public const int OBJECT_STOP_MOVING = SceneCMD.S2C_SCENE_OBJ_STOP_MOVING;
        /// <summary>
        /// SELF_MOVE_ERR takes the hero move error id.
        /// </summary>
        public const int SELF_MOVE_ERR = SceneCMD.S2C_HERO_MOVE_ERR;
        /// <summary>
        /// Teleport errors are split by kind, each with its own id: by gate, by map, general, to
        /// point and to last scene.
        /// </summary>
        public const int TELEPORT_BY_GATE_ERR = SceneCMD.S2C_TELEPORT_BY_GATE_ERR;
        public const int TELEPORT_BY_MAP_ERR = SceneCMD.S2C_TELEPORT_BY_MAP_ERR;
        public const int TELEPORT_ERR = SceneCMD.S2C_TELEPORT_ERR;
        public const int TELEPORT_IN_SCENE = SceneCMD.S2C_TELEPORT_IN_SCENE;
        public const int OBJECT_HP_CHANGE = SceneCMD.S2C_SCENE_OBJ_HP_CHANGED;
        public const int ADD_FENCE = SceneCMD.S2C_SCENE_FENCE_ADD;
        public const int REMOVE_FENCE = SceneCMD.S2C_SCENE_FENCE_REMOVE;
        public const int MONSTER_BATI_CHANGED = SceneCMD.S2C_MONSTER_BA_TI_CHANGED;
        public const int MONSTER_AI_CHANGE = SceneCMD.S2C_MONSTER_AI_STATUS_CHANGED;
        public const int OBJECT_PROVOKE = SceneCMD.S2C_OBJECT_PROVOKE;
        public const int MONSTER_TRANSFIGURATION = SceneCMD.S2C_MONSTER_TRANSFIGURATION;
        public const int MONSTER_REVIVE = SceneCMD.S2C_MONSTER_REVIVE;
        public const int TELEPORT_TO_POINT_ERR = SceneCMD.S2C_TELEPORT_TO_POINT_ERR;
        public const int TELEPORT_LAST_SCENE_ERR = SceneCMD.S2C_TELEPORT_LAST_SCENE_ERR;
        public const int WUXING_CHANGE = SceneCMD.S2C_SCENE_WUXING_CHANGE_BROADCAST;
        /// <summary>
        /// The PK mode pair is named in different orders: PKMODE_CHANGED_ERR and CHANGE_PKMODE_OK.
        /// </summary>
        public const int PKMODE_CHANGED_ERR = SceneCMD.S2C_SCENE_PK_MODE_CHANGE_ERR;
        public const int CHANGE_PKMODE_OK = SceneCMD.S2C_SCENE_PK_MODE_CHANGE_OK;
        public const int PET_AI_CHANGE = SceneCMD.S2C_PET_AI_CHANGE;
        public const int GOD_PROTECT_AI_CHANGE = SceneCMD.S2C_GOD_PROTECT_AI_CHANGE;
    }
}
