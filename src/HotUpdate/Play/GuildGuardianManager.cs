/*
 * Keeps the guild's guardians and their trainable attributes, and builds the red-dot checks for
 * them. Initialize watches Guild_Get_Ok and requests guild data. ParserMyGuildGuardianData fills
 * guildpetList with level, type and exp, and ParserMyGuardianStatsData then fills each pet's stats
 * by position. When Guild_Get_Ok arrives, InitInfoData pairs each pet with its table row, InitHd
 * builds the red-dot tree and GUILD_GUARDIAN_INIT_OK is raised. InfoDict and guildpetList share
 * the same GuardianInfo objects, so SetPetListValue and SetPetListTrainValue change what InfoDict
 * returns; RefashData then rebinds rows for changed levels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AOT;
using HotUpdate.Event;
using HotUpdate.Socket;
using LitJson;
using Proto;
using UnityEngine;

namespace HotUpdate.Play
{
    public class GuildGuardianData : DataSingleton<GuildGuardianData>
    {
        /// <summary>
        /// Keyed by position in guildpetList, as assigned in InitInfoData.
        /// </summary>
        private Dictionary<int, GuardianInfo>    InfoDict = new Dictionary<int, GuardianInfo>();
        private List<GuardianInfo>               guildpetList = new List<GuardianInfo>();
        /// <summary>
        /// Cached table rows, set by InitInfoData and RefashData; the GetMaxLevel and
        /// GetNumToMaxLevel scans read this cache.
        /// </summary>
        private Dictionary<int, GuardianDB> guardianDBDict;

        public List<GuardianInfo> GetAllGuardianInfo()
        {
            return InfoDict.Values.ToList();
        }
        
        /// <summary>
        /// Indexes InfoDict directly with the given value and throws KeyNotFoundException when no
        /// such key exists.
        /// </summary>
        public GuardianInfo GetGuardianInfo(int type)
        {
            return InfoDict[type];
        }

        public GuardianInfo GetRefashInfo(GuardianInfo info)
        {
            foreach (var item in InfoDict.Values)
            {
                if (info.type == item.type)
                {
                    return item;
                }
            }

            return null;
        }

        public override void Initialize()
        {
            base.Initialize();
            Singleton<EventModule>.Ins.WatchEvent(EventId.Guild_Get_Ok, GetGuardianOK);
            BaseRequester<GuildRequester>.Ins.OnGuildGet();
        }

        public override void Clean()
        {
            InfoDict.Clear();
            guildpetList.Clear();
            base.Clean();
        }

        public override void Dispose()
        {
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Guild_Get_Ok,GetGuardianOK);
            base.Dispose();
        }
        /// <summary>
        /// A pet whose level no longer matches its row's level is rebound to the row with the same
        /// type and new level, and its stats take the new level as curStats. Example:
        /// SetPetListValue raises type 3 from level 4 to 5, the row still says 4, so the type 3
        /// level 5 row is bound. The event fires once if any pet changed, even if no matching row
        /// was found.
        /// </summary>
        public void RefashData()
        {
            bool change = false;
            guardianDBDict = DB.GetAll<GuardianDB>();
            foreach (var item in InfoDict)
            {
               
                if (item.Value.level != item.Value.db.level)
                {
                    change = true;
                    foreach (var id in guardianDBDict)
                    {
                        if (id.Value.type == item.Value.type && id.Value.level == item.Value.level)
                        {
                            item.Value.db = id.Value;
                            break;
                        };
                    }
                    for (int i = 0; i < item.Value.stats.Count(); i++)
                    {
                        item.Value.stats[i].curStats = item.Value.level;
                    }
                }
            }

            if (change)
            {
                Singleton<EventModule>.Ins.TriggerEvent(EventId.GUILD_UpUp_PET_OK,null,null);
            }
        }
        /// <summary>
        /// Needs a table row for every pet's type and level, and stats already parsed with at least
        /// one entry, because the row's COST_item and stats[0] are read unchecked. COST_item is
        /// split on '=', and the first number becomes the pet's cost item id.
        /// </summary>
        public void InitInfoData()
        {
            InfoDict.Clear();
            guardianDBDict = DB.GetAll<GuardianDB>();
            for (var i = 0; i < guildpetList.Count; i++)
            {
                var info = guildpetList[i];
                GuardianDB db = null;
                foreach (var item in guardianDBDict)
                {
                    if (guildpetList[i].type == item.Value.type && guildpetList[i].level == item.Value.level)
                    {
                        db = item.Value;
                        break;
                    }
                }
                InitStats(info);
                int item1 = db.COST_item.ToIntArr('=')[0];
                info.db = db;
                info.costId = item1;
                int costItem = info.stats[0].db.COST_item.ToIntArr('=')[0];
                info.stats[0].costId = costItem;
                InfoDict.Add(i,info);
            }
        }

        public void ParserMyGuildGuardianData(GuildProto gip)
        {
            var ie = gip.Pet.GetEnumerator();
            guildpetList.Clear();
            while (ie.MoveNext())
            {
                GuildPetProto item = ie.Current;
                GuardianInfo info = new GuardianInfo();
                info.level = item.Level;
                info.type = item.Type;
                info.exp = item.Exp;
                guildpetList.Add(info);
            }
        }

        private void GetGuardianOK()
        {
            InitInfoData();
            InitHd();
            Singleton<EventModule>.Ins.TriggerEvent(EventId.GUILD_GUARDIAN_INIT_OK,null,null);
        }

        /// <summary>
        /// Pets in the buffer are read in the same order as guildpetList, so this must follow
        /// ParserMyGuildGuardianData; each pet's stats array is replaced outright. Layout per pet:
        /// a stat count, then for each stat its attribute type and training level.
        /// </summary>
        public void ParserMyGuardianStatsData(ByteBuf buf)
        {
            int count = SocketByteUtil.ReadInt32(buf);
            for (int i = 0; i < count; i++)
            {
                int     count1 = SocketByteUtil.ReadInt32(buf);
                guildpetList[i].stats = null;
                guildpetList[i].stats = new Stats[count1];
                for (int j = 0; j < count1; j++)
                {
                    guildpetList[i].stats[j] = new Stats();
                    int attrType = SocketByteUtil.ReadInt32(buf);
                    int   trainLevel = SocketByteUtil.ReadInt32(buf);
                    guildpetList[i].stats[j].curStats = guildpetList[i].level;
                    guildpetList[i].stats[j].attrType = attrType;
                    guildpetList[i].stats[j].trainLevel = trainLevel;
                }
            }
        }

        /// <summary>
        /// Only the first pet of that type is updated; RefashData then rebinds its row and may
        /// raise GUILD_UpUp_PET_OK.
        /// </summary>
        public void SetPetListValue(int type,int level ,int exp)
        {
            for (int i = 0; i < guildpetList.Count; i++)
            {
                if (guildpetList[i].type == type)
                {
                    guildpetList[i].level = level;
                    guildpetList[i].exp = exp;
                    break;
                }
            }
            ManagedSingleton<GuildGuardianData>.Ins.RefashData();
        }
        
        /// <summary>
        /// Matches on the bound train row's attrId, so InitStats must already have run; it stops
        /// after the first match.
        /// </summary>
        public void SetPetListTrainValue(int type,int attrtype,int level)
        {
            for (int i = 0; i < guildpetList.Count; i++)
            {
                if (guildpetList[i].type == type)
                {
                    for (int j = 0; j < guildpetList[i].stats.Count(); j++)
                    {
                        if (guildpetList[i].stats[j].db.attrId == attrtype)
                        {
                            guildpetList[i].stats[j].trainLevel =  level;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Highest level among cached rows of this type, or 0 when there are none.
        /// </summary>
        public int GetMaxLevel(int type)
        {
            DB.GetAll<GuardianDB>();
            int l = 0;
            foreach (var item in guardianDBDict)
            {
                if (item.Value.type == type)
                {
                    if (item.Value.level > l )
                    {
                        l = item.Value.level;
                    }
                }
            }
            return l;
        }
        
        /// <summary>
        /// Skips the row at the maximum level, counts whole maxExp / expAdd for each higher level
        /// and (maxExp - exp) / expAdd for the current one. Example: at level 2 with exp 30, rows
        /// (2: 100, 10) and (3: 200, 20), and 4 as the maximum, give 7 + 10 = 17. An expAdd of 0
        /// throws DivideByZeroException.
        /// </summary>
        public int GetNumToMaxLevel(GuardianInfo info)
        {
            DB.GetAll<GuardianDB>();
            int num = 0;
            foreach (var item in guardianDBDict)
            {
                if (item.Value.type != info.type || item.Value.level != GetMaxLevel(info.type))
                {
                    if (item.Value.type == info.type && item.Value.level > info.level)
                    {
                        num += (int)item.Value.maxExp / item.Value.expAdd;
                    }
                    else if (item.Value.type == info.type && item.Value.level == info.level)
                    {
                        num += ((int)item.Value.maxExp - info.exp) /item.Value.expAdd;
                    }
                }
            }
            return num;
        }

        /// <summary>
        /// Each stat takes the first training row with the same guardian type and attribute id; a
        /// stat with no match keeps a null db.
        /// </summary>
        public void InitStats(GuardianInfo info)
        {
            Stats[] stats = info.stats;
            var AllTrain = DB.GetAll<GuardianTrainDB>();
            for (int i= 0; i < stats.Length; i++)
            {
                foreach (var item in AllTrain)
                {
                    if (item.Value.type == info.type && item.Value.attrId == stats[i].attrType)
                    {
                        stats[i].db = item.Value;
                        stats[i].statsSet(item.Value);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing without a guild ID or when the tree was already built. Otherwise it links
        /// 69→102, then 102→103 and 102→104, and adds two nodes per guardian.
        /// </summary>
        public void InitHd()
        {
            if (ManagedSingleton<GuildInfoData>.Ins.ID == null)
            {
                return;
            }
            if (ManagedSingleton<GuildGuardianModule>.Ins.HDINIT)
            {
                return;
            }

            ManagedSingleton<GuildGuardianModule>.Ins.HDINIT = true;
                
            Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(69),HDManager.GetHDID(102));
            Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(102),HDManager.GetHDID(103));
            Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(102),HDManager.GetHDID(104));
            
            foreach (var item in InfoDict.Values)
            {
                InitGuardianTrainHd(item);
            }
        }
        
        /// <summary>
        /// Each guardian's node id includes its type. The node is re-checked when its cost item
        /// changes in the bag or when a listed guardian event fires.
        /// </summary>
        private void InitGuardianTrainHd(GuardianInfo info)
        {
            //培养红点
            var cultivateHD =  Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(103),HDManager.GetHDID(103,1,info.type),
                () =>
                {
                    return CheckHD(info.type);
                });
            cultivateHD.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.BagItemChangeEventKey, info.costId));
            cultivateHD.RegisterEvent(EventId.GUILD_GUARDIAN_INIT_OK);
            cultivateHD.RegisterEvent(EventId.GUILD_UpUp_PET_OK);
            cultivateHD.RegisterEvent(EventId.GUILD_PET_UPGRADE_OK);
             
             //羽蜕红点
             var skySkinHD =  Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(104),HDManager.GetHDID(104,2,info.type),
                () =>
                {
                    return CheckTrainHD(info.type);
                });
             skySkinHD.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.BagItemChangeEventKey, info.stats[0].costId));
             skySkinHD.RegisterEvent(EventId.GUILD_GUARDIAN_INIT_OK);
             skySkinHD.RegisterEvent(EventId.GUILD_UpUp_PET_OK);
             skySkinHD.RegisterEvent(EventId.GUILD_PET_TRAIN_OK);
        }
       
        /// <summary>
        /// Uses the first guardian of this type and reports false at the maximum level. COST_item
        /// is "id=count"; with "501=3", the dot shows once the bag holds 3 or more of item 501.
        /// </summary>
        public bool CheckHD(int type)
        {
            GuardianInfo info = InfoDict.Values.FirstOrDefault(x => x.type == type);
            //判断是否达到最大等级
            if (info.level >= GetMaxLevel(info.db.type))
            {
                return false;
            }
            int[] arrParams = info.db.COST_item.ToIntArr('=');
            int itemId = arrParams[0];
            int itemcount = arrParams[1];
            if (ManagedSingleton<BagData>.Ins.GetBagItemCount(itemId) >= itemcount|| ManagedSingleton<BagData>.Ins.GetBagItemCountToLong(itemId)> itemcount)
            {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Shows a dot when any stat below its cap, which depends on the pet level, can afford
        /// exactly one more training level with the count of its own cost item; no stats means
        /// false.
        /// </summary>
        public bool CheckTrainHD(int type)
        {
            GuardianInfo info = InfoDict.Values.FirstOrDefault(x => x.type == type);
            var trainList = info.stats;
            if (trainList.Count() == 0)
            {
                return false;
            }

            for (var i = 0; i < trainList.Count(); i++)
            {
                 var maxLevel =  trainList[i].GetMaxLevel(info.level);
                 //判断是否达到最大等级
                 if (trainList[i].trainLevel >= maxLevel)
                 {
                     continue;
                 }
                 int needexp = trainList[i].CalcCostSilver(trainList[i].trainLevel +1).ToInt();
                 int[] arrParams = trainList[i].db.COST_item.ToIntArr('=');
                 int itemId = arrParams[0];
                 
                 if (ManagedSingleton<BagData>.Ins.GetBagItemCount(itemId) >= needexp|| ManagedSingleton<BagData>.Ins.GetBagItemCountToLong(itemId)>=needexp)
                 {
                     return true;
                 }
            }          
            return false;
        }
    }

    /// <summary>
    /// db is the table row for the current type and level, and costId is the first number of its
    /// COST_item.
    /// </summary>
    public class GuardianInfo
    {
        public   int       id;
        public   int       sysId;
        public   string    des;
        public   int       level;
        public   int       type;
        public   int       exp;
        public   int       costId;

        public   GuardianDB db;
        public Stats[] stats;
    }

    /// <summary>
    /// One trainable attribute of a guardian. costParams and attrParams are rows whose first two
    /// entries give an inclusive level range.
    /// </summary>
    public class Stats
    {
        public int curStats;
        public int costId;
        public int attrType;
        public int trainLevel;
        public  List<int[]> costParams;
        public  List<int[]> Maxlevel;
        public int ToLevel { get => toLevel; set => toLevel = value; }

        public  int curLevel;
        public  List<int[]> attrParams;
        public  bool status;
        public  int toLevel;
        public  GuardianTrainDB db;

        public void statsSet(GuardianTrainDB db)
        {
            this.db = db;
            costParams = db.CostParams;
            attrParams = db.AttrParams;
        }
        public  int[] GetTrainInfoCostParams(int level)
        {
            foreach (var item in costParams)
            {
                if (level >= item[0] && level <= item[1])
                {
                    return item;
                }
            }
            return null;
        }
        //升级消耗
        public  int GetGuardianTrainInfoCostParams(int level)
        {
            foreach (var item in costParams)
            {
                if (level >= item[0] && level <= item[1])
                {
                    return (level - item[0]) * item[2] + item[3];
                }
            }
            return 0;
        }

        /// <summary>
        /// maxLevel is "a=b" pairs joined by '_'; it returns b for the pair whose a equals id
        /// exactly, so "1=10_5=20" gives 20 for 5 and 0 for 3.
        /// </summary>
        public  int GetMaxLevel(int id)
        {
            Maxlevel = db.maxLevel.Split("_").ToList().ConvertAll(x => x.ToIntArr('='));
            foreach (var item in Maxlevel)
            {
                if (item[0] == id)
                {
                    return item[1];
                }
            }
            return 0;
        }
        
        public  int[] GetTrainInfoAttrParams(int level)
        {
            foreach (var item in attrParams)
            {
                if (level >= item[0] && level <= item[1])
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Adds the per-level cost for every level from trainLevel up to level - 1, so row
        /// [1,10,5,20] with trainLevel 3 and level 5 gives 30 + 35 = 65. A level at or below
        /// trainLevel gives 0, and every level stepped through needs a covering range.
        /// </summary>
        public  BigInt CalcCostSilver(int level)
        {
            BigInt bigInt = new BigInt(0);
            var costExp = 0;
            for (int i = trainLevel; i < level; i++)
            {
                var costParams = GetTrainInfoCostParams(i);
                costExp = (i - costParams[0]) * costParams[2] + costParams[3];
                bigInt = bigInt + costExp;
            }
            return bigInt;
        }

        /// <summary>
        /// Starts from level minus the range start. Rows longer than four entries pass entries 2
        /// and 3 to Multiply and entries 4 and 5 to Add; shorter rows pass entry 2 and entry 3,
        /// each with 0 as the second argument.
        /// </summary>
        public  BigInt CalcAttrValue(int level)
        {
            var attrParams = GetTrainInfoAttrParams(level);
            BigInt bigInt = new BigInt(0);
            if (attrParams.Length > 4)
            {
                bigInt.Set((level - attrParams[0])).Multiply(attrParams[2], attrParams[3])
                .Add(attrParams[4], attrParams[5]);
            }else
            {
                bigInt.Set((level - attrParams[0])).Multiply(attrParams[2],0)
                    .Add(attrParams[3], 0);
            }
            
            return bigInt;
        }
    }
}
