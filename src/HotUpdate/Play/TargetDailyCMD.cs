/*
 * Module 52 codes: C2S requests run 0 to 5 and S2C messages run 0 to 12. GET and GET_OK share 0.
 * Each later request n, from C2S 1 on, takes the S2C pair 2n-1 and 2n; for example, C2S 4
 * (LOOP_TASK_PRIZE_GET) gets ERR 7 and OK 8, and C2S 5 gets 9 and 10.
 */
namespace HotUpdate.Play
{
    public static class TargetDailyCMD
    {
        public const int MOD_ID = 52;
        public const int C2S_TARGET_DAILY_GET = 0;
        public const int S2C_TARGET_DAILY_GET_OK = 0;
        public const int C2S_TARGET_SCORE_PRIZE_GET = 1;
        public const int S2C_TARGET_SCORE_PRIZE_GET_ERR = 1;
        public const int S2C_TARGET_SCORE_PRIZE_GET_OK = 2;
        public const int C2S_TARGET_DAILY_TASK_PRIZE_GET = 2;
        public const int S2C_TARGET_DAILY_TASK_PRIZE_GET_ERR = 3;
        public const int S2C_TARGET_DAILY_TASK_PRIZE_GET_OK = 4;
        public const int C2S_TARGET_DAILY_TASK_PRIZE_ALL_GET = 3;
        public const int S2C_TARGET_DAILY_TASK_PRIZE_ALL_GET_ERR = 5;
        public const int S2C_TARGET_DAILY_TASK_PRIZE_ALL_GET_OK = 6;
        public const int C2S_TARGET_LOOP_TASK_PRIZE_GET = 4;
        public const int S2C_TARGET_LOOP_TASK_PRIZE_GET_ERR = 7;
        public const int S2C_TARGET_LOOP_TASK_PRIZE_GET_OK = 8;
        public const int C2S_TARGET_LOOP_TASK_PRIZE_ALL_GET = 5;
        public const int S2C_TARGET_LOOP_TASK_PRIZE_ALL_GET_ERR = 9;
        public const int S2C_TARGET_LOOP_TASK_PRIZE_ALL_GET_OK = 10;
        /// <summary>
        /// S2C 11 and 12 follow no request and end the module.
        /// </summary>
        public const int S2C_TARGET_DAILY_PROGRESS_CHANGE_BROADCAST = 11;
        public const int S2C_TARGET_LOOP_PROGRESS_CHANGE_BROADCAST = 12;
    }
}
