/*
 * Holds the meditation mini-game's shared state and its configuration tables. Initialize pulls the
 * stage, score-prize, layout and props tables and the single MeditationDB row from DB. It then
 * parses that row's text fields into slot scores, the multiplier settings and two advert ids, and
 * builds the colour lookup. Score drives the queries: GetStage and GetScoreLv turn it into a level
 * by walking a table, and RamdomColor uses the current score level's weight string to pick a ball
 * colour. Initialize must run after the tables are loaded, and Clean must run before Initialize is
 * called again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Random = System.Random;

namespace HotUpdate.Play
{
    public class MeditationData:DataSingleton<MeditationData>
    {
                
        /// <summary>
        /// Combo
        /// </summary>
        public int Combo { get; set; } 
        
        /// <summary>
        /// 抽奖种子
        /// </summary>
        public int PrizeId { get; set; }  
        
        /// <summary>
        /// 总分
        /// </summary>
        public int Score { get; set; }   

        public int MaxScore { get; set; } 
        
        /// <summary>
        /// 剩余次数
        /// </summary>
        public int Times { get; set; } 
        
        /// <summary>
        /// 时间恢复截止 秒
        /// </summary>
        public long RecoverTime { get; set; } 

        public MeditationDB MeditationDB { get; set; }

        /// <summary>
        /// 每滚几个球 下一个可以有倍增
        /// </summary>
        public int EachCount { get; set; }

        /// <summary>
        /// 倍增伤害
        /// </summary>
        public int Multiple { get; set; }
        
        /// <summary>
        /// 倍增伤害最大值
        /// </summary>
        public int MaxMultiple { get; set; }
        
        public int ItemId1 { get; set; }
        
        public int ItemId2 { get; set; }
        
        public int AdvertId1 { get; set; }
        
        public int AdvertId2 { get; set; }
        
        public int[] SlotScore { get; set; }
        
        public Dictionary<int, MeditationStagePrizeDB> StageDB { get; set; }
        
        public Dictionary<int, MeditationScorePrizeDB> ScoreDB { get; set; }
        
        public Dictionary<int, MeditationLayoutDB> LayoutDB { get; set; }
        
        public Dictionary<int, MeditationPropsDB> PropsDB { get; set; }
        
        /// <summary>
        /// Filled in Initialize with every non-None colour, keyed by the enum's integer value;
        /// RamdomColor draws from its keys.
        /// </summary>
        public Dictionary<int, BallColor> ColorsDict { get; set; } = new Dictionary<int, BallColor>();

        public List<int[]> UseItem { get; set; } = new List<int[]>(); //副本间道具使用情况

        public int RandomCode { get; set; }
        
        public string Layout { get; set; }
        
        public override void Initialize()
        {
            base.Initialize();
            StageDB = DB.GetAll<MeditationStagePrizeDB>();
            ScoreDB = DB.GetAll<MeditationScorePrizeDB>();
            LayoutDB = DB.GetAll<MeditationLayoutDB>();
            PropsDB = DB.GetAll<MeditationPropsDB>();
            MeditationDB = DB.Get<MeditationDB>(1);
            // PrizeId is the key of the first currency entry in the first stage row, in dictionary
            // enumeration order.
            PrizeId = StageDB.First().Value.PRIZE_CurrencyStruct.First().Key;
            SlotScore = MeditationDB.initScore.ToIntArr();
            // multiple is read by position: index 0 is EachCount, 1 is Multiple and 2 is
            // MaxMultiple, so fewer than three values throws here.
            var tmp = MeditationDB.multiple.ToIntArr();
            EachCount = tmp[0];
            Multiple = tmp[1];
            MaxMultiple = tmp[2];
            // ads is split on both '=' and '_' alike; the first and third pieces are parsed as
            // advert ids and the second piece is skipped.
            string[] arr = MeditationDB.ads.Split('=', '_');
            AdvertId1 = int.Parse(arr[0]);
            AdvertId2 = int.Parse(arr[2]);
            // Props rows 1 and 2 must exist, since indexing a missing key throws
            // KeyNotFoundException.
            ItemId1 = ManagedSingleton<MeditationData>.Ins.PropsDB[1].itemId;
            ItemId2 = ManagedSingleton<MeditationData>.Ins.PropsDB[2].itemId;
            // Dictionary.Add throws on a duplicate key, which is why Clean empties ColorsDict
            // before any second Initialize.
            foreach (var item in Enum.GetValues(typeof(BallColor)))
            {
                BallColor color = (BallColor) item;
                if (color != BallColor.None)
                {
                    ColorsDict.Add((int) item, color);
                }
            }
        }

        public override void Clean()
        {
            ColorsDict.Clear();
            base.Clean();
        }

        /// <summary>
        /// Returns null rather than throwing when the id has no layout row; GetScoreDB and
        /// GetStageDB behave the same way.
        /// </summary>
        public MeditationLayoutDB GetLayoutDBForId(int id)
        {
            MeditationLayoutDB db;
            if (LayoutDB.TryGetValue(id,out db))
            {
                return db;
            }

            return null;
        }
        
        /// <summary>
        /// Counts stage rows in enumeration order until the first whose threshold is above Score,
        /// then clamps the count to between 1 and the last row's stage value. With thresholds 0,
        /// 100 and 500 and a Score of 200, two rows pass and the stage is 2; a Score below every
        /// threshold still yields 1. The count matches the stage number only when rows are stored
        /// in ascending threshold order.
        /// </summary>
        public int GetStage()
        { 
            int stage = 0;
            foreach (var db in StageDB)
            {
                if (Score >= db.Value.score)
                {
                    stage++;
                }
                else
                {
                    break;
                }
            }

            return UnityEngine.Mathf.Clamp(stage, 1, StageDB.Last().Value.stage);
        } 
        
        /// <summary>
        /// Same counting as GetStage over the score-prize rows, clamped to between 1 and the last
        /// row's id, so the result can be passed straight to GetScoreDB.
        /// </summary>
        public int GetScoreLv()
        {
            int stage = 0;
            foreach (var db in ScoreDB)
            {
                if (Score >= db.Value.score)
                {
                    stage++;
                }
                else
                {
                    break;
                }
            }

            return UnityEngine.Mathf.Clamp(stage, 1, ScoreDB.Last().Value.id);
        }

        public MeditationScorePrizeDB GetScoreDB(int id)
        {
            MeditationScorePrizeDB db;
            if (ScoreDB.TryGetValue(id, out db))
            {
                return db;
            }

            return null;
        }

        /// <summary>
        /// Returns the first row, in enumeration order, that has at least one item prize, a
        /// threshold still above Score and a first prize item that is not a ball-pile boost; null
        /// when none remains.
        /// </summary>
        public MeditationScorePrizeDB GetNextGiftScoreDB()
        {
            foreach (var db in ScoreDB.Values)
            {
                if (db.PRIZE_PLAY_ItemStruct.Count > 0 && Score < db.score)
                {
                    if(db.PRIZE_PLAY_ItemStruct.First().Key != (int)BoostType.PileBallBoost)
                        return db;
                }
            }

            return null;
        }
        
        public MeditationStagePrizeDB GetStageDB(int stage)
        {
            MeditationStagePrizeDB db;
            if (StageDB.TryGetValue(stage, out db))
            {
                return db;
            }

            return null;
        } 
        
        public List<MeditationStagePrizeDB> GetAllStageDB()
        {
            return StageDB.Values.ToList();
        }

        /// <summary>
        /// Picks a colour from the current score level's shootWeight or createWeight string. When
        /// that string is empty the choice is drawn from ColorsDict keys; otherwise each
        /// '_'-separated part gives an id and a weight.
        /// </summary>
        public BallColor RamdomColor(bool isShoot)
        { 
            var db = GetScoreDB(GetScoreLv());
            string weight = isShoot ? db.shootWeight : db.createWeight;
            if (string.IsNullOrEmpty(weight))
            {
                return (BallColor) ManagedSingleton<MeditationData>.Ins.ColorsDict.Keys.ToList()[
                    UnityEngine.Random.Range(0, ColorsDict.Count-1)];
            }
            else
            {
                List<int> ids = new List<int>();
                List<int> weights = new List<int>();
                string[] arr = weight.Split('_');
                foreach (var dynamic in arr)
                {
                    // Each part goes through ToIntArr; its first value is the colour id and its
                    // second the weight.
                    int[] val = dynamic.ToIntArr();
                    ids.Add(val[0]);
                    weights.Add(val[1]);
                }
                int totalPercent = 0;
                foreach (var value in weights)
                {
                    totalPercent += value;
                }
        
                Random random = new Random();
                // Roulette selection: Next excludes its upper bound, so randomValue is in [0,
                // total). With weights 30 and 70 and a roll of 45, 45 is not below 30 so 30 is
                // subtracted, and 15 is below 70, so the second id wins. ids[0] is the fallback
                // when no weight catches the roll, as with all-zero weights.
                int randomValue = random.Next(0, totalPercent);
                int color = ids[0];
                for (int i = 0; i < weights.Count; i++)
                {
                    if(randomValue < weights[i])
                    {
                        color = ids[i];
                        break;
                    }
                    else
                    {
                        randomValue -= weights[i];
                    }
                }
        
                return (BallColor) color;   
            }
        }

        /// <summary>
        /// Hooks CheckRed into the red-dot node found through the Meditation module id and
        /// registers the get, time-update and start events with that node before refreshing its
        /// state.
        /// </summary>
        private void RegisterHD()
        {
            long hdId = HDManager.GetHDID(HDModuleId.Meditation);
            HDNode node = HDManager.Ins.GetHDNode(hdId, true);
            node.SetFunc(CheckRed);
            //监听更新红点事件
            node.RegisterEvent(EventId.OnMeditationGetOK);
            node.RegisterEvent(EventId.OnMeditationTimeUpdate);
            node.RegisterEvent(EventId.OnMeditationStartOk);
            node.FreshState();
        }

        public bool CheckRed()
        {
            return false;
        }
    }
}
