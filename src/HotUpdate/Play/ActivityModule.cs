using AOT;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    /// <summary>
    /// Limited-time activities: registers the activity pushes, loads the activelimit and activeshow
    /// tables and then sets up ActivityData, which keeps each configured activity with the state
    /// the server reports.
    /// </summary>
    public class ActivityModule : SystemSingleton<ActivityModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            Singleton<SocketModule>.Ins.AddResponser<ActivityResponser>();
            LoadDB();
        }

        protected override void LoadDB()
        {
            base.LoadDB();
            LoadDB<ActivelimitDB>("Db/activelimit.bytes", false);
            LoadDB<ActiveShowDB>("Db/activeShow.bytes", false);
        }

        protected override void FinishDBLoaded()
        {
            base.FinishDBLoaded();
            ManagedSingleton<ActivityData>.Ins.Initialize();
        }
    }
}
