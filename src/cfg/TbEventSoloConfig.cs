/*
 * Wraps a one-row table of EventSoloConfig and exposes its seven fields as properties; the
 * constructor requires the JSON to be an array with exactly one element.
 */
namespace cfg
{

/// <summary>
/// solo赛 奖杯赛活动配置
/// </summary>
public sealed partial class TbEventSoloConfig
{
    private readonly EventSoloConfig _data;

    public TbEventSoloConfig(SimpleJSON.JSONNode _json)
    {
        // A non-array node throws SerializationException without a message, while a wrong row
        // count throws one with a message.
        if (!_json.IsArray)
        {
            throw new Bright.Serialization.SerializationException();
        }

        if (_json.Count != 1)
        {
            throw new Bright.Serialization.SerializationException("table mode=one, but size != 1");
        }

        _data = EventSoloConfig.DeserializeEventSoloConfig(_json[0]);
    }

    /// <summary>
    /// Values come straight from the stored row; this class adds no defaults or checks.
    /// </summary>
    public int EventTime => _data.EventTime;
    public System.Collections.Generic.List<int> MatchTime => _data.MatchTime;
    public int InitTrophy => _data.InitTrophy;
    public int MinTrophy => _data.MinTrophy;
    public int ClaimRewardMatchCount => _data.ClaimRewardMatchCount;
    public int SettlementTime => _data.SettlementTime;
    public System.Collections.Generic.List<int> BigFishFireTimeCd => _data.BigFishFireTimeCd;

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
