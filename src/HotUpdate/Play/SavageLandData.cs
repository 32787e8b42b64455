/*
 * Holds the Savage Land state: the chapter tree built from config tables, the current task and its
 * kill progress, box-open counts and revive counters. Initialize runs LoadData, which fills
 * chapters keyed by sceneId, attaches posts, campfires and chest rows to them, sorts them by
 * index, and registers red-dot nodes for chapters and posts. Server values come in through
 * SetTaskInfo and SetRevire, while TaskModule kill callbacks and the daily reset event update
 * progress and revive counts. Clean removes both subscriptions and empties chapters.
 */
using System;
using System.Collections.Generic;
using AOT;

namespace HotUpdate.Play
{
    /// <summary>
    /// 蛮荒之地数据
    /// </summary>
    public class SavageLandData : DataSingleton<SavageLandData>
    {
        /// <summary>
        /// Keyed by the chapter row's sceneId. Every other table attaches to a chapter through its
        /// own sceneId.
        /// </summary>
        private Dictionary<int, SavageLandChapterInfo> chapters = new Dictionary<int, SavageLandChapterInfo>();

        /// <summary>
        /// 击杀怪物数量
        /// </summary>
        private int killMonsterCount;

        /// <summary>
        /// 复活时间
        /// </summary>
        public int ActorReviveCd { get; set; }

        /// <summary>
        /// 已开启宝箱次数
        /// </summary>
        public int OpenBoxCount { get; set; }

        /// <summary>
        /// 宝箱最大次数
        /// </summary>
        public int OpenBoxMax { get; set; }

        /// <summary>
        /// 墓碑复活需要资源
        /// </summary>
        public int TombstoneAsset { get; set; }

        /// <summary>
        /// boss点复活已使用过的次数
        /// </summary>
        public int bossUsedTimes { get; set; }

        /// <summary>
        /// 宝箱点复活已使用过的次数
        /// </summary>
        public int eliteUsedTimes { get; set; }

        public SavageLandTaskInfo TaskInfo { get; set; }
        
        
        public override void Initialize()
        {
            base.Initialize();
            
            LoadData();
            // The kill handler and the daily-reset watch are removed again in Clean with the same
            // delegates.
            ManagedSingleton<TaskModule>.Ins.AddKillMonsterHandle(OnKillMonster);
            Singleton<Event.EventModule>.Ins.WatchEvent(EventId.DailyReset_System, RefreshRevive);
        }
        
        public override void Clean()
        {
            base.Clean();
            killMonsterCount = 0;
            ManagedSingleton<TaskModule>.Ins.RemoveKillMonsterHandle(OnKillMonster);
            TaskInfo = null;
            chapters.Clear();
            Singleton<Event.EventModule>.Ins.RemoveEvent(EventId.DailyReset_System, RefreshRevive);
        }

        private void RefreshRevive()
        {
            // The daily reset zeroes both revive counters, then raises SavageLand_ReviveReset.
            eliteUsedTimes = 0;
            bossUsedTimes = 0;
            Singleton<Event.EventModule>.Ins.TriggerEvent(EventId.SavageLand_ReviveReset);
        }

        private void LoadData()
        {
            // Chapters are loaded first because every later table is matched to them by sceneId;
            // rows whose sceneId has no chapter are skipped. A sceneId repeated among chapter rows
            // makes Dictionary.Add throw.
            var chapterDbs = DB.GetAll<SavageLandChapterDB>();
            foreach (var item in chapterDbs)
            {
                SavageLandChapterInfo info = new SavageLandChapterInfo(item.Value);
                this.chapters.Add(item.Value.sceneId, info);
                // The chapter's red-dot node is created here, before any post node in the next
                // loop passes that chapter's id as its first AddNode argument.
                InitChapterHD(info);
            }

            var postDbs = DB.GetAll<SavageLandPostDB>();
            foreach (var item in postDbs)
            {
                SavageLandChapterInfo chapter;
                if (this.chapters.TryGetValue(item.Value.sceneId, out chapter))
                {
                    var post = new SavageLandPost(chapter, item.Value);
                    chapter.posts.Add(post);
                    InitPostHD(post);
                }
            }

            var campfireDbs = DB.GetAll<SavageLandCampfireDB>();
            foreach (var item in campfireDbs)
            {
                SavageLandChapterInfo chapter;
                if (this.chapters.TryGetValue(item.Value.sceneId, out chapter))
                {
                    chapter.campfire.Add(new SavageLandCampfire(item.Value));
                }
            }

            var chestDbs = DB.GetAll<SavageLandChestDB>();
            foreach (var item in chestDbs)
            {
                SavageLandChapterInfo chapter;
                if (this.chapters.TryGetValue(item.Value.sceneId, out chapter))
                {
                    // Chest rows are keyed by groupId within their chapter; two rows with the same
                    // groupId in one chapter make Add throw.
                    chapter.chestDb.Add(item.Value.groupId, item.Value);
                }
            }


            foreach (var item in this.chapters)
            {
                // Campfires and posts are sorted ascending by db.index: entries with index 3, 1, 2
                // become 1, 2, 3.
                item.Value.campfire.Sort((a, b) =>
                {
                    return a.db.index - b.db.index;
                });
                item.Value.posts.Sort((a, b) =>
                {
                    return a.db.index - b.db.index;
                });
            }

            // Box, revive and tombstone settings come from SavageLandDB row 1.
            var sandDB = DB.Get<SavageLandDB>(1);
            OpenBoxMax = sandDB.chestOpenCount;
            ActorReviveCd = sandDB.actorReviveTime;
            TombstoneAsset = sandDB.tombstoneAsset;
        }
        
        /// <summary>
        /// 通过sceneId获取蛮荒之地章节详情
        /// </summary>
        public SavageLandChapterInfo GetChapterBySceneId(int sceneId)
        {
            // Returns null for a sceneId that has no chapter.
            if (this.chapters.TryGetValue(sceneId, out var info))
            {
                return info;
            }
            return null;
        }
        
        /// <summary>
        /// 获取全部蛮荒之地章节详情
        /// </summary>
        public Dictionary<int, SavageLandChapterInfo> GetAllChapter()
        {
            // Returns the live dictionary, not a copy, so callers see and can change the same
            // chapters.
            return this.chapters;
        }
        
        public void SetTaskInfo(int taskId, int taskCount)
        {
            // One task object is reused. It is created on the first call, and later calls Reset it
            // with the new id and progress, which reloads its DB row and prize.
            if (this.TaskInfo == null)
            {
                this.TaskInfo = new SavageLandTaskInfo(taskId, taskCount);
            }
            else
            {
                this.TaskInfo.Reset(taskId, taskCount);
            }

            // For the kill-monster type (6), the server's progress seeds killMonsterCount so that
            // local kills continue from it.
            if (this.TaskInfo.Db != null && this.TaskInfo.Db.type == 6)
            {
                this.killMonsterCount = taskCount;
            }
        }
        
        public void SetRevire(int boss, int elite)
        {
            bossUsedTimes = boss;
            eliteUsedTimes = elite;
        }

        private void OnKillMonster(int target, int count)
        {
            if (this.TaskInfo != null && this.TaskInfo.Db != null && this.TaskInfo.Db.type == 6) //击杀怪物
            {
                // Each kill adds to the total. Progress is pushed only while the total before this
                // kill was still below the target, and it is capped at the target. Example: with
                // target 10 and total 8, three kills make 11; since 8 < 10, progress becomes 10
                // and the refresh event fires. The next kill sees 11 >= 10 and returns.
                if (this.TaskInfo.Db.targetID == target || this.TaskInfo.Db.targetID == 0) //0代表不限制怪物，当前场景击杀怪物即可
                {
                    this.killMonsterCount += count;
                    if(this.killMonsterCount - count >= this.TaskInfo.TargetCount)
                        return ;

                    this.TaskInfo.RefreshCount(Math.Min(this.killMonsterCount, this.TaskInfo.TargetCount));
                    Singleton<Event.EventModule>.Ins.TriggerEvent(EventId.SavageLand_Task_Refresh_Count);
                }
            }
        }

        private void InitChapterHD(SavageLandChapterInfo chapter)
        {
            Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(120),
                HDManager.GetHDID(120, chapter.db.sceneId));
        }

        private void InitPostHD(SavageLandPost post)
        {
            // Each post gets a node under its chapter's id. Its state is CheckHD(post), and it is
            // tied to the get-all, post-open and post-prize events.
            var hd = Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(120, post.db.sceneId),
                HDManager.GetHDID(120, post.db.sceneId, post.db.index));
            hd.SetFunc(() =>
            {
                return CheckHD(post);
            });
            hd.RegisterEvent(EventId.SavageLand_Get_All_Ok);
            hd.RegisterEvent(EventId.SavageLand_Post_Open);
            hd.RegisterEvent(EventId.SavageLand_Post_Prize_Get);
        }

        private bool CheckHD(SavageLandPost post)
        {
            // Lit while the post is open and its prize has not been taken.
            if (post.IsOpen && !post.isGet)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// 蛮荒之地章节详情
    /// </summary>
    public class SavageLandChapterInfo
    {
        public SavageLandChapterDB db;
        public List<SavageLandPost> posts;
        public List<SavageLandCampfire> campfire;
        public Dictionary<int, SavageLandChestDB> chestDb;

        /// <summary>
        /// A chapter counts as open as soon as any one of its posts is open; a chapter with no
        /// posts is closed.
        /// </summary>
        public bool IsOpen
        {
            get
            {
                foreach (var post in this.posts)
                {
                    if (post.IsOpen)
                        return true;
                }
                return false;
            }
        }

        public SavageLandChapterInfo(SavageLandChapterDB db)
        {
            this.db = db;
            this.posts = new List<SavageLandPost>();
            this.campfire = new List<SavageLandCampfire>();
            // All collections start empty and are filled by SavageLandData.LoadData.
            this.chestDb = new Dictionary<int, SavageLandChestDB>();
        }
    }

    /// <summary>
    /// 蛮荒之地传送门详情
    /// </summary>
    public class SavageLandPost
    {
        public SavageLandChapterInfo chapter;
        public SavageLandPostDB db;
        public int costNum;

        public int prizeId;
        public int prizeCount;

        public Point point;
        private bool isOpen = false;
        public bool isGet = false;

        public int costId { get; private set; }

        public bool IsOpen
        {
            get
            {
                return this.isOpen;
            }
            set
            {
                // Setting true invokes openAction on every set, even when the post was already
                // open; setting false only stores the value.
                this.isOpen = value;
                if (this.isOpen)
                    this.openAction?.Invoke();
            }
        }

        /// <summary>
        /// Listener run by the IsOpen setter when it is set true; it is assigned from outside and
        /// may be null.
        /// </summary>
        public Action openAction;

        public SavageLandPost(SavageLandChapterInfo chapter, SavageLandPostDB db)
        {
            this.chapter = chapter;
            this.db = db;
            
            // position must give at least two ints and COST_item at least an id and a count; fewer
            // parts raise IndexOutOfRangeException.
            var position = StringExtensions.ToIntArr(db.position);
            this.point = new Point(position[0], position[1]);

            var cost = StringExtensions.ToIntArr(db.COST_item);
            this.costId = cost[0];
            this.costNum = cost[1];

            // PRIZE_item is split on both '=' and '_' and the parts at indexes 1 and 3 are parsed:
            // a string shaped like "k=101_k=5" yields prizeId 101 and prizeCount 5. int.Parse
            // throws if those parts are not numbers.
            var prize = db.PRIZE_item.Split('=', '_');
            this.prizeId = int.Parse(prize[1]);
            this.prizeCount = int.Parse(prize[3]);
        }
    }

    /// <summary>
    /// 蛮荒之地篝火详情
    /// </summary>
    public class SavageLandCampfire
    {
        public SavageLandCampfireDB db;
        public int costNum;

        public Point point;
        private bool isOpen = false;


        public int costId { get; private set; }

        public bool IsOpen
        {
            get
            {
                return this.isOpen;
            }
            set
            {
                // Same rule as SavageLandPost.IsOpen: each set to true runs openAction.
                this.isOpen = value;
                if (this.isOpen)
                    this.openAction?.Invoke();
            }
        }

        public Action openAction;

        public SavageLandCampfire(SavageLandCampfireDB db)
        {
            this.db = db;

            var position = StringExtensions.ToIntArr(db.position);
            this.point = new Point(position[0], position[1]);

            // COST_item must give at least two ints, the item id and then the count.
            var cost = StringExtensions.ToIntArr(db.COST_item);
            this.costId = cost[0];
            this.costNum = cost[1];
        }
    }
    
    /// <summary>
    /// 蛮荒任务
    /// </summary>
    public class SavageLandTaskInfo
    {
        public int Id { get; private set; }

        public int progress { get; private set; }

        public int PrizeId { get; private set; }
        public int PrizeCount { get; private set; }
        public SavageLandTaskDB Db { get; private set; }

        public int TargetCount
        {
            get
            {
                // Type 25 tasks always need a count of 1; other types use the row's targetCount.
                // This reads Db, so it needs a loaded row.
                if (Db.type == 25)
                {
                    return 1;
                }
                return Db.targetCount;
            }
        }

        public bool IsFinish => progress >= TargetCount;

        /// <summary>
        /// The second argument is stored as current progress, not as the target.
        /// </summary>
        public SavageLandTaskInfo(int taskId, int targetCount = 0)
        {
            this.Id = taskId;
            this.progress = targetCount;

            GetDB();
            GetPrize();
        }

        public void Reset(int taskId, int targetCount = 0)
        {
            this.Id = taskId;
            this.progress = targetCount;

            GetDB();
            GetPrize();
        }
        
        public void RefreshCount(int targetCount)
        {
            // Progress is replaced, not added to. Each call that leaves the task finished asks
            // GuideMgr to check the task-finish guide for this id.
            this.progress = targetCount;
            if (this.IsFinish)
            {
                Singleton<GuideMgr>.Ins.Check(GuideType.SavageLandTaskFinish, Id);
            }
        }

        public void GetDB()
        {
            this.Db = DB.Get<SavageLandTaskDB>(this.Id);
            // A missing row is logged, not thrown. Db stays null, and GetPrize then leaves PrizeId
            // and PrizeCount as they were.
            if (this.Db == null)
            {
                LogUtil.LogError($"未获取到蛮荒任务DB：id={this.Id}");
            }
        }

        public void GetPrize()
        {
            if(this.Db == null)
                return ;

            // Prize sources are tried in order: the item string, then silver, bound gold and exp,
            // each of the last three mapped to a fixed id. With none of them, PrizeId is -1 and
            // PrizeCount is 0. The item string is parsed at indexes 1 and 3, the same way
            // SavageLandPost parses it.
            if (!string.IsNullOrEmpty(this.Db.PRIZE_item))
            {
                var prize = this.Db.PRIZE_item.Split('=', '_');
                this.PrizeId = Convert.ToInt32(prize[1]);
                this.PrizeCount = Convert.ToInt32(prize[3]);
            }
            else if (this.Db.PRIZE_silver > 0)
            {
                this.PrizeId = 2;
                this.PrizeCount = this.Db.PRIZE_silver;
            }
            else if (this.Db.PRIZE_gold_bound > 0)
            {
                this.PrizeId = 1;
                this.PrizeCount = this.Db.PRIZE_gold_bound;
            }
            else if (this.Db.PRIZE_exp > 0)
            {
                this.PrizeId = 22;
                this.PrizeCount = this.Db.PRIZE_exp;
            }
            else
            {
                this.PrizeId = -1;
                this.PrizeCount = 0;
            }
        }
    }
}
