/*
 * Gives dungeon replies the names the dungeon responser switches on. Several of them share their
 * DungeonCMD constant with names in PALCARD_SOCKET, so two names can yield one number.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// Dungeon reply ids (DungeonCMD) under the names the dungeon responser uses.
    /// </summary>
    public static class ProtoTypeDungeon
    {
        public const int Proto_LeaveDungeonErr = DungeonCMD.S2C_LEAVE_DUNGEON_ERR;
        public const int Proto_DungeonTimeLimit = DungeonCMD.S2C_DUNGEON_TIME_LIMIT;
        public const int Proto_DungeonFinished = DungeonCMD.S2C_DUNGEON_FINISHED;
        /// <summary>
        /// Prtoto_DungeonEnterResp takes S2C_DUNGEON_TAKE_COST_OK, so the enter response is the
        /// cost taken reply.
        /// </summary>
        public const int Prtoto_DungeonEnterResp = DungeonCMD.S2C_DUNGEON_TAKE_COST_OK;
        public const int Prtoto_DungeonTriggers = DungeonCMD.S2C_TRIGGERS;
        public const int Prtoto_DungeonTriggerAdd = DungeonCMD.S2C_TRIGGER_ADD;
        public const int Prtoto_DungeonTriggerRemove = DungeonCMD.S2C_TRIGGER_REMOVE;
        public const int Prtoto_DungeonTriggerTouchErr = DungeonCMD.S2C_TRIGGER_TOUCH_ERR;
        public const int Prtoto_DungeonTriggerTouchOK = DungeonCMD.S2C_TRIGGER_TOUCH_OK;
        public const int Proto_MainDungeonFailBroadcast = DungeonCMD.S2C_MAIN_DUNGEON_FAIL_BROADCAST;
        /// <summary>
        /// These next, continue and daily prize ids are the same constants as PALCARD_SOCKET's
        /// DUNGEON_NEXT_ERR and the names after it, so both classes yield equal numbers.
        /// </summary>
        public const int Proto_MainDungeonNextErr = DungeonCMD.S2C_MAIN_DUNGEON_NEXT_ERR;
        public const int Proto_MainDungeonContinueErr = DungeonCMD.S2C_MAIN_DUNGEON_CONTINUE_ERR;
        public const int Proto_MainDungeonTaskChangeBroadcast = DungeonCMD.S2C_MAIN_DUNGEON_TASK_CHANGE_BROADCAST;
        public const int Proto_MainDungeonDailyPrizeGetErr = DungeonCMD.S2C_MAIN_DUNGEON_DAILY_PRIZE_GET_ERR;
        public const int Proto_MainDungeonDailyPrizeGetOK = DungeonCMD.S2C_MAIN_DUNGEON_DAILY_PRIZE_GET_OK;
        /// <summary>
        /// Proto_MainDungeonGetData is the last info reply, the same id as
        /// PALCARD_SOCKET.DUNGEON_GET_OK.
        /// </summary>
        public const int Proto_MainDungeonGetData = DungeonCMD.S2C_MAIN_DUNGEON_LAST_INFO_GET_OK;
        public const int Proto_MainDungeonRewardGetData = DungeonCMD.S2C_MAIN_DUNGEON_PRIZE_INFO_GET_OK;
        public const int Proto_MainDungeonRewardGetOk = DungeonCMD.S2C_MAIN_DUNGEON_PRIZE_GET_OK;
        /// <summary>
        /// The sweep error name takes PRIZE_SEAKILL_ERR, while the sweep ok name takes SEAKILL_OK.
        /// </summary>
        public const int Proto_DungeonSweepListErr = DungeonCMD.S2C_MAIN_DUNGEON_PRIZE_SEAKILL_ERR;
        public const int Proto_DungeonSweepListOk = DungeonCMD.S2C_MAIN_DUNGEON_SEAKILL_OK;
    }
}
