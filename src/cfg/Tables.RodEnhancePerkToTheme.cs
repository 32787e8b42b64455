/*
 * Loads configuration tables. Each class turns a JSON array of rows into typed records and keeps
 * the same record objects twice: in a list, in the order the rows are enumerated, and in a
 * dictionary keyed by one field of the record. The constructor deserializes each row through the
 * record type's static Deserialize method. Resolve then hands every record one shared dictionary
 * of tables, and TranslateText hands every record a translator that takes two strings and returns
 * one; each record type decides what those passes change. GetOrDefault returns null for a missing
 * key, while Get and the indexer throw KeyNotFoundException. TbRodOperatingStats instead holds
 * exactly one record and forwards its float-list fields.
 */
using System.Collections.Generic;
using Bright.Serialization;
using SimpleJSON;

namespace cfg
{
/// <summary>
/// Table of RodEnhancePerk rows keyed by ID. The list and the map hold the same record instances,
/// so a record reached through either collection is the same object.
/// </summary>
public sealed class TbRodEnhancePerk
{
    /// <summary>
    /// Index from ID to record, filled by the constructor. It is never rebuilt later, so it
    /// reflects the rows present at load time.
    /// </summary>
    private readonly System.Collections.Generic.Dictionary<int, RodEnhancePerk> _dataMap;
    /// <summary>
    /// Rows in the order JSON Children yields them. Resolve and TranslateText walk this list, so
    /// each record is visited once per pass.
    /// </summary>
    private readonly System.Collections.Generic.List<RodEnhancePerk> _dataList;

    public TbRodEnhancePerk(JSONNode _json)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, RodEnhancePerk>();
        _dataList = new System.Collections.Generic.List<RodEnhancePerk>();
        
        // An empty JSON array yields no children, so both collections stay empty and construction
        // still succeeds.
        foreach(JSONNode _row in _json.Children)
        {
            var _v = RodEnhancePerk.DeserializeRodEnhancePerk(_row);
            // The row is appended to the list before the map Add. If Add throws on a repeated ID,
            // the constructor fails with ArgumentException and no table object is produced, so the
            // half-filled list never escapes.
            _dataList.Add(_v);
            _dataMap.Add(_v.ID, _v);
        }
    }

    /// <summary>
    /// Returns the live internal dictionary, not a copy. Adding or removing entries through it does
    /// not touch DataList, so the two views can stop matching.
    /// </summary>
    public System.Collections.Generic.Dictionary<int, RodEnhancePerk> DataMap => _dataMap;
    public System.Collections.Generic.List<RodEnhancePerk> DataList => _dataList;

    /// <summary>
    /// For a missing key, for example 999 when no row has that ID, this returns null instead of
    /// throwing, so callers must check for null.
    /// </summary>
    public RodEnhancePerk GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    /// <summary>
    /// Throws KeyNotFoundException when the ID is absent. The indexer below behaves the same way.
    /// </summary>
    public RodEnhancePerk Get(int key) => _dataMap[key];
    public RodEnhancePerk this[int key] => _dataMap[key];

    /// <summary>
    /// Iterates the list rather than the map, so records are resolved in row order and none is
    /// visited twice.
    /// </summary>
    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
        foreach(var v in _dataList)
        {
            v.Resolve(_tables);
        }
    }

    /// <summary>
    /// Each record's TranslateText decides which of its strings go through the translator and what
    /// the two string arguments are.
    /// </summary>
    public void TranslateText(System.Func<string, string, string> translator)
    {
        foreach(var v in _dataList)
        {
            v.TranslateText(translator);
        }
    }
}

/// <summary>
/// Table keyed by Quality rather than by a row ID, so at most one exchange row can exist per
/// quality value.
/// </summary>
public sealed class TbRodFragmentExchange
{
    private readonly System.Collections.Generic.Dictionary<int, RodFragmentExchange> _dataMap;
    private readonly System.Collections.Generic.List<RodFragmentExchange> _dataList;

    public TbRodFragmentExchange(JSONNode _json)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, RodFragmentExchange>();
        _dataList = new System.Collections.Generic.List<RodFragmentExchange>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = RodFragmentExchange.DeserializeRodFragmentExchange(_row);
            _dataList.Add(_v);
            // A second row with the same Quality makes Add throw and aborts the whole table. For
            // example, rows with Quality 1, 2 and 3 give keys 1, 2 and 3, and GetOrDefault(4) then
            // returns null.
            _dataMap.Add(_v.Quality, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, RodFragmentExchange> DataMap => _dataMap;
    public System.Collections.Generic.List<RodFragmentExchange> DataList => _dataList;

    /// <summary>
    /// The key passed here is a quality value, matched against RodFragmentExchange.Quality.
    /// </summary>
    public RodFragmentExchange GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public RodFragmentExchange Get(int key) => _dataMap[key];
    public RodFragmentExchange this[int key] => _dataMap[key];

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
        foreach(var v in _dataList)
        {
            v.Resolve(_tables);
        }
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
        foreach(var v in _dataList)
        {
            v.TranslateText(translator);
        }
    }
}

/// <summary>
/// Table of RodLevelup rows keyed by ID, built and queried the same way as the other ID-keyed
/// tables here.
/// </summary>
public sealed class TbRodLevelup
{
    private readonly System.Collections.Generic.Dictionary<int, RodLevelup> _dataMap;
    private readonly System.Collections.Generic.List<RodLevelup> _dataList;

    public TbRodLevelup(JSONNode _json)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, RodLevelup>();
        _dataList = new System.Collections.Generic.List<RodLevelup>();
        
        foreach(JSONNode _row in _json.Children)
        {
            // Any exception thrown by RodLevelup.DeserializeRodLevelup for one row stops
            // construction of the whole table; rows are not skipped.
            var _v = RodLevelup.DeserializeRodLevelup(_row);
            _dataList.Add(_v);
            _dataMap.Add(_v.ID, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, RodLevelup> DataMap => _dataMap;
    public System.Collections.Generic.List<RodLevelup> DataList => _dataList;

    /// <summary>
    /// Returns null for an unknown ID, whereas Get and the indexer throw.
    /// </summary>
    public RodLevelup GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public RodLevelup Get(int key) => _dataMap[key];
    public RodLevelup this[int key] => _dataMap[key];

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
        foreach(var v in _dataList)
        {
            v.Resolve(_tables);
        }
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
        foreach(var v in _dataList)
        {
            v.TranslateText(translator);
        }
    }
}

/// <summary>
/// Table keyed by each row's Count field, so every Count value must be unique across rows.
/// </summary>
public sealed class TbRodLevelupStats
{
    private readonly System.Collections.Generic.Dictionary<int, RodLevelupStats> _dataMap;
    private readonly System.Collections.Generic.List<RodLevelupStats> _dataList;

    public TbRodLevelupStats(JSONNode _json)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, RodLevelupStats>();
        _dataList = new System.Collections.Generic.List<RodLevelupStats>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = RodLevelupStats.DeserializeRodLevelupStats(_row);
            _dataList.Add(_v);
            // Example: rows with Count 1, 2 and 5 allow lookups of 1, 2 and 5 only; Get(3) throws
            // because keys are exact matches, not ranges.
            _dataMap.Add(_v.Count, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, RodLevelupStats> DataMap => _dataMap;
    public System.Collections.Generic.List<RodLevelupStats> DataList => _dataList;

    /// <summary>
    /// The key is compared with RodLevelupStats.Count, not with a row index.
    /// </summary>
    public RodLevelupStats GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public RodLevelupStats Get(int key) => _dataMap[key];
    public RodLevelupStats this[int key] => _dataMap[key];

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
        foreach(var v in _dataList)
        {
            v.Resolve(_tables);
        }
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
        foreach(var v in _dataList)
        {
            v.TranslateText(translator);
        }
    }
}

/// <summary>
/// Single-record table. The JSON must be an array with exactly one element, and each property
/// forwards the matching field of that record.
/// </summary>
public sealed class TbRodOperatingStats
{
    /// <summary>
    /// The one deserialized record. There is no map or list because there is nothing to look up by
    /// key.
    /// </summary>
    private readonly RodOperatingStats _data;

    public TbRodOperatingStats(JSONNode _json)
    {
        // A JSON object or scalar is rejected here, before the size check, with a
        // SerializationException that has no message.
        if (!_json.IsArray) throw new SerializationException();
        // Example: [] (count 0) and [a, b] (count 2) both throw with the "size != 1" message; only
        // [a] passes.
        if (_json.Count != 1) throw new SerializationException("table mode=one, but size != 1");
        // After the two checks, index 0 is the only element.
        _data = RodOperatingStats.DeserializeRodOperatingStats(_json[0]);
    }

    /// <summary>
    /// Each getter returns the record's own List&lt;float&gt; on every read. Callers share that
    /// list, and changes made through one property read are seen by every later read.
    /// </summary>
    public List<float> MaxDrawingHP => _data.MaxDrawingHP;
    public List<float> ExtraDrawingHP => _data.ExtraDrawingHP;
    public List<float> ComboDrawingHP => _data.ComboDrawingHP;
    public List<float> MinDrawingHP => _data.MinDrawingHP;
    public List<float> BarIncreaseFast => _data.BarIncreaseFast;
    public List<float> BarDecreaseFast => _data.BarDecreaseFast;
    public List<float> BarIncreaseSlow => _data.BarIncreaseSlow;
    public List<float> BarDecreaseSlow => _data.BarDecreaseSlow;
    public List<float> MinDampHard => _data.MinDampHard;
    public List<float> MaxDampHard => _data.MaxDampHard;
    public List<float> MinDampSoft => _data.MinDampSoft;
    public List<float> MaxDampSoft => _data.MaxDampSoft;
    public List<float> ComboInc => _data.ComboInc;
    public List<float> ComboZoneScale => _data.ComboZoneScale;
    public List<float> ComboBarIncAmp => _data.ComboBarIncAmp;
    public List<float> ComboBarDecAmp => _data.ComboBarDecAmp;
    public List<float> BarShakeBounceRand => _data.BarShakeBounceRand;
    public List<float> BarShakeMinAmp => _data.BarShakeMinAmp;
    public List<float> BarShakeMaxAmp => _data.BarShakeMaxAmp;

    /// <summary>
    /// Resolve and TranslateText are forwarded to the single record rather than looped over a list.
    /// </summary>
    public void Resolve(Dictionary<string, object> _tables)
    {
        _data.Resolve(_tables);
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
        _data.TranslateText(translator);
    }
}

/// <summary>
/// Table keyed by the string Animation field. Dictionary's default string comparer is ordinal and
/// case-sensitive, so keys that differ only in case are separate entries.
/// </summary>
public sealed class TbRodShakeParam
{
    private readonly System.Collections.Generic.Dictionary<string, RodShakeParam> _dataMap;
    private readonly System.Collections.Generic.List<RodShakeParam> _dataList;

    public TbRodShakeParam(JSONNode _json)
    {
        _dataMap = new System.Collections.Generic.Dictionary<string, RodShakeParam>();
        _dataList = new System.Collections.Generic.List<RodShakeParam>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = RodShakeParam.DeserializeRodShakeParam(_row);
            _dataList.Add(_v);
            // A null Animation makes Add throw ArgumentNullException, and a repeated one throws
            // ArgumentException. Either way construction aborts.
            _dataMap.Add(_v.Animation, _v);
        }
    }

    public System.Collections.Generic.Dictionary<string, RodShakeParam> DataMap => _dataMap;
    public System.Collections.Generic.List<RodShakeParam> DataList => _dataList;

    /// <summary>
    /// GetOrDefault(null) throws ArgumentNullException from TryGetValue instead of returning null;
    /// only a non-null missing key gives null.
    /// </summary>
    public RodShakeParam GetOrDefault(string key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public RodShakeParam Get(string key) => _dataMap[key];
    public RodShakeParam this[string key] => _dataMap[key];

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
        foreach(var v in _dataList)
        {
            v.Resolve(_tables);
        }
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
        foreach(var v in _dataList)
        {
            v.TranslateText(translator);
        }
    }
}

/// <summary>
/// Table of RodSkinData rows keyed by ID.
/// </summary>
public sealed class TbRodSkinData
{
    private readonly System.Collections.Generic.Dictionary<int, RodSkinData> _dataMap;
    private readonly System.Collections.Generic.List<RodSkinData> _dataList;

    public TbRodSkinData(JSONNode _json)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, RodSkinData>();
        _dataList = new System.Collections.Generic.List<RodSkinData>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = RodSkinData.DeserializeRodSkinData(_row);
            _dataList.Add(_v);
            // A duplicate ID in the skin rows makes this Add throw, and no TbRodSkinData is
            // created.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, RodSkinData> DataMap => _dataMap;
    public System.Collections.Generic.List<RodSkinData> DataList => _dataList;

    /// <summary>
    /// Null for an unknown skin ID.
    /// </summary>
    public RodSkinData GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public RodSkinData Get(int key) => _dataMap[key];
    public RodSkinData this[int key] => _dataMap[key];

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
        foreach(var v in _dataList)
        {
            v.Resolve(_tables);
        }
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
        foreach(var v in _dataList)
        {
            v.TranslateText(translator);
        }
    }
}

/// <summary>
/// Table of RodWaitingSequence rows keyed by ID.
/// </summary>
public sealed class TbRodWaitingSequence
{
    private readonly System.Collections.Generic.Dictionary<int, RodWaitingSequence> _dataMap;
    private readonly System.Collections.Generic.List<RodWaitingSequence> _dataList;

    public TbRodWaitingSequence(JSONNode _json)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, RodWaitingSequence>();
        _dataList = new System.Collections.Generic.List<RodWaitingSequence>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = RodWaitingSequence.DeserializeRodWaitingSequence(_row);
            _dataList.Add(_v);
            // The row is in DataList before this Add runs, so a duplicate ID fails only after the
            // list has grown, but the exception discards the whole object.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, RodWaitingSequence> DataMap => _dataMap;
    public System.Collections.Generic.List<RodWaitingSequence> DataList => _dataList;

    /// <summary>
    /// Null when no sequence has this ID.
    /// </summary>
    public RodWaitingSequence GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public RodWaitingSequence Get(int key) => _dataMap[key];
    public RodWaitingSequence this[int key] => _dataMap[key];

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
        foreach(var v in _dataList)
        {
            v.Resolve(_tables);
        }
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
        foreach(var v in _dataList)
        {
            v.TranslateText(translator);
        }
    }
}

/// <summary>
/// Table of RodWaitingZone rows keyed by ID.
/// </summary>
public sealed class TbRodWaitingZone
{
    private readonly System.Collections.Generic.Dictionary<int, RodWaitingZone> _dataMap;
    private readonly System.Collections.Generic.List<RodWaitingZone> _dataList;

    public TbRodWaitingZone(JSONNode _json)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, RodWaitingZone>();
        _dataList = new System.Collections.Generic.List<RodWaitingZone>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = RodWaitingZone.DeserializeRodWaitingZone(_row);
            _dataList.Add(_v);
            // IDs must be distinct across zone rows or construction throws.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, RodWaitingZone> DataMap => _dataMap;
    public System.Collections.Generic.List<RodWaitingZone> DataList => _dataList;

    /// <summary>
    /// Null for a missing zone ID; Get and the indexer throw instead.
    /// </summary>
    public RodWaitingZone GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public RodWaitingZone Get(int key) => _dataMap[key];
    public RodWaitingZone this[int key] => _dataMap[key];

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
        foreach(var v in _dataList)
        {
            v.Resolve(_tables);
        }
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
        foreach(var v in _dataList)
        {
            v.TranslateText(translator);
        }
    }
}

/// <summary>
/// Table of ShopPackManager rows keyed by ID.
/// </summary>
public sealed class TbShopPackManager
{
    private readonly System.Collections.Generic.Dictionary<int, ShopPackManager> _dataMap;
    private readonly System.Collections.Generic.List<ShopPackManager> _dataList;

    public TbShopPackManager(JSONNode _json)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, ShopPackManager>();
        _dataList = new System.Collections.Generic.List<ShopPackManager>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = ShopPackManager.DeserializeShopPackManager(_row);
            _dataList.Add(_v);
            // A duplicate pack ID aborts construction with ArgumentException.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, ShopPackManager> DataMap => _dataMap;
    public System.Collections.Generic.List<ShopPackManager> DataList => _dataList;

    /// <summary>
    /// Null when the pack ID is absent.
    /// </summary>
    public ShopPackManager GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public ShopPackManager Get(int key) => _dataMap[key];
    public ShopPackManager this[int key] => _dataMap[key];

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
        foreach(var v in _dataList)
        {
            v.Resolve(_tables);
        }
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
        foreach(var v in _dataList)
        {
            v.TranslateText(translator);
        }
    }
}

/// <summary>
/// Table of ShopToken rows keyed by ID.
/// </summary>
public sealed class TbShopToken
{
    private readonly System.Collections.Generic.Dictionary<int, ShopToken> _dataMap;
    private readonly System.Collections.Generic.List<ShopToken> _dataList;

    public TbShopToken(JSONNode _json)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, ShopToken>();
        _dataList = new System.Collections.Generic.List<ShopToken>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = ShopToken.DeserializeShopToken(_row);
            _dataList.Add(_v);
            // Token IDs must be unique within the array.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, ShopToken> DataMap => _dataMap;
    public System.Collections.Generic.List<ShopToken> DataList => _dataList;

    /// <summary>
    /// Null for an unknown token ID.
    /// </summary>
    public ShopToken GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public ShopToken Get(int key) => _dataMap[key];
    public ShopToken this[int key] => _dataMap[key];

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
        foreach(var v in _dataList)
        {
            v.Resolve(_tables);
        }
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
        foreach(var v in _dataList)
        {
            v.TranslateText(translator);
        }
    }
}

/// <summary>
/// Table of SignInit rows keyed by ID.
/// </summary>
public sealed class TbSignInit
{
    private readonly System.Collections.Generic.Dictionary<int, SignInit> _dataMap;
    private readonly System.Collections.Generic.List<SignInit> _dataList;

    public TbSignInit(JSONNode _json)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, SignInit>();
        _dataList = new System.Collections.Generic.List<SignInit>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = SignInit.DeserializeSignInit(_row);
            _dataList.Add(_v);
            // A repeated SignInit ID throws here.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, SignInit> DataMap => _dataMap;
    public System.Collections.Generic.List<SignInit> DataList => _dataList;

    /// <summary>
    /// Null when no row has this ID.
    /// </summary>
    public SignInit GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public SignInit Get(int key) => _dataMap[key];
    public SignInit this[int key] => _dataMap[key];

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
        foreach(var v in _dataList)
        {
            v.Resolve(_tables);
        }
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
        foreach(var v in _dataList)
        {
            v.TranslateText(translator);
        }
    }
}

/// <summary>
/// Table keyed by SignDay, so there is at most one reward row per day value.
/// </summary>
public sealed class TbSignReward
{
    private readonly System.Collections.Generic.Dictionary<int, SignReward> _dataMap;
    private readonly System.Collections.Generic.List<SignReward> _dataList;

    public TbSignReward(JSONNode _json)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, SignReward>();
        _dataList = new System.Collections.Generic.List<SignReward>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = SignReward.DeserializeSignReward(_row);
            _dataList.Add(_v);
            // Example: rows for SignDay 1 through 7 give keys 1 to 7; Get(8) throws and
            // GetOrDefault(8) returns null. Two rows for the same day make construction throw.
            _dataMap.Add(_v.SignDay, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, SignReward> DataMap => _dataMap;
    public System.Collections.Generic.List<SignReward> DataList => _dataList;

    /// <summary>
    /// The key is a day value matched against SignReward.SignDay.
    /// </summary>
    public SignReward GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public SignReward Get(int key) => _dataMap[key];
    public SignReward this[int key] => _dataMap[key];

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
        foreach(var v in _dataList)
        {
            v.Resolve(_tables);
        }
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
        foreach(var v in _dataList)
        {
            v.TranslateText(translator);
        }
    }
}

/// <summary>
/// Table of SpecialPack rows keyed by ID.
/// </summary>
public sealed class TbSpecialPack
{
    private readonly System.Collections.Generic.Dictionary<int, SpecialPack> _dataMap;
    private readonly System.Collections.Generic.List<SpecialPack> _dataList;

    public TbSpecialPack(JSONNode _json)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, SpecialPack>();
        _dataList = new System.Collections.Generic.List<SpecialPack>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = SpecialPack.DeserializeSpecialPack(_row);
            _dataList.Add(_v);
            // Pack IDs must be unique or this Add throws.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, SpecialPack> DataMap => _dataMap;
    public System.Collections.Generic.List<SpecialPack> DataList => _dataList;

    /// <summary>
    /// Null for an unknown pack ID.
    /// </summary>
    public SpecialPack GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public SpecialPack Get(int key) => _dataMap[key];
    public SpecialPack this[int key] => _dataMap[key];

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
        foreach(var v in _dataList)
        {
            v.Resolve(_tables);
        }
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
        foreach(var v in _dataList)
        {
            v.TranslateText(translator);
        }
    }
}

/// <summary>
/// Table of Statistics rows keyed by the field spelled Id.
/// </summary>
public sealed class TbStatistics
{
    private readonly System.Collections.Generic.Dictionary<int, Statistics> _dataMap;
    private readonly System.Collections.Generic.List<Statistics> _dataList;

    public TbStatistics(JSONNode _json)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, Statistics>();
        _dataList = new System.Collections.Generic.List<Statistics>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = Statistics.DeserializeStatistics(_row);
            _dataList.Add(_v);
            // A duplicate Id aborts construction.
            _dataMap.Add(_v.Id, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, Statistics> DataMap => _dataMap;
    public System.Collections.Generic.List<Statistics> DataList => _dataList;

    /// <summary>
    /// Null for a missing Id.
    /// </summary>
    public Statistics GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public Statistics Get(int key) => _dataMap[key];
    public Statistics this[int key] => _dataMap[key];

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
        foreach(var v in _dataList)
        {
            v.Resolve(_tables);
        }
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
        foreach(var v in _dataList)
        {
            v.TranslateText(translator);
        }
    }
}

/// <summary>
/// Table of StoreConfig rows keyed by Id.
/// </summary>
public sealed class TbStoreConfig
{
    private readonly System.Collections.Generic.Dictionary<int, StoreConfig> _dataMap;
    private readonly System.Collections.Generic.List<StoreConfig> _dataList;

    public TbStoreConfig(JSONNode _json)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, StoreConfig>();
        _dataList = new System.Collections.Generic.List<StoreConfig>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = StoreConfig.DeserializeStoreConfig(_row);
            _dataList.Add(_v);
            // Each store Id must appear once in the array.
            _dataMap.Add(_v.Id, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, StoreConfig> DataMap => _dataMap;
    public System.Collections.Generic.List<StoreConfig> DataList => _dataList;

    /// <summary>
    /// Null when no store row has this Id.
    /// </summary>
    public StoreConfig GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public StoreConfig Get(int key) => _dataMap[key];
    public StoreConfig this[int key] => _dataMap[key];

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
        foreach(var v in _dataList)
        {
            v.Resolve(_tables);
        }
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
        foreach(var v in _dataList)
        {
            v.TranslateText(translator);
        }
    }
}

/// <summary>
/// Table of SystemMail rows keyed by ID.
/// </summary>
public sealed class TbSystemMail
{
    private readonly System.Collections.Generic.Dictionary<int, SystemMail> _dataMap;
    private readonly System.Collections.Generic.List<SystemMail> _dataList;

    public TbSystemMail(JSONNode _json)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, SystemMail>();
        _dataList = new System.Collections.Generic.List<SystemMail>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = SystemMail.DeserializeSystemMail(_row);
            _dataList.Add(_v);
            // A repeated mail ID makes the constructor throw.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, SystemMail> DataMap => _dataMap;
    public System.Collections.Generic.List<SystemMail> DataList => _dataList;

    /// <summary>
    /// Null for an unknown mail ID.
    /// </summary>
    public SystemMail GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public SystemMail Get(int key) => _dataMap[key];
    public SystemMail this[int key] => _dataMap[key];

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
        foreach(var v in _dataList)
        {
            v.Resolve(_tables);
        }
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
        foreach(var v in _dataList)
        {
            v.TranslateText(translator);
        }
    }
}

/// <summary>
/// Table keyed by the string Key field, compared ordinally and case-sensitively by the default
/// dictionary comparer.
/// </summary>
public sealed class TbText
{
    private readonly System.Collections.Generic.Dictionary<string, Text> _dataMap;
    private readonly System.Collections.Generic.List<Text> _dataList;

    public TbText(JSONNode _json)
    {
        _dataMap = new System.Collections.Generic.Dictionary<string, Text>();
        _dataList = new System.Collections.Generic.List<Text>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = Text.DeserializeText(_row);
            _dataList.Add(_v);
            // A null Key throws ArgumentNullException and a repeated Key throws ArgumentException;
            // both abort the table.
            _dataMap.Add(_v.Key, _v);
        }
    }

    public System.Collections.Generic.Dictionary<string, Text> DataMap => _dataMap;
    public System.Collections.Generic.List<Text> DataList => _dataList;

    /// <summary>
    /// A non-null key with no row returns null, while a null key throws ArgumentNullException.
    /// </summary>
    public Text GetOrDefault(string key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public Text Get(string key) => _dataMap[key];
    public Text this[string key] => _dataMap[key];

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
        foreach(var v in _dataList)
        {
            v.Resolve(_tables);
        }
    }

    /// <summary>
    /// The translator runs on each Text row through its own TranslateText. This table holds no
    /// separate translated copy.
    /// </summary>
    public void TranslateText(System.Func<string, string, string> translator)
    {
        foreach(var v in _dataList)
        {
            v.TranslateText(translator);
        }
    }
}

/// <summary>
/// Table of Theme rows keyed by ID.
/// </summary>
public sealed class TbTheme
{
    private readonly System.Collections.Generic.Dictionary<int, Theme> _dataMap;
    private readonly System.Collections.Generic.List<Theme> _dataList;

    public TbTheme(JSONNode _json)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, Theme>();
        _dataList = new System.Collections.Generic.List<Theme>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = Theme.DeserializeTheme(_row);
            _dataList.Add(_v);
            // Theme IDs must be unique or construction throws.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, Theme> DataMap => _dataMap;
    public System.Collections.Generic.List<Theme> DataList => _dataList;

    /// <summary>
    /// Null for an unknown theme ID.
    /// </summary>
    public Theme GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public Theme Get(int key) => _dataMap[key];
    public Theme this[int key] => _dataMap[key];

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
        foreach(var v in _dataList)
        {
            v.Resolve(_tables);
        }
    }

    /// <summary>
    /// Visits every theme row once, in list order.
    /// </summary>
    public void TranslateText(System.Func<string, string, string> translator)
    {
        foreach(var v in _dataList)
        {
            v.TranslateText(translator);
        }
    }
}

}
