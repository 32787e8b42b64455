/*
 * Holds the client-side copy of the player's own guild, parsed from a GuildProto, together with
 * one GuildMemberInfo per member. ParserMyGuildData overwrites the scalar fields and rebuilds the
 * member list. While doing so, it pushes derived values into other singletons: sign-in and
 * donation totals, practice-room data, the lottery result and the shop level. The lookup helpers
 * and CanAppoint scan the same list with heroId.IsSame. GetMemberHurtRankOfWeek reorders that list
 * in place, so anything holding the list sees the new order. OnLeaveGuild and Clean set ID to
 * null, which CanAppoint treats as not being in a guild.
 */
namespace HotUpdate.Play
{
  using AOT;
  using Proto;
  using System.Linq;

  /// <summary>
  /// 家族信息数据
  /// </summary>
  public class GuildInfoData : DataSingleton<GuildInfoData>
  {
    /// <summary>
    /// 服务器下发的家族数据
    /// </summary>
    public GuildProto guildProto;
    /// <summary>
    /// 家族信息数据是否已经获取
    /// </summary>
    public bool InfoGet { get; set; }
    /// <summary>
    /// 下次进入家族系统的时间
    /// </summary>
    public long NextEnterTime { get; set; }
    /// <summary>
    /// 家族配置表
    /// </summary>
    public GuildDB GuildDB { get; set; }
    /// <summary>
    /// 家族ID数据类型
    /// </summary>
    public GuildId ID { get; set; }
    /// <summary>
    /// 家族名称
    /// </summary>
    public string Name { get; set; }
    /// <summary>
    /// 家族公告
    /// </summary>
    public string Announcement { get; set; }
    /// <summary>
    /// 金钱
    /// </summary>
    public long Money { get; set; }
    /// <summary>
    /// 创建家族花费
    /// </summary>
    public int GuildCost { get; set; }
    /// <summary>
    /// 家族加入方式
    /// </summary>
    public int JoinMode { get; set; }
    /// <summary>
    /// 加入家族所需的主线副本层数
    /// </summary>
    public long JoinLayer { get; set; }
    /// <summary>
    /// 弹劾发起时间
    /// </summary>
    public long ImpeachTime { get; set; }
    /// <summary>
    /// 发起弹劾的成员名称
    /// </summary>
    public string ImpeachName { get; set; }

    /// <summary>
    /// The current player's own entry, chosen in ParserMyGuildData by matching a member id against
    /// GlobalModule.SelfData.HeroId. OnLeaveGuild sets it to null, and GuildInfoView reads its pos
    /// to choose between the manage and quit buttons.
    /// </summary>
    public GuildMemberInfo MGuildMemberInfo { get; set; }
    /// <summary>
    /// 现任会长
    /// </summary>
    public GuildMemberInfo Leader { get; set; }

    /// <summary>
    /// 家族等级
    /// </summary>
    public int Level { get; set; }
    /// <summary>
    /// 家族成员数量
    /// </summary>
    public int MenberCount => GuildMemberList.Count;
    /// <summary>
    /// 家族图腾ID
    /// </summary>
    public int TotemID { get; set; }
    /// <summary>
    /// 家族个人贡献积分
    /// </summary>
    public int ContributeValue { get; set; }
    /// <summary>
    /// 家族个人贡献积分
    /// </summary>
    public int WeeklyContributeValue { get; set; }


    /// <summary>
    /// 家族成员列表
    /// </summary>
    public System.Collections.Generic.List<GuildMemberInfo> GuildMemberList { get; set; } = new System.Collections.Generic.List<GuildMemberInfo>();

    /// <summary>        
    /// 初始化
    /// </summary>
    public override void Initialize()
    {
      base.Initialize();
      // Row 0 of GuildDB supplies impeachDelay for GuildInfoView.StartTime, so Initialize must run
      // before an impeachment countdown is shown.
      GuildDB = DB.Get<GuildDB>(0);
      Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(9), HDManager.GetHDID(69));
    }
    /// <summary>
    /// 我的家族数据初始化
    /// </summary>
    /// <param name="gip"></param>
    public void ParserMyGuildData(GuildProto gip)
    {
      guildProto = gip;
      // The list is cleared first so that a repeated call rebuilds it rather than appending
      // duplicates.
      GuildMemberList.Clear();
      GuildId gid = new GuildId();
      gid.Initialize(gip.Id.PlatformID, gip.Id.ServerID, gip.Id.GuildID);
      ID = gid;
      Name = gip.Name.ToStringUtf8();
      Level = gip.Level;
      TotemID = gip.Totem;
      Money = gip.Money;
      Announcement = gip.Announcement.ToStringUtf8();
      // A positive dungeon-layer requirement forces JoinMode to 1, whatever mode the server sent.
      // For example, layer 30 with server mode 0 gives JoinMode 1, while layer 0 keeps the
      // server's mode.
      JoinMode = gip.JoinMainDungeonLayer > 0 ? 1 : gip.JoinMode;
      JoinLayer = gip.JoinMainDungeonLayer;
      ImpeachTime = gip.ImpeachTime;
      ImpeachName = gip.ImpeachName.ToStringUtf8();
      System.Collections.Generic.IEnumerator<GuildMemberProto> _itor = gip.Member.GetEnumerator();
      // Both guild-wide totals are reset here and rebuilt in the loop. TotalDonateCount sums every
      // member's ContributionCost, and TodaySignCount counts members whose SignIn is nonzero; for
      // example, SignIn values 0, 2 and 1 give a count of 2.
      ManagedSingleton<GuildSigninData>.Ins.TodaySignCount = 0;
      ManagedSingleton<GuildSigninData>.Ins.TotalDonateCount = 0;
      while (_itor.MoveNext())
      {
        GuildMemberProto _member = _itor.Current;
        GuildMemberInfo data;
        HeroId _id = new HeroId();
        _id.Decode(_member.HeroProfile.Id);
        data = new GuildMemberInfo(_id);
        data.name = _member.HeroProfile.Name.ToStringUtf8();
        data.level = _member.HeroProfile.Level;
        data.meridianStage = _member.HeroProfile.MeridianStage;
        data.teamUpStage = _member.HeroProfile.TeamUpStage;
        data.VipLv = _member.HeroProfile.VipLevel;
        data.race = _member.HeroProfile.Race;
        data.power = new BigInt(_member.HeroProfile.Power);
        data.frameID = _member.HeroProfile.FrameID;
        data.headPhotoID = _member.HeroProfile.HeadID;
        data.wearTitle = _member.HeroProfile.WearTitle;
        data.mainDungeonLayer = _member.HeroProfile.MainDungeonLayer;
        data.mainDungeonWave = _member.HeroProfile.MainDungeonWave;
        data.vipLevel = _member.HeroProfile.VipLevel;
        data.TitleID = _member.HeroProfile.TitleID;

        // Stores the guild name, not the member's position.
        data.guildName = Name;
        data.pos = _member.Position;
        data.money = _member.Money;
        data.offlineTime = _member.OfflineTime;
        data.joinTime = _member.JoiningTime;

        data.randomPoolType = _member.RandomPoolType;
        data.randomPrizeGot = _member.RandomPrizeGot;
        data.sectionId = _member.Arena3V3SectionId;

        ManagedSingleton<GuildSigninData>.Ins.TotalDonateCount += _member.ContributionCost;
        data.signInLv = _member.SignIn;
        if (data.signInLv != 0)
        {
          ManagedSingleton<GuildSigninData>.Ins.TodaySignCount++;
        }
        data.signInCount = _member.SignInCount;
        data.contributionCount = _member.ContributionCount;
        data.contributionLv = _member.ContributionLevel;
        data.contributionIdx = _member.ContributionIdx;
        data.contributionCost = _member.ContributionCost;
        data.petUpgradeCost = _member.PetUpgradeCost.ToList();
        // Practice-room values are copied into GuildPracticeData only for the player's own entry.
        if (GlobalModule.SelfData.HeroId.Equals(data.heroId))
        {
          ManagedSingleton<GuildPracticeData>.Ins.trainRoomUseTimes = _member.TrainRoomUseTimes;

          var stagePrize = new System.Collections.Generic.List<int>();
          var stagePrize1 = _member.TrainRoomPrizeStatus;
          foreach (var item in stagePrize1)
          {
            byte bitValue = item;
            // Each byte expands to eight 0/1 flags, lowest bit first. For example, byte 5 gives
            // 1,0,1,0,0,0,0,0, and two bytes give 16 entries.
            for (int i = 0; i < 8; i++)
            {
              bool value = (bitValue & (1 << i)) != 0;
              stagePrize.Add(value ? 1 : 0);
            }
          }

          // Daily damage and stage prize flags reach GuildPracticeData only when SystemOpener
          // reports 105 as opened; trainRoomUseTimes above is set either way.
          if (SystemOpener.Ins.IsOpened(105, false))
          {
            ManagedSingleton<GuildPracticeData>.Ins.personCurHurt = new BigInt(_member.TrainRoomDailyHurt);
            ManagedSingleton<GuildPracticeData>.Ins.InitStagePrizeInfo(stagePrize);
          }
        }
        GuildMemberList.Add(data);
        // Besides recording the own entry, this sets LotteryResult from the member's
        // RandomPoolType.
        if (_id.Equals(GlobalModule.SelfData.HeroId))
        {
          MGuildMemberInfo = data;
          //领取一次抽奖后若关闭或战斗回来，祈求券还未消耗重置
          ManagedSingleton<GuildLotteryData>.Ins.LotteryResultCopy = -1;
          ManagedSingleton<GuildLotteryData>.Ins.LotteryResult = _member.RandomPoolType;
        }
        // Leader is assigned only when a member with pos 1 appears, so if there is none it keeps
        // the value from an earlier call. MGuildMemberInfo behaves the same way when the player is
        // absent from the list.
        if (data.pos == 1)
        {
          Leader = data;//会长信息，可能和我是同一个人
        }
      }
      // Shop level is copied after the loop, and the guild-wide practice damage and level update
      // are again gated on SystemOpener 105.
      ManagedSingleton<GuildShopData>.Ins.ShopLevel = gip.ShopLevel;
      if (SystemOpener.Ins.IsOpened(105, false))
      {
        ManagedSingleton<GuildPracticeData>.Ins.TrainRoomHurt = new BigInt(gip.TrainRoomHurt);
        ManagedSingleton<GuildPracticeData>.Ins.SetLevel();
      }
    }

    /// <summary>
    /// 清理
    /// </summary>
    public override void Clean()
    {
      base.Clean();
      // A null ID is what CanAppoint checks for "not in a guild"; all other fields keep their
      // values.
      ID = null;
    }
    /// <summary>
    /// 根据角色ID获得成员数据
    /// </summary>
    /// <param name="heroId"></param>
    /// <returns></returns>
    public GuildMemberInfo GetMemberData(HeroId heroId)
    {
      // Linear scan using IsSame; it returns the first matching entry, or null when the list is
      // empty or the id is not found.
      for (int i = 0, imax = GuildMemberList.Count; i < imax; ++i)
      {
        if (GuildMemberList[i].heroId.IsSame(heroId))
        {
          return GuildMemberList[i];
        }
      }
      return null;
    }
    /// <summary>
    /// 返回成员官职名字
    /// </summary>
    /// <param name="heroId"></param>
    /// <returns></returns>
    public string GetMemberPositionName(HeroId heroId)
    {
      for (int i = 0, imax = GuildMemberList.Count; i < imax; ++i)
      {
        if (GuildMemberList[i].heroId.IsSame(heroId))
        {
          // Looks up the GangpositionDB row keyed by the member's pos and passes its name through
          // Lang.DBGet. It returns null when no member matches.
          return Lang.Ins.DBGet(DB.Get<GangpositionDB>(GuildMemberList[i].pos).name);
        }
      }
      return null;

    }

    /// <summary>
    /// 获得本周累计秒伤排序列表
    /// </summary>
    /// <returns></returns>
    public System.Collections.Generic.List<GuildMemberInfo> GetMemberHurtRankOfWeek()
    {
      // Sorts the shared GuildMemberList in place, highest trainRoomWeeklyHurt first. List.Sort is
      // not stable, so members with equal damage can come out in any order.
      // GuildInfoView.RefreshList later re-sorts the same list by money.
      GuildMemberList.Sort((a, b) => { if (a.trainRoomWeeklyHurt > b.trainRoomWeeklyHurt) { return -1; } else if (a.trainRoomWeeklyHurt == b.trainRoomWeeklyHurt) { return 0; } else { return 1; } });
      for (int i = 0; i < GuildMemberList.Count; i++)
      {
        // Ranks follow list position, so ties still get distinct consecutive ranks; for example,
        // damages 90, 50 and 50 give ranks 1, 2 and 3.
        GuildMemberList[i].Rank = i + 1;
      }
      // Returns the stored list itself, not a copy.
      return GuildMemberList;
    }
    /// <summary>
    /// 成员离开家族
    /// </summary>
    public void OnLeaveGuild()
    {
      // Only ID, the own entry and the member list are cleared. Name, Leader, Level and the other
      // fields keep their last values until the next parse.
      ID = null;
      MGuildMemberInfo = null;
      GuildMemberList.Clear();
    }
    /// <summary>
    /// 判断当前角色是否能够授封指定的角色为某职位
    /// </summary>
    /// <param name="heroID"></param>
    /// <returns></returns>
    public bool CanAppoint(HeroId heroID)
    {
      // Returns false for a null target, for the player themselves, or when ID is null; otherwise
      // it returns true only if the target is in GuildMemberList. The player's own pos is not
      // checked here.
      if (heroID == null)
      {
        return false;
      }
      if (heroID.Equals(GlobalModule.SelfData.HeroId))
      {
        //是自己
        return false;
      }
      if (ID == null)
      {
        //未进入家族
        return false;
      }
      for (int i = 0, imax = GuildMemberList.Count; i < imax; ++i)
      {
        if (GuildMemberList[i].heroId.IsSame(heroID))
        {
          return true;
        }
      }
      return false;
    }
  }
}
