/*
 * Reads one tier row for a match mode from a SimpleJSON node: seven scalar integers, a resource
 * string and seven integer lists. Fields are checked and converted strictly in declaration order.
 * Any value of the wrong JSON type, including a single non-number inside a list, throws
 * SerializationException, so no partly filled object is returned. The value constructor takes all
 * fifteen values in the same order, stores lists by reference and leaves json null. ToString
 * prints every field, with lists formatted by Bright's CollectionToString.
 */
namespace cfg
{
public sealed class ChallengeMatchMain :  Bright.Config.BeanBase 
{
    public ChallengeMatchMain(SimpleJSON.JSONNode _json)  
    {
        // Each scalar read follows the same pattern: the IsNumber test rejects strings, arrays,
        // objects and JSON null, and only then is the node converted to int.
        if(!_json["ID"].IsNumber) { throw new  Bright.Serialization.SerializationException();  }  ID = (int)_json["ID"];
        if(!_json["RankTier"].IsNumber) { throw new  Bright.Serialization.SerializationException();  }  RankTier = (int)_json["RankTier"];
        if(!_json["Level"].IsNumber) { throw new  Bright.Serialization.SerializationException();  }  Level = (int)_json["Level"];
        // EliminateScore, read on the next line, may have any length, zero included; nothing here
        // relates its length to RobotNumber.
        if(!_json["RobotNumber"].IsNumber) { throw new  Bright.Serialization.SerializationException();  }  RobotNumber = (int)_json["RobotNumber"];
        { if(!_json["EliminateScore"].IsArray) { throw new  Bright.Serialization.SerializationException(); } var __json0 = _json["EliminateScore"].AsArray; EliminateScore = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0) { int __v0;  if(!__e0.IsNumber) { throw new  Bright.Serialization.SerializationException(); }  __v0 = (int)__e0; EliminateScore.Add(__v0); }   }
        if(!_json["EliminateReward"].IsNumber) { throw new  Bright.Serialization.SerializationException();  }  EliminateReward = (int)_json["EliminateReward"];
        // Both reward values are stored as plain ints; this class does not look them up or check
        // that they exist anywhere.
        if(!_json["WinnerReward"].IsNumber) { throw new  Bright.Serialization.SerializationException();  }  WinnerReward = (int)_json["WinnerReward"];
        // WinnerRewardResource must be a JSON string; its content is not checked, so an empty
        // string is accepted.
        if(!_json["WinnerRewardResource"].IsString) { throw new  Bright.Serialization.SerializationException();  }  WinnerRewardResource = (string)_json["WinnerRewardResource"];
        { if(!_json["FinalPlayer"].IsArray) { throw new  Bright.Serialization.SerializationException(); } var __json0 = _json["FinalPlayer"].AsArray; FinalPlayer = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0) { int __v0;  if(!__e0.IsNumber) { throw new  Bright.Serialization.SerializationException(); }  __v0 = (int)__e0; FinalPlayer.Add(__v0); }   }
        { if(!_json["FinalWeight"].IsArray) { throw new  Bright.Serialization.SerializationException(); } var __json0 = _json["FinalWeight"].AsArray; FinalWeight = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0) { int __v0;  if(!__e0.IsNumber) { throw new  Bright.Serialization.SerializationException(); }  __v0 = (int)__e0; FinalWeight.Add(__v0); }   }
        { if(!_json["FinalReward"].IsArray) { throw new  Bright.Serialization.SerializationException(); } var __json0 = _json["FinalReward"].AsArray; FinalReward = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0) { int __v0;  if(!__e0.IsNumber) { throw new  Bright.Serialization.SerializationException(); }  __v0 = (int)__e0; FinalReward.Add(__v0); }   }
        { if(!_json["RobotAccountList"].IsArray) { throw new  Bright.Serialization.SerializationException(); } var __json0 = _json["RobotAccountList"].AsArray; RobotAccountList = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0) { int __v0;  if(!__e0.IsNumber) { throw new  Bright.Serialization.SerializationException(); }  __v0 = (int)__e0; RobotAccountList.Add(__v0); }   }
        // FinalPlayer, FinalWeight and FinalReward, read just above, are three separate lists; the
        // constructor does not require them to have equal length, so pairing them by index is not
        // checked here.
        if(!_json["RankPoint"].IsNumber) { throw new  Bright.Serialization.SerializationException();  }  RankPoint = (int)_json["RankPoint"];
        { if(!_json["StageNumber"].IsArray) { throw new  Bright.Serialization.SerializationException(); } var __json0 = _json["StageNumber"].AsArray; StageNumber = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0) { int __v0;  if(!__e0.IsNumber) { throw new  Bright.Serialization.SerializationException(); }  __v0 = (int)__e0; StageNumber.Add(__v0); }   }
        { if(!_json["StagePoints"].IsArray) { throw new  Bright.Serialization.SerializationException(); } var __json0 = _json["StagePoints"].AsArray; StagePoints = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0) { int __v0;  if(!__e0.IsNumber) { throw new  Bright.Serialization.SerializationException(); }  __v0 = (int)__e0; StagePoints.Add(__v0); }   }
        // StageNumber and StagePoints are likewise parsed independently, with no check of their
        // lengths against each other. Storing the node last means it is set only after every one
        // of the fifteen fields has converted.
        json = _json;
    }

    /// <summary>
    /// Arguments are assigned without validation; the seven list arguments are kept as the caller's
    /// own instances, so the caller and this object share them.
    /// </summary>
    public ChallengeMatchMain(int ID, int RankTier, int Level, int RobotNumber, System.Collections.Generic.List<int> EliminateScore, int EliminateReward, int WinnerReward, string WinnerRewardResource, System.Collections.Generic.List<int> FinalPlayer, System.Collections.Generic.List<int> FinalWeight, System.Collections.Generic.List<int> FinalReward, System.Collections.Generic.List<int> RobotAccountList, int RankPoint, System.Collections.Generic.List<int> StageNumber, System.Collections.Generic.List<int> StagePoints ) 
    {
        this.ID = ID;
        this.RankTier = RankTier;
        this.Level = Level;
        this.RobotNumber = RobotNumber;
        // For example, passing a list and then adding to it makes the new element appear in
        // EliminateScore as well.
        this.EliminateScore = EliminateScore;
        this.EliminateReward = EliminateReward;
        this.WinnerReward = WinnerReward;
        this.WinnerRewardResource = WinnerRewardResource;
        this.FinalPlayer = FinalPlayer;
        this.FinalWeight = FinalWeight;
        this.FinalReward = FinalReward;
        this.RobotAccountList = RobotAccountList;
        // RankPoint sits between list arguments but is a single int. Positional calls must keep
        // the declared order of fifteen parameters, because several neighbours share a type and
        // swapping them would not be caught by the compiler.
        this.RankPoint = RankPoint;
        this.StageNumber = StageNumber;
        this.StagePoints = StagePoints;
    }

    /// <summary>
    /// Forwards to the JSON constructor, so it throws the same SerializationException on bad input
    /// and never returns null.
    /// </summary>
    public static ChallengeMatchMain DeserializeChallengeMatchMain(SimpleJSON.JSONNode _json)
    {
        return new cfg.ChallengeMatchMain(_json);
    }

    /// <summary>
    /// 段位
    /// </summary>
    public int ID { get; private set; }
    /// <summary>
    /// 匹配玩家段位
    /// </summary>
    public int RankTier { get; private set; }
    /// <summary>
    /// 匹配玩家等级
    /// </summary>
    public int Level { get; private set; }
    /// <summary>
    /// 机器人数量
    /// </summary>
    public int RobotNumber { get; private set; }
    /// <summary>
    /// 海选分数
    /// </summary>
    public System.Collections.Generic.List<int> EliminateScore { get; private set; }
    /// <summary>
    /// 海选奖励道具
    /// </summary>
    public int EliminateReward { get; private set; }
    /// <summary>
    /// 冠军奖励道具
    /// </summary>
    public int WinnerReward { get; private set; }
    /// <summary>
    /// 冠军开镖动画资源
    /// </summary>
    public string WinnerRewardResource { get; private set; }
    /// <summary>
    /// 玩家ID列表
    /// </summary>
    public System.Collections.Generic.List<int> FinalPlayer { get; private set; }
    /// <summary>
    /// 玩家出场顺序权重列表
    /// </summary>
    public System.Collections.Generic.List<int> FinalWeight { get; private set; }
    /// <summary>
    /// 玩家开镖后的道具奖励
    /// </summary>
    public System.Collections.Generic.List<int> FinalReward { get; private set; }
    /// <summary>
    /// 跳转机器人账号列表池
    /// </summary>
    public System.Collections.Generic.List<int> RobotAccountList { get; private set; }
    /// <summary>
    /// 每局积分竞技场获得积分
    /// </summary>
    public int RankPoint { get; private set; }
    /// <summary>
    /// 触发奖励关卡
    /// </summary>
    public System.Collections.Generic.List<int> StageNumber { get; private set; }
    /// <summary>
    /// 道具掉落
    /// </summary>
    public System.Collections.Generic.List<int> StagePoints { get; private set; }
    public SimpleJSON.JSONNode json; 
    public const int __ID__ = 782469147;
    /// <summary>
    /// The constant belongs to the class, so all instances report the same id whatever their data.
    /// </summary>
    public override int GetTypeId() => __ID__;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    /// <summary>
    /// Builds one line in declaration order, each field followed by a comma, the last one too,
    /// before the closing brace; strings such as WinnerRewardResource are inserted without quotes.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "ID:" + ID + ","
        + "RankTier:" + RankTier + ","
        + "Level:" + Level + ","
        + "RobotNumber:" + RobotNumber + ","
        + "EliminateScore:" + Bright.Common.StringUtil.CollectionToString(EliminateScore) + ","
        + "EliminateReward:" + EliminateReward + ","
        + "WinnerReward:" + WinnerReward + ","
        + "WinnerRewardResource:" + WinnerRewardResource + ","
        + "FinalPlayer:" + Bright.Common.StringUtil.CollectionToString(FinalPlayer) + ","
        + "FinalWeight:" + Bright.Common.StringUtil.CollectionToString(FinalWeight) + ","
        + "FinalReward:" + Bright.Common.StringUtil.CollectionToString(FinalReward) + ","
        + "RobotAccountList:" + Bright.Common.StringUtil.CollectionToString(RobotAccountList) + ","
        + "RankPoint:" + RankPoint + ","
        + "StageNumber:" + Bright.Common.StringUtil.CollectionToString(StageNumber) + ","
        + "StagePoints:" + Bright.Common.StringUtil.CollectionToString(StagePoints) + ","
        + "}";
    }
}
}
