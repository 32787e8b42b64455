/*
 * Registers the system with id 150 and, having no tables to load, calls OnInitialize right after
 * InitSystem and again from OnInitSystem.
 */
namespace HotUpdate.Play
{
    public class AssistActorModule : SystemSingleton<AssistActorModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            systemId = 150;
            InitSystem();

            // 这个系统不需要DB， 初始化数据
            OnInitialize();
        }

        public override void Clean()
        {
            RemoveEventOnSystemFunctionOpen();
            base.Clean();
        }

        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            OnInitialize();
        }
    }
}
