/*
 * Duel shop cell for bait offers that hides the reward icon.
 */
using GameCore;

public class PvpStoreItemBait : PvpStoreItem
{

    protected override void Init()
    {
        rewardItem.icon.gameObject.SetActive(false);
    }
}
