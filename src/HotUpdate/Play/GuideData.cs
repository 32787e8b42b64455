/*
 * Tracks which beginner guides the player has finished and picks the guide entry to run for a
 * trigger. Initialize loads all guide rows from DB into a lookup by id, and GuideCfg lazily
 * regroups the same rows by trigger type and then by group. Finished ids live in doneIdList, which
 * is read from SettingData as packed 32-bit words and written back by SaveIds. Initialize must run
 * before ReadSaveIds or any check that reads the id lookup. The check methods and GetCfg choose
 * candidates by matching each entry's condition string against the caller's parameters.
 */
using System;
using System.Collections.Generic;
using AOT;

namespace HotUpdate.Play
{
    public class GuideData : DataSingleton<GuideData> 
    {
        public const string guidePrefKey = "guidePrefKey";
        /// <summary>
        /// Guide ids the player has finished. ReadSaveIds fills it, Clean empties it, and SaveIds
        /// writes it back, so SaveIds needs it to be non-null.
        /// </summary>
        List<int> doneIdList;
        //所有新手引导配置
        Dictionary<GuideType, Dictionary<int, List<GuideDB>>> guideCfg = new Dictionary<GuideType, Dictionary<int, List<GuideDB>>>();

        //已经完成的新手引导
        public List<int> DoneIdList
        {
            get
            {
                // An empty list counts as not yet loaded, so a player with no finished guides
                // re-reads the settings on every access.
                if(doneIdList == null || doneIdList.Count <= 0)
                {
                    ReadSaveIds();
                }
                return doneIdList;
            }
        }

        //所有新手引导配置
        Dictionary<int, GuideDB> all;
        public override void Initialize()
        {
            base.Initialize();
            // ReadSaveIds, GetGuideDBById and CheckSystemHasGuide all read this lookup, so they
            // need Initialize to have run first.
            all = DB.GetAll<GuideDB>();
        }

        public override void Clean()
        {
            // Only clears the list, and the next DoneIdList read reloads it from the saved
            // settings.
            doneIdList?.Clear();
        }

        //所有新手引导配置
        public Dictionary<GuideType, Dictionary<int, List<GuideDB>>> GuideCfg
        {
            get
            {
                // Built once on first use. The order within each group list follows DB enumeration
                // order, and GetCfg(type, group, id) indexes into that order.
                if(guideCfg.Count <= 0)
                {
                    foreach (var item in DB.GetAll<GuideDB>())
                    {
                        var type = (GuideType)item.Value.openType;
                        if (!guideCfg.TryGetValue(type, out var groupDic))
                        {
                            groupDic = new Dictionary<int, List<GuideDB>>();
                            guideCfg.Add(type, groupDic);
                        }

                        if(!groupDic.TryGetValue(item.Value.group, out var list))
                        {
                            list = new List<GuideDB>();
                            groupDic.Add(item.Value.group, list);
                        }
                        list.Add(item.Value);
                    }
                }
                return guideCfg;
            }
        }

        public bool CheckIdsHasFinsh(int id)
        {
            return DoneIdList.Contains(id);
        }


        //判断指定系统开启时是否由新手引导
        public bool CheckSystemHasGuide(int systemId)
        {
            // openType 1 marks system-open guides, whose condition is a system id that int.Parse
            // turns into a number.
            int type = 1;
            foreach (var item in all)
            {
                if(CheckIdsHasFinsh(item.Value.id))
                {
                    continue;
                }
                if(item.Value.openType == type)
                {
                    if(int.Parse(item.Value.condition) == systemId)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        //保存已完成索引
        public void SaveIds()
        {
            var arr = new List<int>();
            for (int i = 0; i < doneIdList.Count; i++)
            {
                var id = doneIdList[i];
                // Each int holds 32 ids, with id 1 in bit 0 of word 0. For id 33, the integer
                // division (33-1)/32 gives 1 and the shift is 33-32-1=0, so the id goes to bit 0
                // of word 1. Ids start at 1.
                int pre = UnityEngine.Mathf.CeilToInt((id - 1) / 32);
                // Pads with zero words so the target word exists even when a large id comes before
                // smaller ones.
                while (arr.Count <= pre)
                {
                    arr.Add(0);
                }
                arr[pre] |= 1 << (id - pre * 32 - 1);
            }
            ManagedSingleton<SettingData>.Ins.Set(SettingType.Guide, arr.ToArray(), true);
        }

        public GuideDB GetGuideDBById(int id)
        {
            all.TryGetValue(id, out var db);
            return db;
        }
        
        //读取已完成数据
        public void ReadSaveIds()
        {
            doneIdList = new List<int>();
            var arr = ManagedSingleton<SettingData>.Ins.GetIntArray(SettingType.Guide);

            if (arr != null)
            {
                for (int i = 0, length = arr.Length; i < length; i++)
                {
                    var item = arr[i];
                    if (item != 0)
                    {
                        for (int k = 0; k < 32; k++)
                        {
                            // Reverses SaveIds: bit k of word i stands for id i*32+k+1, so word 1
                            // bit 0 is id 33. Ids that are not in the lookup are dropped.
                            if ((item >> k & 1) == 1 && all.TryGetValue(i * 32 + k + 1, out var db))
                            {
                                doneIdList.Add(db.id);
                            }
                        }
                    }
                }
            }
        }

        //是否有指定类型的配置
        public bool CheckHasGuideByType(GuideType type)
        {
            if (GuideCfg.TryGetValue(type, out var groupdic))
            {
                foreach (var dic in groupdic)
                {
                    var list = dic.Value;
                    // Returns as soon as any unfinished entry turns up in any group. True means at
                    // least one guide of this type is still left to do.
                    for (int i = list.Count - 1; i >= 0; --i)
                    {
                        if (!CheckIdsHasFinsh(list[i].id))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        //获取当前需要执行的引导配置
        public GuideDB GetCfg(GuideType type, object[] param)
        {
            if(!GuideCfg.TryGetValue(type, out var cfg))
            {
                return null;
            }

            // Only the first step of each group (guideID 1) is tested, and finished status is not
            // checked. A later match overwrites an earlier one, so the last match in enumeration
            // order is returned.
            GuideDB guideDB = null;
            
            foreach (var item in cfg)
            {
                var list = item.Value;
                for (int i = 0; i < list.Count; i++)
                {
                    if(list[i].guideID == 1)
                    {
                        if (string.IsNullOrEmpty(list[i].condition))
                        {
                            LogUtil.LogError($"新手引导第一个任务开启条件不能为空id={list[i].id}");
                            continue;
                        }
                        switch (type)
                        {
                            case GuideType.SysOpen://系统（Sys=系统id）
                            case GuideType.TaskReceive://任务开启（task=任务ID）
                            case GuideType.TaskFinish://任务完成（task=任务ID）
                            case GuideType.SavageLandTaskReceive://荒野之地任务开启（task=任务ID）
                            case GuideType.SavageLandTaskFinish://荒野之地任务完成（task=任务ID）
                                // param[0] must be a boxed int, and the condition must parse as an
                                // int for equality to be tested.
                                if ((int)param[0] == int.Parse(list[i].condition))
                                {
                                    guideDB = list[i];
                                }
                                break;
                            case GuideType.Level://角色等级=等级（level=角色等级）
                                // Matches once the level reaches the threshold, so level 12 meets
                                // condition "10".
                                if ((int)param[0] >= int.Parse(list[i].condition))
                                {
                                    guideDB = list[i];
                                }
                                break;
                            case GuideType.Window://界面开启（界面名字）界面名字

                                string windowName = param[0].ToString();
                                // The condition is either a window name or "name=taskId". The
                                // second form also requires the current main task id to be at
                                // least taskId.
                                var conditions = list[i].condition.Split( '=');
                                if (conditions.Length == 1 && conditions[0] == windowName)
                                {
                                    guideDB = list[i];
                                }
                                else
                                {
                                    if (conditions[0] == windowName && ManagedSingleton<TaskData>.Ins.MainTask.Id >= int.Parse(conditions[1]))
                                    {
                                        guideDB = list[i];
                                    }
                                }
                                
                                break;
                            case GuideType.MainDungeon://扫荡界面（第几章第几节）
                                int mainSection = (int)param[0];
                                int mainStage = (int)param[1];
                                // The condition is "section=stage", and both parameters must reach
                                // their thresholds, so params (3, 5) match "2=5".
                                var arr = list[i].condition.ToIntArr('=');
                                if (mainSection >= arr[0] && mainStage >= arr[1])
                                {
                                    guideDB = list[i];
                                }
                                break;
                        }
                    }
                }
            }
            return guideDB;
        }

        public GuideDB GetCfg(GuideType type, int group, int id)
        {
            GuideDB guideDB = null;
            if (GuideCfg.TryGetValue(type, out var cfg) && cfg.TryGetValue(group, out var list) && list.Count >= id)
            {
                // id is a 1-based position within the group list, not the guide's id field, so id
                // 2 returns list[1].
                guideDB = list[id - 1];
            }
            return guideDB;
        }
    }
}
