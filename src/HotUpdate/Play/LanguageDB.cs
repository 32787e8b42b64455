/*
 * Holds one row with an id and two strings. Read fills them in the order id, lang, area.
 */
using HotUpdate.Play;
namespace HotUpdate.Play{
public class   LanguageDB: IDB
{
	public   int id { get; set; }
	public   string lang { get; set; }
	public   string area { get; set; }
	public   int Read(ByteBuf buf)
	{
		    id = buf.ReadInt();
		    lang = buf.ReadUTFString();
		    area = buf.ReadUTFString();
		 return id;
	}


}
}
