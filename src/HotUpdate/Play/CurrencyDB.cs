/*
 * Defines a currency entry. Read fills only the subset of ItemBaseDB fields this layout carries,
 * in stream order; every other field keeps its default.
 */
namespace HotUpdate.Play
{
public class   CurrencyDB:ItemBaseDB
{
	public CurrencyDB()
	{
		this.itemType = ItemType.Currency;
	}

	public  override int Read(ByteBuf buf)
	{
		    id = buf.ReadInt();
		    name = buf.ReadUTFString();
		    quality = buf.ReadInt();
		    label = buf.ReadInt();
		    icon = buf.ReadUTFString();
		    useDescribe = buf.ReadUTFString();
		    shopIcon = buf.ReadUTFString();
		    flyTargetType = buf.ReadInt();
		    sourceDescribe = buf.ReadUTFString();
		    // One byte: any nonzero value sets isOpenLackTips.
		    isOpenLackTips = buf.ReadByte() != 0;
		    commodityId = buf.ReadUTFString();
		 return id;
	}


}
}
