/*
 * Shows a system icon for an accumulative rebate offer while the first rebate entry has not ended.
 * Show hides the icon if there is no entry or the entry has already ended. Otherwise it shows the
 * icon, registers its hint marker and schedules Close for the end time. Close grays or hides the
 * icon, depending on the config, and releases the marker.
 */
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class AccumulatedChargeSystemItem : SystemItem
    {
        public AccumulatedChargeSystemItem(SystemDB db, UnityEngine.GameObject go) : base(db, go)
        {
        }

        public override void Show()
        {
            var d = ManagedSingleton<AccumulativeRebateData>.Ins.GetFirstInfo();
            // A missing entry or one already past its end time only hides the icon; no Close is
            // scheduled.
            if (d == null || d.EndTime <= AOT.Singleton<ServerTime>.Ins.Time)
            {
                GameObjectUtil.SetActive(component.mTransform, false);
                return;
            }

            // The remaining time is multiplied by 0.001 before being used as the delay, so a gap
            // of 90000 server-time units becomes 90 delay units.
            Timer.Once((d.EndTime - AOT.Singleton<ServerTime>.Ins.Time) * 0.001f, Close);
            GameObjectUtil.SetActive(component.mTransform, true);
            GameObjectUtil.SetActive(component.lock_Ima.gameObject, false);
            AOT.Singleton<HDManager>.Ins.RegisterMultHD(HDManager.GetHDID(HotUpdate.GameEnum.HdType.SystemIcon, db.systemId), component.hD_Ima.gameObject);
            component.icon_Ima.Gray(false);
        }

        public override void Close()
        {
            if (db.isShowUnOpenIcon)
            {
                GameObjectUtil.SetActive(component.lock_Ima.gameObject, false);
                component.icon_Ima.Gray(true);
            }
            else
            {
                GameObjectUtil.SetActive(component.mTransform, false);
            }
            AOT.Singleton<HDManager>.Ins.ReleaseMultHD(HDManager.GetHDID(HotUpdate.GameEnum.HdType.SystemIcon, db.systemId), component.hD_Ima.gameObject);
        }
    }
}
