/*
 * Decodes one equipment suit row: four ints, two UTF strings, an int and a final string, read in
 * that fixed order, returning the id read first. childs and activeSpellReduceCd are kept as raw
 * strings.
 */
using LitJson;

namespace HotUpdate.Play
{
	/// <summary>
	/// 装备套装表
	/// 注意：json生成的代码，请勿修改
	/// 自动生成的代码，可根据需求手动修改
	/// </summary>
	public class EquipGroupDB : IDB
	{

        public int id { get; set;}
		public int suitId { get; set;}
		public int race { get; set;}
		public int equipCount { get; set;}
		public string name { get; set;}
		public string childs { get; set;}
		public int describe { get; set;}
		public string activeSpellReduceCd { get; set;}

		public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
			suitId = buf.ReadInt();
			race = buf.ReadInt();
			equipCount = buf.ReadInt();
			name = buf.ReadUTFString();
			childs = buf.ReadUTFString();
			describe = buf.ReadInt();
			activeSpellReduceCd = buf.ReadUTFString();
		    return this.id;
		}
	}
}
