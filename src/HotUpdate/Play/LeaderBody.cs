/*
 * A hero body that raises the self-asset-loaded event each time its model finishes initializing.
 */
using AOT;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    public class LeaderBody : HeroBody
    {
        protected override void InitObject(UnityEngine.GameObject asset)
        {
            base.InitObject(asset);
            Singleton<EventModule>.Ins.TriggerEvent(Events.Self_AssetLoaded);
        }
    }

}
