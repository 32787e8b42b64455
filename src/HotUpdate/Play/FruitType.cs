namespace HotUpdate.Play
{
    /// <summary>
    /// 一键秒杀的类型：主线或登龙塔
    /// </summary>
    public enum FruitType
    {
        Mainline = 1,
    }
}
