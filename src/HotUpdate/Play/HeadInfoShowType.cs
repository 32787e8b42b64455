/*
 * Enum of three head-info display modes, valued 0, 1 and 2 in declaration order.
 */
namespace HotUpdate.Play
{
    public enum HeadInfoShowType
    {
        Normal,
        Forever,//永久
        ForeverNot,//永久隐藏
    }
}
