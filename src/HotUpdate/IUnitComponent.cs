namespace HotUpdate
{
    /// <summary>
    /// 单位组件
    /// </summary>
    public interface IUnitComponent
    {
        /// <summary>
        /// Init is called with the unit this component belongs to.
        /// </summary>
        UnitBase Unit { get; }
        /// <param name="unit">此组件依附的单位</param>
        void Init(UnitBase unit);

        /// <summary>
        /// Returns a bool whose meaning is set by the implementation.
        /// </summary>
        bool Release();
    }
}
