/*
 * Holds one row with a raw section string and an attrRate. Range lazily turns section into an int
 * array the first time it is requested.
 */
using HotUpdate.Play;
using System;
namespace HotUpdate.Play{
public class   IntensifyEquipLevelRateDB: IDB
{
	/// <summary>
	/// 武器类型
	/// </summary>
	public   int id { get; set; }
	/// <summary>
	/// 等级段
	/// </summary>
	public   string section { get; set; }
	private int[] range = null;
	/// <summary>
	/// The ToIntArr('=') result is cached after the first call. Read must have set section by then,
	/// and later changes to section are not reflected.
	/// </summary>
	public   int[] Range
	{
            get
            {
                if (range==null)
                {
                    range = section.ToIntArr('=');
                }
                return range;
            }
	}
	/// <summary>
	/// 装备属性影响系数
	/// </summary>
	public   float attrRate { get; set; }
	public   int Read(ByteBuf buf)
	{
		    id = buf.ReadInt();
		    section = buf.ReadUTFString();
		    attrRate = buf.ReadFloat();
		 return id;
	}


}
}
