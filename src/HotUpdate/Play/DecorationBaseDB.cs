/*
 * Shared base for decoration rows. It holds the common columns and derives int arrays from two
 * '='-separated strings, while each subclass's Read chooses which columns to fill.
 */
using System;
using System.Collections.Generic;

namespace HotUpdate.Play
{
	public partial class DecorationBaseDB:IDB
	{

		public int id    {
			get;
			set;
		}
		public int maxLevel    {
			get;
			set;
		}
		/// <summary>
		/// Derived from COST_item by its setter; stays null until COST_item is assigned.
		/// </summary>
		public int[] cost_Item;
		private string _cost_Item;
		public string COST_item
		{
			set{
				_cost_Item = value;
				// Null or empty text gives an empty array. Otherwise the text is split on '=' and
				// each piece is parsed; for example, "1001=5" gives [1001, 5], and any non-integer
				// piece makes int.Parse throw FormatException.
				cost_Item = string.IsNullOrEmpty (value) ? new int[0] :Array.ConvertAll<string, int> (value.Split ("=",StringSplitOptions.None), int.Parse);
			}
			get{
				return _cost_Item;
			}
		}

		public int[] activeType;
		private string _activeTypes;
		public string activeTypes
		{
			set{
				_activeTypes = value;
				// Same parsing as COST_item, producing activeType from activeTypes.
				activeType = string.IsNullOrEmpty (value) ? new int[0] :Array.ConvertAll<string, int> (value.Split ("=",StringSplitOptions.None), int.Parse);
			}
			get{
				return _activeTypes;
			}
		}
		public int itemId    {
			get;
			set;
		}
		public string cost_ratio    {
			get;
			set;
		}
		public string name    {
			get;
			set;
		}
		public int quality    {
			get;
			set;
		}
		public string icon    {
			get;
			set;
		}
		public int effect    {
			get;
			set;
		}
		public string useDescribe    {
			get;
			set;
		}
		public int addFramId    {
			get;
			set;
		}
		public int attrIndex    {
			get;
			set;
		}
		public Dictionary<int,BigInt> ATTR_AttributeStruct    {
			get;
			set;
		}
        public string packageName
        {
            get;
            set;
        }

		/// <summary>
		/// 每张子表按自己的列顺序覆盖 Read；共用的基类行本身不从数据读取
		/// </summary>
		public virtual int Read(ByteBuf buf)
		{
			throw new System.NotSupportedException(GetType().Name + " 的行由子表读取");
		}
    }
}
