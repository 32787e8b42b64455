namespace HotUpdate
{
  /// <summary>
  /// 行为数据接口
  /// <para>数据不支持外部继承，所有继承关系的数据，直接从 BehaviorData 继承</para>
  /// </summary>
  public interface IBehaviorData
  {
    /// <summary>
    /// 数据类型
    /// </summary>
    int Type { get; }

    /// <summary>
    /// 数据状态
    /// </summary>
    int State { get; }

    /// <summary>
    /// 数据是否已经被回收
    /// </summary>
    bool Released { get; }

    /// <summary>
    /// 替换属性，目前用于动作节点
    /// <para>ACTION 节点是否可以被直接替换</para>
    /// </summary>
    bool ReplaceAble { get; }

    /// <summary>
    /// 节点被创建的回调
    /// </summary>
    void Awake();

    /// <summary>
    /// 节点被回收的回调
    /// </summary>
    void Release();
  }
}
