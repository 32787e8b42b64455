/*
 * Holds the client-side state of the conquest feature: energy and daily counters, the player's own
 * boss, the retainer list, the recommended targets, attack and defence records, and two menu
 * buttons. ConquerResponser passes raw reply buffers to the parsing methods here. These methods
 * rebuild ConquerInfo or ConquerRecord objects from HeroProfileProto and related protos and fire
 * EventModule events for the UI. Initialize loads two DB rows, builds the buttons, registers an HD
 * node whose check reports retainers still holding a reward, and watches daily-reset, scene-change
 * and hero-enter events. The list getters other than GetAllGuardianInfo return the live lists, so
 * callers see later refreshes.
 */
using System.Collections.Generic;
using System.Linq;
using HotUpdate.Event;
using HotUpdate.Socket;
using HotUpdate.UIExtern;
using Proto;

namespace HotUpdate.Play
{
    public class ConquerData : DataSingleton<ConquerData>
    {
        public ConquerDB db;
        public ConquerMountainDB ConquerDungeondb;
        /// <summary>
        /// FightOK sets this from the int64 in the fight reply.
        /// </summary>
        public long       StartTimer; //开始挑战时间
        /// <summary>
        /// BossNull moves the previous Boss here when the matching boss is removed, so the old
        /// profile stays readable after Boss becomes null.
        /// </summary>
        public ConquerInfo TempBoss;   //缓存boss
        public ConquerInfo Boss;       //宗主

        public ConquerInfo TempTarge; //目标宗门

        private ConquerInfo Other; //哥想另个宗门那跳转
        /// <summary>
        /// SetIsTrue sets this together with hero, and SetDefult clears both on scene change.
        /// </summary>
        public bool IsDungeonAni; //标记是否播放动画
        public HeroData hero;     //临时缓存的人

        public int Energy
        {
            get;
            set;
        }

        public int NowStatus
        {
            get;
            set;
        }//征服界面状态

        public int HasBuyCount
        {
            get;
            set;
        } //今日已购买能量次数

        public int FreeRefreshCount
        {
            get;
            set;
        } //今日能量免费刷新次数

        /// <summary>
        /// Returns a new list built from InfoDict's values, so changes to that list do not touch
        /// the dictionary.
        /// </summary>
        public List<ConquerInfo> GetAllGuardianInfo()
        {
            return InfoDict.Values.ToList();
        }



        /// <summary>
        /// Init loads the DB rows and InitBtn fills BtnList during initialization; the daily reset
        /// event later re-requests all conquest data through GetData.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            Init();
            InitBtn();
            InitHd();
            EventModule.Ins.WatchEvent(EventId.DailyReset_Hero, GetData);
            EventModule.Ins.WatchEvent(Events.Scene_Change, SetDefult);
            EventModule.Ins.WatchEvent(Events.Hero_EnterView, SetIsTrue);
        }

        public void SetDefult() //场景切换重置
        {
            IsDungeonAni = false;
            hero = null;
        }

        /// <summary>
        /// Only a non-null payload while the map type is 998 sets the animation flag and caches the
        /// hero; any other call leaves both as they were.
        /// </summary>
        public void SetIsTrue(object data)
        {
            if (data != null && SceneModule.Ins.MapType == 998)
            {
                IsDungeonAni = true;
                hero = data as HeroData;
            }
        }

        public void GetData()
        {
            ConquerRequester.Ins.GetInfo();
        }

        public void Init()
        {
            db               = DB.Get<ConquerDB>(1);
            ConquerDungeondb = DB.Get<ConquerMountainDB>(150002);
        }

        /// <summary>
        /// Clears InfoDict and doormatList before the base cleanup.
        /// </summary>
        public override void Clean()
        {
            InfoDict.Clear();
            doormatList.Clear();
            base.Clean();
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        public ConquerInfo GetBoss()
        {
            return Boss;
        }

        public ConquerInfo GetTempBoss()
        {
            return TempBoss;
        }

        /// <summary>
        /// Always builds a fresh ConquerInfo and replaces Boss. Online time and the past reward are
        /// not part of the profile, so OnGetInfo reads them after this call.
        /// </summary>
        public void BossInfo(ByteBuf buf) //获取宗主(征服自己)
        {
            HeroProfileProto proto = MessageUtils.DeSerialize<HeroProfileProto>(buf);
            HeroId heroId   = new HeroId();
            heroId.Decode(proto.Id);
            Boss        = new ConquerInfo(heroId);
            Boss.name   = proto.Name.ToStringUtf8();
            Boss.hot    = new BigInt(proto.Power);
            Boss.headId = proto.HeadID;
            Boss.FramId = proto.FrameID;
            Boss.titleId = proto.TitleID;
            Boss.VipLv  = proto.VipLevel;
            Boss.level  = proto.Level;
            Boss.WearId = proto.WearTitle;
            Boss.guildName = proto.GuildName.ToStringUtf8();
        }

        /// <summary>
        /// Checks the boss first: if the boss matches, it moves into TempBoss, Boss becomes null
        /// and Conquer_Boss_Null fires. Otherwise the first retainer with that id is removed and
        /// Conquer_Liberate fires. If neither matches, nothing changes and no event fires.
        /// </summary>
        public void BossNull(ByteBuf buf) //被赦免
        {
            HeroProfileProto proto = MessageUtils.DeSerialize<HeroProfileProto>(buf);
            HeroId heroId          = new HeroId();
            heroId.Decode(proto.Id);
            if (Boss != null && Boss.heroId.Id == heroId.Id)
            {
                TempBoss = Boss;
                Boss     = null;
                EventModule.Ins.TriggerEvent(EventId.Conquer_Boss_Null);
                return;
            }

            for (int i = 0; i < doormatList.Count; i++)
            {
                if (doormatList[i].heroId.Id == heroId.Id)
                {
                    doormatList.RemoveAt(i);
                    EventModule.Ins.TriggerEvent(EventId.Conquer_Liberate);
                    return;
                }
            }
        }

        /// <summary>
        /// The leading int32 is the entry count and sets the loop's start value, so exactly that
        /// many profiles are consumed. The buffer is left positioned at the boss flag that
        /// OnGetInfo reads next.
        /// </summary>
        public void RecommendInit(ByteBuf buf)
        {
            recommendList.Clear();
            for (int i = SocketByteUtil.ReadInt32(buf); i > 0; i--)
            {
                HeroProfileProto proto = MessageUtils.DeSerialize<HeroProfileProto>(buf);
                HeroId heroId          = new HeroId();
                heroId.Decode(proto.Id);
                ConquerInfo info = new ConquerInfo(heroId);
                info.name         = proto.Name.ToStringUtf8();
                info.hot          = new BigInt(proto.Power.A, proto.Power.B);
                info.headId       = proto.HeadID;
                info.FramId       = proto.FrameID;
                info.VipLv        = proto.VipLevel;
                info.level        = proto.Level;
                info.guildName    = proto.GuildName.ToStringUtf8();
                info.titleId      = proto.TitleID;
                info.WearId       = proto.WearTitle;
                recommendList.Add(info);
            }
        }

        public List<ConquerInfo> GetDoorMatData()
        {
            return doormatList;
        }

        public List<BtnInfo> GetBtnList()
        {
            return BtnList;
        }

        /// <summary>
        /// Unlike RecommendInit, the leading int32 goes to FreeRefreshCount and profiles are read
        /// until the buffer is empty, so this reply must carry nothing after the list.
        /// </summary>
        public void GetRecommendData(ByteBuf buf) //刷新列表
        {
            int totalCount = SocketByteUtil.ReadInt32(buf);
            FreeRefreshCount = totalCount;
            recommendList.Clear();
            while (buf.ReadableCount > 0)
            {
                HeroProfileProto proto   = MessageUtils.DeSerialize<HeroProfileProto>(buf);
                HeroId           heroId  = new HeroId();
                heroId.Decode(proto.Id);
                ConquerInfo      info    = new ConquerInfo(heroId);
                info.name   = proto.Name.ToStringUtf8();
                info.hot    = new BigInt(proto.Power.A, proto.Power.B);
                info.headId = proto.HeadID;
                info.FramId = proto.FrameID;
                info.VipLv  = proto.VipLevel;
                info.titleId = proto.TitleID;
                info.guildName = proto.GuildName.ToStringUtf8();
                info.level  = proto.Level;
                info.WearId = proto.WearTitle;
                recommendList.Add(info);
            }

            EventModule.Ins.TriggerEvent(EventId.Conquer_Refresh_Recommend); //刷新列表
        }

        /// <summary>
        /// Each entry is laid out as profile, int64 online time, hisPrize reward, prize reward and
        /// a status bool. After decoding, status is forced to true when every prize item has a
        /// count of 0. For example, counts [0, 0] give 2 zeros out of 2 and set it, while [0, 5]
        /// keep the server value. An empty prize list also sets it, because 0 equals 0.
        /// </summary>
        public void doorMatInit(ByteBuf buf) //登陆时使用
        {
            doormatList.Clear();
            for (int i = SocketByteUtil.ReadInt32(buf); i > 0; i--)
            {
                HeroProfileProto proto   = MessageUtils.DeSerialize<HeroProfileProto>(buf);
                long online              = SocketByteUtil.ReadInt64(buf);
                PrizeProto prizeProto    = MessageUtils.DeSerialize<PrizeProto>(buf);
                PrizeProto otherPrizeProto = MessageUtils.DeSerialize<PrizeProto>(buf);
                bool status              = SocketByteUtil.ReadBool(buf);
                HeroId heroId            = new HeroId();
                heroId.Decode(proto.Id);
                ConquerInfo info = new ConquerInfo(heroId);
                info.name      = proto.Name.ToStringUtf8();
                info.hot       = new BigInt(proto.Power);
                info.online    = online;
                info.headId    = proto.HeadID;
                info.FramId    = proto.FrameID;
                info.status    = status;
                info.level     = proto.Level;
                info.VipLv     = proto.VipLevel;
                info.guildName = proto.GuildName.ToStringUtf8();
                info.titleId   = proto.TitleID;
                info.WearId    = proto.WearTitle;
                info.hisPrize  = CommonUtil.GetPrizeItemData(prizeProto, false);
                info.prize     = CommonUtil.GetPrizeItemData(otherPrizeProto, false);
                int value = 0;
                foreach (var item in info.prize)
                {
                    if (item.GetNum() == 0)
                    {
                        value++;
                    }
                }

                if (value == info.prize.Count)
                {
                    info.status = true;
                }

                doormatList.Add(info);
            }
        }

        /// <summary>
        /// A newly gained retainer gets no reward lists and starts with status true, so Check does
        /// not count it.
        /// </summary>
        public void AddDoorMat(ByteBuf buf) //征服时获得一个人
        {
            HeroProfileProto proto  = MessageUtils.DeSerialize<HeroProfileProto>(buf);
            HeroId           heroId = new HeroId();
            heroId.Decode(proto.Id);
            ConquerInfo info = new ConquerInfo(heroId);
            info.name      = proto.Name.ToStringUtf8();
            info.hot       = new BigInt(proto.Power);
            info.headId    = proto.HeadID;
            info.FramId    = proto.FrameID;
            info.titleId   = proto.TitleID;
            info.VipLv     = proto.VipLevel;
            info.level     = proto.Level;
            info.guildName = proto.GuildName.ToStringUtf8();
            info.WearId    = proto.WearTitle;
            info.status = true;
            doormatList.Add(info);
        }

        public List<ConquerInfo> GetRecommednData()
        {
            return recommendList;
        }

        /// <summary>
        /// isAtt selects the attack records; otherwise the defence records are returned, as the
        /// live list.
        /// </summary>
        public List<ConquerRecord> GetRecordData(bool isAtt)
        {
            if (isAtt)
            {
                return RecordAffList;
            }

            return RecordDefList;
        }

        /// <summary>
        /// The leading bool chooses which list is cleared and refilled, and records then run to the
        /// end of the buffer. Only the target's id, name, power and worn title plus the time and
        /// result are set, so headId and FramId stay 0.
        /// </summary>
        public void GetRecordList(ByteBuf buf)
        {
            bool isAtt = SocketByteUtil.ReadBool(buf);
            if (isAtt)
            {
                RecordAffList.Clear();
            }
            else
            {
                RecordDefList.Clear();
            }

            while (buf.ReadableCount > 0)
            {
                ConquerRecordProto proto  = MessageUtils.DeSerialize<ConquerRecordProto>(buf);
                HeroId heroId             = new HeroId();
                heroId.Decode(proto.Target.Id);
                ConquerRecord conquerRecord = new ConquerRecord(heroId);
                conquerRecord.name   = proto.Target.Name.ToStringUtf8();
                conquerRecord.hot    = new BigInt(proto.Target.Power);
                conquerRecord.time   = proto.Time;
                conquerRecord.IsWin  = proto.IsWin;
                conquerRecord.wearId = proto.Target.WearTitle;
                if (isAtt) //攻方
                {
                    RecordAffList.Add(conquerRecord);
                }
                else
                {
                    RecordDefList.Add(conquerRecord);
                }
            }
        }

        public void SetOther(ConquerInfo info)
        {
            Other = info;
        }

        public ConquerInfo GetOther()
        {
            return Other;
        }

        /// <summary>
        /// Button ids select the click action in BtnGroupItem: 1 enters a conquest fight and 2
        /// opens the records. Names are passed to Lang.Ins.Get, and icons are file names appended
        /// to UIAssetDefine.AtLoadConquer.
        /// </summary>
        public void InitBtn()
        {
            BtnList.Clear();
            BtnInfo btnInfo1 = new BtnInfo();
            btnInfo1.id   = 1;
            btnInfo1.icon = "icon_zfu_zhengfu.png";
            btnInfo1.name = "征服";
            BtnInfo btnInfo2 = new BtnInfo();
            btnInfo2.id   = 2;
            btnInfo2.icon = "icon_zfu_zhanbao.png";
            btnInfo2.name = "战报";
            BtnList.Add(btnInfo1);
            BtnList.Add(btnInfo2);
        }

        /// <summary>
        /// Reads the retainer's HeroId directly from the buffer, then the reward. The first
        /// matching retainer is marked with status true. The event fires and the reward window
        /// opens whether or not a match was found.
        /// </summary>
        public void GetPrizeOk(ByteBuf buf)
        {
            HeroId heroId              = new HeroId();
            heroId.Decode(buf);
            PrizeProto Proto           = MessageUtils.DeSerialize<PrizeProto>(buf);
            List<CommonItemData> items = CommonUtil.GetPrizeItemData(Proto, false);
            for (int i = 0; i < doormatList.Count; i++)
            {
                if (doormatList[i].heroId.Id == heroId.Id)
                {
                    doormatList[i].status = true;
                    break;
                }
            }
            EventModule.Ins.TriggerEvent(EventId.Conquer_Get_Prize);
            TipsUtils.OpenCommonPrizeWindow(TipsUtils.TipRewardTitleString, items);
        }
        
        /// <summary>
        /// Merges b into a in place and returns a. Each b item adds its counts to the first a item
        /// with the same Id, and that id is recorded. b items whose id was never matched are
        /// appended as the same objects. Example: a {5: 10} and b {5: 3, 7: 2} give a {5: 13, 7:
        /// 2}.
        /// </summary>
        public List<CommonItemData> ComAdd(List<CommonItemData> a,List<CommonItemData> b)
        {
            List<int> conquerRecordProto = new List<int>();
   
            for (int i = 0; i < b.Count; i++)
            {
                for (int j = 0; j < a.Count; j++)
                {
                    if (a[j].Id == b[i].Id)
                    {
                        a[j].IntNum += b[i].IntNum;
                        a[j].LongNum += b[i].LongNum;
                        a[j].BigNum?.Add(b[i].IntNum);
                        conquerRecordProto.Add(b[i].Id);
                        break;
                    }
                }
            }

            foreach (var item in b)
            {
                if (!conquerRecordProto.Contains(item.Id))
                {
                    a.Add(item);
                }
            }

            return a;
        }

        /// <summary>
        /// Removes only the first retainer with the decoded id and fires Conquer_Liberate; an
        /// unknown id changes nothing and fires no event.
        /// </summary>
        public void Liberate(ByteBuf buf)
        {
            HeroId heroId = new HeroId();
            heroId.Decode(buf);
            for (int i = 0; i < doormatList.Count; i++)
            {
                if (doormatList[i].heroId.Id == heroId.Id)
                {
                    doormatList.RemoveAt(i);
                    EventModule.Ins.TriggerEvent(EventId.Conquer_Liberate);
                    return;
                }
            }
        }

        /// <summary>
        /// The node's check is registered with the four events that change retainer or reward
        /// state.
        /// </summary>
        void InitHd()
        {
            var node = HDManager.Ins.AddNode(HDManager.GetHDID(9L),
                HDManager.GetHDID(111L), Check);
            node.RegisterEvent(EventId.Conquer_Get_Doormat);
            node.RegisterEvent(EventId.Conquer_Liberate);
            node.RegisterEvent(EventId.Conquer_Get_Prize);
            node.RegisterEvent(EventId.Conquer_Get_AllData);
        }

        /// <summary>
        /// Returns true when at least one retainer still has status false; an empty list gives
        /// false.
        /// </summary>
        private bool Check()
        {
            if (doormatList == null || doormatList.Count == 0)
            {
                return false;
            }

            foreach (var info in doormatList)
            {
                if (!info.status)
                {
                    return true;
                }
            }

            return false;
        }

        private readonly Dictionary<int, ConquerInfo> InfoDict     = new Dictionary<int, ConquerInfo>();
        private readonly List<ConquerInfo> doormatList     = new List<ConquerInfo>();     //门客
        private readonly List<BtnInfo>     BtnList         = new List<BtnInfo>();         //宗门按钮
        private readonly List<ConquerInfo> recommendList   = new List<ConquerInfo>();     //推荐
        private readonly List<ConquerRecord> RecordAffList = new List<ConquerRecord>();   //攻方战报
        private readonly List<ConquerRecord> RecordDefList = new List<ConquerRecord>();   //防守战报
    }

    /// <summary>
    /// One line of the battle record, built by GetRecordList from a ConquerRecordProto.
    /// </summary>
    public class ConquerRecord
    {
        public HeroId  heroId;
        public bool    IsWin;
        public long    time;
        public string  name;
        public BigInt  hot;
        public int     headId;
        public int     FramId;
        public int     wearId;

        public ConquerRecord(HeroId heroId)
        {
            this.heroId = heroId;
        }
    }

    /// <summary>
    /// Profile of a boss, retainer or recommended target. For retainers, status false is what Check
    /// reports. The prize list decides status in doorMatInit, while hisPrize is only stored.
    /// </summary>
    public class ConquerInfo
    {
        public HeroId             heroId;
        public int                id;
        public string             name;
        public BigInt             hot;
        public int                headId;
        public int                FramId;
        public long               online;
        public bool               status;
        public int                VipLv;
        public int                level;
        public string             guildName;
        public int                titleId;
        public int                WearId;
        public List<CommonItemData> prize;
        public List<CommonItemData> hisPrize;

        public ConquerInfo(HeroId heroId)
        {
            this.heroId = heroId;
        }
    }

    /// <summary>
    /// Static menu entry built by InitBtn and displayed by BtnGroupItem.
    /// </summary>
    public class BtnInfo
    {
        public int    id;
        public string icon;
        public string name;
    }
}
