/*
 * Holds one ad's live counters next to its table row.
 */
using System;

namespace HotUpdate.Play {
    public class AdvertInfo {
        public int id;
        public int useCount;
        public int maxCount;
        public long time;

        public AdvertisementDB db;

        /// <summary>
        /// Clamped at zero, so maxCount 3 with useCount 5 gives 0.
        /// </summary>
        public int surplusCount => (int)MathF.Max(0, maxCount - useCount);

        public AdvertInfo(AdvertisementDB db) {
            this.id = db.id;
            this.db = db;
            this.maxCount = db.count;
        }
    }
}
