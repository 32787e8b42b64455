/*
 * Holds one training's config and live level. The constructor parses the level-bracket cost and
 * attribute tables and the optional unlock condition from a TrainDB row. The methods look up the
 * bracket for a level and compute upgrade cost and attribute value. Level limits come from
 * TrainData's current stage, so MaxLevel, IsUnLock and IsMaxLevel change when TrainData.Stage
 * changes.
 */
using System.Collections.Generic;
using System.Linq;
using AOT;

namespace HotUpdate.Play
{
    public class TrainInfo
    {
        /// <summary>
        /// Each entry is one bracket parsed from an underscore-separated list of '='-joined
        /// numbers; [0] and [1] bound the level range, and for costs [2] is the per-level step and
        /// [3] the base cost.
        /// </summary>
        public List<long[]> costParams;
        public List<long[]> attrParams;
        public int level;
        public TrainDB db;
        public int[] condition;
        /// <summary>
        /// Target level of a pending upgrade request; the get and error replies reset it to the
        /// server level.
        /// </summary>
        private int toLevel;

        /// <summary>
        /// 所属阶段所达到能够训练的
        /// </summary>
        public int MaxLevel => ManagedSingleton<TrainData>.Ins.GetStageMaxLevel(db.id);
        /// <summary>
        /// 达到等级可以训练
        /// </summary>
        public bool Status
        {
            get
            {
                if (condition == null)
                {
                    return true;
                }
                
                // condition[0] picks the kind: 0 means the main task is past condition[1] or equal
                // to it and finished; 1 means the main dungeon layer is past condition[1]; 2 means
                // training condition[1] is at level condition[2] or higher; 3 means the main task
                // id is at least condition[1]. Any other kind returns false.
                switch (condition[0])
                {
                    case 0:
                        return condition[1] < ManagedSingleton<TaskData>.Ins.MainTask.Id ||
                               (condition[1] == ManagedSingleton<TaskData>.Ins.MainTask.Id &&
                                ManagedSingleton<TaskData>.Ins.MainTask.IsFinish);
                    case 1:
                        return condition[1] < ManagedSingleton<DungeonData>.Ins.MainDungeon.Layer;
                    case 2:
                        var trainId = condition[1];
                        var trainLevel = condition[2];
                        TrainInfo trainInfo = ManagedSingleton<TrainData>.Ins.GetTrainInfoById(trainId);
                        return trainInfo != null && trainInfo.level >= trainLevel;
                    case 3:
                        return condition[1] <= ManagedSingleton<TaskData>.Ins.MainTask.Id;
                }

                return false;
            }
        }

        /// <summary>
        /// 已经解锁，
        /// </summary>
        public bool IsUnLock => MaxLevel > 0;
        /// <summary>
        /// 已经满级（是所属阶段允许的训练到至最大值，而不是总的训练等级到最大值）
        /// </summary>
        public bool IsMaxLevel => level != 0 && level >= ManagedSingleton<TrainData>.Ins.GetStageMaxLevel(db.id);
        
        public int ToLevel { get=>toLevel; set=>toLevel=value; }

        public TrainInfo(TrainDB db)
        {
            this.db = db;
            //等级区间 配置
            costParams = db.costParam.Split("_").ToList().ConvertAll(x => x.ToLongArr('='));
            //等级区间 配置
            attrParams = db.attrParam.Split("_").ToList().ConvertAll(x => x.ToLongArr('='));
            if (!string.IsNullOrEmpty(db.condition))
            {
                //解锁训练条件
                condition = db.condition.ToIntArr('=');
            }
        }

        /// <summary>
        /// Returns the first bracket whose inclusive range holds level, or null when none does.
        /// </summary>
        public long[] GetTrainInfoCostParams(int level)
        {
            foreach (var cost in costParams)
            {
                if (level >= cost[0] && level <= cost[1])
                {
                    return cost;
                }
            }
            return null;
        }
        public long[] GetTrainInfoAttrParams(int level)
        {
            foreach (var attr in attrParams)
            {
                if (level >= attr[0] && level <= attr[1])
                {
                    return attr;
                }
            }
            return null;
        }
        /// <summary>
        /// 计算当前训练等级+other等级，需要花费的钱
        /// </summary>
        /// <returns></returns>
        public BigInt CalcCostSilver(int level)
        {
            //d=银币训练值，c=取得的训练等级，x=训练的次数，a=初始消耗，k=每次增幅值
            //花费银币数量=（sigma(c=训练等级c=1,训练次数x){(（训练等级字段-初始等级减数）*每次增幅值+初始消耗)}）*银币训练收益系数
            BigInt cost = new BigInt(0);
            long temp1 = 0;
            // Adds one step per level from the current level up to but not including the target,
            // e.g. level 3 to 5 with [1,10,5,100] adds 110 and 115 for 225 before GameMarkupUtils
            // adjusts it; a target at or below the current level adds nothing.
            for (int i = this.level; i < level; i++)
            {
                long[] dy = GetTrainInfoCostParams(i);
                // Levels with no bracket are logged and add nothing.
                if (dy == null)
                {
                    LogUtil.LogError($"找不到消耗系数level={i}");
                    continue;
                }
                temp1 = ((i - dy[0]) * dy[2] + dy[3]);
                cost += temp1;
            }
            return  GameMarkupUtils.GetMarkTrainCostSilver(cost);
        }
        
        /// <summary>
        /// 计算当前训练等级达到other最低等级的属性加成
        /// </summary>
        /// <returns></returns>
        public BigInt CalcAttrValue(int level)
        {
            long[] attrParams = GetTrainInfoAttrParams(level);
            BigInt value = new BigInt(0);
            // Rows with more than four numbers pass [3] and [5] as the second arguments of
            // Multiply and Add; shorter rows compute (level - start) * [2] + [3] with 0 there,
            // e.g. [1,10,4,50] at level 6 gives 70.
            if (attrParams.Length > 4)
            {
                value.Set(level - attrParams[0], 0).Multiply(attrParams[2], (int)attrParams[3]).Add(attrParams[4], (int)attrParams[5]);
                return value;
            }
            value.Set(level - attrParams[0], 0).Multiply(attrParams[2], 0).Add(attrParams[3], 0);

            return value;
        }
    }
}
