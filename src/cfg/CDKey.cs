/*
 * Describes one key group: an integer group id, start and end times kept as raw strings, a user
 * lifetime number, a list of channel ids and a drop id. The JSON constructor reads these in
 * declaration order and throws SerializationException at the first field of the wrong JSON type.
 * The value constructor assigns them without checks.
 */
namespace cfg
{
public sealed class CDKey :  Bright.Config.BeanBase 
{
    public CDKey(SimpleJSON.JSONNode _json)  
    {
        if(!_json["GroupID"].IsNumber) { throw new  Bright.Serialization.SerializationException();  }  GroupID = (int)_json["GroupID"];
        // StartTime and EndTime are only checked to be JSON strings; their text is not parsed or
        // compared here, so an end earlier than the start is accepted.
        if(!_json["StartTime"].IsString) { throw new  Bright.Serialization.SerializationException();  }  StartTime = (string)_json["StartTime"];
        if(!_json["EndTime"].IsString) { throw new  Bright.Serialization.SerializationException();  }  EndTime = (string)_json["EndTime"];
        if(!_json["UserLifeTime"].IsNumber) { throw new  Bright.Serialization.SerializationException();  }  UserLifeTime = (int)_json["UserLifeTime"];
        { if(!_json["ChannelList"].IsArray) { throw new  Bright.Serialization.SerializationException(); } var __json0 = _json["ChannelList"].AsArray; ChannelList = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0) { int __v0;  if(!__e0.IsNumber) { throw new  Bright.Serialization.SerializationException(); }  __v0 = (int)__e0; ChannelList.Add(__v0); }   }
        // ChannelList, read just above, must be an array of numbers; an empty array gives an empty
        // list, and any non-number element throws.
        if(!_json["DropID"].IsNumber) { throw new  Bright.Serialization.SerializationException();  }  DropID = (int)_json["DropID"];
        json = _json;
    }

    public CDKey(int GroupID, string StartTime, string EndTime, int UserLifeTime, System.Collections.Generic.List<int> ChannelList, int DropID ) 
    {
        this.GroupID = GroupID;
        this.StartTime = StartTime;
        this.EndTime = EndTime;
        this.UserLifeTime = UserLifeTime;
        // The list is stored by reference, not copied.
        this.ChannelList = ChannelList;
        this.DropID = DropID;
    }

    public static CDKey DeserializeCDKey(SimpleJSON.JSONNode _json)
    {
        return new cfg.CDKey(_json);
    }

    public int GroupID { get; private set; }
    public string StartTime { get; private set; }
    public string EndTime { get; private set; }
    public int UserLifeTime { get; private set; }
    public System.Collections.Generic.List<int> ChannelList { get; private set; }
    public int DropID { get; private set; }
    public SimpleJSON.JSONNode json; 
    public const int __ID__ = 63977022;
    public override int GetTypeId() => __ID__;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    /// <summary>
    /// Strings are concatenated as they are, so a null StartTime from the value constructor prints
    /// as nothing: "StartTime:,".
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "GroupID:" + GroupID + ","
        + "StartTime:" + StartTime + ","
        + "EndTime:" + EndTime + ","
        + "UserLifeTime:" + UserLifeTime + ","
        + "ChannelList:" + Bright.Common.StringUtil.CollectionToString(ChannelList) + ","
        + "DropID:" + DropID + ","
        + "}";
    }
}
}
