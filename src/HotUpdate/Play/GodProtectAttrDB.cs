/*
 * Reads one row keyed by an int type followed by a short-counted list of strings, and returns that
 * type rather than an id; value stays null when the count is zero or below.
 */
using LitJson;

namespace HotUpdate.Play
{
	/// <summary>
	/// 卷轴加成属性表
	/// 注意：json生成的代码，请勿修改
	/// 自动生成的代码，可根据需求手动修改
	/// </summary>
	public class GodProtectAttrDB : IDB
	{

        public int type { get; set;}
		/// <summary>
		/// 附加属性列表
		/// </summary>
		public string[] value { get; set;}

		public int Read(ByteBuf buf)
        {
            type = buf.ReadInt();
			
			short valueCount = buf.ReadShort();
			if (valueCount > 0)
			{
				value=new string[valueCount];
				for (int i = 0; i < valueCount; ++i)
				{
					value[i] = buf.ReadUTFString();
				}
			}
		    return this.type;
		}
	}
}
