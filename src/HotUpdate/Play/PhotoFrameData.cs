/*
 * Builds and owns the decoration entries for photo frames, head frames and bubbles, plus the cost
 * rows, grouped by attrIndex, that give each entry's upgrade cost and attributes. Initialize first
 * adds the HD layer nodes, then creates one DecorationInfo per table row and hangs an HD node for
 * it under its type's layer; that node's check reads the entry's IsHD. UpDateDecorationState and
 * SetHD change entries by type and id and raise role-base events. GetCostCount and GetAttr answer
 * DecorationInfo's cost and attribute lookups, returning 0 and an empty dictionary for an
 * attrIndex with no loaded rows.
 */
using System.Collections.Generic;
using System.Linq;
using AOT;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    public class PhotoFrameData : DataSingleton<PhotoFrameData>
    {
        /// <summary>
        /// Entries are keyed by table row key, one dictionary per DecorationType, and every lookup
        /// below switches on the type to pick one.
        /// </summary>
        private Dictionary<int, DecorationInfo> photoInfoDict = new Dictionary<int, DecorationInfo>();
        private Dictionary<int, DecorationInfo> headInfoDict = new Dictionary<int, DecorationInfo>();
        private Dictionary<int, DecorationInfo> bubbleInfoDic = new Dictionary<int, DecorationInfo>();
        private Dictionary<int, PhotoFrameDB> photoDBDict = null;
        private Dictionary<int, HeadFrameDB> headDBDict = null;
        private Dictionary<int, BubbleDB> bubbleDBDict = null;
        /// <summary>
        /// Within a group, position i holds the row for level i + 1, in the order DB.GetAll
        /// enumerated the rows.
        /// </summary>
        private Dictionary<int, List<AttrCostDB>> costDBDict = new Dictionary<int, List<AttrCostDB>>();
        public override void Initialize()
        {
            base.Initialize();

            // Module_BaseInfo is placed under GameCore, and the three decoration layers under
            // Module_BaseInfo, before any entry nodes are added beneath those layers.
            Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(HDLayer.GameCore), HDManager.GetHDID(HDLayer.Module_BaseInfo));

            Singleton<EventModule>.Ins.TriggerEvent(EventId.Role_Base_Init_HD);
            //头像
            Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(HDLayer.Module_BaseInfo), HDManager.GetHDID(HDLayer.Manager_RoleDecoration));

            Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(HDLayer.Module_BaseInfo), HDManager.GetHDID(HDLayer.Data_HeadFrame));
            Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(HDLayer.Module_BaseInfo), HDManager.GetHDID(HDLayer.Data_Bubble));

            InitPhotoFrameData();
            InitHeadFrameData();
            InitBubbleData();
            InitAttrCostData();
        }

        public override void Clean()
        {
            // Clears the entries and cost rows; the HD nodes added in Initialize and the loaded
            // table dictionaries are left as they are.
            photoInfoDict.Clear();
            headInfoDict.Clear();
            bubbleInfoDic.Clear();
            costDBDict.Clear();
            base.Clean();
        }

        public List<DecorationInfo> GetAllPhotoFrameInfo()
        {
            // Each call copies the values into a new list, but the DecorationInfo objects
            // themselves are shared.
            return photoInfoDict.Values.ToList();
        }

        public List<DecorationInfo> GetAllHeadFrameInfo()
        {
            return headInfoDict.Values.ToList();
        }

        public List<DecorationInfo> GetAllBubbleInfo()
        {
            return bubbleInfoDic.Values.ToList();
        }

        void InitPhotoFrameData()
        {
            photoDBDict = DB.GetAll<PhotoFrameDB>();
            foreach (var item in photoDBDict)
            {
                PhotoFrameDB itemDB = item.Value;
                // A table maxLevel of 0 becomes MaxLevel 1, which gives the entry one level to
                // reach.
                DecorationInfo photoInfo = new DecorationInfo
                {
                    Cost_Item = itemDB.cost_Item,
                    type = DecorationType.Photo,
                    Id = itemDB.id,
                    db = itemDB,
                    MaxLevel = itemDB.maxLevel == 0 ? 1 : itemDB.maxLevel,
                };
                photoInfoDict.Add(item.Key, photoInfo);
                // The child HDID is built from the layer, the type value and the id. The node's
                // check returns the entry's IsHD at the time it is evaluated.
                photoInfo.HDID = HDManager.GetHDID(HDLayer.Manager_RoleDecoration, (int)photoInfo.type, photoInfo.Id);
                var hdNode = Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(HDLayer.Manager_RoleDecoration), photoInfo.HDID,
                    () => { return CheckDecorationInfoCanUpgrade(photoInfo); });
                // Registers RoleBase_Frame, which SetHD raises for photos,
                // RoleBase_DecotationInfoGetOk, which DecorationInfo raises on bag changes, and
                // RoleBase_UpdateOk.
                hdNode.RegisterEvent(EventId.RoleBase_Frame);
                hdNode.RegisterEvent(EventId.RoleBase_DecotationInfoGetOk);
                hdNode.RegisterEvent(EventId.RoleBase_UpdateOk);
            }
        }
        void InitHeadFrameData()
        {
            headDBDict = DB.GetAll<HeadFrameDB>();
            foreach (var item in headDBDict)
            {
                HeadFrameDB itemDB = item.Value;
                DecorationInfo headInfo = new DecorationInfo()
                {
                    Cost_Item = itemDB.cost_Item,
                    type = DecorationType.Head,
                    Id = itemDB.id,
                    db = itemDB,
                    MaxLevel = itemDB.maxLevel == 0 ? 1 : itemDB.maxLevel,
                };
                headInfoDict.Add(item.Key, headInfo);
                headInfo.HDID = HDManager.GetHDID(HDLayer.Data_HeadFrame, (int)headInfo.type, headInfo.Id);
                // Head entries sit under the Data_HeadFrame layer and register RoleBase_Head, the
                // event SetHD raises for heads.
                var hdNode = Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(HDLayer.Data_HeadFrame), headInfo.HDID,
                  () => { return CheckDecorationInfoCanUpgrade(headInfo); });

                hdNode.RegisterEvent(EventId.RoleBase_Head);
                hdNode.RegisterEvent(EventId.RoleBase_DecotationInfoGetOk);
                hdNode.RegisterEvent(EventId.RoleBase_UpdateOk);
            }
        }
        void InitBubbleData()
        {
            bubbleDBDict = DB.GetAll<BubbleDB>();
            foreach (var item in bubbleDBDict)
            {
                BubbleDB itemDB = item.Value;
                DecorationInfo bubbleInfo = new DecorationInfo()
                {
                    Cost_Item = itemDB.cost_Item,
                    type = DecorationType.Bubble,
                    Id = itemDB.id,
                    db = itemDB,
                    MaxLevel = itemDB.maxLevel == 0 ? 1 : itemDB.maxLevel,
                };
                bubbleInfoDic.Add(item.Key, bubbleInfo);
                bubbleInfo.HDID = HDManager.GetHDID(HDLayer.Data_Bubble, (int)bubbleInfo.type, bubbleInfo.Id);
                // Bubble entries sit under Data_Bubble and register RoleBase_Bubble, matching
                // SetHD's bubble event.
                var hdNode = Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(HDLayer.Data_Bubble), bubbleInfo.HDID,
                  () => { return CheckDecorationInfoCanUpgrade(bubbleInfo); });
                hdNode.RegisterEvent(EventId.RoleBase_Bubble);
                hdNode.RegisterEvent(EventId.RoleBase_DecotationInfoGetOk);
                hdNode.RegisterEvent(EventId.RoleBase_UpdateOk);
            }
        }
        void InitAttrCostData()
        {
            var dic = DB.GetAll<AttrCostDB>();
            foreach (var item in dic)
            {
                AttrCostDB itemDB = item.Value;
                // Rows are appended per attrIndex in enumeration order, so a missing or
                // out-of-order level row shifts which row each later level reads.
                if (!costDBDict.ContainsKey(itemDB.attrIndex))
                {
                    costDBDict.Add(itemDB.attrIndex, new List<AttrCostDB>());
                }
                costDBDict[itemDB.attrIndex].Add(itemDB);
            }
        }

        bool CheckDecorationInfoCanUpgrade(DecorationInfo photoInfo)
        {
            // Serves as each entry's HD node check and returns the live IsHD, so for non-head
            // entries it reflects the current bag count.
            return photoInfo.IsHD;
        }
        public void UpDateDecorationState(DecorationType type, int id, int state, int level = 0)
        {
            if (type == DecorationType.Photo)
            {
                if (photoInfoDict.TryGetValue(id, out DecorationInfo info))
                {
                    info.ActState = state;
                    // A level of 0 keeps the current Level; any other value passes through the
                    // clamping setter.
                    info.Level = level != 0 ? level : info.Level;
                    // State 0 stores the id in GlobalModule.SelfData and raises
                    // RoleBase_HeadChange; other states only update the entry, and unknown ids are
                    // ignored.
                    if (state == 0)
                    {
                        GlobalModule.SelfData.frameId = id;
                        Singleton<EventModule>.Ins.TriggerEvent(EventId.RoleBase_HeadChange);
                    }
                }
            }
            else if (type == DecorationType.Head)
            {
                if (headInfoDict.TryGetValue(id, out DecorationInfo info))
                {
                    info.ActState = state;
                    info.Level = level != 0 ? level : info.Level;
                    if (state == 0)
                    {
                        GlobalModule.SelfData.headId = id;
                        Singleton<EventModule>.Ins.TriggerEvent(EventId.RoleBase_HeadChange);
                    }
                }
            }
            else if (type == DecorationType.Bubble)
            {
                if (bubbleInfoDic.TryGetValue(id, out DecorationInfo info))
                {
                    info.ActState = state;
                    info.Level = level != 0 ? level : info.Level;
                    if (state == 0)
                    {
                        GlobalModule.SelfData.bubbleId = id;
                        Singleton<EventModule>.Ins.TriggerEvent(EventId.RoleBase_HeadChange);
                    }
                }
            }
        }

        public void SetHD(DecorationType type, int id, bool IsHD)
        {
            if (type == DecorationType.Photo)
            {
                if (photoInfoDict.TryGetValue(id, out DecorationInfo info))
                {
                    // The stored flag only affects IsHD for head entries. Each type still raises
                    // the event its HD nodes registered.
                    info.IsHD = IsHD;
                    Singleton<EventModule>.Ins.TriggerEvent(EventId.RoleBase_Frame, null, type);
                }
            }
            else if (type == DecorationType.Head)
            {
                if (headInfoDict.TryGetValue(id, out DecorationInfo info))
                {
                    info.IsHD = IsHD;
                    Singleton<EventModule>.Ins.TriggerEvent(EventId.RoleBase_Head, null, type);
                }
            }
            else if (type == DecorationType.Bubble)
            {
                if (bubbleInfoDic.TryGetValue(id, out DecorationInfo info))
                {
                    info.IsHD = IsHD;
                    Singleton<EventModule>.Ins.TriggerEvent(EventId.RoleBase_Bubble, null, type);
                }
            }
        }

        /// <summary>
        /// 初始化界面HD
        /// </summary>
        public void InitHd()
        {
            // Head entries are not visited here, so their flag comes only from SetHD.
            foreach (var item in photoInfoDict.Values)
            {
                item.InitHD();
            }

            foreach (var item in bubbleInfoDic.Values)
            {
                item.InitHD();
            }
        }

        public DecorationInfo GetInfo(DecorationType type, int id)
        {
            if (type == DecorationType.Photo)
            {
                // Returns null for an unknown id, or for a type other than the three handled.
                if (photoInfoDict.TryGetValue(id, out DecorationInfo info))
                {
                    return info;
                }
            }
            else if (type == DecorationType.Head)
            {
                if (headInfoDict.TryGetValue(id, out DecorationInfo info))
                {
                    return info;
                }
            }
            else if (type == DecorationType.Bubble)
            {
                if (bubbleInfoDic.TryGetValue(id, out DecorationInfo info))
                {
                    return info;
                }
            }
            return null;
        }

        public DecorationInfo GetInfoByAddFramId(DecorationType type, int addFramId)
        {
            if (type == DecorationType.Photo)
            {
                // A linear scan that returns the first entry, in dictionary enumeration order,
                // whose row has this addFramId; it returns null when none matches.
                foreach (var item in photoInfoDict.Values)
                {
                    if (item.db.addFramId == addFramId)
                    {
                        return item;
                    }
                }

            }
            else if (type == DecorationType.Head)
            {
                foreach (var item in headInfoDict.Values)
                {
                    if (item.db.addFramId == addFramId)
                    {
                        return item;
                    }
                }
            }
            else if (type == DecorationType.Bubble)
            {
                foreach (var item in bubbleInfoDic.Values)
                {
                    if (item.db.addFramId == addFramId)
                    {
                        return item;
                    }
                }
            }
            return null;
        }

        public List<BubbleDB> GetAllActiveBubbleDb()
        {
            List<BubbleDB> dbs = new List<BubbleDB>();
            foreach (var item in bubbleInfoDic.Values)
            {
                // Activated bubbles (state 0) are inserted at the front and activatable ones
                // (state 2) appended, while state 3 is left out. Inserting at index 0 reverses the
                // order among activated bubbles, so activated A then B yields B, A.
                if (item.ActState == 0)
                {
                    dbs.Insert(0, item.db as BubbleDB);
                }
                if (item.ActState == 2)
                {
                    dbs.Add(item.db as BubbleDB);
                }
            }
            return dbs;
        }

        public int GetCostCount(int attrIndex, int level)
        {
            if (costDBDict.ContainsKey(attrIndex))
            {
                // Level n reads index n - 1 of the attrIndex group, so level 1 is the first row. A
                // level of 0, or one above the group's row count, makes the List indexer throw
                // ArgumentOutOfRangeException.
                return costDBDict[attrIndex][level - 1].costCount;
            }
            return 0;
        }
        public Dictionary<int, BigInt> GetAttr(int attrIndex, int level)
        {
            if (costDBDict.ContainsKey(attrIndex))
            {
                // Uses the same indexing as GetCostCount. An unknown attrIndex yields a new empty
                // dictionary rather than null.
                return costDBDict[attrIndex][level - 1].ATTR_AttributeStruct;
            }
            return new Dictionary<int, BigInt>();
        }
    }
}
