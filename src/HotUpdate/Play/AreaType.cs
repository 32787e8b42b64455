/*
 * Two area kinds: the main area is 0 and the pop area is 1.
 */
namespace HotUpdate.Play
{
    public enum AreaType
    {
        MainArea = 0,   //主区域
        PopArea = 1,    //弹出区域
    }
}
