/// <summary>
/// One item shop entry. hasBought holds a ShopState value as an int, and Discount is a multiplier
/// where 1 means no discount.
/// </summary>
public class ItemShopRecord
{
    public int ItemID;
    public float Discount;
    public int hasBought;

    public ItemShopRecord(int itemID, float discount, int hasBought)
    {
        ItemID = itemID;
        Discount = discount;
        this.hasBought = hasBought;
    }
}

/// <summary>
/// Whether an item shop entry has been bought (ItemShopRecord.hasBought).
/// </summary>
public enum ShopState
{
    NotBuy = 0,
}
