/*
 * Reads an id and a color string and returns the id.
 */
namespace HotUpdate.Play
{
	public class StrongholdColorDB : IDB
	{
		public int id { get; set; }
		public string color { get; set; }


		public int Read(ByteBuf buf)
		{
			id = buf.ReadInt();
			color = buf.ReadUTFString();
			return id;
		}
	}
}
