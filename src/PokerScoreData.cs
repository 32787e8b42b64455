/*
 * Tracks score toward a chain of reward tasks from TbPokerPointReward. Each task row names its
 * required points and the next task, and a task ID of 0 means the chain is finished. Score carries
 * over between tasks, and the state is saved as JSON under the PlayFab key PokerScoreData.
 */
using cfg;
using asap.core;
using game;
using UnityEngine;

public class PokerScoreData
{
    private readonly Tables _tables = GContext.Resolve<Tables>();
    
    private struct Data
    {
        public int Score;
        public int CurrentTaskID;

        /// <summary>
        /// An ID of 0 is replaced by the first row's TaskID, so a fresh record starts at the first
        /// task.
        /// </summary>
        public Data(int score, int id)
        {
            Tables tables = GContext.Resolve<Tables>();
            
            Score = score;
            // 存储的有效ID为空时为第一阶段
            CurrentTaskID = id == 0 ? tables.TbPokerPointReward.DataList[0].TaskID : id;
        }
    }
    private Data _data = new Data(0,0);

    public int Score
    {
        get => _data.Score;
        set => _data.Score = value;
    }

    public int TaskID
    {
        get => _data.CurrentTaskID;
        private set => _data.CurrentTaskID = value;
    }
    public int TaskTarget => _tables.TbPokerPointReward.DataMap[TaskID].PointsRequired;

    private int NextTaskID => _tables.TbPokerPointReward.DataMap[_data.CurrentTaskID].NextTarget;

    public int AwardDropID
    {
        get
        {
            if (TaskID != 0)
            {
                return _tables.TbPokerPointReward[TaskID].DropID;
            }
            // When all tasks are finished, the last row's drop is returned.
            var d = _tables.TbPokerPointReward.DataList;
            return d[d.Count - 1].DropID; 
        }
    }

    public bool IsAllTaskFinished => TaskID == 0;


    public void InitPockerScore(string s)
    {
        // Deserialization replaces the whole record, both score and task.
        _data = Newtonsoft.Json.JsonConvert.DeserializeObject<Data>(s);
    }

    public void AddPokerScore(int count)
    {
        _data.Score += count;
        // Completing a task subtracts its target and moves to the next one, and this can repeat
        // for several tasks in one call. Example: target 100 and score 90 plus 30 leave 20 toward
        // the next task.
        while (TaskID != 0 && _data.Score >= TaskTarget)
        {
            _data.Score -= TaskTarget;
            _data.CurrentTaskID = NextTaskID;
        }
        PlayFabMgr.Instance.UpdateUserDataValue("PokerScoreData",Newtonsoft.Json.JsonConvert.SerializeObject(_data));
    }

    public void UpdatePokerScoreTask()
    {
        _data.CurrentTaskID = NextTaskID;
    }

    public void SaveData()
    {
        PlayFabMgr.Instance.UpdateUserDataValue("PokerScoreData",Newtonsoft.Json.JsonConvert.SerializeObject(_data));

    }
    /// <summary>
    /// 让玩家胖胖鱼进度重置
    /// </summary>
    public void ResetData()
    {
        // Resets to a fixed task ID rather than the first table row, turns on the Home.Showdown
        // red point, and saves.
        _data.Score = 0;
        _data.CurrentTaskID = 151001;
        RedPointManager.Instance.SetRedPointState("Home.Showdown",true);
        SaveData();
    }
}
