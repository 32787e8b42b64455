namespace HotUpdate.Play
{
//弹窗队列枚举优先级
public enum EQueuePriority
{

	/// <summary>
	/// Priority by number; changing a value changes the order in which popups are queued.
	/// </summary>
	DUNGEON_DEFEAT = 0,      //副本失败
	COMMON_PRIZE = 1,          //通用奖励界面（剧情掉落）
	FASTKILL_PRIZE=2,           //扫荡奖励界面
	CALL_ACTOR_SHOW=3,         //召唤角色立绘展示
	DAILY_CHECKIN=4,           //每日签到界面
	FESTIVESIGN=5,             //节日奖励
	SHOP_LIMITTIME_ACTIVE=6,   //限时商店活动
	CHARGE_FIRST=7,            //首充弹窗
	MAGIC_WEAPON_FRAGMENT_TRANSFORM=8,  //神兵碎片转换弹窗
	SELECT_CHEST=9,			   //选择宝箱
	DailyRecharge=10,            //每日充值
}
}
