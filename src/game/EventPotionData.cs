using Newtonsoft.Json.Bson;
using System.Collections.Generic;

namespace game
{
    /// <summary>
    /// Holds one player's potion puzzle state: level position, target, processed and display ball
    /// data, and token counts.
    /// </summary>
    public class EventPotionData
    {
        private const string LocalKey = "epdlk";

        /// <summary>
        /// 游艇活动ID
        /// </summary>
        public int EventID { get; set; }

        /// <summary>
        /// 药水ID
        /// </summary>
        public int PotionID { get; set; }

        /// <summary>
        /// 药水的第一阶段
        /// </summary>
        public int StageID { get; set; }

        /// <summary>
        /// 药水迷你游戏扩展小游戏的第一阶段总关卡数
        /// </summary>
        public int Stage1TotalLevel { get; set; }
        /// <summary>
        /// 药水迷你游戏扩展小游戏的第二阶段总关卡数
        /// </summary>
        public int Stage2TotalLevel { get; set; }

        /// <summary>
        /// 关卡ID
        /// </summary>
        public int LevelID { get; set; }

        /// <summary>
        /// 关卡Index
        /// </summary>
        public int LevelIndex { get; set; }

        /// <summary>
        /// 答对的数量
        /// </summary>
        public int CorrectNum { get; set; }

        /// <summary>
        /// 成功提交次数
        /// </summary>
        public int SubmitNum { get; set; }

        /// <summary>
        /// 关卡目标数据
        /// </summary>
        public PotionItemData LevelTargetData { get; set; }

        /// <summary>
        /// 关卡处理中的小球数据
        /// </summary>
        public List<PotionItemData> LevelProcessedList { get; set; }

        /// <summary>
        /// 关卡陈列区小球数据
        /// </summary>
        public PotionItemData LevelDisplayData { get; set; }

        /// <summary>
        /// 游戏是否结束
        /// </summary>
        public bool IsOver { get; set; }

        /// <summary>
        /// 当前Token数量
        /// </summary>
        public int Token { get; set; }

        /// <summary>
        /// 当前消耗的Token数量
        /// </summary>
        public int ConsumedToken { get; set; }

        /// <summary>
        /// 小游戏的名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 小游戏的规则
        /// </summary>
        public int Rule { get; set; }

        /// <summary>
        /// 上一个成功的活动
        /// </summary>
        public int PreEventID { get; set; }
        /// <summary>
        /// 上一个成功的水滴ID
        /// </summary>
        public int PrePotionID { get; set; }
        /// <summary>
        /// 上一个成功的阶段ID
        /// </summary>

        public int PreStageID { get; set; }
        /// <summary>
        /// 上一个成功的LevelID
        /// </summary>
        public int PreLevelID { get; set; }

        /// <summary>
        /// 第几轮，界面表现需求规则
        /// </summary>
        public int Round { get; set; }

        /// <summary>
        /// 实例化EventPotionData数据类
        /// </summary>
        public EventPotionData()
        {
            // -1 marks an ID or index as not yet assigned, so 0 can remain a real index.
            EventID = -1;
            PotionID = -1;
            StageID = -1;
            Stage1TotalLevel = -1;
            Stage2TotalLevel = -1;
            LevelID = -1;
            LevelIndex = -1;
            Round = -1;

            // The three ball containers start non-null so Clear can call into them without null
            // checks.
            LevelTargetData = new PotionItemData();
            LevelProcessedList = new List<PotionItemData>();
            LevelDisplayData = new PotionItemData();

            IsOver = false;
            Token = 0;
            ConsumedToken = 0;

            CorrectNum = 0;
            SubmitNum = 0;

            Rule = 0;

            // The Pre* fields record the last successful event, potion, stage and level; -1 means
            // there is none yet.
            PreEventID = -1;
            PrePotionID = -1;
            PreStageID = -1;
            PreLevelID = -1;
        }

        /// <summary>
        /// clear the data
        /// </summary>
        public void Clear()
        {
            // Empties ball data only; IDs, indices, tokens and counters keep their values.
            LevelTargetData.Clear();
            LevelProcessedList.Clear();
            LevelDisplayData.Clear();
        }

        /// <summary>
        /// 清除本地数据
        /// </summary>
        public void ClearAllLocalData()
        { }
    }
}
