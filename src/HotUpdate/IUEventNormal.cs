namespace HotUpdate
{
    /// <summary>
    /// 启用、禁用、销毁和每帧更新都要的对象
    /// </summary>
    public interface IUEventNormal : IUEventSimple, IUEventUpdate
    {
    }
}
