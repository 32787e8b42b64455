/*
 * Registers the guild system under systemId 70, set before InitSystem is called. OnInitSystem
 * initializes GuildInfoData and then calls OnInitialize. Clean removes the function-open listener
 * before base cleanup.
 */
namespace HotUpdate.Play
{
  /// <summary>
  /// 家族系统模块
  /// </summary>
  public class GuildInfoModule : SystemSingleton<GuildInfoModule>
  {
    /// <summary>
    /// 初始化
    /// </summary>
    public override void Initialize()
    {
      base.Initialize();
      systemId = 70;
      //必须调用
      InitSystem();
    }
    /// <summary>
    /// 清理
    /// </summary>
    public override void Clean()
    {
      RemoveEventOnSystemFunctionOpen();
      base.Clean();
    }

    protected override void OnInitSystem()
    {
      base.OnInitSystem();
      //初始化数据
      ManagedSingleton<GuildInfoData>.Ins.Initialize();
      //监听自己系统相关事件
      OnInitialize();
    }
  }
}
