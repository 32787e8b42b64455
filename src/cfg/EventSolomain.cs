/*
 * Parses one rank tier row: tier ID and tier value, localized rank name and icon, trophy range and
 * per-match trophy changes, reward values, mute durations, MaxMapId, fish bite timing, and robot
 * opponent lists. The JSON constructor reads eighteen fields in declaration order, checking each
 * JSON type first and throwing SerializationException on the first mismatch, so json is set only
 * when all of them pass. RankText arrives as a key/text pair, and TranslateText swaps the text
 * using the key. No list length or numeric range is enforced, and Resolve leaves every ID list as
 * plain integers.
 */
namespace cfg
{
    /// <summary>
    /// solo生涯配置表
    /// </summary>
    public sealed class EventSolomain : Bright.Config.BeanBase 
    {
        /// <summary>
        /// Source node; assigned only after all eighteen fields parse, and left null by the value
        /// constructor.
        /// </summary>
        public SimpleJSON.JSONNode json;

        public EventSolomain(SimpleJSON.JSONNode _json) 
        {
            // ID and RankTier are read independently; nothing here requires them to match or to be
            // unique.
            if (!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];
            if (!_json["RankTier"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  RankTier = (int)_json["RankTier"];
            // RankText must be an object with string "key" and "text"; the key goes to the
            // get-only RankText_l10n_key and the text becomes the initial RankText.
            if(!_json["RankText"]["key"].IsString) { throw new Bright.Serialization.SerializationException(); } RankText_l10n_key = (string)_json["RankText"]["key"]; if(!_json["RankText"]["text"].IsString) { throw new Bright.Serialization.SerializationException(); } RankText = (string)_json["RankText"]["text"];
            // The TrophyRange block after RankIcon takes any number of integers, so a two-element
            // array such as [0, 99] loads the same way as an empty or longer one.
            if (!_json["RankIcon"].IsString) { throw new Bright.Serialization.SerializationException(); }  RankIcon = (string)_json["RankIcon"];
            { if(!_json["TrophyRange"].IsArray) { throw new Bright.Serialization.SerializationException(); } TrophyRange = new System.Collections.Generic.List<int>(_json["TrophyRange"].Count); foreach(SimpleJSON.JSONNode __e in _json["TrophyRange"].Children) { if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); }  int __v;  __v = (int)__e;  TrophyRange.Add(__v); }   }
            // WinTrophy, LoseTrophy and SettleDeducTrophy are stored exactly as written, so the
            // sign of each is whatever the data holds.
            if (!_json["WinTrophy"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  WinTrophy = (int)_json["WinTrophy"];
            if (!_json["LoseTrophy"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  LoseTrophy = (int)_json["LoseTrophy"];
            if (!_json["SettleDeducTrophy"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  SettleDeducTrophy = (int)_json["SettleDeducTrophy"];
            { if(!_json["MagList"].IsArray) { throw new Bright.Serialization.SerializationException(); } MagList = new System.Collections.Generic.List<int>(_json["MagList"].Count); foreach(SimpleJSON.JSONNode __e in _json["MagList"].Children) { if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); }  int __v;  __v = (int)__e;  MagList.Add(__v); }   }
            // WinReward and SeasonReward are single integers; unlike the list fields they cannot
            // be empty, only missing, which throws.
            if (!_json["WinReward"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  WinReward = (int)_json["WinReward"];
            if (!_json["SeasonReward"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  SeasonReward = (int)_json["SeasonReward"];
            { if(!_json["SlienceTime"].IsArray) { throw new Bright.Serialization.SerializationException(); } SlienceTime = new System.Collections.Generic.List<int>(_json["SlienceTime"].Count); foreach(SimpleJSON.JSONNode __e in _json["SlienceTime"].Children) { if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); }  int __v;  __v = (int)__e;  SlienceTime.Add(__v); }   }
            // The SlienceTime list before MaxMapId has no length check, so its entry count is set
            // by the data alone.
            if (!_json["MaxMapId"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  MaxMapId = (int)_json["MaxMapId"];
            { if(!_json["FishTime"].IsArray) { throw new Bright.Serialization.SerializationException(); } FishTime = new System.Collections.Generic.List<int>(_json["FishTime"].Count); foreach(SimpleJSON.JSONNode __e in _json["FishTime"].Children) { if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); }  int __v;  __v = (int)__e;  FishTime.Add(__v); }   }
            // The FishTime list just read has no ordering check, so [5, 2] loads as given;
            // FishTimeRandomRange is a float and may be fractional, such as 0.5.
            if (!_json["FishTimeRandomRange"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  FishTimeRandomRange = (float)_json["FishTimeRandomRange"];
            // FishLoseProb is a float with no check that it lies between 0 and 1; 1.5 or -0.2
            // loads unchanged.
            if (!_json["FishLoseProb"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  FishLoseProb = (float)_json["FishLoseProb"];
            { if(!_json["RobotAccountList"].IsArray) { throw new Bright.Serialization.SerializationException(); } RobotAccountList = new System.Collections.Generic.List<int>(_json["RobotAccountList"].Count); foreach(SimpleJSON.JSONNode __e in _json["RobotAccountList"].Children) { if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); }  int __v;  __v = (int)__e;  RobotAccountList.Add(__v); }   }
            { if(!_json["RobotTierList"].IsArray) { throw new Bright.Serialization.SerializationException(); } RobotTierList = new System.Collections.Generic.List<int>(_json["RobotTierList"].Count); foreach(SimpleJSON.JSONNode __e in _json["RobotTierList"].Children) { if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); }  int __v;  __v = (int)__e;  RobotTierList.Add(__v); }   }
            // The two robot lists above are parsed independently, so RobotAccountList and
            // RobotTierList may differ in length without error.
            json = _json; 
        }

        /// <summary>
        /// Takes RankText but no key, so RankText_l10n_key stays null for instances built here and
        /// TranslateText then passes a null key.
        /// </summary>
        public EventSolomain(int ID, int RankTier, string RankText, string RankIcon, System.Collections.Generic.List<int> TrophyRange, int WinTrophy, int LoseTrophy, int SettleDeducTrophy, System.Collections.Generic.List<int> MagList, int WinReward, int SeasonReward, System.Collections.Generic.List<int> SlienceTime, int MaxMapId, System.Collections.Generic.List<int> FishTime, float FishTimeRandomRange, float FishLoseProb, System.Collections.Generic.List<int> RobotAccountList, System.Collections.Generic.List<int> RobotTierList ) 
        {
            this.ID = ID;
            this.RankTier = RankTier;
            this.RankText = RankText;
            this.RankIcon = RankIcon;
            this.TrophyRange = TrophyRange;
            this.WinTrophy = WinTrophy;
            this.LoseTrophy = LoseTrophy;
            this.SettleDeducTrophy = SettleDeducTrophy;
            this.MagList = MagList;
            this.WinReward = WinReward;
            this.SeasonReward = SeasonReward;
            this.SlienceTime = SlienceTime;
            this.MaxMapId = MaxMapId;
            this.FishTime = FishTime;
            this.FishTimeRandomRange = FishTimeRandomRange;
            this.FishLoseProb = FishLoseProb;
            this.RobotAccountList = RobotAccountList;
            this.RobotTierList = RobotTierList;
        }

        public static EventSolomain DeserializeEventSolomain(SimpleJSON.JSONNode _json)
        {
            return new cfg.EventSolomain(_json);
        }

        /// <summary>
        /// 段位Id
        /// </summary>
        public int ID { get; private set; }
        /// <summary>
        /// 段位大小 用于结算时比较段位变化
        /// </summary>
        public int RankTier { get; private set; }
        /// <summary>
        /// 段位名字
        /// </summary>
        public string RankText { get; private set; }
        /// <summary>
        /// Get-only, so only a constructor can set it, and only the JSON constructor does.
        /// </summary>
        public string RankText_l10n_key { get; }
        /// <summary>
        /// 段位图标
        /// </summary>
        public string RankIcon { get; private set; }
        /// <summary>
        /// 奖杯数区间
        /// </summary>
        public System.Collections.Generic.List<int> TrophyRange { get; private set; }
        /// <summary>
        /// 赢得的奖杯
        /// </summary>
        public int WinTrophy { get; private set; }
        /// <summary>
        /// 输掉的奖杯
        /// </summary>
        public int LoseTrophy { get; private set; }
        /// <summary>
        /// 结算扣除的奖杯数
        /// </summary>
        public int SettleDeducTrophy { get; private set; }
        /// <summary>
        /// 给玩家随机魔法石列表
        /// </summary>
        public System.Collections.Generic.List<int> MagList { get; private set; }
        /// <summary>
        /// 赢得每局额外奖励
        /// </summary>
        public int WinReward { get; private set; }
        /// <summary>
        /// 赛季奖励
        /// </summary>
        public int SeasonReward { get; private set; }
        /// <summary>
        /// 禁言时长 单位S
        /// </summary>
        public System.Collections.Generic.List<int> SlienceTime { get; private set; }
        /// <summary>
        /// Plain integer with no range check.
        /// </summary>
        public int MaxMapId { get; private set; }
        /// <summary>
        /// TimeFirst&&TimeLast 鱼上钩延迟时间区间
        /// </summary>
        public System.Collections.Generic.List<int> FishTime { get; private set; }
        /// <summary>
        /// 鱼上钩随机时间范围差值±FishTimeRandomRange
        /// </summary>
        public float FishTimeRandomRange { get; private set; }
        /// <summary>
        /// 鱼失败概率
        /// </summary>
        public float FishLoseProb { get; private set; }
        /// <summary>
        /// SoloRobot.id
        /// </summary>
        public System.Collections.Generic.List<int> RobotAccountList { get; private set; }
        /// <summary>
        /// 段位列表
        /// </summary>
        public System.Collections.Generic.List<int> RobotTierList { get; private set; }
        public const int __ID__ = 376324018;
        public override int GetTypeId() => __ID__;

        /// <summary>
        /// Empty, so integer fields such as RobotAccountList keep their raw values and nothing is
        /// looked up in _tables.
        /// </summary>
        public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
        {
        }

        public void TranslateText(System.Func<string, string, string> translator)
        {
            // translator receives the key and the current RankText, and whatever it returns
            // becomes the new RankText, so a second call sees the already translated text as its
            // second argument.
            RankText = translator(RankText_l10n_key, RankText);
        }

        public override string ToString()
        {
            // Builds "{ ID:...,RankTier:...,...,RobotTierList:...,}" in declaration order with a
            // trailing comma; RankText shows the translated text once TranslateText has run.
            return "{ "
            + "ID:" + ID + ","
            + "RankTier:" + RankTier + ","
            + "RankText:" + RankText + ","
            + "RankIcon:" + RankIcon + ","
            + "TrophyRange:" + Bright.Common.StringUtil.CollectionToString(TrophyRange) + ","
            + "WinTrophy:" + WinTrophy + ","
            + "LoseTrophy:" + LoseTrophy + ","
            + "SettleDeducTrophy:" + SettleDeducTrophy + ","
            + "MagList:" + Bright.Common.StringUtil.CollectionToString(MagList) + ","
            + "WinReward:" + WinReward + ","
            + "SeasonReward:" + SeasonReward + ","
            + "SlienceTime:" + Bright.Common.StringUtil.CollectionToString(SlienceTime) + ","
            + "MaxMapId:" + MaxMapId + ","
            + "FishTime:" + Bright.Common.StringUtil.CollectionToString(FishTime) + ","
            + "FishTimeRandomRange:" + FishTimeRandomRange + ","
            + "FishLoseProb:" + FishLoseProb + ","
            + "RobotAccountList:" + Bright.Common.StringUtil.CollectionToString(RobotAccountList) + ","
            + "RobotTierList:" + Bright.Common.StringUtil.CollectionToString(RobotTierList) + ","
            + "}";
        }
    }
}
