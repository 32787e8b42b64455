/*
 * Duel shop cell for skins that shows an owned marker instead of a sold-out one.
 */
using UnityEngine;
using asap.core;
using GameCore;
using cfg;

public class PvpStoreItemSkin : PvpStoreItem
{
    [SerializeField] protected GameObject owned;

    /// <summary>
    /// Runs after the base Init, so the buy button then depends only on whether the rod skin or
    /// glove, looked up by RedirectID, is already unlocked. Other item types count as not owned.
    /// </summary>
    protected override void Init()
    {
        var playerFishData = GContext.container.Resolve<PlayerFishData>();
        var tableItem= GContext.container.Resolve<Tables>().GetItemData(this.pvpStore.ItemId);
        var isOwnedItem = false;
        if (tableItem != null && tableItem.Type == (int)ItemType.ITEM)
        {
            switch (tableItem.SubType)
            {
                case ItemSubType.RODSKIN:
                    isOwnedItem = playerFishData.IsSkinUnlocked(tableItem.RedirectID);
                    break;
                case ItemSubType.GLOVE:
                    isOwnedItem = playerFishData.IsGloveUnlocked(tableItem.RedirectID);
                    break;
            }
        }
        owned.SetActive(isOwnedItem);
        btn_buy.gameObject.SetActive(!isOwnedItem);
    }

    protected override void BuyEnd()
    {
        owned.SetActive(true);
        btn_buy.gameObject.SetActive(false);
    }
}
