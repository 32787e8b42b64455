/*
 * Models one sale gift package. SaleDataCache collects its SaleInfo entries, per-subId prize lists
 * and a positional param list, and registers one red-dot node per sale under a parent chosen by
 * type. The param list must be filled and GetDataType called before the red dots exist, because
 * type is read from that list. A successful free claim updates counts in place and fires
 * SALE_FREEGETSUCC, which both the red-dot nodes and the package window refresh on.
 */
using System.Collections.Generic;
using System.Linq;
using AOT;
using HotUpdate.Event;
using Proto;
namespace HotUpdate.Play
{
    public class SaleInfo
    {
        public int saleId;
        public int saleSubId;
        public int saleLimitType;
        public int saleLimit;       // 售卖限制数量 0表示不限
        public int salePrice;       // 售卖现价 0表示免费
        public int saleCurrency;   // 价格货币类型
        public string saleName;     // 售卖自定义名称 是否使用礼包名称
        public bool saleSell;       // 售卖是否已经售罄
        public int saleFree;        // 免费领取剩余次数
        public int hasBuyCount; //已经领取的次数
        public long startTime;
        public long endTime;
        public List<CommonItemData> prizeInfoList = new List<CommonItemData>();
        public List<string> parmes = new List<string>();
    }

    public class PrizeInfo
    {
        public long prizeCount;
        public int prizeId;
        public string prizeIcon;
    }

    public class ParamInfo
    {
        public string paramType;// 活动类型
        public string paramName; // 活动界面名称(config导表时已经转为多语言id)
        public string paramBgIcon; // 活动界面背景图片
        public int paramSystemId; // 活动界面入口系统id
    }

    /// <summary>
    /// One sale package keyed by id; type chooses which parent red-dot tree its sales hang under.
    /// </summary>
    public class SaleDataCache
    {
        public int id;
        public List<SaleInfo> saleInfoLists = new List<SaleInfo>();
        /// <summary>
        /// ClearList empties prizeInfoList but not prizeDict, so prizeDict keeps the last prizes
        /// seen per subId across reloads.
        /// </summary>
        public Dictionary<int, List<CommonItemData>> prizeInfoList = new Dictionary<int, List<CommonItemData>>();
        public List<string> paramList = new List<string>();
        public Dictionary<int, List<CommonItemData>> prizeDict = new Dictionary<int, List<CommonItemData>>();
        /// <summary>
        /// Marks the saleSubIds whose red-dot node is already registered; RegisterHD skips any id
        /// marked here.
        /// </summary>
        public Dictionary<int,bool> HDInit = new Dictionary<int, bool>();
        public bool IsFirst;
        public int type;                        //判断是从哪进入礼包界面 0:礼包主界面  1:年兽pass 2:投资计划
        public int currentSystemId;

        public void SetSaleData(SaleInfo infos)
        {
            saleInfoLists.Add(infos);
        }

        /// <summary>
        /// Removes the sale's parent red-dot node before registering children; when that node
        /// existed HDInit is reset, so its removed children register again.
        /// </summary>
        public void RegiseHD()
        {
            // With no sales there is nothing to register, and any existing parent node is left in
            // place.
            if (saleInfoLists.Count == 0)
            {
                return;
            }
            // RegisterHD never creates this per-package node when type is 0, because those
            // children go under the shared SaleGift node.
            HDNode node = Singleton<HDManager>.Ins.GetHDNode(HDManager.GetHDID(HDConstId.SaleGift,id));
            if (node != null)
            {
                HDInit.Clear();
                Singleton<HDManager>.Ins.RemoveNode(node);
            }
            foreach (var info in saleInfoLists)
            {
                RegisterHD(info);
            }
        }
        
        public void ClearList()
        {
            saleInfoLists.Clear();
            prizeInfoList.Clear();
            paramList.Clear();
        }

        private void RegisterHD(SaleInfo info)
        {
            // A duplicate subId, within one list or across calls, registers only once until HDInit
            // is cleared.
            if (HDInit.Keys.Contains(info.saleSubId))
            {
                return;
            }
            // Marked before the type branch, so a type other than 0, 1 or 2 still marks the subId
            // even though no node is added.
            HDInit.Add(info.saleSubId,true);
            
            // Type 0 makes each sale a direct child of the shared SaleGift node, lit while CheckHD
            // holds.
            if (type == 0)
            {
                // 活动界面主界面红点，从属礼包主界面
                HDNode hd = Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(HDConstId.SaleGift),HDManager.GetHDID(HDConstId.SaleGift,info.saleSubId), () =>
                {
                    // The lambda captures saleSubId and looks the sale up again on every check, so
                    // it reflects later count changes in saleInfoLists.
                    return CheckHD(info.saleSubId);
                });
                // Re-evaluated when sale data arrives, when a free claim succeeds, or when
                // entrance icons are received; FreshState applies the initial state.
                hd.RegisterEvent(EventId.SALE_GETDATAOK);
                hd.RegisterEvent(EventId.SALE_FREEGETSUCC);
                hd.RegisterEvent(EventId.ENTRANCE_SUITMAIN);
                hd.FreshState();
            }
            else if (type == 1)
            {
                // 通过T值获取年兽pass额外礼包
                if (Singleton<HDManager>.Ins.GetHDNode(HDManager.GetHDID(HDConstId.SaleGift,id)) == null)
                {
                    Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(HDConstId.AbyssalGuardHomePass), HDManager.GetHDID(HDConstId.SaleGift, id), null);
                }
                HDNode hd = Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(HDConstId.SaleGift,id),HDManager.GetHDID(HDConstId.SaleGift,info.saleSubId), () =>
                {
                    return CheckHD2(info.saleSubId);
                });
                hd.RegisterEvent(EventId.SALE_GETDATAOK);
                hd.RegisterEvent(EventId.SALE_FREEGETSUCC);
                hd.RegisterEvent(EventId.ENTRANCE_SUITMAIN);
                hd.FreshState();
            }
            else if (type == 2)
            {
                // 通过投资计划专属礼包
                if (Singleton<HDManager>.Ins.GetHDNode(HDManager.GetHDID(HDConstId.InvestSale)) == null)
                {
                    Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(HDConstId.InvestProgram), HDManager.GetHDID(HDConstId.InvestSale), null);
                }
                if (Singleton<HDManager>.Ins.GetHDNode(HDManager.GetHDID(HDConstId.SaleGift,id)) == null)
                {
                    Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(HDConstId.InvestSale), HDManager.GetHDID(HDConstId.SaleGift, id), null);
                }
                HDNode hd = Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(HDConstId.SaleGift,id),HDManager.GetHDID(HDConstId.SaleGift,info.saleSubId), () =>
                {
                    return CheckHD3(info.saleSubId);
                });
                hd.RegisterEvent(EventId.SALE_GETDATAOK);
                hd.RegisterEvent(EventId.SALE_FREEGETSUCC);
                hd.RegisterEvent(EventId.ENTRANCE_SUITMAIN);
                hd.FreshState();
            }
        }

        /// <summary>
        /// Returns the first sale with that saleSubId, or null.
        /// </summary>
        public SaleInfo GetInfo(int id)
        {
            foreach (var info in saleInfoLists)
            {
                if (info.saleSubId == id)
                {
                    return info;
                }
            }
            return null;
        }
        
        /// <summary>
        /// Lights the red dot for a free sale with claims left: SaleGift must be opened, the sale
        /// must exist, its price must be 0, and saleFree minus hasBuyCount must be above 0. For
        /// example, saleFree 2 and hasBuyCount 1 give 1, so the result is true.
        /// </summary>
        private bool CheckHD(int ID)
        {
            if (!Singleton<SystemOpener>.Ins.IsOpened((int)SystemId.SaleGift,false))
            {
                return false;
            }
            var info = GetInfo(ID);
            if (info == null)
            {
                return false;
            }

            if (info.salePrice==0&&info.saleFree-info.hasBuyCount>0)
            {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Same test as CheckHD, but it requires YearAbyssalGuardHome to be opened.
        /// </summary>
        private bool CheckHD2(int ID)
        {
            if (!Singleton<SystemOpener>.Ins.IsOpened((int)SystemId.YearAbyssalGuardHome,false))
            {
                return false;
            }
            var info = GetInfo(ID);
            if (info == null)
            {
                return false;
            }

            if (info.salePrice==0&&info.saleFree-info.hasBuyCount>0)
            {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Same test as CheckHD, but it requires AbyssalGuardBook to be opened.
        /// </summary>
        private bool CheckHD3(int ID)
        {
            if (!Singleton<SystemOpener>.Ins.IsOpened((int)SystemId.AbyssalGuardBook,false))
            {
                return false;
            }
            var info = GetInfo(ID);
            if (info == null)
            {
                return false;
            }

            if (info.salePrice==0&&info.saleFree-info.hasBuyCount>0)
            {
                return true;
            }
            return false;
        }
        
        
        //获取商品列表
        public List<SaleInfo> GetSaleInfoList()
        {
            // Sorts in place and returns the live list, so callers see later changes such as the
            // counts updated by FreeGetSucc.
            saleInfoLists.Sort(Sort);
            return saleInfoLists;
        }

        /// <summary>
        /// Comparator that puts bought-out limited sales after all others and orders the rest by
        /// saleSubId.
        /// </summary>
        public int Sort(SaleInfo a, SaleInfo b)
        {
            // Here a is a limited sale that is bought out, for example limit 3 with 3 bought, so
            // it goes after any b that is unlimited or not bought out.
            if (a.saleLimit > 0 && a.hasBuyCount == a.saleLimit)
            {
                if (b.saleLimit != b.hasBuyCount||b.saleLimit==0)
                {
                    return 1;
                }
            }
            if (b.saleLimit > 0 && b.hasBuyCount == b.saleLimit)
            {
                if (a.saleLimit != a.hasBuyCount || a.saleLimit == 0)
                {
                    return -1;
                }
            }
            
            // When both or neither are bought out, order is ascending saleSubId; for example 5
            // against 2 gives 3, placing 2 first.
            return a.saleSubId - b.saleSubId;
        }
        
        //界面标题
        public string GetActivityTittle()
        {
            // The first sale with a non-null saleName wins; returns null when none has one.
            foreach (var info in saleInfoLists)
            {
                if (info.saleName != null)
                {
                    return info.saleName;
                }
            }

            return null;
        }

        // 调取实物奖励数据的方法
        public void SetItemInfo(PrizeProto prizeProto, SaleInfo saleInfo)
        {
            List<CommonItemData> info = CommonUtil.GetPrizeItemData(prizeProto, false);
            // Add throws if this saleSubId is already present since the last ClearList; prizeDict
            // below overwrites instead.
            prizeInfoList.Add(saleInfo.saleSubId, info);
            if (!prizeDict.ContainsKey(saleInfo.saleSubId))
            {
                prizeDict.Add(saleInfo.saleSubId, info);
            }
            else
            {
                prizeDict[saleInfo.saleSubId] = info;
            }
        }
        
        //奖励列表数据
        public Dictionary<int, List<CommonItemData>> GetDicAllData()
        {
            return prizeDict;
        }
        
        //页签奖励列表数据
        public Dictionary<int, List<CommonItemData>> GetPrizeInfo()
        {
            return prizeInfoList;
        }

        //免费领取成功
        public void FreeGetSucc(int subId)
        {
            // Every sale with that subId is updated. Each claim raises hasBuyCount and lowers
            // saleFree, so saleFree minus hasBuyCount drops by 2: for example, 2 and 0 become 1
            // and 1, which turns CheckHD false.
            foreach (var info in saleInfoLists)
            {
                if (info.saleSubId == subId)
                {
                    info.hasBuyCount++;
                    info.saleFree--;
                }
            }
            // Passes subId as the event payload.
            Singleton<EventModule>.Ins.TriggerEvent(EventId.SALE_FREEGETSUCC, null, subId);
        }
        
        public void SortByGift()
        {
            // OrderBy is stable and builds a new list, so ties keep their order, and a list
            // returned earlier by GetSaleInfoList is no longer the one stored.
            saleInfoLists = (from s in saleInfoLists orderby s.hasBuyCount select s).ToList();
        }

        //活动界面数据
        public void SetParamData(List<string> infos)
        {
            // Appends only; ClearList is what empties the list between loads.
            for (int i = 0; i < infos.Count; i++)
            {
                paramList.Add(infos[i]);
            }
        }
        
        //界面标题
        public string GetTittle()
        {
            // Index 1 is the title key, which the window passes to Lang.DBGet.
            return paramList[1];
        }

        public void GetDataType()
        {
            // Index 4 is the red-dot type. It is set before RegiseHD because RegisterHD branches
            // on it.
            type = paramList[4].ToInt();
            RegiseHD();
        }
        
        //界面背景图片
        public string[] GetActivityBgIcon()
        {
            List<string> prizeLIst = new List<string>();
            // Index 3 holds '='-separated background names, each trimmed. For example, "top = mid
            // = bottom" gives three names, and the window reads the first three.
            var array = paramList[3].Split('=');
            foreach (var i in array)
            {
                prizeLIst.Add(i.Trim());
            }
            
            return prizeLIst.ToArray(); 
        }

        //入口系统界面id
        public List<ParamInfo> GetParams()
        {
            List<ParamInfo> paramInfos = new List<ParamInfo>();
            var info = new ParamInfo();
            // Index 2 is the entry system id, and int.Parse throws on non-numeric text. This
            // method always returns exactly one ParamInfo.
            info.paramSystemId = int.Parse(paramList[2]);
            info.paramName = paramList[1];
            paramInfos.Add(info);
            return paramInfos;
        }   
        public void SetSystemId(int id)
        {
            // EntrancePackageWindow sets this to the SaleGift system id when it shows a package.
            currentSystemId = id;
        }
        
        public int GetSysSystemId()
        {
            return currentSystemId;
        }
    }
}
