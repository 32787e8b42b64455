/*
 * Keeps one revive-state record per hero id. GetReviveConformity creates a blank record on first
 * request and returns that same instance afterwards, so callers edit it in place until Clean or
 * ClearReviveConformity empties the table.
 */
using System.Collections.Generic;

namespace HotUpdate.Play
{
    public class ReviveConformity
    {
        public long reviveTime;
        public string killerName;
        public long killer;
        public bool isFree;
        public int yuanDiRevivedTimes;
        public int reviveBuffAddTimes;
        public int usedFreeCount;
        public string helperName;
        public HeroId helpId;
        public string lastNote;
        public int revivedCount;
    }

    public class ReviveData : DataSingleton<ReviveData>
    {
        private Dictionary<long, ReviveConformity> conformitys = new Dictionary<long, ReviveConformity>();

        public ReviveConformity GetReviveConformity(long heroId)
        {
            // A missing id gets a default record stored under it, so the lookup does not return
            // null.
            if (!conformitys.TryGetValue(heroId, out var conferming))
            {
                conferming = new ReviveConformity();
                conformitys.Add(heroId, conferming);
            }

            return conferming;
        }

        public void ClearReviveConformity()
        {
            conformitys.Clear();
        }

        public override void Clean()
        {
            base.Clean();
            conformitys.Clear();
        }

        public override void Initialize()
        {
            base.Initialize();
        }
    }
}
