/*
 * Holds the entrance panels built from the server's EntrancesProto and answers lookups by system
 * id or time id for tab bars and the main screen. SetEntranceData uses only the first
 * EntranceProto: it schedules the EntranceWindow to close at that proto's end time and turns each
 * item into an EntrancePanelInfo. Each panel's jumpToId, JumpNames, Id and tabIcon arrays are read
 * by the same index. As a limit-prize handler and a daily-reset listener, the class calls
 * EntranceModule.EntranceSend to request fresh data. OpenViewList separately tracks system ids
 * that RemoveOpenView and CloseWindowAll remove.
 */
using System.Collections.Generic;
using UnityEngine;
using Proto;
using System.Linq;
using System;
using SuperScrollView;
using AOT;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    public class EntranceData : DataSingleton<EntranceData>, LimitPrizeHandler
    {
        public EntranceIconsProto iconsProto;

        /// <summary>
        /// Emptied and refilled on each non-empty SetEntranceData. The first jumpToId of each panel
        /// is the key used by GetBottomData(int), GetTrancePanel and ActivityRegisterHD.
        /// </summary>
        private List<EntrancePanelInfo> trancePanelList = new List<EntrancePanelInfo>();
        /// <summary>
        /// Exposed through OpenViewList. Within this class, entries are only removed, never added.
        /// </summary>
        private List<int> openViewList = new List<int>();

        public List<int> OpenViewList => openViewList;

        public override void Initialize()
        {
            base.Initialize();
            // Registering for LimitPrizeType.ENTRANCE routes the limit-prize callbacks below to
            // this object. The daily reset event leads to GetNewData.
            Singleton<LimitPrizeManager>.Ins.AddHandler(LimitPrizeType.ENTRANCE, this);
            Singleton<EventModule>.Ins.WatchEvent(EventId.DailyReset_Hero, GetNewData);
        }

        public override void Clean()
        {
            base.Clean();
        }

        public override void Dispose()
        {
            Singleton<EventModule>.Ins.RemoveEvent(EventId.DailyReset_Hero, GetNewData);
            base.Dispose();
        }

        /// <summary>
        /// Removes at most one entry: the first one equal to id. For id 14, an 81 or 82 that comes
        /// before any 14 is removed instead. For example, the list [81, 14] with id 14 loses 81 and
        /// keeps 14.
        /// </summary>
        public void RemoveOpenView(int id)
        {
            for (int i = 0; i < openViewList.Count; i++)
            {
                if (id == openViewList[i])
                {
                    openViewList.RemoveAt(i);
                    break;
                }
                if (id == 14)
                {
                    if (openViewList[i] == 81 || openViewList[i] == 82)
                    {
                        openViewList.RemoveAt(i);
                        break;
                    }
                }
            }
        }
        public void CloseWindowAll()
        {
            // Clears the list only after the loop has passed over every recorded id.
            foreach (var id in openViewList)
            {
                SystemId.Close(id);
            }
            openViewList.Clear();
        }

        public void SetEntranceData(EntrancesProto entrancesProto)
        {
            // A null EntranceProto list leaves the current panels unchanged.
            if (entrancesProto.EntranceProto != null)
            {
                var EntranceProto = entrancesProto.EntranceProto.ToArray();
                // An empty list closes the EntranceWindow and returns before ClearList, so the old
                // panels stay.
                if (EntranceProto.Count() <= 0)
                {
                    Singleton<WindowManager>.Ins.Close<EntranceWindow>(true);
                    return;
                }
                var proto = EntranceProto[0];
                if (Singleton<ServerTime>.Ins.Time < proto.EndTime)
                {
                    // The remaining time is scaled by 0.001. An end time 90000 past the current
                    // time gives Timer.Once a delay of 90, after which the EntranceWindow closes.
                    Timer.Once(0.001f * (proto.EndTime - Singleton<ServerTime>.Ins.Time), () =>
                    {
                        Singleton<WindowManager>.Ins.Close<EntranceWindow>(true);
                    });
                }
                else
                {
                    // When the end time has already passed, the window closes now, yet the items
                    // below are still loaded.
                    Singleton<WindowManager>.Ins.Close<EntranceWindow>(true);
                }
                ClearList();
                for (int i = 0; i < proto.ItemProto.Count; i++)
                {
                    // A SystemId like "12=A_34=B" becomes jump ids [12, 34] with names [A, B]. A
                    // part without "=" adds an id and an empty name, so the two arrays keep the
                    // same length.
                    string[] systemIds = proto.ItemProto[i].SystemId.Split("_", StringSplitOptions.None);
                    List<int> nameSystemIds = new List<int>();
                    List<string> jumpName = new List<string>();

                    if (systemIds.Length !=0)
                    {
                        foreach (string systemId in systemIds)
                        {
                            string[] ids = systemId.Split("=", StringSplitOptions.None);
                            nameSystemIds.Add(ids[0].ToInt());
                            if (ids.Length > 1)
                            {
                                jumpName.Add(ids[1]);
                            }
                            else
                            {
                                jumpName.Add("");
                            }
                        }
                    }

                    EntranceItemProto entranceItemProto = proto.ItemProto[i];
                    // Id is PosSymbol split on '=', and tabIcon is TabIcon split on '=' (null when
                    // TabIcon is empty). The getters read both at every index of jumpToId, so each
                    // needs at least as many parts as SystemId has.
                    EntrancePanelInfo entrancePanelInfo = new EntrancePanelInfo
                    {
                        panelTittle = entranceItemProto.PathName,
                        panelDes = entranceItemProto.PathTxt,
                        panelIcon = entranceItemProto.PathRes,
                        jumpToId = nameSystemIds.ToArray(),
                        JumpNames = jumpName.ToArray(),
                        Id = entranceItemProto.PosSymbol.ToIntArr('='),
                        tabIcon = string.IsNullOrEmpty(entranceItemProto.TabIcon)? null: entranceItemProto.TabIcon.Split('=')
                    };
                    trancePanelList.Add(entrancePanelInfo);
                }
            }
        }
        /// <summary>
        /// 获得底部页签所需要的数据
        /// </summary>
        /// <param name="SystemId">类型 id</param>
        /// <returns></returns>
        public List<JumpInfo> GetBottomData(int SystemId)
        {
            // Takes the first panel whose first jump id equals SystemId and builds one JumpInfo
            // per jump id, with timeId, name and tabIcon from the same index. Returns null when no
            // panel matches.
            EntrancePanelInfo entrancePanelInfo = null;
            foreach (var item in trancePanelList)
            {
                if (item.jumpToId[0] == SystemId)
                {
                    entrancePanelInfo = item;
                    break;
                }
            }
            if (entrancePanelInfo == null)
            {
                return null;
            }
            List<JumpInfo> jumpInfos = new List<JumpInfo>();
            for (int i = 0; i < entrancePanelInfo.jumpToId.Length; i++)
            {
                JumpInfo jumpInfo = new JumpInfo();
                jumpInfo.systemId = entrancePanelInfo.jumpToId[i];
                jumpInfo.timeId = entrancePanelInfo.Id[i];
                jumpInfo.name = entrancePanelInfo.JumpNames[i];
                // A panel without tab icons gives every tab an empty icon string.
                jumpInfo.tabIcon = entrancePanelInfo.tabIcon == null ? "" : entrancePanelInfo.tabIcon[i];
                jumpInfos.Add(jumpInfo);
            }
            return jumpInfos;
        }
        /// <summary>
        /// 几个比较特殊页签，必须结合时间id来筛选
        /// </summary>
        /// <param name="SystemId"></param>
        /// <param name="timeId"></param>
        /// <returns></returns>
        public List<JumpInfo> GetBottomData(int SystemId, int timeId)
        {
            // Matches a panel that holds SystemId anywhere in jumpToId and timeId anywhere in Id,
            // not necessarily at the same index. The first such panel wins.
            EntrancePanelInfo entrancePanelInfo = null;
            foreach (var item in trancePanelList)
            {
                if (item.jumpToId.Contains(SystemId) && item.Id.Contains(timeId))
                {
                    entrancePanelInfo = item;
                    break;
                }
            }
            if (entrancePanelInfo == null)
            {
                return null;
            }
            List<JumpInfo> jumpInfos = new List<JumpInfo>();
            for (int i = 0; i < entrancePanelInfo.jumpToId.Length; i++)
            {
                JumpInfo jumpInfo = new JumpInfo();
                jumpInfo.systemId = entrancePanelInfo.jumpToId[i];
                jumpInfo.timeId = entrancePanelInfo.Id[i];
                jumpInfo.name = entrancePanelInfo.JumpNames[i];
                jumpInfo.tabIcon = entrancePanelInfo.tabIcon == null ? "" : entrancePanelInfo.tabIcon[i];
                jumpInfos.Add(jumpInfo);
            }
            return jumpInfos;
        }
        /// <summary>
        /// 直接通过时间id获取数据
        /// </summary>
        /// <param name="TimeID"></param>
        /// <returns></returns>
        public List<JumpInfo> GetBottomDataFromTimeID(int TimeID)
        {
            EntrancePanelInfo entrancePanelInfo = null;
            for (int i = 0; i < trancePanelList.Count; i++)
            {
                // Panels without Id are skipped. The inner break only leaves the j loop, so the
                // check after it stops the outer loop at the first panel that holds TimeID.
                if (trancePanelList[i].Id == null)
                {
                    continue;
                }
                for (int j = 0; j < trancePanelList[i].Id.Length; j++)
                {
                    if (trancePanelList[i].Id[j] == TimeID)
                    {
                        entrancePanelInfo = trancePanelList[i];
                        break;
                    }
                }
                if(entrancePanelInfo != null)
                    break;
            }
            if (entrancePanelInfo == null)
            {
                return null;
            }
            List<JumpInfo> jumpInfos = new List<JumpInfo>();
            for (int i = 0; i < entrancePanelInfo.jumpToId.Length; i++)
            {
                JumpInfo jumpInfo = new JumpInfo();
                jumpInfo.systemId = entrancePanelInfo.jumpToId[i];
                jumpInfo.timeId = entrancePanelInfo.Id[i];
                jumpInfo.name = entrancePanelInfo.JumpNames[i];
                jumpInfo.tabIcon = entrancePanelInfo.tabIcon == null ? "" : entrancePanelInfo.tabIcon[i];
                jumpInfos.Add(jumpInfo);
            }
            return jumpInfos;
        }

        public void ActivityRegisterHD()
        {
            int count = trancePanelList.Count;
            if (count == 0)
            {
                return;
            }
            foreach (EntrancePanelInfo panelInfo in trancePanelList)
            {
                // The key combines 95 with the panel's first jump id. When no node exists for it,
                // a node is added under the HD id of 95. It is then bound to the system's own
                // node, or, if that node doesn't exist yet, the bind is recorded with AddHdBind.
                long HDId = HDManager.GetHDID(95, panelInfo.jumpToId[0]);
                HDNode node = Singleton<HDManager>.Ins.GetHDNode(HDId, false);
                if (node == null)
                {
                    int systemId = panelInfo.jumpToId[0];
                    //新建临时节点
                    HDNode tempNode = Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(95), HDId);
                    if (tempNode != null)
                    {
                        HDNode bindNode = Singleton<HDManager>.Ins.GetHDNode(HDManager.GetHDID(systemId));
                        if (bindNode != null)
                        {
                            //绑定跳转界面
                            bindNode.Bind(tempNode);
                        }
                        else
                        {
                            //需要绑定跳转界面
                            Singleton<HDManager>.Ins.AddHdBind(HDManager.GetHDID(systemId), HDId);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 获取主界面环绕礼包界面数据
        /// </summary>
        /// <returns></returns>
        public List<EntrancePanelInfo> GetMainGiftPanel()
        {
            // Returns the list itself, which the next non-empty SetEntranceData clears and
            // refills.
            return trancePanelList;
        }

        /// <summary>
        /// 获取所需展示的数据
        /// </summary>
        /// <param name="systemId"></param>
        /// <returns></returns>
        public EntrancePanelInfo GetTrancePanel(int systemId)
        {
            // Uses the same first-jump-id match as GetBottomData(int), but returns the panel
            // itself.
            foreach (var item in trancePanelList)
            {
                if (item.jumpToId[0] == systemId)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// 清空数据
        /// </summary>
        public void ClearList()
        {
            // Recreates the list if it is null, then empties it, so callers can add to it right
            // after.
            if (trancePanelList == null)
            {
                trancePanelList = new List<EntrancePanelInfo>();
            }
            this.trancePanelList.Clear();
        }

        #region 实现限时活动接口
        public void OnLimitPrizeStart(params object[] datas)
        {
            // The start and the update of the entrance limit prize both request entrance data
            // again. The end does nothing here.
            ManagedSingleton<EntranceModule>.Ins.EntranceSend();
        }
        public void OnLimitPrizeEnd(params object[] datas)
        {
        }
        public void OnLimitPrizeUpdate(params object[] datas)
        {
            ManagedSingleton<EntranceModule>.Ins.EntranceSend();
        }
        #endregion
        private void GetNewData()
        {
            // After a daily reset, waits 0.5, then requests both the entrance data and the
            // entrance icons.
            Timer.Once(0.5f, () =>
            {
                ManagedSingleton<EntranceModule>.Ins.EntranceSend();
                BaseRequester<EntranceIconRequester>.Ins.GetEnteranceIcon();
            });
        }
    }

    /// <summary>
    /// jumpToId, JumpNames, Id and tabIcon are parallel arrays indexed together by the
    /// GetBottomData methods. SetEntranceData never sets remainTime.
    /// </summary>
    public class EntrancePanelInfo
    {
        public string panelTittle;
        public string panelDes;
        public string panelIcon;
        public DateTime remainTime;
        public int[] jumpToId;
        public string[] JumpNames;
        public string[] tabIcon;
        public int[] Id;
    }

    /// <summary>
    /// One tab, built from a single index of an EntrancePanelInfo.
    /// </summary>
    public class JumpInfo
    {
        public int systemId;
        public int timeId;
        public string name;
        public string tabIcon; //页签的图标
    }
}
