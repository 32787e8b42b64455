using System.Collections.Generic;
using AOT;

namespace HotUpdate.Play
{
    /// <summary>
    /// The limited-time activities of the activelimit table, one LimitActivityItem per activity
    /// type, with the state the server pushes; and the activity entries of the
    /// activeshow table.
    /// </summary>
    public class ActivityData : DataSingleton<ActivityData>
    {
        private readonly Dictionary<int, LimitActivityItem> items = new Dictionary<int, LimitActivityItem>();
        private readonly List<LimitActivityItem> itemList = new List<LimitActivityItem>();

        public override void Initialize()
        {
            base.Initialize();
            items.Clear();
            itemList.Clear();
            foreach (var db in DB.GetAll<ActivelimitDB>().Values)
            {
                if (items.ContainsKey(db.type))
                {
                    continue;
                }
                var item = new LimitActivityItem { db = db };
                item.SetTimes();
                items.Add(db.type, item);
                itemList.Add(item);
            }
        }

        public override void Clean()
        {
            base.Clean();
            items.Clear();
            itemList.Clear();
        }

        /// <summary> The activity of the type; null when the table has none. </summary>
        public LimitActivityItem GetLimitActivityItem(int activityType)
        {
            items.TryGetValue(activityType, out var item);
            return item;
        }

        public List<LimitActivityItem> GetAllActivityItem()
        {
            return itemList;
        }

        /// <summary>
        /// The activelimit row (with the sign-up and start times) of the activity type, or else
        /// the row opened by that system; null when there is none.
        /// </summary>
        public ActivelimitDB GetLimitDbByFuncId(int activityType)
        {
            ActivelimitDB byFunc = null;
            foreach (var db in DB.GetAll<ActivelimitDB>().Values)
            {
                if (db.type == activityType)
                {
                    return db;
                }
                if (byFunc == null && db.funcOpenId == activityType)
                {
                    byFunc = db;
                }
            }
            return byFunc;
        }

        /// <summary> The activeshow entry of the system; null when there is none. </summary>
        public ActiveShowDB GetActiveShowBySystemId(int systemId)
        {
            foreach (var db in DB.GetAll<ActiveShowDB>().Values)
            {
                if (db.funcOpenId == systemId)
                {
                    return db;
                }
            }
            return null;
        }

        /// <summary> The activeshow entries whose system is open, in table order. </summary>
        public List<ActiveShowDB> GetActiveShowsFormActivity()
        {
            var list = new List<ActiveShowDB>();
            foreach (var db in DB.GetAll<ActiveShowDB>().Values)
            {
                if (db.funcOpenId <= 0 || Singleton<SystemOpener>.Ins.IsOpened(db.funcOpenId, false))
                {
                    list.Add(db);
                }
            }
            list.Sort((a, b) => a.id.CompareTo(b.id));
            return list;
        }

        public bool IsActivityStart(int activityType)
        {
            var item = GetLimitActivityItem(activityType);
            return item != null && item.State == EActivityState.Start;
        }

        /// <summary> Returns whether the state changed; unknown types are ignored. </summary>
        public bool SetState(int activityType, EActivityState state)
        {
            var item = GetLimitActivityItem(activityType);
            if (item == null || item.State == state)
            {
                return false;
            }
            item.State = state;
            return true;
        }
    }
}
