/*
 * Module 8 codes: S2C 0 comes before any request, so REACH_POINT (C2S 0) is answered at S2C 1.
 * SUBMIT and ESCORT_POS_GET take the ERR and OK pairs 2 and 3, and 4 and 5, and S2C 6 and 7 follow
 * no request.
 */
namespace HotUpdate.Play
{
    public static class TaskCMD
    {
        public const int MOD_ID = 8;
        public const int S2C_TASK_PROGRESS = 0;
        public const int C2S_TASK_REACH_POINT = 0;
        public const int S2C_TASK_REACH_POINT_OK = 1;
        public const int C2S_TASK_SUBMIT = 1;
        public const int S2C_TASK_SUBMIT_ERR = 2;
        public const int S2C_TASK_SUBMIT_OK = 3;
        public const int C2S_TASK_ESCORT_POS_GET = 2;
        public const int S2C_TASK_ESCORT_POS_GET_ERR = 4;
        public const int S2C_TASK_ESCORT_POS_GET_OK = 5;
        public const int S2C_DUNGEON_TASK_NEW = 6;
        public const int S2C_DUNGEON_TASK_PROGRESS = 7;
    }
}
