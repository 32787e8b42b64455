using AOT;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    /// <summary>
    /// Limited-time activities: registers the activity pushes and sets up ActivityData, which
    /// keeps each configured activity with the state the server reports.
    /// </summary>
    public class ActivityModule : ManagedSingleton<ActivityModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            ManagedSingleton<ActivityData>.Ins.Initialize();
            Singleton<SocketModule>.Ins.AddResponser<ActivityResponser>();
        }
    }
}
