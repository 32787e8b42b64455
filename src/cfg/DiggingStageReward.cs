/*
 * Parses one stage reward row from JSON: a stage id, two image names, a name, a drop id and a next
 * target value. Each field is checked for its JSON kind and cast, throwing a
 * SerializationException on the first mismatch. There is nothing to resolve or translate, and
 * ToString lists the six fields in declaration order.
 */
namespace cfg
{
public sealed class DiggingStageReward :  Bright.Config.BeanBase 
{
    public DiggingStageReward(SimpleJSON.JSONNode _json)
    {
        // StageID is read first, so a row missing it fails before any image or name field is
        // examined.
        if(!_json["StageID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  StageID = (int)((System.Int32)_json["StageID"]);
        if(!_json["StageBox"].IsString) { throw new Bright.Serialization.SerializationException(); }  StageBox = (string)((System.String)_json["StageBox"]);
        if(!_json["StageName"].IsString) { throw new Bright.Serialization.SerializationException(); }  StageName = (string)((System.String)_json["StageName"]);
        if(!_json["Icon"].IsString) { throw new Bright.Serialization.SerializationException(); }  Icon = (string)((System.String)_json["Icon"]);
        // DropID is stored as a plain int. No lookup against a drop table happens here, which is
        // why Resolve below is empty.
        if(!_json["DropID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  DropID = (int)((System.Int32)_json["DropID"]);
        // NextTarget is kept as given, with no check that it matches any other StageID.
        if(!_json["NextTarget"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  NextTarget = (int)((System.Int32)_json["NextTarget"]);   this.json = _json;
    }

    /// <summary>
    /// Stores the arguments without checks, and json remains null.
    /// </summary>
    public DiggingStageReward(int StageID, string StageBox, string StageName, string Icon, int DropID, int NextTarget ) 
    {
        this.StageID = StageID;
        this.StageBox = StageBox;
        this.StageName = StageName;
        this.Icon = Icon;
        this.DropID = DropID;
        this.NextTarget = NextTarget;
    }

    public static DiggingStageReward DeserializeDiggingStageReward(SimpleJSON.JSONNode _json)
    {
        return new DiggingStageReward(_json);
    }

    /// <summary>
    /// 阶段id
    /// </summary>
    public int StageID { get; private set; }
    /// <summary>
    /// 阶段奖励图
    /// </summary>
    public string StageBox { get; private set; }
    /// <summary>
    /// 阶段奖励名称
    /// </summary>
    public string StageName { get; private set; }
    /// <summary>
    /// 奖励图
    /// </summary>
    public string Icon { get; private set; }
    /// <summary>
    /// drop ID
    /// </summary>
    public int DropID { get; private set; }
    /// <summary>
    /// 下一个目标
    /// </summary>
    public int NextTarget { get; private set; }
   public SimpleJSON.JSONNode json;

    public const int __ID__ = -811591152;
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Empty because DropID and NextTarget are kept as raw numbers rather than resolved to objects.
    /// </summary>
    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        return "{ "
        + "StageID:" + StageID + ","
        + "StageBox:" + StageBox + ","
        + "StageName:" + StageName + ","
        + "Icon:" + Icon + ","
        + "DropID:" + DropID + ","
        + "NextTarget:" + NextTarget + ","
        + "}";
    }
}

}
