/*
 * Shows or hides a daily-recharge icon from data events instead of the generic Show/Close path,
 * which is overridden to do nothing. The constructor evaluates visibility once and then subscribes
 * RefreshItemActive to the data-loaded and prize-claimed events. RefreshItemActive calls ItemShow
 * when DailyRechargeData.CheckSelf is true and ItemClose otherwise.
 */
namespace HotUpdate.Play
{
    public class DailyRechargeSystemItem : SystemItem
    {
        public DailyRechargeSystemItem(SystemDB db, UnityEngine.GameObject go) : base(db, go)
        {

            RefreshItemActive();
            AOT.Singleton<HotUpdate.Event.EventModule>.Ins.WatchEvent(EventId.DailyRecharge_GetDataOk, RefreshItemActive);
            AOT.Singleton<HotUpdate.Event.EventModule>.Ins.WatchEvent(EventId.DailyRecharge_GetPrizeOk, RefreshItemActive);
        }

        public override void Show()
        {
        }
        public override void Close()
        {
        }
        private void RefreshItemActive()
        {
            if (ManagedSingleton<DailyRechargeData>.Ins.CheckSelf())
            {
                this.ItemShow();
            }
            else
            {
                this.ItemClose();
            }
        }
        public void ItemShow()
        {
            GameObjectUtil.SetActive(component.mTransform, true);
            GameObjectUtil.SetActive(component.lock_Ima.gameObject, false);
            AOT.Singleton<HDManager>.Ins.RegisterHD(HDManager.GetHDID(db.systemId), component.hD_Ima.gameObject);
            component.icon_Ima.Gray(false);
        }
        public void ItemClose()
        {
            // Configs with isShowUnOpenIcon keep a grayed icon on screen instead of hiding it.
            if (db.isShowUnOpenIcon)
            {
                GameObjectUtil.SetActive(component.lock_Ima.gameObject, false);
                component.icon_Ima.Gray(true);
            }
            else
            {
                GameObjectUtil.SetActive(component.mTransform, false);
            }
            // The marker is released by its id alone, while ItemShow registered it together with
            // the hint object.
            AOT.Singleton<HDManager>.Ins.ReleaseHD(HDManager.GetHDID(db.systemId));
        }
    }
}
