/*
 * Each member takes its CallType value, so a cast between the two enums keeps the number.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 随机召唤的卡池类型（CallType 的另一套名字）
    /// </summary>
    public enum RandomSummonsType
    {
        RandomRune = CallType.CallRune,
        RandomRing = CallType.CallRing,
    }
}
