/*
 * Keeps the client-side training state: one TrainInfo per TrainDB row, the level each training may
 * reach in each stage from TrainStageDB, a price table from a config string, and red-dot nodes for
 * trainings that can be upgraded. Initialize builds all of it from the tables, with levels at the
 * TrainInfo defaults. TrainResponser later writes the server levels and sets Stage through
 * GetStageLevel. Stage indexes trainStage and so caps each training's level through
 * GetStageMaxLevel, which TrainInfo and CheckHD both rely on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AOT;
using HotUpdate.Event;
using UnityEngine;
using Random = UnityEngine.Random;

namespace HotUpdate.Play
{
    public class TrainData : DataSingleton<TrainData>
    {
        private Dictionary<int, TrainInfo> trainInfoDict = new Dictionary<int, TrainInfo>();
        /// <summary>
        /// Each entry maps a training id to the level allowed in that stage; list order is the
        /// enumeration order of the TrainStageDB table.
        /// </summary>
        private List<Dictionary<int, int>> trainStage = new List<Dictionary<int, int>>();
        private Dictionary<int,TrainDB> trainDBDict;
        /// <summary>
        /// Each entry holds four ints parsed from one '='-separated group of the config string.
        /// </summary>
        public List<int[]> trainMoney = new List<int[]>();
        public int Stage { set; get; }

        public override void Initialize()
        {
            base.Initialize();
            InitHD();
            InitTrainData();
        }

        public override void Clean()
        {
            trainInfoDict.Clear();
            trainStage.Clear();
            base.Clean();
        }
        
        
        /// <summary>
        /// 分栏显示 可升级的置顶显示
        /// </summary>
        /// <returns></returns>
        public List<TrainInfo> GetAllTrainInfo()
        {
            // OrderBy on a bool puts trainings not yet at max first and is stable, so each group
            // keeps dictionary order.
            return trainInfoDict.Values.ToList().OrderBy(c => c.IsMaxLevel).ToList();
        }

        private void InitTrainData()
        {
            trainDBDict = DB.GetAll<TrainDB>();
            foreach (var train in trainDBDict)
            {
                TrainInfo trainInfo = new TrainInfo(train.Value);
                trainInfoDict.Add(train.Key, trainInfo);
                // Each training gets its own red-dot node as soon as it is created.
                RegisterHD(trainInfo);
            }
            
            Dictionary<int, TrainStageDB>.Enumerator stageDict =DB.GetAll<TrainStageDB>().GetEnumerator();
            while (stageDict.MoveNext())
            {
                Dictionary<int, int> tempList = new Dictionary<int, int>();
                var stage = stageDict.Current;
                // attrLevel is underscore-separated id=level pairs, e.g. 3=10_4=5 gives {3:10,
                // 4:5}; a repeated id within one row makes Dictionary.Add throw.
                string[] attrLevelArray = stage.Value.attrLevel.Split('_');
                foreach (var attr in attrLevelArray)
                {
                    int[] attrarry = attr.ToIntArr('=');
                    tempList.Add(attrarry[0], attrarry[1]);
                }
                trainStage.Add(tempList);
            }
            stageDict.Dispose();

            // Each group needs at least four '='-separated fields, read as ints in order.
            string[] priceStr = DB.Get<SundryClientDB>(95).strintValue.Split("_");
            foreach (var price in priceStr)
            {
                int[] priveInfo = new int[4];
                string[] priceInfo = price.Split("=");
                priveInfo[0] = priceInfo[0].ToInt();
                priveInfo[1] = priceInfo[1].ToInt();
                priveInfo[2] = priceInfo[2].ToInt();
                priveInfo[3] = priceInfo[3].ToInt();
                trainMoney.Add(priveInfo);
            }
        }

        public TrainInfo GetTrainInfoById(int id)
        {
            if (trainInfoDict.TryGetValue(id, out TrainInfo trainInfo))
            {
                return trainInfo;
            }

            return null;
        }

        /// <summary>
        /// Walks the stages from last to first and takes the first one whose requirements all hold;
        /// training ids missing from trainInfoDict are not checked.
        /// </summary>
        public int GetStageLevel()
        {
            // 从高到低检查每个阶段，找到满足条件的最高阶段
            for (int i = trainStage.Count - 1; i >= 0; i--)
            {
                Dictionary<int, int> stage = trainStage[i];
                bool stageConditionsMet = true;

                foreach (var kvp in stage)
                {
                    int requiredTrainingId = kvp.Key;
                    int requiredLevel = kvp.Value;

                    if (trainInfoDict.TryGetValue(requiredTrainingId, out TrainInfo trainInfo))
                    {
                        if (trainInfo.level < requiredLevel)
                        {
                            stageConditionsMet = false;
                            break;
                        }
                    }
                }

                // 返回的阶段比实际阶段大1
                if (stageConditionsMet)
                {
                    // Returns the index plus one, clamped to the last index: with three stages,
                    // meeting stage 1 gives 2 and meeting stage 2 also gives 2, while meeting none
                    // gives 0.
                    return Mathf.Clamp(i + 1, 0, trainStage.Count - 1);
                }
            }

            return 0;
        }

        public int GetStageMaxLevel(int id)
        {
            // Reads the stage at Stage, which must be a valid index into trainStage; a training
            // absent from that stage gets 0, meaning it is locked.
            Dictionary<int, int> stage = trainStage[Stage];
            
            if (stage.ContainsKey(id))
            {
                return stage[id];
            }
            
            return 0;
        }
        

        /// <summary>
        /// Lists the trainings that first appear in the current stage; it also reads the previous
        /// stage, so Stage must be at least 1.
        /// </summary>
        public List<int> GetStageTrains()
        {
            List<int> stageTrains = new List<int>();
            Dictionary<int, int> stage;
            Dictionary<int, int> preStage;
            stage = trainStage[Stage];
            preStage = trainStage[Stage - 1];
            foreach (var id in stage.Keys)
            {
                if (!preStage.ContainsKey(id))
                {
                    stageTrains.Add(id);
                }
            }

            return stageTrains;
        }
        
        /// <summary>
        /// 初始化红点
        /// </summary>
        private void InitHD()
        {
            // Runs before InitTrainData, which adds every per-training node under the node linked
            // here.
            HDManager.Ins.AddNode(HDManager.GetHDID(11),
                HDManager.GetHDID(15));
        }

        private void RegisterHD(TrainInfo trainInfo)
        {
            HDNode node = HDManager.Ins.AddNode(HDManager.GetHDID(15),
                HDManager.GetHDID(15, trainInfo.db.id),
                () => CheckHD(trainInfo));
            node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.CurrencyChangeEventKey,2));
            node.RegisterEvent(EventId.Train_Get_OK);
            node.RegisterEvent(EventId.TRAIN_STAGE_UPGRADE);
            node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.TrainUpgradeEventKey,trainInfo.db.id));
            // A training locked behind another training's level also listens to that training's
            // upgrade event; Status is read only once, at registration.
            if (trainInfo.condition != null && trainInfo.condition[0]==2 && !trainInfo.Status)
            {
                node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.TrainUpgradeEventKey,trainInfo.condition[1]));
            }
        }
        
        private bool CheckHD(TrainInfo trainInfo)
        {
            if(!trainInfo.Status)
            {
                return false;
            }
            
            var maxLevel = GetStageMaxLevel(trainInfo.db.id);
            
            // 达到等级最大值 不允许训练
            if (maxLevel <= 0 || trainInfo.level >= maxLevel)
            {
                return false;
            }
            
            // 单次训练消耗
            long[] costParam = trainInfo.GetTrainInfoCostParams(trainInfo.level);
            // Cost of the next single level is (level - start) * step + base, e.g. params
            // [1,10,5,100] at level 3 give (3-1)*5+100 = 110 silver.
            long cost = (trainInfo.level - costParam[0]) * costParam[2] + costParam[3];
            
            if (ManagedSingleton<BagData>.Ins.GetValues(CurrencyType.Silver) >= cost)
            {
                return true;
            }
            
            return false;
        }
    }
}
