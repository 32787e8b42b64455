using HotUpdate;
using Proto;
using System.Collections.Generic;

namespace HotUpdate.Play
{
	/// <summary>
	/// Static replacement state is shared by all callers. ReplacName records entries, and Cast
	/// applies them and then clears the class's state (Clear, in BagItemChatStr.cs, empties cha too).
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

		/// <summary>
		/// This piece's Replac, named apart from the other file's Replac (same signature): a link such
		/// as "&lt;t=4_name_…&gt;" (EmojiDefine.GetLink) shows as "[name]", and cha keeps it for Cast.
		/// </summary>
		public static string ReplacName(string str, string addStr)
		{
			BagItemChatReplace bItemChatReplac = new BagItemChatReplace();

			// addStr must hold at least one '_'. Part 1 becomes the shown "[name]" and the whole
			// addStr is restored later by Cast.
			var strArr = addStr.Split('_');

			if (strArr.Length > 1)
			{
				string fs = "[" + strArr[1] + "]";
				bItemChatReplac.str = addStr;
				bItemChatReplac.replaceStr = fs;
				// Stores the text length at insertion time, so Cast searches from there and skips
				// earlier identical brackets.
				bItemChatReplac.idx = str.Length;
				cha.Add(bItemChatReplac);
				return fs;
			}
			else
			{
				return addStr;
			}
		}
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
