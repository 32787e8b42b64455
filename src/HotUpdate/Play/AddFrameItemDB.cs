/*
 * Defines an item kind for frame cosmetics. Read fills type, cosmeticId and the shared ItemBaseDB
 * fields from a ByteBuf, strictly in stream order.
 */
namespace HotUpdate.Play
{
public class   AddFrameItemDB:ItemBaseDB
{
	public AddFrameItemDB()
	{
		this.itemType = ItemType.AddFrameItem;
	}

	public   int type { get; set; }
	public   int cosmeticId { get; set; }
	public  override int Read(ByteBuf buf)
	{
		    id = buf.ReadInt();
		    name = buf.ReadUTFString();
		    // type and cosmeticId come right after name. Both must be read before isShowToBag to
		    // stay aligned.
		    type = buf.ReadInt();
		    cosmeticId = buf.ReadInt();
		    isShowToBag = buf.ReadInt();
		    maxCount = buf.ReadInt();
		    label = buf.ReadInt();
		    quality = buf.ReadInt();
		    icon = buf.ReadUTFString();
		    shopIcon = buf.ReadUTFString();
		    dropModel = buf.ReadInt();
		    useDescribe = buf.ReadUTFString();
		    sourceDescribe = buf.ReadUTFString();
		    sellPrice = buf.ReadInt();
		    discardable = buf.ReadInt();
		    directUse = buf.ReadByte() != 0;
		    isSellable = buf.ReadByte() != 0;
		    chatShow = buf.ReadInt();
		    depot = buf.ReadInt();
		    putToShareStashBound = buf.ReadInt();
		    system = buf.ReadInt();
		    isShowPopRollTip = buf.ReadInt();
		 // This layout ends at isShowPopRollTip, with no lack-tip flag and no commodityId.
		 return id;
	}


}
}
