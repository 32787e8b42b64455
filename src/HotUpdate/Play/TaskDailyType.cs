/*
 * One member, LoginDay, pinned at 26, the same number as TaskTargetType.LOGIN_DAY_COUNT.
 */
namespace HotUpdate.Play
{
    public enum TaskDailyType
    {
        LoginDay = 26,
    }
}
