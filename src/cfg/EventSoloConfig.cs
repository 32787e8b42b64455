/*
 * Holds the solo event's settings read from one JSON object: event and settlement durations in
 * seconds, per-match durations, starting and minimum trophy counts, the match count for claiming
 * rewards, and big-fish timing values. The JSON constructor checks each field's JSON type before
 * converting it and throws SerializationException on the first mismatch, so an instance it returns
 * has every field set. The static Deserialize method only wraps that constructor, while the value
 * constructor builds an instance directly and leaves json null. Resolve and TranslateText are
 * empty because no field is a nested bean or a localized text.
 */
namespace cfg
{
    /// <summary>
    /// 事件配置表 solo
    /// </summary>
    public sealed class EventSoloConfig : Bright.Config.BeanBase 
    {
        /// <summary>
        /// Source node the instance was parsed from; it is assigned as the last step of the JSON
        /// constructor, after every check has passed.
        /// </summary>
        public SimpleJSON.JSONNode json;

        public EventSoloConfig(SimpleJSON.JSONNode _json) 
        {
            // Each check runs before its cast, so a missing or wrongly typed field throws instead
            // of becoming a default. The MatchTime block that follows does the same per element:
            // [60, 90] allocates a list of capacity 2 and adds 60 then 90, while [60, "x"] throws
            // on the second element and no object is returned.
            if (!_json["EventTime"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  EventTime = (int)_json["EventTime"];
            { if(!_json["MatchTime"].IsArray) { throw new Bright.Serialization.SerializationException(); } MatchTime = new System.Collections.Generic.List<int>(_json["MatchTime"].Count); foreach(SimpleJSON.JSONNode __e in _json["MatchTime"].Children) { if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); }  int __v;  __v = (int)__e;  MatchTime.Add(__v); }   }
            if (!_json["InitTrophy"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  InitTrophy = (int)_json["InitTrophy"];
            if (!_json["MinTrophy"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  MinTrophy = (int)_json["MinTrophy"];
            if (!_json["ClaimRewardMatchCount"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ClaimRewardMatchCount = (int)_json["ClaimRewardMatchCount"];
            if (!_json["SettlementTime"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  SettlementTime = (int)_json["SettlementTime"];
            { if(!_json["BigFishFireTimeCd"].IsArray) { throw new Bright.Serialization.SerializationException(); } BigFishFireTimeCd = new System.Collections.Generic.List<int>(_json["BigFishFireTimeCd"].Count); foreach(SimpleJSON.JSONNode __e in _json["BigFishFireTimeCd"].Children) { if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); }  int __v;  __v = (int)__e;  BigFishFireTimeCd.Add(__v); }   }
            json = _json; 
        }

        /// <summary>
        /// Stores the given lists by reference without checks, so null lists or later changes by
        /// the caller show through the properties.
        /// </summary>
        public EventSoloConfig(int EventTime, System.Collections.Generic.List<int> MatchTime, int InitTrophy, int MinTrophy, int ClaimRewardMatchCount, int SettlementTime, System.Collections.Generic.List<int> BigFishFireTimeCd ) 
        {
            this.EventTime = EventTime;
            this.MatchTime = MatchTime;
            this.InitTrophy = InitTrophy;
            this.MinTrophy = MinTrophy;
            this.ClaimRewardMatchCount = ClaimRewardMatchCount;
            this.SettlementTime = SettlementTime;
            this.BigFishFireTimeCd = BigFishFireTimeCd;
        }

        public static EventSoloConfig DeserializeEventSoloConfig(SimpleJSON.JSONNode _json)
        {
            return new cfg.EventSoloConfig(_json);
        }

        /// <summary>
        /// 活动时间(秒)
        /// </summary>
        public int EventTime { get; private set; }
        /// <summary>
        /// 每局时间(秒)
        /// </summary>
        public System.Collections.Generic.List<int> MatchTime { get; private set; }
        /// <summary>
        /// 初始奖杯数
        /// </summary>
        public int InitTrophy { get; private set; }
        /// <summary>
        /// 最低奖杯数
        /// </summary>
        public int MinTrophy { get; private set; }
        /// <summary>
        /// 领取奖励对局次数
        /// </summary>
        public int ClaimRewardMatchCount { get; private set; }
        /// <summary>
        /// 结算延迟(秒)
        /// </summary>
        public int SettlementTime { get; private set; }
        /// <summary>
        /// 大鱼上钩和开炮间隔时间
        /// </summary>
        public System.Collections.Generic.List<int> BigFishFireTimeCd { get; private set; }
        public const int __ID__ = -319221989;
        public override int GetTypeId() => __ID__;

        public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
        {
        }

        public void TranslateText(System.Func<string, string, string> translator)
        {
        }

        public override string ToString()
        {
            // Produces "{ Field:value,...,}" with a comma after the last field too; both lists are
            // rendered through CollectionToString.
            return "{ "
            + "EventTime:" + EventTime + ","
            + "MatchTime:" + Bright.Common.StringUtil.CollectionToString(MatchTime) + ","
            + "InitTrophy:" + InitTrophy + ","
            + "MinTrophy:" + MinTrophy + ","
            + "ClaimRewardMatchCount:" + ClaimRewardMatchCount + ","
            + "SettlementTime:" + SettlementTime + ","
            + "BigFishFireTimeCd:" + Bright.Common.StringUtil.CollectionToString(BigFishFireTimeCd) + ","
            + "}";
        }
    }
}
