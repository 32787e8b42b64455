/*
 * Holds one construction entry: an ID, an A/B-test flag, a localized name, level and next-ID
 * integers, three asset strings and a list of area IDs. The JSON constructor checks each value's
 * JSON kind in order and throws SerializationException at the first mismatch, while the argument
 * constructor stores values as given. Resolve has nothing to link, and TranslateText replaces Name
 * using the key read from the Name object.
 */
namespace cfg
{
using System;
using Bright.Serialization;
using System.Collections.Generic;
using SimpleJSON;



public sealed partial class Construction :  Bright.Config.BeanBase 
{
    /// <summary>
    /// AreaList is read after all the scalar fields, element by element into a list pre-sized to
    /// the array count. An empty array gives an empty list, and any non-numeric element throws.
    /// </summary>
    public Construction(JSONNode _json) 
    {
        if(!_json["ID"].IsNumber) { throw new SerializationException(); } ID = (int)_json["ID"];
        // Requires a real JSON boolean, so a number such as 0 or 1, or a string, fails the
        // IsBoolean check.
        if(!_json["IsABTest"].IsBoolean) { throw new SerializationException(); } IsABTest = (bool)_json["IsABTest"];
        // Name comes from a nested object: its key is kept for translation and its text becomes
        // the first value of Name.
        if(!_json["Name"]["key"].IsString) { throw new SerializationException(); } Name_l10n_key = (string)_json["Name"]["key"];
        if(!_json["Name"]["text"].IsString) { throw new SerializationException(); } Name = (string)_json["Name"]["text"];
        if(!_json["InitialLevel"].IsNumber) { throw new SerializationException(); } InitialLevel = (int)_json["InitialLevel"];
        // Stored as read, with no check that it refers to another entry.
        if(!_json["NextID"].IsNumber) { throw new SerializationException(); } NextID = (int)_json["NextID"];
        if(!_json["Prefab"].IsString) { throw new SerializationException(); } Prefab = (string)_json["Prefab"];
        if(!_json["BombPrefab"].IsString) { throw new SerializationException(); } BombPrefab = (string)_json["BombPrefab"];
        if(!_json["BGM"].IsString) { throw new SerializationException(); } BGM = (string)_json["BGM"];
        {if(!_json["AreaList"].IsArray) { throw new SerializationException(); } JSONArray __json0 = (JSONArray)_json["AreaList"]; AreaList = new System.Collections.Generic.List<int>(__json0.Count); foreach(JSONNode __e0 in __json0.Children) { int __v0;  if(!__e0.IsNumber) { throw new SerializationException(); }  __v0 = (int)__e0;     AreaList.Add(__v0); }   }
          json = _json;
    }

    /// <summary>
    /// Builds an entry without checks, taking only the text of Name and keeping the AreaList
    /// reference as passed. json stays null.
    /// </summary>
    public Construction(int ID, bool IsABTest, string Name, int InitialLevel, int NextID, string Prefab, string BombPrefab, string BGM, System.Collections.Generic.List<int> AreaList ) 
    {
        this.ID = ID;
        this.IsABTest = IsABTest;
        this.Name = Name;
        this.InitialLevel = InitialLevel;
        this.NextID = NextID;
        this.Prefab = Prefab;
        this.BombPrefab = BombPrefab;
        this.BGM = BGM;
        this.AreaList = AreaList;
    }

    public static Construction DeserializeConstruction(JSONNode _json)
    {
        return new cfg.Construction(_json);
    }

    /// <summary>
    /// 主键，
    /// </summary>
    public int ID { get; private set; }

    /// <summary>
    /// 是否为A/B 测试用内容，
    /// </summary>
    public bool IsABTest { get; private set; }

    /// <summary>
    /// 名称，
    /// </summary>
    public string Name { get; private set; }
    /// <summary>
    /// Get-only, so it keeps the key from the JSON constructor even after TranslateText rewrites
    /// Name.
    /// </summary>
    public string Name_l10n_key { get; }

    public int InitialLevel { get; private set; }

    public int NextID { get; private set; }

    /// <summary>
    /// 展示用预制体，
    /// </summary>
    public string Prefab { get; private set; }

    /// <summary>
    /// 炸弹图标.
    /// </summary>
    public string BombPrefab { get; private set; }

    /// <summary>
    /// 背景音乐.
    /// </summary>
    public string BGM { get; private set; }

    /// <summary>
    /// 区域.
    /// </summary>
    public System.Collections.Generic.List<int> AreaList { get; private set; }
    
    /// <summary>
    /// Null for instances built by the argument constructor.
    /// </summary>
    public JSONNode json;

    public const int __ID__ = -1831639823;

    public override int GetTypeId() => __ID__;

    public  void Resolve(Dictionary<string, object> _tables)
    {
    }

    public  void TranslateText(System.Func<string, string, string> translator)
    {
        // The translator gets the key and the current Name, and its return value becomes Name.
        // Repeating the call passes the translated name back in as the second argument.
        Name = translator(Name_l10n_key, Name);
    }

    /// <summary>
    /// Prints each field as name:value inside braces. IsABTest appears as True or False, and
    /// AreaList is formatted by the shared collection helper.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "ID:" + ID + ","
        + "IsABTest:" + IsABTest + ","
        + "Name:" + Name + ","
        + "InitialLevel:" + InitialLevel + ","
        + "NextID:" + NextID + ","
        + "Prefab:" + Prefab + ","
        + "BombPrefab:" + BombPrefab + ","
        + "BGM:" + BGM + ","
        + "AreaList:" + Bright.Common.StringUtil.CollectionToString(AreaList) + ","
        + "}";
    }
}

}
