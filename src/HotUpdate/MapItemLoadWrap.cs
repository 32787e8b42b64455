/*
 * Tracks one map item's asset load: AssetLoadComplete stores the loaded GameObject and sets
 * IsComplete, and Reset releases a positive assetId through AssetModule before returning every
 * field to its empty state.
 */
using HotUpdate.Asset;
using UnityEngine;

namespace HotUpdate
{
    public class MapItemLoadWrap
    {
        public int assetId;
        public int objectNum;
        public GameObject asset;
        public bool IsComplete { get; private set; }
        public void Reset()
        {
            if (assetId > 0)
            {
                AOT.Singleton<AssetModule>.Ins.Release(assetId,false);
            }

            assetId = -1;
            objectNum = -1;
            asset = null;
            IsComplete = false;
        }

        public void AssetLoadComplete(int id, GameObject asset)
        {
            this.asset = asset;
            IsComplete = true;
        }
    }
}
