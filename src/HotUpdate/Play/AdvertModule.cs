/*
 * Handles rewarded adverts and each advert's maximum count. WatchAdvert either reports the advert
 * as watched at once, when the player holds an advert privilege, or plays it through the SDK and
 * reports it from the callback. When the socket is down at callback time, it waits for the next
 * login success. Event handlers raise or lower maxCount when the VIP level changes or a month card
 * activates, reading configuration strings of "id=count" pairs joined by '_'. InitSystem, run from
 * Initialize, sets up the requester, responder, advert data and these event hooks.
 */
using AOT;
using LitJson;
using UnityEngine;

namespace HotUpdate.Play
{
    public class AdvertModule : SystemSingleton<AdvertModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            InitSystem();
        }

        /// <summary>
        /// operate and layer default to -1 and are passed unchanged to the server report.
        /// </summary>
        public void WatchAdvert(int id,int operate = -1,int layer = -1)
        {
            // Either privilege skips playback entirely.
            if (GlobalModule.SelfData.AdvPrivilege|| GlobalModule.SelfData.MonthCardAdvPrivilege)
            {
                BaseRequester<AdvertisementRequester>.Ins.OnAdvertisementWatchOver(id,operate,layer);
            }
            else
            {
                // The ids travel inside the JSON handed to the SDK and are read back under the
                // same keys in OnWatchAdvert, so renaming a key on one side breaks the callback.
                JsonData dataJO = new JsonData();
                dataJO["adId"] = id;
                dataJO["adOperate"] = operate;
                dataJO["layer"] = layer;
                SDKHandler.PlayAd(dataJO,OnWatchAdvert);    
            }
           
        }

        protected override void InitSystem()
        {
            BaseRequester<AdvertisementRequester>.Ins.Initialize();
            Socket.SocketModule.Ins.AddResponser<AdvertisementResponser>();
            ManagedSingleton<AdvertData>.Ins.Initialize();
            
            Event.EventModule.Ins.WatchEvent(EventId.VIP_ChangeLevel, OnVIPChange);
            Event.EventModule.Ins.WatchEvent(EventId.MonthCard_ActiveOk, OnMonthCardActive);
        }
        
        private void OnWatchAdvert(JsonData data)
        {
            int id = (int)data["adId"];
            int operate = (int)data["adOperate"];
            int layer = (int)data["layer"];
            // Without a live connection the report is attached to the next login success rather
            // than sent at once.
            if (Singleton<SocketConnecter>.Ins.Status != Socket.SocketStatus.Connected)
            {
                Event.EventModule.Ins.WatchEvent(LoginEvent.Succeed, () =>
                {
                    BaseRequester<AdvertisementRequester>.Ins.OnAdvertisementWatchOver(id,operate,layer);
                }, 1);
            }
            else
            {
                BaseRequester<AdvertisementRequester>.Ins.OnAdvertisementWatchOver(id,operate,layer);
            }
        }

        /// <summary>
        /// data is the number of VIP levels gained, and negative values are ignored. The current
        /// level's bonuses are added, then, unless the change is 0, the bonuses of the level num
        /// steps lower are subtracted, leaving only the difference. For example, if the old level
        /// grants "3=2" and the new one "3=5", advert 3 with maxCount 10 goes to 15, then 13.
        /// </summary>
        private void OnVIPChange(object data)
        {
            int num = (int)data;
            if (num < 0) return;
            VipLvInfo curVip = ManagedSingleton<VipData>.Ins.GetVipLvInfo(GlobalModule.SelfData.Vip);
            VipLvInfo lastVip = ManagedSingleton<VipData>.Ins.GetVipLvInfo(GlobalModule.SelfData.Vip - num);
            var temps = curVip.db.addAdTimes.Split('_');
            foreach (var temp2 in temps)
            {
                if (string.IsNullOrEmpty(temp2))
                {
                    continue;
                }
                int[] ids = temp2.ToIntArr('=');
                AdvertInfo advertInfo = ManagedSingleton<AdvertData>.Ins.GetAdvertInfoById(ids[0]);
                if (advertInfo != null)
                {
                    // Adverts whose maxCount is 0 are skipped by every adjustment in this class,
                    // so they stay at 0.
                    if (advertInfo.maxCount == 0) continue;
                    advertInfo.maxCount += ids[1];
                }
            }

            // A change of 0 applies the current level's bonuses with nothing to subtract.
            if (num == 0) return;
            var temps2 = lastVip.db.addAdTimes.Split('_');
            foreach (var temp2 in temps2)
            {
                if (string.IsNullOrEmpty(temp2))
                {
                    continue;
                }
                int[] ids = temp2.ToIntArr('=');
                AdvertInfo advertInfo = ManagedSingleton<AdvertData>.Ins.GetAdvertInfoById(ids[0]);
                if (advertInfo != null)
                {
                    if (advertInfo.maxCount == 0) continue;
                    advertInfo.maxCount -= ids[1];
                }
            }
        }
        
        
        /// <summary>
        /// data is the month card id. Each returned entry is its own '_'-joined list of "id=count"
        /// pairs, all added to maxCount; for example, an entry "4=1_5=2" adds 1 to advert 4 and 2
        /// to advert 5.
        /// </summary>
        private void OnMonthCardActive(object data)
        {
            int monthCardId = (int)data;
            var addAdCallTimes = ManagedSingleton<MonthCardData>.Ins.GetMonthCardExtraAdTimes(
                VipAttType.AddAdCallTimes,monthCardId);
            if (addAdCallTimes == null || addAdCallTimes.Count <= 0) return;
            for (int i = 0; i < addAdCallTimes.Count; i++)
            {
                var exploreBuyLimit = addAdCallTimes[i];
                if (string.IsNullOrEmpty(exploreBuyLimit))
                {
                    continue;
                }
                var temps = exploreBuyLimit.Split('_');
                foreach (var temp2 in temps)
                {
                    if (string.IsNullOrEmpty(temp2))
                    {
                        continue;
                    }
                    int[] ids = temp2.ToIntArr('=');
                    AdvertInfo advertInfo = ManagedSingleton<AdvertData>.Ins.GetAdvertInfoById(ids[0]);
                    if (advertInfo != null)
                    {
                        if (advertInfo.maxCount == 0) continue;
                        advertInfo.maxCount += ids[1];
                    }
                }
            }
        }
        
    }
}
