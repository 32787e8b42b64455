/*
 * Currency kinds grouped into value ranges 0 to 29, 103 to 105, 204 and 501 to 506; no member has
 * value 6.
 */
namespace HotUpdate.Play
{
public enum CurrencyType
{

    Gold = 0,
    GoldBound = 1,
    Silver = 2,
    TiLi = 3,
    Contribution = 4,
    Prestige = 5,
    Badge = 7,
    Bone = 8,
    Race1 = 9,
    Race2 = 10,
    Race3 = 11,
    Race4 = 12,
    Race5 = 13,
    Race6 = 14,
	RingItem =15,
	PokerFragment = 16,
	TalentPoint = 17,
	VipExp = 18,
	GodProtectUpgrade = 19,
	GodProtectCultivate = 20,
	BoneHigh = 21,
	Exp = 22,
	ConquerEnergy = 23,
	Voucher = 24,
	TeamUpAssistPoint = 25,
	StrongholdEnergy = 26,
	Arena_high = 27,
	Panacea = 28,
	CrossPartyCoin = 29, // 跨服帮派币
	
	/// <summary>
	/// Values between the ranges have no name, yet an int cast to CurrencyType still yields a
	/// value, and ToString on it gives the number.
	/// </summary>
	GuildMoney = 103, // 公会资金
	HireExp = 104, // 佣兵经验
	HireTreasureExp = 105, // '西锦' '武魂' 
	ArenaScore = 204, // 天梯分数

	WuLianPoint = 501,
	YingLuoPoint = 502,
	ChangQiangPoint = 503,
	LingWuPoint = 504,
	TianYanPoint = 505,
	FaXiangPoint = 506,
}
}
