using LitJson;

namespace HotUpdate.Play
{
	/// <summary>
	/// 神魔战场主表
	/// 注意：json生成的代码，请勿修改
	/// 自动生成的代码，可根据需求手动修改
	/// </summary>
	public class GodsWarDB : IDB
	{

        public int id { get; set;}
		/// <summary>
		/// 安全等待时间(秒)
		/// </summary>
		public int safeTime { get; set;}
		/// <summary>
		/// 缩圈区间
		/// </summary>
		public string safeRangeShrink { get; set;}
		/// <summary>
		/// 安全圈效果
		/// </summary>
		public string safeEffect { get; set;}
		/// <summary>
		/// 安全圈中心点位置及基础半径
		/// </summary>
		public string safeRangeSize { get; set;}

		/// <summary>
		/// The shrink, effect and size settings are kept as raw strings here and parsed elsewhere.
		/// </summary>
		public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
			safeTime = buf.ReadInt();
			safeRangeShrink = buf.ReadUTFString();
			safeEffect = buf.ReadUTFString();
			safeRangeSize = buf.ReadUTFString();
		    return this.id;
		}
	}
}
