namespace HotUpdate.Play
{
	/// <summary>
	/// Stronghold placement row: the position is text, and the walkable flag is a single byte.
	/// </summary>
	public class StrongpointDB : IDB
	{
		/// <summary>
		/// 据点ID
		/// </summary>
		public int id { get; set; }
		/// <summary>
		/// 类型
		/// </summary>
		public int type { get; set; }
		/// <summary>
		/// 据点名称
		/// </summary>
		public string name { get; set; }
		/// <summary>
		/// 据点地图区域
		/// </summary>
		public int area { get; set; }
		/// <summary>
		/// 据点坐标
		/// </summary>
		public string position { get; set; }
		/// <summary>
		/// 据点图标
		/// </summary>
		public string icon { get; set; }
		/// <summary>
		/// 据点是否可行走
		/// </summary>
		public bool Walkable { get; set; }

		public int Read(ByteBuf buf)
		{
			id = buf.ReadInt();
			type = buf.ReadInt();
			name = buf.ReadUTFString();
			area = buf.ReadInt();
			position = buf.ReadUTFString();
			icon = buf.ReadUTFString();
			// Any nonzero byte means walkable.
			Walkable = buf.ReadByte() != 0;

			return id;
		}
	}
}
