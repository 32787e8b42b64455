/*
 * Holds one row with an id and two strings, read by Read in the order id, title, content.
 */
using HotUpdate.Play;
namespace HotUpdate.Play{
public class   MailDB: IDB
{
	public   int id { get; set; }
	/// <summary>
	/// 邮件标题
	/// </summary>
	public   string title { get; set; }
	/// <summary>
	/// 邮件内容
	/// </summary>
	public   string content { get; set; }
	public   int Read(ByteBuf buf)
	{
		    id = buf.ReadInt();
		    title = buf.ReadUTFString();
		    content = buf.ReadUTFString();
		 return id;
	}


}
}
