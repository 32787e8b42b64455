/*
 * Holds the client's chat state as one singleton: a message list for each public channel, plus
 * helper objects for private chat, group chat, saved settings and other data, which OnSelfInfoInit
 * creates and Clean disposes. Incoming messages go through AddItem. It appends each one to the
 * list GetChannelList picks for its channel and hands it to the save helper. For channels flagged
 * to show on the main view, it also adds a formatted entry to a five-item ticker queue and raises
 * Chat_Ok. Cast turns a send request's text and attached item blobs into display content with item
 * links and emoji codes. The socket responder is registered only once module loading has finished,
 * either at once or from a later event.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Proto;
using HotUpdate;
using AOT;
using System.Linq;
using HotUpdate.Event;
using HotUpdate.Socket;
using HotUpdate.Play;
using HotUpdate.UIExtern.Emoji;


namespace HotUpdate.Play
{
	public class ChatData : DataSingleton<ChatData>
	{
		/// <summary>
		/// 系统滚播配置
		/// </summary>
		private Dictionary<int, ChatSystemBroadDB> chatSystemBroadDb = new Dictionary<int, ChatSystemBroadDB>();
		//聊天数据======================================================
		/// <summary>
		/// 系统信息
		/// </summary>
		public List<ChatItemData> xitong = new List<ChatItemData>();
		/// <summary>
		/// 世界聊天
		/// </summary>
		public List<ChatItemData> shijie = new List<ChatItemData>();

		/// <summary>
		/// 跨服聊天
		/// </summary>
		public List<ChatItemData> kuafu = new List<ChatItemData>();

		/// <summary>
		/// 当前聊天
		/// </summary>
		public List<ChatItemData> dangqian = new List<ChatItemData>();
		/// <summary>
		/// 帮派聊天
		/// </summary>
		public List<ChatItemData> bangpai = new List<ChatItemData>();
		/// <summary>
		/// 对伍
		/// </summary>
		public List<ChatItemData> duiwu = new List<ChatItemData>();
		/// <summary>
		/// 招募
		/// </summary>
		public List<ChatItemData> zhaomu = new List<ChatItemData>();
		/// <summary>
		/// 传音
		/// </summary>
		public List<ChatItemData> chuanYin = new List<ChatItemData>();
        /// <summary>
        /// 文本走马灯队列 
        /// </summary>
        public List<ChatItemWT> lastItem = new List<ChatItemWT>();
        /// <summary>
        /// Created in OnSelfInfoInit. AddItem, ClearChannelData and the auto-play methods read it,
        /// so they need Initialize to have run first.
        /// </summary>
        public ChatSaveData saveData;

		/// <summary>
		/// Private chat. GetChannelList reads its group list, the selected partner
		/// (curChatPop.heroid) and the per-partner message lists keyed by that id.
		/// </summary>
		public ChatSiLiaoData slData;

		/// <summary>
		/// Group chat. GetChannelList looks up qunliao by the selected group, curQLGroup.
		/// </summary>
		public ChatQunLiaoData qlData;

		public ChatOtherData otherData;

		public ChatEnums.ChatChannelType selChannelType = ChatEnums.ChatChannelType.shijie;

		public string sourcetext;
        /// <summary>
        /// 帮派频道有新消息提示字段
        /// </summary>
        public bool GuildChannelHasNew = false;
		/// <summary>
		/// 帮派频道新消息数量
		/// </summary>
		public int newMSGNumber = 0;
		/// <summary>
		/// 聊天禁言结束的时间
		/// </summary>
		private long chatShutTime = 0;
		/// <summary>
		/// Makes OnLoadChatDef call ChatDef.Init only once; Clean sets it back to false.
		/// </summary>
		private bool isLoadChatDef = false;

		public override void Initialize()
		{
			base.Initialize();
			// Guild history is loaded once, because OnGuildGetOK removes this watch the first time
			// it runs.
			Singleton<EventModule>.Ins.WatchEvent(EventId.Guild_Get_Ok, OnGuildGetOK);
			OnSelfInfoInit();
		}

		public override void Clean()
		{
			selChannelType = ChatEnums.ChatChannelType.shijie;

			chatSystemBroadDb.Clear();

			// Clean disposes the helpers but keeps the references; OnSelfInfoInit replaces them
			// with new instances.
			slData.Dispose();
			qlData.Dispose();
			saveData.Dispose();

			otherData.Dispose();

			xitong.Clear();
			shijie.Clear();
			kuafu.Clear();
			dangqian.Clear();
			bangpai.Clear();
			duiwu.Clear();
			zhaomu.Clear();
			chuanYin.Clear();
            lastItem.Clear();
            GuildChannelHasNew = false;
			newMSGNumber = 0;
			chatShutTime = 0;
			isLoadChatDef = false;
		}

		private void OnSelfInfoInit()
		{
			slData = new ChatSiLiaoData();
			slData.OnLoad(this);

			qlData = new ChatQunLiaoData();
			qlData.OnLoad(this);

			AttrSaveMGR.onLoad(this, true);

			otherData = new ChatOtherData();
			otherData.OnLoad(this);

			saveData = new ChatSaveData();
			saveData.OnLoad(this);

			// Copies the broadcast config into a dictionary keyed by type. Add throws on a key
			// that is already present, so this needs the dictionary to be empty, as it is at first
			// and after Clean.
			foreach (KeyValuePair<int, ChatSystemBroadDB> item in DB.GetAll<ChatSystemBroadDB>())
			{
				chatSystemBroadDb.Add(item.Key, item.Value);
			}
			// If modules have already finished loading, the responder and requester are set up
			// now; otherwise they are set up when ModuleInit_LoadFinished fires.
			if (Singleton<ModuleInitManager>.Ins.IsLoadFinished)
			{
				Singleton<SocketModule>.Ins.AddResponser<ChatResponser>();
                BaseRequester<ChatRequester>.Ins.Initialize();
			}
			else
			{
				Singleton<EventModule>.Ins.WatchEvent(EventId.ModuleInit_LoadFinished, () =>
				{
					Singleton<SocketModule>.Ins.AddResponser<ChatResponser>();
					BaseRequester<ChatRequester>.Ins.Initialize();
				}, 1);
			}
		}

		/// <summary>
		/// 帮派聊天内容加载
		/// </summary>
		private void OnGuildGetOK()
		{
			Singleton<EventModule>.Ins.RemoveEvent(EventId.Guild_Get_Ok, OnGuildGetOK);

			// With a null guild ID the guild channel is cleared and no history is loaded.
			if (ManagedSingleton<GuildInfoData>.Ins.ID == null) {
				ClearChannelData(ChatEnums.ChatChannelType.bangpai);
				return;
			}

			foreach (ChatInfoRecordProto item in ManagedSingleton<GuildInfoData>.Ins.guildProto.Msg)
			{
				string s = item.Content.ToStringUtf8(); 
				// Records whose content starts with "17=" are skipped. The length check keeps
				// Substring from throwing on content shorter than three characters.
				if (s.Length >= 3)
				{
					string sub = s.Substring(0, 3); // 服务器帮聊中存的离线广播，过滤掉
					if (sub == "17=")
						continue;
				}
				// Each kept record becomes a guild-channel item with its emoji names converted to
				// icon codes, and the two ChatResponser calls then fill in the sender and route
				// it.
				ChatItemData cd = new ChatItemData()
				{
					channel = ChatEnums.ChatChannelType.bangpai,
					content = ChatDef.castEmoPFormat(item.Content.ToStringUtf8()),
					talkTime = item.Time,
				};
                ChatResponser.CheckChatResp(item.Sender, cd, false);
                ChatResponser.ChatViewHandel(cd.heroid, cd, false);
            }
		}

		public void SetChatShutTime(long shutTime)
		{
			chatShutTime = shutTime;
		}

		public long GetChatShutTime()
		{
			return chatShutTime;
		}

		/// <summary>
		/// 在进入&第一次开启聊天界面的时候会调用
		/// </summary>
		public void OnLoadChatDef()
		{
			if (isLoadChatDef)
				return;

			isLoadChatDef = true;

			ChatDef.Init();
		}

		/// <summary>
		/// Returns the live list, so callers that add to it or clear it change ChatData itself. For
		/// siliao and qunliao with no partner or group selected, or with no history for it, the
		/// result is a new empty list that is not stored anywhere. Channels with no case, such as
		/// qunLiaoGroup, log an error and return null.
		/// </summary>
		public List<ChatItemData> GetChannelList(ChatEnums.ChatChannelType cn)
		{
			switch (cn)
			{
				case ChatEnums.ChatChannelType.xitong:
					return xitong;
				case ChatEnums.ChatChannelType.shijie:
					return shijie;
				case ChatEnums.ChatChannelType.kuafu:
					return kuafu;
				case ChatEnums.ChatChannelType.dangqian:
					return dangqian;
				case ChatEnums.ChatChannelType.bangpai:
					return bangpai;
				case ChatEnums.ChatChannelType.duiwu:
					return duiwu;
				case ChatEnums.ChatChannelType.zhaomu:
					return zhaomu;
				case ChatEnums.ChatChannelType.siLiaoGroup:
					return slData.siliaoGroup;
				case ChatEnums.ChatChannelType.siliao:
					if (slData.curChatPop.heroid == null)
					{
						return new List<ChatItemData>();
					}
					if (!slData.siliao.ContainsKey(slData.curChatPop.heroid))
					{
						return new List<ChatItemData>();
					}
					return slData.siliao[slData.curChatPop.heroid];
				case ChatEnums.ChatChannelType.qunliao:
					if (qlData.curQLGroup == null)
					{
						return new List<ChatItemData>();
					}
					if (!qlData.qunliao.ContainsKey(qlData.curQLGroup))
					{
						return new List<ChatItemData>();
					}
					return qlData.qunliao[qlData.curQLGroup];
				case ChatEnums.ChatChannelType.chuanyin:
					return chuanYin;
				default:
					LogUtil.LogError("err ct:"+ cn);
					break;
			}

			return null;
		}

		public void AddItem(ChatItemData cd, bool isOldMsg = false)
        {
            // cd.channel must map to a list here, because a null from GetChannelList makes this
            // Add throw.
            GetChannelList(cd.channel).Add(cd);

			saveData.CheckSaveChatProto(cd);

			// Private and group chat never reach the ticker. Other channels reach it only when
			// isShowInMainNew holds true for them.
			if (cd.channel != ChatEnums.ChatChannelType.siliao && cd.channel != ChatEnums.ChatChannelType.qunliao
				&& saveData.isShowInMainNew.ContainsKey(cd.channel) && saveData.isShowInMainNew[cd.channel])
			{
				ChatItemWT wt = new ChatItemWT();

				// Voice messages, except on chuanyin, show as the sender name followed by an icon
				// whose id is read from the language entry "chatSoundAnim".
				if (cd.audioPath != null && cd.channel != ChatEnums.ChatChannelType.chuanyin)
				{
					int chatSoundAnimId = Convert.ToInt32(Singleton<Lang>.Ins.Get("chatSoundAnim"));

                    wt.str = cd.playerName + ":" + EmojiDefine.GetIcon(chatSoundAnimId);
				}
				else if(cd.channel == ChatEnums.ChatChannelType.xitong)
				{
					// blackContent is shown whenever it is non-empty; content is the fallback.
					wt.str = string.IsNullOrEmpty(cd.blackContent) ? cd.content : cd.blackContent;
				}
				else
				{
					// 有SendName的是玩家系统消息
					if (string.IsNullOrEmpty(cd.playerName)) {
						wt.str = string.IsNullOrEmpty(cd.blackContent) ? cd.content : cd.blackContent;
					} else {
						// 玩家消息 需要显示 XXX:CONTENT
						wt.str = "<color=#7bc0ff>" + cd.playerName + ":</color>" + (string.IsNullOrEmpty(cd.blackContent) ? cd.content : cd.blackContent);
					}
				}

				wt.cd = cd;
				wt.mType = cd.channel;
                
                // ChatTypeImgPath needs an entry for the channel, or this lookup throws.
                wt.spindex = ChatUseKeys.ChatTypeImgPath[cd.channel].index;
				lastItem.Add(wt);
				// The ticker keeps the five newest entries: adding a sixth drops the oldest one at
				// index 0.
				if (lastItem.Count > 5)
				{
					lastItem.RemoveAt(0);
				}

				// Chat_Ok is raised only for items that enter the ticker queue.
				Singleton<EventModule>.Ins.TriggerEvent(EventId.Chat_Ok, null, cd);
            }
		}
		/// <summary>
		/// 设置 帮派聊天新消息红点改变
		/// </summary>
		/// <param name="bTrue"></param>
		public void SetGuildChannelHD(bool bTrue) {
			GuildChannelHasNew = bTrue;
		}
		/// <summary>
		/// 系统广播（跑马灯，聊天等等）
		/// </summary>
		public void OnGMBroadcast(string context,bool roll = true,bool chat = false)
		{
			// roll and chat are independent. The defaults open only the marquee, and both can be
			// true at once.
			if(roll)
			{
				Singleton<ViewManager>.Ins.Open<MainMarquee>(UIRootType.Top, context);
			}

			if (chat)
			{
				ChatResponser.addXiTong(context, ChatEnums.ChatViewType.itemTemplateXT);
			}
		}

		/// <summary>
		/// 系统滚播配置
		/// </summary>
		public ChatSystemBroadDB GetchatSystemBroadDb(int type)
		{
			// The indexer throws KeyNotFoundException for a type that is missing from the config.
			return chatSystemBroadDb[type];
		}

		/// <summary>
		/// 配置内容系统滚播表描述
		/// </summary>
		public string GetSystemBoardDes(ChatItemData data, ChatSystemBroadDB chatSystemBroadDB)
		{
			// lableIds[0] picks the broadcast type and the later entries are its arguments. For
			// example, with {6, 3, 1001} the CallActor case formats desc with 3 and the name of
			// item 1001.
			int[] lableIds = data.content.ToIntArr('=');
			string s = "";
			// Types with no case, such as None, leave the description empty.
			switch ((ChatEnums.ChatSystemBroadType)lableIds[0])
            {
				case ChatEnums.ChatSystemBroadType.MonthCard:
				case ChatEnums.ChatSystemBroadType.AllMonthCard:
				case ChatEnums.ChatSystemBroadType.AdvertMonthCard:
					CardMonthDB cardMonthDB = DB.Get<CardMonthDB>(lableIds[1]);
					// A missing month-card row is logged and leaves the description empty.
					if(cardMonthDB != null)
					{
						s = Singleton<Lang>.Ins.DBGet(chatSystemBroadDB.desc, Singleton<Lang>.Ins.DBGet(cardMonthDB.name));
					}
					else
					{
						LogUtil.LogError(string.Format("不存在月卡类型：{0}", lableIds[1]));
					}
					
					break;

				case ChatEnums.ChatSystemBroadType.Awaken:
					s = Singleton<Lang>.Ins.DBGet(chatSystemBroadDB.desc, UIConfigure.GetAwakenTitleName(lableIds[1]));
					break;

				case ChatEnums.ChatSystemBroadType.Rune:
					s = Singleton<Lang>.Ins.DBGet(chatSystemBroadDB.desc, Singleton<Lang>.Ins.DBGet(DB.Get<BigRuneDB>(lableIds[1]).name));
					break;

				case ChatEnums.ChatSystemBroadType.ClimbMountain:
				case ChatEnums.ChatSystemBroadType.Meditation:
				case ChatEnums.ChatSystemBroadType.MainLevel:
					s = Singleton<Lang>.Ins.DBGet(chatSystemBroadDB.desc, lableIds[1]);
					break;

				case ChatEnums.ChatSystemBroadType.CallActor:
					s = Singleton<Lang>.Ins.DBGet(chatSystemBroadDB.desc, lableIds[1], Singleton<Lang>.Ins.DBGet(ManagedSingleton<BagData>.Ins.GetItemBaseDB(lableIds[2]).name));
					break;

				case ChatEnums.ChatSystemBroadType.CallEquip:
				case ChatEnums.ChatSystemBroadType.CallPet:
				case ChatEnums.ChatSystemBroadType.CallCard:
				case ChatEnums.ChatSystemBroadType.FirstCharge1:
				case ChatEnums.ChatSystemBroadType.FirstCharge2:
				case ChatEnums.ChatSystemBroadType.FirstCharge3:
                    ItemBaseDB basedb = ManagedSingleton<BagData>.Ins.GetItemBaseDB(lableIds[1]);
                    // The item name is wrapped in a color tag chosen by the item's quality.
                    s = Singleton<Lang>.Ins.DBGet(chatSystemBroadDB.desc, "<color=#" + UIConfigure.GetQualityColor(basedb.quality)
                        + ">" + Singleton<Lang>.Ins.DBGet(basedb.name) + "</color>");
					break;
                case ChatEnums.ChatSystemBroadType.GuildLottery:
                    GuildLotteryDB db = DB.Get<GuildLotteryDB>(lableIds[1]);
                    s = Singleton<Lang>.Ins.DBGet(chatSystemBroadDB.desc, Singleton<Lang>.Ins.DBGet(db.condition));
                    break;
				case ChatEnums.ChatSystemBroadType.SlotMachine:
					ItemBaseDB basedb1 = ManagedSingleton<BagData>.Ins.GetItemBaseDB(lableIds[1]);
					s = Singleton<Lang>.Ins.DBGet(chatSystemBroadDB.desc, Singleton<Lang>.Ins.DBGet(basedb1.name));
					break;

            }


            return s;
        }

		/// <summary>
		/// True when the channel has any auto-play entry, whatever its value; GetAutoPlayState
		/// returns the value itself.
		/// </summary>
		public bool HasAutoPlayStateFunc(ChatEnums.ChatChannelType ct)
		{
			if (saveData.isAutoPlayNew.TryGetValue(ct, out bool value))
			{
				return true;
			}

			return false;
		}

		public bool SwitchtAutoPlayState(ChatEnums.ChatChannelType ct)
		{
			// ct must already have an entry, or the read throws; HasAutoPlayStateFunc tells
			// whether one exists.
			saveData.isAutoPlayNew[ct] = !(saveData.isAutoPlayNew[ct]);

			return saveData.isAutoPlayNew[ct];
		}

		public bool GetAutoPlayState(ChatEnums.ChatChannelType ct)
		{
			if (saveData.isAutoPlayNew.TryGetValue(ct, out bool value2)) {
				return value2;
			}

			return false;
		}

		/// <summary>
		/// Builds display content from a send request, and oldContent keeps the raw text. Item
		/// links are numbered by idx in order across two passes. The first pass covers items sent
		/// with historyTxt, and the second covers entries already in equipAttach.
		/// </summary>
		public ChatItemData Cast(ChatSendInfo info, ChatItemData cd)
        {
			cd.oldContent = info.content;
			cd.content = info.content;

			int idx = 0;
			List<ItemProto> items = new List<ItemProto>();
			ItemProto item;
			ItemEntity itemEntity;
			string subst;
			int startIndex;
			if (!string.IsNullOrEmpty(info.historyTxt))
			{
				int idx2 = cd.content.IndexOf(info.historyTxt);
				int len = info.historyTxt.Length;
				// History items are processed only when historyTxt occurs in the content and at
				// least one item blob was sent.
				if (idx2 >= 0 && info.items != null && info.items.Count > 0)
				{
					string changeTxt = info.historyTxt;
					for (int i = 0, n = info.items.Count; i < n; i++)
					{
						item = MessageUtils.DeSerialize<ItemProto>(info.items[i]);
						itemEntity = new ItemEntity(item);
						if (!itemEntity.isEmpty)
						{
							subst = "[" + Singleton<Lang>.Ins.DBGet(itemEntity.itemBaseDB.name) + "]";
							// Each item replaces only the first "[name]" in changeTxt, and an item
							// whose name is not found is neither linked nor attached.
							startIndex = changeTxt.IndexOf(subst);
							if(startIndex >= 0)
							{
								string castValue = EmojiDefine.GetLink(Singleton<Lang>.Ins.DBGet(itemEntity.itemBaseDB.name), ItemDef.getQualityColor(itemEntity.itemBaseDB), 2, idx);

								changeTxt = changeTxt.Remove(startIndex, subst.Length);
								changeTxt = changeTxt.Insert(startIndex, castValue);
								items.Add(item);

								idx++;
							}
						}
					}

					// Only the first occurrence of historyTxt in the content is swapped for the
					// edited text.
					cd.content = cd.content.Remove(idx2, len);
					cd.content = cd.content.Insert(idx2, changeTxt);
				}
			}

			// Emoji conversion runs after the item names have been swapped for links, so only
			// brackets still left in the text are looked up as emoji names.
			cd.content = ChatDef.castEmoPFormat(cd.content);

			if (items.Count > 0)
			{
				// Inserting at index 0 from the last item backwards keeps the collected items in
				// their original order at the front. For example, items A and B with an existing
				// [C] give [A, B, C].
				for (int i = items.Count-1; i >= 0; i--)
				{
					cd.equipAttach.Insert(0,items[i]);
				}
			}

			// Entries after the inserted ones were already on cd. Each gets a link for the first
			// "[name]" in the content, which now already holds emoji codes.
			if (cd.equipAttach.Count > items.Count)
			{
				for (int i = items.Count, n = cd.equipAttach.Count; i < n; i++)
				{
					item = cd.equipAttach[i];
					itemEntity = new ItemEntity(item);
					if (!itemEntity.isEmpty)
					{
						subst = "[" + Singleton<Lang>.Ins.DBGet(itemEntity.itemBaseDB.name) + "]";
						startIndex = cd.content.IndexOf(subst);
						if(startIndex >= 0)
						{
							string castValue = EmojiDefine.GetLink(Singleton<Lang>.Ins.DBGet(itemEntity.itemBaseDB.name), ItemDef.getQualityColor(itemEntity.itemBaseDB), 2, idx);
							cd.content = cd.content.Remove(startIndex, subst.Length);
							cd.content = cd.content.Insert(startIndex, castValue);

							idx++;
						}
					}
				}
			}

			return cd;
		}

		/// <summary>
		/// 清空渠道所有数据
		/// </summary>
		/// <param name="ct"></param>
		public void ClearChannelData(ChatEnums.ChatChannelType ct)
		{
			List<ChatItemData> channel = GetChannelList(ct);
			// The save data is cleared for the list before the list itself is emptied, and then
			// Channel_Refresh is raised with the channel.
			saveData.ClearChannelData(channel);
			channel.Clear();
			Singleton<EventModule>.Ins.TriggerEvent(EventId.Channel_Refresh, null, ct);
        }
	}
}
