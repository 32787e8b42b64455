/*
 * Initialize runs the base setup, then initializes the SettingData singleton through InitSystem
 * before calling OnInitialize.
 */
using AOT;
namespace HotUpdate.Play
{
    public class SettingModule : ManagedSingleton<SettingModule>
    { 
        public override void Initialize()
        {
            base.Initialize();
            InitSystem();
        }
        public override void Clean()
        {
            base.Clean();
        }
        private void InitSystem()
        {
            OnInitSystem();
        }
        private void OnInitSystem()
        {
            ManagedSingleton<SettingData>.Ins.Initialize();
            OnInitialize();
        }

        
    }

}
