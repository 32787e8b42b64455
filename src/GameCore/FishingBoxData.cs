using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

namespace GameCore
{
    /// <summary>
    /// The player's fishing boxes: the boxes waiting to be opened by id (FishingNewBoxs), the boxes
    /// the aquarium has brought in to show first (FishingBoxs), how many of each kind have been
    /// opened, and the box event's level and score. Saved under the "FishingBoxData" user data key.
    /// </summary>
    public class FishingBoxData
    {
        public const string FishingBoxDataKey = "FishingBoxData";

        public Dictionary<int, int> FishingBoxs = new Dictionary<int, int>();
        public Dictionary<int, int> FishingNewBoxs = new Dictionary<int, int>();
        public Dictionary<int, int> FishingBoxOpenCounts = new Dictionary<int, int>();
        public int CurFishingBoxLevel;
        public int FishingBoxScore;

        public FishingBoxData()
        {
            var json = PlayFabMgr.Instance?.GetLocalData(FishingBoxDataKey);
            if (string.IsNullOrEmpty(json))
                return;
            try
            {
                JsonConvert.PopulateObject(json, this);
            }
            catch (Exception e)
            {
                Debug.LogError($"[FishingBoxData] {e.Message}");
            }
        }

        public void Save()
        {
            PlayFabMgr.Instance?.UpdateUserDataValue(FishingBoxDataKey, JsonConvert.SerializeObject(this));
        }

        /// <summary>Boxes of kind itemID waiting to be opened.</summary>
        public int GetFishingBoxCount(int itemID)
        {
            return FishingNewBoxs.TryGetValue(itemID, out var count) ? count : 0;
        }

        /// <summary>Adds count boxes of kind itemID to open (a negative count takes opened ones away).</summary>
        public void SetFishingBoxCount(int itemID, int count)
        {
            FishingNewBoxs[itemID] = Math.Max(0, GetFishingBoxCount(itemID) + count);
            Save();
        }

        public void AddBoxOpenCount(int itemID)
        {
            FishingBoxOpenCounts[itemID] = GetFishingBoxOpenCount(itemID) + 1;
            Save();
        }

        /// <summary>How many boxes of kind itemID have been opened so far.</summary>
        public int GetFishingBoxOpenCount(int itemID)
        {
            return FishingBoxOpenCounts.TryGetValue(itemID, out var count) ? count : 0;
        }

        /// <summary>The first kind of box the player holds (-1 when none).</summary>
        public int GetNextValidFishingBoxSelectedID()
        {
            foreach (var kv in FishingNewBoxs.OrderBy(kv => kv.Key))
            {
                if (kv.Value > 0)
                    return kv.Key;
            }
            return -1;
        }
    }
}
