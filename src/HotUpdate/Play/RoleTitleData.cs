/*
 * Keeps the client-side state of the player's titles: one entry per title id, built from the title
 * config filtered to this app's package, then overwritten by server title lists and single-title
 * pushes relayed by TitleResponser. LoadConfig must run before any lookup. It seeds the entries
 * once, regroups the per-title level rows on every call, and sets up red-dot nodes. Their CheckHD
 * predicate compares bag item counts against the activation, upgrade or renewal cost. The worn and
 * used title ids and a pending take-off operation (opprateId, opprateType) are shared between the
 * reply handlers. Clean empties the entries so the next LoadConfig rebuilds them.
 */
using System.Collections.Generic;
using System.Linq;
using HotUpdate.Event;
using Proto;
using SuperScrollView;
using UnityEngine;

namespace HotUpdate.Play
{

    public class RoleTitleData : DataSingleton<RoleTitleData>
    {
        /// <summary>
        /// Title id to per-title state. LoadConfig seeds it with inactive entries, and SetTitleInfo
        /// adds or replaces entries from server data.
        /// </summary>
        private Dictionary<int, RoleTitleItemPackChildItem> titleData = new Dictionary<int, RoleTitleItemPackChildItem>();
        /// <summary>
        /// Id whose attribute effect is in use; 0 means none. It is cleared by a type 1 take-off
        /// reply or when the title is deleted.
        /// </summary>
        private int useId;
        /// <summary>
        /// Id of the title shown on the character; 0 means none. It is set by the server list, a
        /// use reply and SetWearId, and cleared on timeout, deletion or a type 2 take-off.
        /// </summary>
        private int wearId;
        /// <summary>
        /// Title awaiting a take-off reply. A value of 0 or below makes TitleCancelResp ignore the
        /// reply, and each handled reply resets it to -1.
        /// </summary>
        public int opprateId;
        /// <summary>
        /// Selects what TitleCancelResp clears: 1 clears useId, 2 clears wearId and the displayed
        /// title.
        /// </summary>
        public int opprateType = 1;
        private int jumpId;
        /// <summary>
        /// Title id to its level config rows, rebuilt on every LoadConfig call. The row count is
        /// taken as the title's maximum level.
        /// </summary>
        private Dictionary<int, List<TitleLevelDB>> TitleLevelDBS = new Dictionary<int, List<TitleLevelDB>>();

        private Dictionary<int, int> TitleLevels = new Dictionary<int, int>();

        /// <summary>
        /// Config titles kept after the package filter, sorted by quality then id; this is the
        /// order in which LoadConfig seeds titleData.
        /// </summary>
        public List<TitleDB> tempSort;

        /// <summary>
        /// 检查是否有该id的称号数据
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public RoleTitleItemPackChildItem GetTitleData(int id)
        {
            if (titleData.ContainsKey(id)) return titleData[id];
            return null;
        }

        public int GetJumpId()
        {
            return jumpId;
        }

        public List<RoleTitleItemPackChildItem> GetTitleList()
        {
            return titleData.Values.ToList();
        }

        public RoleTitleItemPackChildItem GetUseData()
        {

            // Null when no id is set (0) or the id has no entry.
            return useId > 0 && titleData.TryGetValue(useId, out var titleItem) ? titleData[useId] : null;
        }

        public RoleTitleItemPackChildItem GetWearData()
        {
            return wearId > 0 && titleData.TryGetValue(wearId, out var wearItem) ? titleData[wearId] : null;

        }

        public int GetUseId()
        {
            return useId;
        }

        public int GetWearId()
        {
            return wearId;
        }

        public override void Initialize()
        {
            base.Initialize();

            // Must exist before LoadConfig, which clears and fills it.
            tempSort = new List<TitleDB>();

            LoadConfig();
            

        }

        private void LoadConfig()
        {
            // Seeds entries only when the dictionary is empty, so repeated calls from SetTitleInfo
            // keep server-applied state; after Clean it is empty and gets reseeded.
            if (titleData.Count <= 0)
            {
                tempSort.Clear();
                Dictionary<int, TitleDB> configs = DB.GetAll<TitleDB>();
                foreach (var kv in configs)
                {
                    TitleDB child = kv.Value;

                    // A title with no packageName applies to every build; otherwise it is kept
                    // only when it names this app's identifier.
                    if (string.IsNullOrEmpty(child.packageName) || Application.identifier.Equals(child.packageName))
                    {
                        tempSort.Add(child);
                    }

                }

                // Ascending quality, with ties broken by ascending id. For example, quality 2 id 7
                // sorts after quality 1 id 9 and before quality 2 id 8.
                tempSort.Sort(delegate (TitleDB a, TitleDB b)
                {
                    int result = a.quality.CompareTo(b.quality);
                    if (result == 0)
                    {
                        return a.id.CompareTo(b.id);
                    }
                    return result;
                });

                RoleTitleItemPackChildItem item;

                for (int i = 0; i < tempSort.Count; ++i)
                {
                    // Seeded entries start inactive, with level 0 and overTime 0, until server
                    // data arrives.
                    item = new RoleTitleItemPackChildItem { cfgId = tempSort[i].id, db = tempSort[i], level = 0, overTime = 0, IsActive = false };
                    titleData.Add(tempSort[i].id, item);
                }
            }

            // Regrouped on every call so level lookups reflect the current level config.
            TitleLevelDBS.Clear();
            Dictionary<int, TitleLevelDB> mColorConfigs = DB.GetAll<TitleLevelDB>();
            foreach (var a in mColorConfigs)
            {
                int b = a.Value.titleId;
                // Groups rows by titleId. GetLevelDB matches by level, so the order of rows within
                // a list does not matter.
                if (TitleLevelDBS.ContainsKey(b))
                {
                    TitleLevelDBS[b].Add(a.Value);
                }
                else
                {
                    TitleLevelDBS.Add(b, new List<TitleLevelDB>());
                    TitleLevelDBS[b].Add(a.Value);
                }
            }

            // Red-dot nodes hang under the node for id 1004; if that node does not exist yet,
            // InitHd is deferred to the Role_Base_Init_HD event.
            if (HDManager.Ins.GetHDNode(HDManager.GetHDID(1004)) == null)
                EventModule.Ins.WatchEvent(EventId.Role_Base_Init_HD, InitHd, 1);
            else
                InitHd();
        }
        /// <summary>
        /// 处理称谓信息
        /// </summary>
        /// <param name="msg"></param>
        public void SetTitleInfo(TitlesProto msg)
        {
            // Runs first so entries exist before the bits and lists below are applied.
            LoadConfig();
            // wearId is set here, before the final step reads titleData[wearId].
            SetWearId(msg.Wear);
            TitleDB titleDB;
            TitleProto titleItem;
            RoleTitleItemPackChildItem item;

            // ActStatus is a bit set: bit j of byte i marks title id i*8+j+1 as active. For a
            // first byte of 0b00000101, ids 1 and 3 become active.
            byte[] acts = msg.ActStatus.ToByteArray();
            byte b;
            int cfgId;

            for (int i = 0; i < acts.Length; ++i)
            {
                b = acts[i];
                for (int j = 0; j < 8; ++j)
                {
                    if (((b >> j) & 1) != 0)
                    {
                        cfgId = i * 8 + j + 1;
                        // Ids filtered out by LoadConfig are created here from the config with
                        // overTime -1. Bits that are clear leave the existing IsActive unchanged.
                        if (!titleData.ContainsKey(cfgId))
                        {
                            titleDB = DB.Get<TitleDB>(cfgId);
                            if (titleDB != null)
                            {
                                item = new RoleTitleItemPackChildItem { cfgId = titleDB.id, db = titleDB, overTime = -1, IsActive = true };
                                titleData[cfgId] = item;
                            }
                        }
                        else
                        {
                            titleData[cfgId].IsActive = true;
                        }
                    }
                }
            }

            // Each listed title replaces its whole entry with the server's overTime, which resets
            // level and diyName.
            for (int i = 0, length = msg.Titles.Count; i < length; ++i)
            {
                titleItem = msg.Titles[i];
                titleDB = DB.Get<TitleDB>(titleItem.Id);
                if (titleDB != null)
                {
                    item = new RoleTitleItemPackChildItem { cfgId = titleItem.Id, db = titleDB, overTime = titleItem.OverTime, IsActive = true };
                    titleData[titleItem.Id] = item;
                }
            }

            // Levels are applied after the replacements above; reversing the order would let a
            // Titles entry wipe a level just set.
            for (int i = 0, length = msg.TitleLvs.Count; i < length; ++i)
            {
                var tp = msg.TitleLvs[i];
                titleDB = DB.Get<TitleDB>(tp.Id);
                if (titleDB != null && titleData.ContainsKey(tp.Id))
                {
                    titleData[tp.Id].level = tp.Lv;
                }
            }


            // Pushes the worn title to the player's own display data; 0 clears it.
            if (msg.Wear == 0)
                GlobalModule.SelfData.UpdateTitle(0, string.Empty);
            else
                GlobalModule.SelfData.UpdateTitle(titleData[wearId].cfgId, titleData[wearId].diyName);
        }
        /// <summary>
        /// 称号激活成功后服务端推送
        /// </summary>
        /// <param name="id"></param>
        /// <param name="isactive"></param>
        public void TitleActiveResp(int id, bool isactive, long time)
        {
            if (titleData.ContainsKey(id))
            {
                // The tip is chosen from the state before it is overwritten: an inactive title
                // reports activation, an active one reports renewal.
                if (!titleData[id].IsActive)
                    TipsUtils.OpenTips(Lang.Ins.Get("激活成功"));
                else
                    TipsUtils.OpenTips(Lang.Ins.Get("成功续期称号"));

                titleData[id].IsActive = isactive;
                titleData[id].overTime = time;
            }
            // Fires even for unknown ids, so listeners still refresh.
            EventModule.Ins.TriggerEvent(EventId.Title_ActiveOk);
        }

        public List<string> GetAttStr(Dictionary<int, BigInt> attDic)
        {
            string all = "";
            List<string> value = new List<string>();
            foreach (KeyValuePair<int, BigInt> kv in attDic)
            {
                // Each entry is the attribute name followed by its formatted value wrapped in a
                // color tag, one string per dictionary pair.
                all = AttrUtils.GetAttrName(kv.Key) + "<color=#EB8500>" + AttrUtils.GetAttrValueStr(kv.Key, kv.Value, true) + "</color>";
                value.Add(all);
            }
            return value;
        }

        public void OnUpdata(int id)
        {
            // Adds one level per upgrade reply; unknown ids are ignored.
            if (titleData.ContainsKey(id))
                titleData[id].level += 1;

        }

        public void TitleUseResp(int id)
        {
            // Records the id as the worn title and clears any pending take-off id.
            wearId = id;
            TipsUtils.OpenTips(Lang.Ins.Get("使用成功"));
            opprateId = -1;
            EventModule.Ins.TriggerEvent(EventId.Title_WearOk);
        }

        public TitleLevelDB GetLevelDB(int id, int level)
        {
            if (TitleLevelDBS.ContainsKey(id))
            {
                List<TitleLevelDB> titleLevelDBS = TitleLevelDBS[id];
                int x;
                // Level 0 looks up the level 1 row, so an unupgraded title shows its first-level
                // data. Returns null when the title has no rows or no row matches the level.
                if (level == 0)
                {
                    x = 1;
                }
                else
                {
                    x = level;
                }
                foreach (var a in titleLevelDBS)
                {
                    if (a.level == x)
                    {
                        return a;
                    }
                }
            }
            return null;
        }

        public int GetLevelNum(int id)
        {
            if (TitleLevelDBS.ContainsKey(id))
            {
                // CheckHD uses this row count as the maximum level.
                return TitleLevelDBS[id].Count;
            }
            return 0;
        }

        public void TimeOut(int id)
        {
            if (titleData.ContainsKey(id))
            {
                // Expired titles become inactive with overTime 0 and stop being worn; the event
                // fires whether or not the id was known.
                titleData[id].IsActive = false;
                titleData[id].overTime = 0;
                if (wearId == id)
                {
                    wearId = 0;
                }
            }
            EventModule.Ins.TriggerEvent(EventId.Title_TimeOut);
        }

        /// <summary>
        /// 称号卸下返回
        /// </summary>
        public void TitleCancelResp()
        {
            // With no pending operation, the reply is ignored and nothing is reset.
            if (opprateId <= 0)
            {
                return;
            }
            if (opprateType == 1)
            {
                useId = 0;
                TipsUtils.OpenTips(Lang.Ins.Get("卸下称谓属性成功"));
            }
            else if (opprateType == 2)
            {
                wearId = 0;
                GlobalModule.SelfData.UpdateTitle(0, string.Empty);
                TipsUtils.OpenTips(Lang.Ins.Get("卸下称谓外观成功"));

            }
            // Reset after any opprateType, so a second reply for the same operation is ignored.
            opprateId = -1;

        }

        public void SetWearId(int id)
        {
            wearId = id;
        }

        public void DeleTitleProto(int removeId)
        {
            if (titleData.ContainsKey(removeId))
            {
                // The entry is kept with IsActive unchanged and overTime -1; use and wear ids
                // pointing at it are cleared below.
                titleData[removeId].overTime = -1;
            }

            if (useId == removeId)
            {
                useId = 0;
            }

            if (wearId == removeId)
            {
                wearId = 0;
            }
        }

        public RoleTitleItemPackChildItem GetProto(int id)
        {
            if (titleData.ContainsKey(id))
            {
                return titleData[id];
            }
            return null;
        }

        /// <summary>
        /// 计算属性战力
        /// </summary>
        /// <param name="keys"></param>
        /// <param name="values"></param>
        /// <returns></returns>
        public int GetTotalPower(List<int> keys, List<int> values)
        {
            // Sums per-attribute power as a float and floors once: 10.6 and 5.7 give 16. keys[i]
            // pairs with values[i], so values needs at least keys.Count items.
            float totalPower = 0;

            for (int i = 0, count = keys.Count; i < count; ++i)
            {
                totalPower += PowerCalculate.Ins.GetAttrTypePower(keys[i], values[i]);
            }
            return Mathf.FloorToInt(totalPower);
        }

        public override void Clean()
        {
            // Empties titleData so the next LoadConfig reseeds it; opprateType, jumpId and the
            // level table are left as they are.
            base.Clean();
            titleData.Clear();
            useId = 0;
            wearId = 0;
            opprateId = 0;
        }


        public void InitHd()
        {

            // Creates the parent node once, then one child per title that has no node yet, so
            // repeated calls add only the missing nodes.
            if (HDManager.Ins.GetHDNode(HDManager.GetHDID(131)) == null)
                HDManager.Ins.AddNode(HDManager.GetHDID(1004), HDManager.GetHDID(131));
            foreach (var info in titleData)
            {
                if (HDManager.Ins.GetHDNode(HDManager.GetHDID(131, info.Key)) == null)
                {
                    // The child's state comes from CheckHD for this title id.
                    var hdNode = HDManager.Ins.AddNode(HDManager.GetHDID(131), HDManager.GetHDID(131, info.Key), () =>
                    {
                        return CheckHD(info.Key);
                    });

                    // The node is re-evaluated on any of these title events, when system 131
                    // opens, or when the cost item's bag count changes.
                    hdNode.RegisterEvent(EventId.Title_AllDataOk);
                    hdNode.RegisterEvent(EventId.Title_UpOk);
                    hdNode.RegisterEvent(EventId.Title_ActiveOk);
                    hdNode.RegisterEvent(EventId.Title_TimeOut);
                    hdNode.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.SystemFunctionOpenKey, 131));
                    // COST_item has the form itemId=count, and the part before '=' is the item
                    // watched; for example, 20001=3 watches item 20001.
                    int itemId = info.Value.db.COST_item.Split('=')[0].ToInt();
                    hdNode.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.BagItemChangeEventKey, itemId));

                    // Computes the initial state right away instead of waiting for the first
                    // event.
                    hdNode.FreshState();
                }

            }

        }

        /// <summary>
        /// id must be a key of titleData. Returns true when the bag allows an action in any of
        /// three cases: an inactive title whose activation cost is met; an active permanent title
        /// (limitType 0) below its level count whose next-level cost is met; or an active timed
        /// title whose activation cost is met again for renewal.
        /// </summary>
        public bool CheckHD(int id)
        {
            if (!SystemOpener.Ins.IsOpened(131))
            {
                return false;
            }
            string[] array = titleData[id].db.COST_item.Split('=');
            if (!titleData[id].IsActive)
            {
                //未激活
                if (ManagedSingleton<BagData>.Ins.GetBagItemCount(array[0].ToInt()) >= array[1].ToInt())
                {
                    return true;
                }
            }
            else
            {
                if (titleData[id].db.limitType == 0 && titleData[id].IsActive)
                {

                    //永久称号
                    int upLvNum = GetLevelNum(id);
                    //检查是否升满

                    if (titleData[id].level >= upLvNum)
                    {
                        //已升满
                        return false;
                    }
                    else
                    {
                        // level+1 is the next level row; with 3 rows and level 1, the cost of the
                        // level 2 row is checked.
                        TitleLevelDB db = GetLevelDB(id, titleData[id].level + 1);
                        if (db == null)
                            return false;
                        string[] array2 = db.COST_item.Split('=');
                        if (ManagedSingleton<BagData>.Ins.GetBagItemCount(array2[0].ToInt()) >= array2[1].ToInt())
                        {
                            //满足升星条件
                            return true;
                        }
                    }

                }
                else if (titleData[id].db.limitType != 0 && titleData[id].IsActive)
                {
                    //限时称号续费
                    string[] array3 = titleData[id].db.COST_item.Split('=');
                    if (ManagedSingleton<BagData>.Ins.GetBagItemCount(array3[0].ToInt()) >= array3[1].ToInt())
                    {
                        return true;
                    }
                }
            }



            return false;
        }

        /// <summary>
        /// Comparison for List.Sort: the worn title comes first, then active titles before inactive
        /// ones, then ascending cfgId.
        /// </summary>
        public int Sort(RoleTitleItemPackChildItem a, RoleTitleItemPackChildItem b)
        {
            if (a.cfgId == wearId)
            {
                return -1;
            }
            if (b.cfgId == wearId)
            {
                return 1;
            }
            if (a.IsActive && !b.IsActive)
            {
                return -1;
            }
            if (!a.IsActive && b.IsActive)
            {
                return 1;
            }
            return a.cfgId - b.cfgId;
        }


    }

    /// <summary>
    /// Per-title state. overTime is 0 for freshly seeded entries, -1 after bitmask activation or
    /// deletion, and the server value otherwise; level 0 means not upgraded.
    /// </summary>
    public class RoleTitleItemPackChildItem
    {
        public int cfgId;
        public string diyName;
        public TitleDB db;
        public long overTime;
        public bool IsActive;
        public int level;
    }
}
