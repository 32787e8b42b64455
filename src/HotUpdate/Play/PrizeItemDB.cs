/*
 * Defines a prize item kind. Read fills many ItemBaseDB fields and then a counted string array
 * prize.
 */
namespace HotUpdate.Play
{
public class   PrizeItemDB:ItemBaseDB
{
	public PrizeItemDB()
	{
		this.itemType = ItemType.PrizeItem;
	}

	public   string[] prize { get; set; }
	public  override int Read(ByteBuf buf)
	{
		    id = buf.ReadInt();
		    name = buf.ReadUTFString();
		    isShowToBag = buf.ReadInt();
		    maxCount = buf.ReadInt();
		    // heroRace, needLevel and limit appear only in this layout.
		    heroRace = buf.ReadInt();
		    needLevel = buf.ReadInt();
		    label = buf.ReadInt();
		    limit = buf.ReadUTFString();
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
		    // In this layout, directUse comes after putToShareStashBound rather than before
		    // isSellable.
		    directUse = buf.ReadByte() != 0;
		    shortcut = buf.ReadInt();
		    batch = buf.ReadInt();
		    isShowPopRollTip = buf.ReadInt();
		    // A count of 2 yields a two-element array. Zero or below leaves prize null.
		    short prizeRows = buf.ReadShort();
		    if (prizeRows > 0) 
		    {
		      prize = new string[prizeRows];
		      for(int Row = 0; Row < prizeRows; Row++)
		      {
			 prize[Row] = buf.ReadUTFString();
		      }
		    }
		 return id;
	}


}
}
