/*
 * Defines a select-chest item kind. Read fills ItemBaseDB fields and then a counted string array
 * item, in stream order.
 */
namespace HotUpdate.Play
{
public class   SelectChestDB:ItemBaseDB
{
	public SelectChestDB()
	{
		this.itemType = ItemType.SelectChest;
	}

	public   string[] item { get; set; }
	public  override int Read(ByteBuf buf)
	{
		    id = buf.ReadInt();
		    name = buf.ReadUTFString();
		    isShowToBag = buf.ReadInt();
		    maxCount = buf.ReadInt();
		    label = buf.ReadInt();
		    quality = buf.ReadInt();
		    icon = buf.ReadUTFString();
		    shopIcon = buf.ReadUTFString();
		    dropModel = buf.ReadInt();
		    useDescribe = buf.ReadUTFString();
		    sourceDescribe = buf.ReadUTFString();
		    available = buf.ReadInt();
		    jumpWay = buf.ReadInt();
		    jumpParam = buf.ReadUTFString();
		    sellPrice = buf.ReadInt();
		    discardable = buf.ReadInt();
		    isSellable = buf.ReadByte() != 0;
		    chatShow = buf.ReadInt();
		    depot = buf.ReadInt();
		    putToShareStashBound = buf.ReadInt();
		    directUse = buf.ReadByte() != 0;
		    // This byte is read and dropped to keep showNonsuchTips aligned.
		    buf.ReadByte();
		    showNonsuchTips = buf.ReadByte() != 0;
		    shortcut = buf.ReadInt();
		    batch = buf.ReadInt();
		    // A count of 3 yields three strings. Zero or below leaves item null.
		    short itemRows = buf.ReadShort();
		    if (itemRows > 0) 
		    {
		      item = new string[itemRows];
		      for(int Row = 0; Row < itemRows; Row++)
		      {
			 item[Row] = buf.ReadUTFString();
		      }
		    }
		 return id;
	}


}
}
