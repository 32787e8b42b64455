/*
 * Defines an item kind that grants equipment. Read fills ItemBaseDB fields and equipId from a
 * ByteBuf in this kind's own field order. That order differs from the other item kinds, so a read
 * must not be moved to match another class.
 */
namespace HotUpdate.Play
{
public class   AddEquipItemDB:ItemBaseDB
{
	public AddEquipItemDB()
	{
		this.itemType = ItemType.AddEquipItem;
	}

	public   int equipId { get; set; }
	public  override int Read(ByteBuf buf)
	{
		    id = buf.ReadInt();
		    name = buf.ReadUTFString();
		    equipId = buf.ReadInt();
		    maxCount = buf.ReadInt();
		    label = buf.ReadInt();
		    quality = buf.ReadInt();
		    icon = buf.ReadUTFString();
		    // Here isShowToBag follows icon directly, before middleIcon. AddActorItemDB instead
		    // reads it after chatShow.
		    isShowToBag = buf.ReadInt();
		    middleIcon = buf.ReadUTFString();
		    shopIcon = buf.ReadUTFString();
		    dropModel = buf.ReadInt();
		    useDescribe = buf.ReadUTFString();
		    sourceDescribe = buf.ReadUTFString();
		    available = buf.ReadInt();
		    jumpWay = buf.ReadInt();
		    jumpParam = buf.ReadUTFString();
		    sellPrice = buf.ReadInt();
		    discardable = buf.ReadInt();
		    // Only one flag byte sits before chatShow here, because this layout has no directUse
		    // byte.
		    isSellable = buf.ReadByte() != 0;
		    chatShow = buf.ReadInt();
		    depot = buf.ReadInt();
		    putToShareStashBound = buf.ReadInt();
		    specialTips = buf.ReadInt();
		    system = buf.ReadInt();
		    isShowPopRollTip = buf.ReadInt();
		    isOpenLackTips = buf.ReadByte() != 0;
		    commodityId = buf.ReadUTFString();
		 return id;
	}


}
}
