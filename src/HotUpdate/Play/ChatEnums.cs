/*
 * Enumerations for chat: channel ids, system broadcast kinds and chat panel item layouts.
 * ChatDef.isChannelOpen uses ChatChannelType values as ChatOpenDB row ids.
 * ChatData.GetSystemBoardDes picks a ChatSystemBroadType from the first number in a broadcast's
 * content.
 */
namespace HotUpdate.Play
{
	public class ChatEnums
	{
        public enum ChatChannelType
		{
			dangqian = 0,
			shijie = 1,
			kuafu = 2,
			duiwu = 3,
			bangpai = 4,
			siliao = 5,
			chuanyin = 6,
			qunliao = 7,
			xitong = 8,
			zhaomu = 9,
			/// <summary>
			/// ChatData.GetChannelList returns a list for siLiaoGroup but has no case for
			/// qunLiaoGroup.
			/// </summary>
			siLiaoGroup = 25,
			qunLiaoGroup = 26,
		}

		public enum ChatSystemBroadType
		{
			None = 0,
			MonthCard = 1,          // 获得月卡玩家显示消息
			AllMonthCard = 2,       // 获得终身月卡玩家显示消息
			Awaken = 3,             // 觉醒飞升到1阶玩
			Rune = 4,               // 开启大符文玩家
			ClimbMountain = 5,      // 通天塔爬塔玩家
			CallActor = 6,          // 抽中S及以上角色
			CallEquip = 7,          // 抽中S及以上武器
			CallPet = 8,              // 抽中S及以上坐骑
			CallCard = 9,           // 抽中S及以上神装
			FirstCharge1 = 10,       // 红装
			FirstCharge2 = 11,       // 蓝装
			GuildLottery = 12,        // 抽中帮派大奖玩家
			Meditation = 13,        // 冥想经验字段
			MainLevel = 14,         // 章节推图后的跑马灯
			AdvertMonthCard = 15,   // 本服第一个玩家购买月卡玩家可获得碎银子
			FirstCharge3 = 16,      // 公测档额度
			/// <summary>
			/// No member has the value 17; ChatData skips guild history records that begin with
			/// "17=".
			/// </summary>
			SlotMachine = 18,		// 老虎机消息
		}

		//聊天面板的类型
		public enum ChatViewType
		{
			other,
			self,
			siliaoGroup,
			qunliaoGroup,
			itemTemplateTS,
			itemTemplateXT,
			systemBroad,
			systemBroadSelf,
			itemTemplateZM,
			itemTemplateZMSelf,
			worldRedBag,
			worldRedBagSelf,
			worldEntrust,
			worldEntrustSelf
		}
	}
}
