/*
 * Pass-prize icon, scaled to 85%, whose visibility follows DungeonData.MainDungeonRewardBtn once
 * its system is opened. It checks at construction and again when reward info arrives or a reward
 * is claimed.
 */
namespace HotUpdate.Play
{
    public class PassPrizeSystemItem : SystemItem
    {
        public PassPrizeSystemItem(SystemDB db, UnityEngine.GameObject icon) : base(db, icon)
        {
            RefreshItemActive();
            this.transform.localScale = UnityEngine.Vector3.one * 0.85f;
            AOT.Singleton<Event.EventModule>.Ins.WatchEvent(EventId.MainDungeon_Reward_Info_GetOk, RefreshItemActive);
            AOT.Singleton<Event.EventModule>.Ins.WatchEvent(EventId.MainDungeon_Reward_GetOk, RefreshItemActive);
        }

        private void RefreshItemActive()
        {
            // While the system is not opened, the icon's active state is left unchanged.
            if (AOT.Singleton<SystemOpener>.Ins.IsOpened(db.systemId, false))
            {
                GameObjectUtil.SetActive(component.mTransform, ManagedSingleton<DungeonData>.Ins.MainDungeonRewardBtn());
            }
        }
    }
}
