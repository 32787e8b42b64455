/*
 * Gives three system ids enum names for use where a function is named.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 按名字引用的功能（值同 SystemId）
    /// </summary>
    public enum FunctionId
    {
        Actor = SystemId.ACTOR,
        OnLineGift = SystemId.ONLINEGIFT,
        PassPrize = SystemId.PASS_PRIZE,
    }
}
