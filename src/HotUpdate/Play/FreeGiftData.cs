/*
 * Holds the client-side state of the free gifts: table rows become per-gift records grouped for
 * the scrolling list, server replies write claim counts into them, and finished adverts set their
 * cooldowns. A claim starts in GetAward, which either asks the server directly or plays an advert;
 * both results come back through the SetFreeGiftDatasInfo overloads, which raise the events the
 * node from RegisterHD is registered for. Initialize must run before the lookups, since they all
 * read dicItem, and Clean empties the tables and stops the countdown timer.
 */
using System.Collections.Generic;
using System.Linq;
using AOT;
using Proto;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    public class FreeGiftData : DataSingleton<FreeGiftData>
    {
        /// <summary>
        /// Id of the gift whose table group is 0; such a gift joins no group. If several rows have
        /// group 0 the last one read wins, and it stays 0 when there is none.
        /// </summary>
        public int specialId = 0;
        
        /// <summary>
        /// Group number to its info; Jump and Title come from the first row read in that group, and
        /// Ids lists its gifts in reading order.
        /// </summary>
        private Dictionary<int, FreeGiftGroupInfo> dicGroup = new Dictionary<int, FreeGiftGroupInfo>();
        
        private Dictionary<int, FreeGiftItemInfo> dicItem = new Dictionary<int, FreeGiftItemInfo>();

        /// <summary>
        /// 这是我们查看活动的系统id
        /// </summary>
        public int adPackId = 25;
        
        /// <summary>
        /// 这代表每一次打开免费礼包界面，应该去刷新一次list表（按钮的状态，配置的数据）
        /// </summary>
        public bool isRefreshList = true;
        
        /// <summary>
        /// 分级颜色背景
        /// </summary>
        public string[] FreeGiftItemQuaBg = {"framebg_mf_wupinkuangdi04","framebg_mf_wupinkuangdi03",
            "framebg_mf_wupinkuangdi01","framebg_mf_wupinkuangdi02","framebg_mf_wupinkuangdi",
            "framebg_mf_wupinkuangdi05","framebg_mf_wupinkuangdi06","framebg_mf_wupinkuangdi07",
            "framebg_mf_wupinkuangdi08","framebg_mf_wupinkuangdi09"};

        /// <summary>
        /// Seconds left on the cooldown countdown; only one is kept, so a later advert replaces an
        /// earlier one's value.
        /// </summary>
        private long specialCountDown;

        public override void Clean()
        {
            base.Clean();
            // Reset so the first info reply after a restart raises the list refresh event again.
            isRefreshList = true;
            dicGroup.Clear();
            dicItem.Clear();
            Timer.Clear(OnSpecailTimer);
        }

        public override void Initialize()
        {
            base.Initialize();
            foreach (var item in DB.GetAll<FreeGiftDB>())
            {
                int id = item.Key;
                FreeGiftItemInfo item2 = new FreeGiftItemInfo(id);
                int group = item.Value.group;
                if (group == 0)
                {
                    specialId = id;
                }
                else
                {
                    if (!dicGroup.ContainsKey(group))
                    {
                        FreeGiftGroupInfo info = new FreeGiftGroupInfo()
                        {
                            Id = group,
                            Jump = item.Value.jump,
                            Title = item.Value.title
                        };
                        info.Ids = new List<int>();
                        dicGroup.Add(group, info);
                    }
                    dicGroup[group].Ids.Add(id);
                }
                // Each gift's advert cooldown is copied from its advert config at load time, for
                // use when an advert finishes.
                AdvertInfo avdert = ManagedSingleton<AdvertData>.Ins.GetAdvertInfoById(item2.Db.adId);
                item2.cd = avdert.db.cd;
                dicItem.Add(id, item2);
            }
            RegisterHD();
        }

        void RegisterHD()
        {
            HDManager.GetHDID(1);
            // Adds node 146 under node 1, takes its state from CheckRed and registers it for the
            // listed events; the last is the module-initialized event keyed with this system's id
            // 1, and FreshState sets the first state.
            HDNode node = HDManager.Ins.AddNode(HDManager.GetHDID(146), HDManager.GetHDID(1));
            node.SetFunc(CheckRed);
            node.RegisterEvent(EventId.OnFreeGiftInfoGetOK);
            node.RegisterEvent(EventId.OnFreeGiftPrizeGetError);
            node.RegisterEvent(EventId.OnFreeGiftPrizeGetOK);
            node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.ModuleInitializedEventKey, 1));
            node.FreshState();
        }

        public bool CheckRed()
        {
            foreach (var item in dicItem)
            {
                if (CheckRedForId(item.Value.Db.id)) return true;
            }
            return false;
        }

        /// <summary>
        /// Order matters: unused direct claims make a gift claimable even during a cooldown;
        /// otherwise an active cooldown blocks it, and a count of 0 means no daily limit. With
        /// directCount 2 and PrizeCount 1 it is true at once; with count 5 and PrizeCount 5 it is
        /// false. An unknown id makes GetInfo return null and this throws.
        /// </summary>
        public bool CheckRedForId(int id)
        {
            var temp = GetInfo(id);
            if (temp.PrizeCount < temp.Db.directCount)
            {
                return true;
            }
            if (temp.ServerCd > ServerTime.Ins.Time) return false;
            if (temp.Db.count != 0)
            {
                if (temp.PrizeCount >= temp.Db.count) return false;
                return true;
            }
            return true;
        }

        public bool CheckSpecialRed()
        {
            if (CheckRedForId(specialId)) return true;
            return false;
        }

        /// <summary>
        /// 领取
        /// </summary>
        /// <param name="id"></param>
        public void GetAward(int id)
        {
            // Here the daily limit and the cooldown are checked before the direct-claim branch, so
            // both block a direct claim too.
            var temp = GetInfo(id);
            if (temp.Db.count != 0 && temp.PrizeCount >= temp.Db.count)
            {
                TipsUtils.OpenTips("当日领取已达到上限，无法领取");
                return;
            }
            if (temp.ServerCd > ServerTime.Ins.Time)
            {
                TipsUtils.OpenTips("还未到领取时间，请稍后再试");
                return;
            }
            // While direct claims remain the server grants the gift outright; otherwise an advert
            // is played, and its completion returns through Advertisement_WatchOverOk to
            // SetFreeGiftDatasInfo(int).
            if (temp.PrizeCount < temp.Db.directCount)
            {
                BaseRequester<FreeGiftRequester>.Ins.FreeGiftPrizeGet(id);
            }
            else
            {
                int advertId = temp.Db.adId;
                AdvertInfo info = ManagedSingleton<AdvertData>.Ins.GetAdvertInfoById(advertId);
                ManagedSingleton<AdvertModule>.Ins.WatchAdvert(advertId, -1, -1);
            }
        }

        /// <summary>
        /// 获得滚动ID列表
        /// </summary>
        /// <returns></returns>
        public List<int> GetAllGroupIds()
        {
            return dicGroup.Keys.ToList();
        }

        /// <summary>
        /// 获得分组信息
        /// </summary>
        /// <param name="gid"></param>
        /// <returns></returns>
        public FreeGiftGroupInfo GetGroupInfo(int gid)
        {
            if (dicGroup.ContainsKey(gid))
            {
                return dicGroup[gid];
            }
            return null;
        }

        /// <summary>
        /// 获得具体礼包数据信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public FreeGiftItemInfo GetInfo(int id)
        {
            if (dicItem.ContainsKey(id))
            {
                return dicItem[id];
            }
            return null;
        }

        /// <summary>
        /// 获得分组的数据
        /// </summary>
        /// <returns></returns>
        public List<FreeGiftGroupInfo> GetGroupInfoList()
        {
            return dicGroup.Values.ToList();
        }

        // 赋值功能->中心服务器逻辑
        public void SetFreeGiftDatasInfo(int id, int prizeCount, bool isChange = false)
        {
            // Stores the server's claim count; an unknown id throws here. With isChange set, the
            // gift's table rewards, currencies first then items, are shown in the common prize
            // window.
            FreeGiftItemInfo itemInfo = GetInfo(id);
            itemInfo.PrizeCount = prizeCount;
            if (isChange)
            {
                List<CommonItemData> list = new List<CommonItemData>();
                if (itemInfo.Db.PRIZE_CurrencyStruct != null)
                {
                    foreach (var item in itemInfo.Db.PRIZE_CurrencyStruct)
                    {
                        list.Add(new CommonItemData(item.Key, item.Value.ToInt(), false));
                    }
                }
                if (itemInfo.Db.PRIZE_ItemStruct != null)
                {
                    foreach (var item in itemInfo.Db.PRIZE_ItemStruct)
                    {
                        list.Add(new CommonItemData(item.Key, item.Value, false));
                    }
                }
                TipsUtils.OpenCommonPrizeWindow(TipsUtils.TipRewardTitleString, list);
            }
        }

        // 赋值功能->客户端逻辑
        public void SetFreeGiftDatasInfo(int id)
        {
            // Here id is an advert id, not a gift id: only adverts of type 0 are handled, and
            // their businessId names the gift.
            AdvertInfo info = ManagedSingleton<AdvertData>.Ins.GetAdvertInfoById(id);
            if (info.db.type != 0)
            {
                return;
            }
            FreeGiftItemInfo itemInfo = GetInfo(info.db.businessId);
            // The advert cooldown cd is scaled by 1000 to match info.time and ServerTime. Example:
            // cd 300 and info.time 1000000 give ServerCd 1300000; at server time 1100000 the
            // countdown starts at 200.
            itemInfo.ServerCd = itemInfo.cd * 1000 + info.time;
            if (itemInfo.ServerCd > 0)
            {
                specialCountDown = (itemInfo.ServerCd - ServerTime.Ins.Time) / 1000;
                Timer.Loop(1, OnSpecailTimer);
            }
            EventModule.Ins.TriggerEvent(EventId.OnFreeGiftPrizeGetOK, null, itemInfo.Db.id);
        }

        /// <summary>
        /// Runs once per Timer.Loop interval; on reaching 0, including the first tick when the
        /// cooldown had already passed, it raises the info event and then stops itself.
        /// </summary>
        void OnSpecailTimer()
        {
            specialCountDown -= 1;
            if (specialCountDown <= 0)
            {
                EventModule.Ins.TriggerEvent(EventId.OnFreeGiftInfoGetOK);
                Timer.Clear(OnSpecailTimer);
            }
        }
    }
}
