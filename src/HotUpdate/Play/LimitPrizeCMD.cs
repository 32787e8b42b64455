using Google.Protobuf;
using Google.Protobuf.Collections;

namespace HotUpdate.Play
{
	public static class LimitPrizeCMD
	{
		public const int MOD_ID = 25;
		public const int S2C_LIMIT_PRIZE_START = 0;
		public const int S2C_LIMIT_PRIZE_END = 1;
		public const int S2C_HOT_LOADED = 2;
	}
	/// <summary>
	/// 限时活动控制器 （活动从配置表走的 时间字段 type 活动类型字段 path1 系统索引 path2 词条索引）
	/// 次数性限时活动推送必须控制时间的前提下走的开关接口 小于开始时间关，大于结束时间关闭 其余时间填0即可 
	/// 时间性限时活动推送只控制开始时间开启(开始时间不能为0)，推送时间不到不会推送，关闭在自身接口内控制 其余时间随意填写
	/// 
	/// </summary>
	public enum LimitPrizeType
	{
		CHARGE_FIRST = 0,
		SALE = 1,
		PET_CALL = 2,
		LIVENESS_LEVEL = 3,
		LIVENESS_BUY = 4,
		MAIL_GROWTH = 5,
		CALL = 6,
		SHOP = 7,
		ENTRANCE = 8,
		MYSTERIOUS_SHOP = 9,
		LIMIT_PRIZE_TIME = 10,
		ACCUMULATIVEREBATE = 11,
		CHARGEQUEUE = 12,
		LOTTERGY = 13,
		LOTTERGYPRIZE = 14,
		EXCHANGE = 15,
		/// <summary>
		/// Values 16 and 18 are skipped.
		/// </summary>
		TOPRANK = 17,
		FESTIVESIGN = 19,
		FESTIVETASK = 20,
		Bannk = 21,//直购礼包
		ASSIST = 22,			//活动协助
		DailyRecharge = 23, // 每日充值 FRD-59888
		SLOTMACHINE = 24,	//老虎机
		SLOTMACHINEPRIZE = 25,	//老虎机每日奖励
		COST_REBATE=26,//充值返利
		SINGLE_CHARGE_REBATE=27,//单笔充值返利
	}


	/// <summary>
	/// Each method receives untyped params, so callers and implementations must agree on the order
	/// and types of the arguments.
	/// </summary>
	public interface LimitPrizeHandler
	{
		void OnLimitPrizeStart(params object[] datas);
		void OnLimitPrizeEnd(params object[] datas);
		void OnLimitPrizeUpdate(params object[] datas);
	}
}
