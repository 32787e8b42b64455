/*
 * Sets up the role-base system. Initialize runs through InitSystem to OnInitSystem, which
 * registers the cosmetic, VIP and title socket responders, initializes the five data singletons
 * and then initializes the three requesters.
 */
using HotUpdate.Event;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class RoleBaseModule : SystemSingleton<RoleBaseModule>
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
        protected override void InitSystem()
        {
            OnInitSystem();
        }

        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            SocketModule.Ins.AddResponser<CosmeticResponser>();
            SocketModule.Ins.AddResponser<VipResponser>();
            SocketModule.Ins.AddResponser<TitleResponser>();

            // The data singletons are initialized before the requesters, and PhotoFrameData builds
            // its HD nodes during this step.
            RoleTitleData.Ins.Initialize();
            RoleBaseData.Ins.Initialize();
            RoleTeQuanData.Ins.Initialize();
            PhotoFrameData.Ins.Initialize();
            VipData.Ins.Initialize();

            TitleRequester.Ins.Initialize();
            CosmeticRequester.Ins.Initialize();
            VipRequester.Ins.Initialize();
        }
    }
}
