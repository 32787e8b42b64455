using LitJson;

namespace HotUpdate.Play
{
	/// <summary>
	/// 自由快捷入口界面按钮配置
	/// 注意：json生成的代码，请勿修改
	/// 自动生成的代码，可根据需求手动修改
	/// </summary>
	public class FreeEntranceTabDB : IDB
	{

        public int id { get; set;}
		public int SystemId { get; set;}
		/// <summary>
		/// 页签名
		/// </summary>
		public string name { get; set;}
		/// <summary>
		/// 页签icon
		/// </summary>
		public string icon { get; set;}

		/// <summary>
		/// Two ints then two strings; the returned id is the record key.
		/// </summary>
		public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
			SystemId = buf.ReadInt();
			name = buf.ReadUTFString();
			icon = buf.ReadUTFString();
		    return this.id;
		}
	}
}
