/*
 * Holds one row keyed by level. Read takes level, a long exp, spell points and a counted int array
 * attrID, then a trailing count.
 */
using HotUpdate.Play;
namespace HotUpdate.Play{
public class   LevelDB: IDB
{
	public   int level { get; set; }
	public   long exp { get; set; }
	public   int heroSpellPoint { get; set; }
	public   int[] attrID { get; set; }
	public   int unlockedXinFaCount { get; set; }
	public   int Read(ByteBuf buf)
	{
		    level = buf.ReadInt();
		    // exp is read as a long, unlike the int fields around it.
		    exp = buf.ReadLong();
		    heroSpellPoint = buf.ReadInt();
		    // Zero or below leaves attrID null. unlockedXinFaCount is read after the array either
		    // way.
		    short attrIDRows = buf.ReadShort();
		    if (attrIDRows > 0) 
		    {
		      attrID = new int[attrIDRows];
		      for(int Row = 0; Row < attrIDRows; Row++)
		      {
			 attrID[Row] = buf.ReadInt();
		      }
		    }
		    unlockedXinFaCount = buf.ReadInt();
		 return level;
	}


}
}
