/*
 * Holds the numeric settings of one fish jump, read field by field from a JSON object or passed in
 * directly. Four fields are ints and four are floats. The JSON constructor checks each field
 * before casting it, and DeserializeFishJump only wraps that constructor. Resolve and
 * TranslateText have nothing to do, since every field is a plain number.
 */
namespace cfg
{
public sealed class FishJump :  Bright.Config.BeanBase 
{
    public FishJump(SimpleJSON.JSONNode _json) 
    {
        // Fields are checked in declaration order, from Type through JumpDistance. The first one
        // that is absent or not numeric throws SerializationException, and the fields after it are
        // never read.
        if(!_json["Type"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Type = (int)_json["Type"];
        if(!_json["Weight"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Weight = (int)_json["Weight"];
        if(!_json["SkillIndex"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  SkillIndex = (int)_json["SkillIndex"];
        if(!_json["AnimatorState"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  AnimatorState = (int)_json["AnimatorState"];
        // The float fields accept any JSON number, including whole numbers such as 2, which become
        // 2f.
        if(!_json["FxJumpOutDelay"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  FxJumpOutDelay = (float)_json["FxJumpOutDelay"];
        if(!_json["FxJumpIntoDelay"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  FxJumpIntoDelay = (float)_json["FxJumpIntoDelay"];
        if(!_json["JumpEndTime"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  JumpEndTime = (float)_json["JumpEndTime"];
        if(!_json["JumpDistance"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  JumpDistance = (float)_json["JumpDistance"];
        // The source node stays reachable through json after parsing. The positional constructor
        // leaves json null.
        json = _json;
    }

    /// <summary>
    /// Assigns the values without any of the JSON path's checks, so a negative weight or delay is
    /// stored unchanged.
    /// </summary>
    public FishJump(int Type, int Weight, int SkillIndex, int AnimatorState, float FxJumpOutDelay, float FxJumpIntoDelay, float JumpEndTime, float JumpDistance ) 
    {
        this.Type = Type;
        this.Weight = Weight;
        this.SkillIndex = SkillIndex;
        this.AnimatorState = AnimatorState;
        this.FxJumpOutDelay = FxJumpOutDelay;
        this.FxJumpIntoDelay = FxJumpIntoDelay;
        this.JumpEndTime = JumpEndTime;
        this.JumpDistance = JumpDistance;
    }

    public static FishJump DeserializeFishJump(SimpleJSON.JSONNode _json)
    {
        return new cfg.FishJump(_json);
    }

    /// <summary>
    /// 跳跃类型
    /// </summary>
    public int Type { get; private set; }
    /// <summary>
    /// 权重
    /// </summary>
    public int Weight { get; private set; }
    /// <summary>
    /// 对应骨骼动画索引
    /// </summary>
    public int SkillIndex { get; private set; }
    /// <summary>
    /// 动画状态
    /// </summary>
    public int AnimatorState { get; private set; }
    /// <summary>
    /// 跳跃特效出现时间
    /// </summary>
    public float FxJumpOutDelay { get; private set; }
    /// <summary>
    /// 跳跃特效消失时间
    /// </summary>
    public float FxJumpIntoDelay { get; private set; }
    /// <summary>
    /// 跳跃鱼的表现时间
    /// </summary>
    public float JumpEndTime { get; private set; }
    /// <summary>
    /// 跳跃动画的会在水面投射下的水影，这是水影的范围
    /// </summary>
    public float JumpDistance { get; private set; }
    /// <summary>
    /// Fixed type identifier that GetTypeId returns for every instance.
    /// </summary>
    public const int __ID__ = -468003130;
    public override int GetTypeId() => __ID__;

    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public  void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // Produces text such as { Type:1,Weight:10,...,JumpDistance:2.5,} with a trailing comma
        // before the closing brace. Floats are formatted with the current culture.
        return "{ "
        + "Type:" + Type + ","
        + "Weight:" + Weight + ","
        + "SkillIndex:" + SkillIndex + ","
        + "AnimatorState:" + AnimatorState + ","
        + "FxJumpOutDelay:" + FxJumpOutDelay + ","
        + "FxJumpIntoDelay:" + FxJumpIntoDelay + ","
        + "JumpEndTime:" + JumpEndTime + ","
        + "JumpDistance:" + JumpDistance + ","
        + "}";
    }

    public SimpleJSON.JSONNode json;
}
}
