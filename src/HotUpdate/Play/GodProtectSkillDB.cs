/*
 * Decodes one skill level row as a flat run of ints and UTF strings in declaration order and
 * returns its id. Cost and description parameters stay as raw strings, while descId is an int read
 * between describeParam and upSkillDesc, so the writer must place it there.
 */
using LitJson;

namespace HotUpdate.Play
{
	/// <summary>
	/// 神魔技能表
	/// 注意：json生成的代码，请勿修改
	/// 自动生成的代码，可根据需求手动修改
	/// </summary>
	public class GodProtectSkillDB : IDB
	{

        public int id { get; set;}
		public int petID { get; set;}
		public int level { get; set;}
		public string name { get; set;}
		public string COST_item { get; set;}
		/// <summary>
		/// 描述参数
		/// </summary>
		public string describeParam { get; set;}
		/// <summary>
		/// 技能描述文真
		/// </summary>
		public int descId { get; set;}
		/// <summary>
		/// 替换描述id
		/// </summary>
		public string upSkillDesc { get; set;}
		/// <summary>
		/// 替换描述参数
		/// </summary>
		public string upSkillDescParam { get; set;}

		public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
			petID = buf.ReadInt();
			level = buf.ReadInt();
			name = buf.ReadUTFString();
			COST_item = buf.ReadUTFString();
			describeParam = buf.ReadUTFString();
			descId = buf.ReadInt();
			upSkillDesc = buf.ReadUTFString();
			upSkillDescParam = buf.ReadUTFString();
		    return this.id;
		}
	}
}
