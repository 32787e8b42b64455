using HotUpdate;
using Proto;
using System.Collections.Generic;

namespace HotUpdate.Play
{
	/// <summary>
	/// Static replacement state is shared by all callers. Cast applies the entries in cha and then
	/// clears the class's state (Clear, in BagItemChatStr.cs).
	/// </summary>
	public partial class BagItemChatStr
	{
		public class BagItemChatReplace
		{
			public string str;

			public string replaceStr;

			public int idx;
		}

		public static List<BagItemChatReplace> cha = new List<BagItemChatReplace>();

		public static string Cast(string str)
		{
			// Runs last to first so later replacements are handled before earlier ones.
			for (int i = cha.Count-1; i >= 0; i--)
			{
				int idx = str.IndexOf(cha[i].replaceStr, cha[i].idx);
				if (idx > -1)
				{
					str = str.Remove(idx, cha[i].replaceStr.Length);
					str = str.Insert(idx, cha[i].str);
				}
			}
			Clear();
			return str;
		}
	}
}
