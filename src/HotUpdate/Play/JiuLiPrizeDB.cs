/*
 * Decodes one prize pool row: id, prizeCount, a short-counted string array for poolGroup, then six
 * fixed pool strings pool_0 to pool_5. poolGroup stays null for a count of zero or below, and the
 * six pool fields are read whatever that count is.
 */
using LitJson;

namespace HotUpdate.Play
{
	/// <summary>
	/// 九璃奖池
	/// 注意：json生成的代码，请勿修改
	/// 自动生成的代码，可根据需求手动修改
	/// </summary>
	public class JiuLiPrizeDB : IDB
	{

        public int id { get; set;}
		public int prizeCount { get; set;}
		/// <summary>
		/// 奖池组_子
		/// </summary>
		public string[] poolGroup { get; set;}
		public string pool_0 { get; set;}
		public string pool_1 { get; set;}
		public string pool_2 { get; set;}
		public string pool_3 { get; set;}
		public string pool_4 { get; set;}
		public string pool_5 { get; set;}

		public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
			prizeCount = buf.ReadInt();
			
			short poolGroupCount = buf.ReadShort();
			if (poolGroupCount > 0)
			{
				poolGroup=new string[poolGroupCount];
				for (int i = 0; i < poolGroupCount; ++i)
				{
					poolGroup[i] = buf.ReadUTFString();
				}
			}
			pool_0 = buf.ReadUTFString();
			pool_1 = buf.ReadUTFString();
			pool_2 = buf.ReadUTFString();
			pool_3 = buf.ReadUTFString();
			pool_4 = buf.ReadUTFString();
			pool_5 = buf.ReadUTFString();
		    return this.id;
		}
	}
}
