/*
 * Orders assets for release: lower ReleasePriority first, and on equal priority the one unused
 * since the earliest time first.
 */
using System.Collections.Generic;

namespace HotUpdate.Asset
{
    public class AssetReleaseComparer : IComparer<Asset>
    {
        public int Compare(Asset x, Asset y)
        {
            int releasePriCompare = x.ReleasePriority.CompareTo(y.ReleasePriority);
            if (releasePriCompare != 0)
            {
                return releasePriCompare;
            }
            return x.UnUsedTime.CompareTo(y.UnUsedTime);
        }
    }
}
