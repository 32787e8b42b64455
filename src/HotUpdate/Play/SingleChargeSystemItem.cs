/*
 * Shows the single-charge rebate entry only while SingleChargeRebateData has a current record, and
 * hides it otherwise.
 */
using AOT;
using HotUpdate.Event;
using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// 单笔充值返利 系统icon
    /// </summary>
    public class SingleChargeSystemItem : SystemItem
    {
        public SingleChargeSystemItem(SystemDB db, GameObject go) : base(db, go)
        {
            // Every data update re-checks whether a current record exists and shows or hides the
            // entry to match.
            Singleton<EventModule>.Ins.WatchEvent(EventId.SingleChargeRebate_Get_Data, OnGetData);            
        }
        
        public override void Show()
        {
            var info = ManagedSingleton<SingleChargeRebateData>.Ins.GetCurInfo();
            if (info == null)
            {
                Close();
                return;
            }

            // Schedules a re-check at the record's end time. The millisecond difference times
            // 0.001 gives seconds; for example, 90000 ms left gives 90 s.
            Timer.Once((info.endTime - Singleton<ServerTime>.Ins.Time) * .001f, OnGetData);
            GameObjectUtil.SetActive(component.mTransform, true);
            GameObjectUtil.SetActive(component.lock_Ima.gameObject, false);
            Singleton<HDManager>.Ins.RegisterHD(HDManager.GetHDID(db.systemId), component.hD_Ima.gameObject);
            component.icon_Ima.Gray(false);
        }

        public override void Close()
        {
            base.Close();
            // Cancels the end-time re-check so it cannot fire after the entry is closed.
            Timer.Clear(OnGetData);
        }
        
        private void OnGetData()
        {
            var info = ManagedSingleton<SingleChargeRebateData>.Ins.GetCurInfo();

            SetActive(info != null);
        }
    }
}
