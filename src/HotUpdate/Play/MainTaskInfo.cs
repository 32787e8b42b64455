/*
 * Holds one main-line task's progress next to its TaskDB row and works out a single reward from
 * that row. The constructor and Reset both set Id and progress, then call GetDB before GetPrize.
 * GetPrize reads Db and leaves the prize untouched when the lookup failed. RefreshCount only moves
 * the progress. IsFinish compares that progress with Db.targetCount.
 */
using AOT;

namespace HotUpdate.Play
{
    public class MainTaskInfo
    {
        public TaskDB Db { get; private set; }

        public int Id { get; private set; }

        public int TargetCount { get; private set; }

        public int Type { get; private set; } = 1;

        public int PrizeId { get; private set; }

        public int PrizeCount { get; private set; }

        public bool IsFinish => TargetCount >= Db.targetCount;

        public MainTaskInfo(int taskId, int targetCount = 0)
        {
            Id = taskId;
            TargetCount = targetCount;
            GetDB();
            GetPrize();
        }

        public void Reset(int taskId, int targetCount = 0)
        {
            Id = taskId;
            TargetCount = targetCount;
            GetDB();
            GetPrize();
        }

        public void RefreshCount(int targetCount)
        {
            TargetCount = targetCount;
        }

        public void GetDB()
        {
            Db = DB.Get<TaskDB>(Id);
            if (Db == null)
            {
                LogUtil.LogError($"未获取到主线任务DB：id={Id}");
            }
        }

        public void GetPrize()
        {
            if (Db == null)
            {
                return;
            }

            // Reward fields are checked in a fixed order and the first one present wins: the item
            // string, then silver, bound gold, then experience. With none of them, PrizeId is -1
            // and PrizeCount 0.
            if (!string.IsNullOrEmpty(Db.PRIZE_item))
            {
                // Splitting on both separators takes the id from part 1 and the count from part 3,
                // so "a=101_b=3" splits into a, 101, b, 3 and gives PrizeId 101 and PrizeCount 3.
                var temp = Db.PRIZE_item.Split('=', '_');
                PrizeId = System.Convert.ToInt32(temp[1]);
                PrizeCount = System.Convert.ToInt32(temp[3]);
            }
            else if (Db.PRIZE_silver > 0)
            {
                PrizeId = 2;
                PrizeCount = Db.PRIZE_silver;
            }
            else if (Db.PRIZE_gold_bound > 0)
            {
                PrizeId = 1;
                PrizeCount = Db.PRIZE_gold_bound;
            }
            else if (Db.PRIZE_exp > 0)
            {
                PrizeId = 22;
                PrizeCount = Db.PRIZE_exp;
            }
            else
            {
                PrizeId = -1;
                PrizeCount = 0;
            }
        }
    }
}
