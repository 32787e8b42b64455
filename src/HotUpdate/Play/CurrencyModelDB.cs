/*
 * Decodes one row of two ints, id then model, and returns id as the key.
 */
namespace HotUpdate.Play
{
	public partial class CurrencyModelDB:IDB
	{

		public int id    {
			get;
			set;
		}
		public int model    {
			get;
			set;
		}


		public int Read(ByteBuf buf)
		{          
			id  = buf.ReadInt();
			model  = buf.ReadInt();
			return id;
		}
	}
}
