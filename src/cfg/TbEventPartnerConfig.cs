/*
 * Wraps a table that must hold exactly one EventPartnerConfig row and exposes that row's fields as
 * read-only properties, so callers read settings without indexing. The constructor checks the JSON
 * shape before deserializing, and Resolve and TranslateText simply forward to the single row.
 */
namespace cfg
{

/// <summary>
/// 舰队事件设置
/// </summary>
public sealed partial class TbEventPartnerConfig
{
    private readonly EventPartnerConfig _data;

    public TbEventPartnerConfig(SimpleJSON.JSONNode _json)
    {
        // A JSON object or scalar is rejected here, before the row count is looked at.
        if (!_json.IsArray)
        {
            throw new Bright.Serialization.SerializationException();
        }

        // An empty array and an array with two or more rows both fail here: a Count of 0 or 2
        // throws, and only a Count of 1 reaches the deserialize step.
        if (_json.Count != 1)
        {
            throw new Bright.Serialization.SerializationException("table mode=one, but size != 1");
        }

        _data = EventPartnerConfig.DeserializeEventPartnerConfig(_json[0]);
    }

    /// <summary>
    /// Each property reads through to the stored row at call time; nothing is cached in this class.
    /// </summary>
    public float RobotAcceptProb => _data.RobotAcceptProb;
    public System.Collections.Generic.List<int> RobotAcceptTime => _data.RobotAcceptTime;
    public System.Collections.Generic.List<int> RobotAgreeTime => _data.RobotAgreeTime;
    public int RobotPointsMultiple => _data.RobotPointsMultiple;
    public int MatchAgreeTime => _data.MatchAgreeTime;
    public System.Collections.Generic.List<int> FriendRecommendParam1 => _data.FriendRecommendParam1;
    public System.Collections.Generic.List<int> FriendRecommendParam2 => _data.FriendRecommendParam2;
    public int FriendRecommendListRefreshTime => _data.FriendRecommendListRefreshTime;
    public int RobotRecommendTriggerCount => _data.RobotRecommendTriggerCount;
    public float RobotRecommendCount => _data.RobotRecommendCount;
    public System.Collections.Generic.List<int> RobotDailyActiveTimeWindow => _data.RobotDailyActiveTimeWindow;
    public System.Collections.Generic.List<int> RobotSingleAddPointsTimeWindow => _data.RobotSingleAddPointsTimeWindow;
    public System.Collections.Generic.List<int> RobotSingleAddPointsOperations => _data.RobotSingleAddPointsOperations;
    public int RobotMaxActivationCountPer24h => _data.RobotMaxActivationCountPer24h;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
        _data.Resolve(_tables);
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
        _data.TranslateText(translator);
    }
}
}
