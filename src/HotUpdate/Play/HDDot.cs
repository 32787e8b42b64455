/*
 * Card red dot ids as int constants, so both ids work as switch case labels.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 红点编号：卡牌。卡牌系统的红点按系统编号（SystemId.CARD），总红点取在系统编号之外。
    /// </summary>
    public static class HDDot
    {
        public const int 哈迪斯红点_卡牌系统 = SystemId.CARD;
        public const int 哈迪斯红点_卡牌系统总红点 = 3191;
    }
}
