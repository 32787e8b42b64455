/*
 * Holds the single EventScratchConfig row of a one-row table and forwards its two float fields,
 * plus Resolve and TranslateText, to it.
 */
namespace cfg
{

/// <summary>
/// 刮刮卡配置表
/// </summary>
public sealed partial class TbEventScratchConfig
{
    private readonly EventScratchConfig _data;

    public TbEventScratchConfig(SimpleJSON.JSONNode _json)
    {
        if (!_json.IsArray)
        {
            throw new Bright.Serialization.SerializationException();
        }

        // Rejects 0 or 2+ rows, so only an array with exactly one element is deserialized.
        if (_json.Count != 1)
        {
            throw new Bright.Serialization.SerializationException("table mode=one, but size != 1");
        }

        _data = EventScratchConfig.DeserializeEventScratchConfig(_json[0]);
    }

    /// <summary>
    /// Read through from the stored row on every access.
    /// </summary>
    public float CoreScratchPercent => _data.CoreScratchPercent;
    public float TotalScratchPercent => _data.TotalScratchPercent;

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
