namespace HotUpdate.Play
{
  using System.Collections.Generic;

  /// <summary>
  /// One guild member built from the server's member proto; heroId is the identity used in every
  /// lookup.
  /// </summary>
  public class GuildMemberInfo
  {
    /// <summary>
    /// 帮派名称
    /// </summary>
    public string guildName { get; set; }
    /// <summary>
    /// 成员角色ID，GUID和平台ID
    /// </summary>
    public HeroId heroId;

    /// <summary>
    /// 家族ID
    /// </summary>
    public GuildId guildId;
    /// <summary>
    /// 角色名称
    /// </summary>
    public string name;
    /// <summary>
    /// VIP等级
    /// </summary>
    public int VipLv { get; set; }
    /// <summary>
    /// 种族
    /// </summary>
    public int race;
    /// <summary>
    /// 等级
    /// </summary>
    public int level;
    /// <summary>
    ///主线副本最高关卡
    /// </summary>
    public int mainDungeonLayer;
    /// <summary>
    ///主线副本最高波数
    /// </summary>
    public int mainDungeonWave;
    
    /// <summary>
    /// 经脉阶数
    /// </summary>
    public int meridianStage;
    /// <summary>
    /// 周目阶数
    /// </summary>
    public int teamUpStage;
    /// <summary>
    /// 战力
    /// </summary>
    public BigInt power;
    /// <summary>
    /// 名次
    /// </summary>
    public int Rank { get; set; }

    /// <summary>
    /// 边框ID
    /// </summary>
    public int frameID;

    /// <summary>
    /// 头像ID
    /// </summary>
    public int headPhotoID;

    /// <summary>
    /// 称号
    /// </summary>
    public int wearTitle;
    /// <summary>
    /// Vip等级
    /// </summary>
    public int vipLevel { get; set; }
    /// <summary>
    /// 职位
    /// </summary>
    public int pos;
    /// <summary>
    /// 行会会费
    /// </summary>
    public int money;
    /// <summary>
    /// 离线时间
    /// </summary>
    public long offlineTime;
    /// <summary>
    /// 加入时间
    /// </summary>
    public long joinTime;
    /// <summary>
    /// 称号ID
    /// </summary>
    public int TitleID { get; set; }
    /// <summary>
    /// 本周累计秒伤
    /// </summary>
    public BigInt trainRoomWeeklyHurt;
    public GuildMemberInfo(HeroId heroId)
    {
      this.heroId = heroId;
      // Starts at zero so the weekly-damage sort never compares a null value; nothing in
      // ParserMyGuildData sets it.
      trainRoomWeeklyHurt = new BigInt(0);
    }
    /// <summary>
    /// 0 means today's reward has not been claimed; any other value counts toward today's sign-in
    /// total.
    /// </summary>
    public int signInLv;//0没领取
    public int signInCount;
    public int contributionLv;
    public int contributionCount;
    public int contributionIdx;//前端英文序号
    public long contributionCost;
    public int randomPoolType;
    public bool randomPrizeGot;

    public int sectionId;

    public List<int> petUpgradeCost;//图鉴升级消耗钻石（再次升级阶段用）
  }


}
