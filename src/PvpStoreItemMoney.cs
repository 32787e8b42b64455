/*
 * Duel shop cell for money offers that hides the reward icon.
 */
using GameCore;

public class PvpStoreItemMoney : PvpStoreItem
{
   
    protected override void Init()
    {
        rewardItem.icon.gameObject.SetActive(false);
    }
}
