/*
 * Defines an item kind that grants an actor. The constructor tags each instance as
 * ItemType.AddActorItem. Read then fills the inherited ItemBaseDB fields and actorId from a
 * ByteBuf in one fixed sequence. That sequence must match the byte layout exactly, because any
 * read out of place shifts every value after it.
 */
namespace HotUpdate.Play
{
public class   AddActorItemDB:ItemBaseDB
{
	public AddActorItemDB()
	{
		this.itemType = ItemType.AddActorItem;
	}

	public   int actorId { get; set; }
	public   int isFixed { get; set; }
	public   int star { get; set; }
	public  override int Read(ByteBuf buf)
	{
		    id = buf.ReadInt();
		    name = buf.ReadUTFString();
		    // actorId comes between name and maxCount in this layout.
		    actorId = buf.ReadInt();
		    maxCount = buf.ReadInt();
		    label = buf.ReadInt();
		    quality = buf.ReadInt();
		    icon = buf.ReadUTFString();
		    shopIcon = buf.ReadUTFString();
		    dropModel = buf.ReadInt();
		    useDescribe = buf.ReadUTFString();
		    sourceDescribe = buf.ReadUTFString();
		    available = buf.ReadInt();
		    sellPrice = buf.ReadInt();
		    discardable = buf.ReadInt();
		    // A flag takes one byte, and any nonzero byte reads as true.
		    directUse = buf.ReadByte() != 0;
		    isSellable = buf.ReadByte() != 0;
		    chatShow = buf.ReadInt();
		    isShowToBag = buf.ReadInt();
		    depot = buf.ReadInt();
		    putToShareStashBound = buf.ReadInt();
		    system = buf.ReadInt();
		    isShowPopRollTip = buf.ReadInt();
		    isOpenLackTips = buf.ReadByte() != 0;
		    commodityId = buf.ReadUTFString();
		 // Returns the id read at the start of the row.
		 return id;
	}


}
}
