/*
 * Static chat configuration and text helpers. Init is called from ChatData.OnLoadChatDef and, once
 * only because of inited_, loads two face values, the audio URL, per-channel list caps and input
 * limits from config. The text helpers convert between three emoji forms: "[name]" as typed,
 * "<t=1_id>" or "<t=2_id>" codes, and the icon strings EmojiDefine returns. chatFaceMap, built on
 * first use from ChatData's otherData, maps face names to their rows. ContentHandel splits text
 * into plain and code pieces for display.
 */
using System.Text.RegularExpressions;
using System;
using System.Collections.Generic;
using AOT;
using Proto;
using HotUpdate;
using LitJson;
using HotUpdate.Play;
using HotUpdate.UIExtern.Emoji;

using Google.Protobuf.Collections;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
	public class ChatDef
	{
		static private FtpHelper ftp_ = null;
		static private bool inited_ = false;
		/// <summary>
		/// Created on first read if Init has not set it already; Init always replaces it.
		/// </summary>
		static public FtpHelper ftp
		{
			get
			{
				if (ftp_ == null)
				{
					ftp_ = new FtpHelper("ftp://192.168.2.244/", "aaa", "aaa");
				}

				return ftp_;
			}
		}
		/// <summary>
		/// Deletes the local audio folder and all its contents, then recreates it empty;
		/// getLocalAudioPath builds paths inside this folder.
		/// </summary>
		public static void clearLocalAudio()
		{
			string dir = UnityEngine.Application.persistentDataPath + "/ac";
			if (System.IO.Directory.Exists(dir))
			{
				System.IO.Directory.Delete(dir, true);
			}
			System.IO.Directory.CreateDirectory(UnityEngine.Application.persistentDataPath + "/ac");
		}

		public static string AudioURL = "http://192.168.2.172/ad/";

		public static string getLocalAudioPath(string name)
		{
			return UnityEngine.Application.persistentDataPath + "/ac/" + name;
		}

		/// <summary>
		/// Init fills this with one cap per channel. GetMaxListSize returns 100 for any channel
		/// that is missing, for example before Init.
		/// </summary>
		public static Dictionary<ChatEnums.ChatChannelType, int> maxListSize = new Dictionary<ChatEnums.ChatChannelType, int>();

		/// <summary>
		/// 最大输入长度
		/// </summary>
		public static int maxInputSize = 50;

		/// <summary>
		/// 可用输入长度
		/// </summary>
		public static int usefulInputNumber = 25;

		public static string green = "E03D0D";

		public static string world = string.Format("<color=#{0}>某玩家</color>在x活动中获得了真是欧皇附体，<t=4_我也要参加_{1}_{2}>",
			green,0,1);

		public static int GetMaxListSize(ChatEnums.ChatChannelType type)
		{
			int value;
			if (maxListSize.TryGetValue(type,out value))
			{
				return value;
			}

			return 100; //默认100
		}

		/// <summary>
		/// 呼吸表情开始
		/// </summary>
		public static int faceEnd;
		/// <summary>
		/// 动态表情开始
		/// </summary>
		public static int faceEndD;

		public static bool isAudioPlaying = false;

		public static SpritAnim audioAnim = null;

		public static void Init()
		{
			// Audio play state is reset on every call, even when the config is already loaded.
			isAudioPlaying = false;
			audioAnim = null;

			// inited_ is set only at the end of Init, so a true value means the config has
			// already been loaded.
			if (inited_)
				return;

			faceEnd = DB.Get<SundryClientDB>(13).intValue;
			faceEndD = DB.Get<SundryClientDB>(14).intValue;
			AudioURL = GlobalModule.comCf.GetStr("AudioURL");

			foreach (var item in Enum.GetValues(typeof(ChatEnums.ChatChannelType)))
			{
				ChatEnums.ChatChannelType type = (ChatEnums.ChatChannelType)item;
				// The config key is "ListSize_" plus the enum name, such as "ListSize_shijie", and
				// 100 is used when it is absent.
				int value = GlobalModule.comCf.GetInt("ListSize_" + type.ToString(), 100);
				// Add throws on duplicate keys. The inited_ guard keeps this loop from running twice.
				maxListSize.Add((ChatEnums.ChatChannelType)item, value);
			}

			// When a key is absent these become -1, replacing the field defaults of 50 and 25.
			maxInputSize = GlobalModule.comCf.GetInt("maxInputSize", -1);
			usefulInputNumber = GlobalModule.comCf.GetInt("usefulInputNumber", -1);

			ftp_ = new FtpHelper("ftp://127.0.0.1/ad/", "aaa", "aaa");
			inited_ = true;
		}

		/// <summary>
		/// 判断渠道是否打开，达到了指定的等级才开启 
		/// </summary>
		public static bool isChannelOpen(ChatEnums.ChatChannelType t  , out string err)
		{
			// Group-list channels use the open level of their chat channel (siLiaoGroup uses
			// siliao, qunLiaoGroup uses qunliao). A channel with no ChatOpenDB row counts as open.
			if (t == ChatEnums.ChatChannelType.siLiaoGroup)
			{
				t = ChatEnums.ChatChannelType.siliao;
			}
			else if (t == ChatEnums.ChatChannelType.qunLiaoGroup)
			{
				t = ChatEnums.ChatChannelType.qunliao;
			}

			ChatOpenDB item = DB.Get<ChatOpenDB>((int)t);
			if (item == null)
			{
				err = null;
				return true;
			}

			if (GlobalModule.SelfData.level >= item.openLevel)
			{
				err = null;
				return true;
			}

			err = string.Format(Singleton<Lang>.Ins.Get("等级达到{0}级，才开启此频道"), item.openLevel);
			return false;
		}

		/// <summary>
		/// 转化表情 索引 为 表情名称
		/// </summary>
		public static string castEmoShowFormat(int id)
		{
			return "[" + DB.Get<ChatFaceDB>(id).faceName + "]";
		}

		/// <summary>
		/// 转化表情 索引 为 表情名称
		/// </summary>
		public static string castEmoShowFormat(string str)
		{
			//转化表情
			//聊天玩法表情配置.xlsx
			MatchCollection matches = new Regex(@"<t=[1-2]_(.+?)>").Matches(str);
			for (int i = 0; i < matches.Count; i++)
			{
				var oldValue = matches[i].Value;
				// Substring(5, Length - 6) drops "<t=n_" and ">": "<t=2_37>" gives 37, which then
				// becomes "[" plus face 37's name plus "]". An id that is not a number makes
				// Convert.ToInt32 throw, and Replace swaps every copy of the match.
				int tId = Convert.ToInt32(oldValue.Substring(5, oldValue.Length - 6));
				var newValue = castEmoShowFormat(tId);
				str = str.Replace(oldValue, newValue);
			}

			return str;
		}

		public static Dictionary<string, ChatFaceDB> chatFaceMap = new Dictionary<string, ChatFaceDB>();

		/// <summary>
		///  转化表情 [XXXX] 为表情索引
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		public static string castEmoPFormat(string str)
		{
			MatchCollection matches = new Regex(@"\[.+?\]").Matches(str);
			for (int i = 0; i < matches.Count; i++)
			{
				var oldValue = matches[i].Value;
				// Strips the brackets, so "[abc]" gives "abc"; names with no face row stay as
				// typed.
				string name = oldValue.Substring(1, oldValue.Length - 2);

				if (ChatDef.chatFaceMap == null || ChatDef.chatFaceMap.Count == 0)
				{
					InitChatFaceMap();
				}

				//查找表情
				if (ChatDef.chatFaceMap.TryGetValue(name, out ChatFaceDB item))
				{
					if (item.animNum == 0)
					{
						str = str.Replace(oldValue, EmojiDefine.GetIcon(item.id));
					}
					else
					{
						str = str.Replace(oldValue, EmojiDefine.GetAnimIcon(item.id));
					}
				}
			}
			return str;
		}

		static void InitChatFaceMap()
		{
			chatFaceMap.Clear();
			List<ChatFaceDB> itemCfg = ManagedSingleton<ChatData>.Ins.otherData.GetChatFaceDbCfgs();
			for (int i = 0, n = itemCfg.Count; i < n; i++)
			{
				// Add throws if two face rows share a faceName.
				ChatDef.chatFaceMap.Add(itemCfg[i].faceName, itemCfg[i]);
			}
		}

		/// <summary>
		/// 聊天分组 靠<t=1_xx>/<t=2_xx>
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		public static List<string> ContentHandel(string str)
		{
			List<string> tmpParamList = new List<string>();

			int lastIdx = 0;
			string s = @"<t=[1-2]_(.+?)>";

			foreach (Match c in Regex.Matches(str, s))
			{
				if (lastIdx < c.Index)
				{
					tmpParamList.Add(str.Substring(lastIdx, c.Index - lastIdx)); //非动态部分
				}

				tmpParamList.Add(c.Value);                              //动态部分
				lastIdx = c.Index + c.Length;
			}

			if (lastIdx < str.Length)
			{
				tmpParamList.Add(str.Substring(lastIdx));
			}

			return tmpParamList;
		}

		/// <summary>
		/// 频道开启配置
		/// </summary>
		public static Dictionary<int, ChatOpenDB> chatOpenDic = new Dictionary<int, ChatOpenDB>();
	}
}
