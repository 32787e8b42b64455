/*
 * Cost types whose EnumMenberInt Value differs from the enum value; Gold is 2 but carries Value 1,
 * and Panacea is 9 but carries 28.
 */
namespace HotUpdate.Play
{
public enum CostType
{

		[EnumMenberInt(Value=-1)]
		RMB = 0,
		[EnumMenberInt(Value=0)]
		RedGold= 1,
		[EnumMenberInt(Value=1)]
		Gold = 2,
		[EnumMenberInt(Value=2)]
		Silvercoin = 3,
		[EnumMenberInt(Value=4)]
		GuildCost = 4,
		[EnumMenberInt(Value=5)]
		Prestige = 5,
		[EnumMenberInt(Value=15)]
		RingItem = 6,
		[EnumMenberInt(Value=25)]
		TeamAssistPoint = 7,
		[EnumMenberInt(Value=27)]
		HighArenaPoint = 8,
		[EnumMenberInt(Value=28)]
		Panacea = 9,
}
}
