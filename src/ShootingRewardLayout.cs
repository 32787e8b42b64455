/*
 * Fills a fixed set of reward slots from an item list and reports each slot's world position.
 */
using System.Collections.Generic;
using System.Linq;
using GameCore;
using UnityEngine;

public class ShootingRewardLayout : MonoBehaviour
{
    [SerializeField] private GameObject[] itemsGoList;
    [SerializeField] private RewardItemNew[] rewardList;

    /// <summary>
    /// Rebuilt on each read, it includes hidden slots and drops the z coordinate.
    /// </summary>
    public Vector2[] PositionList => rewardList.Select(x => (Vector2)x.transform.position).ToArray();
    
    public void SetRewards(List<ItemData> rewardItems, bool forceLight = false)
    {
        // Slots past the item count are hidden and extra items are ignored, so 2 items in 4 slots
        // fill slots 0 and 1.
        for (int i = 0; i < rewardList.Length; i++)
        {
            if (i >= rewardItems.Count)
            {
                itemsGoList[i].SetActive(false);
                continue;
            }

            itemsGoList[i].SetActive(true);
            rewardList[i].SetData(rewardItems[i],true, false,forceLight);
        }
    }
}
