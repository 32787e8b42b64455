/*
 * Holds one construction area: IDs for the area and its timeline, a step count and a step list, a
 * building asset, a timeline play time, a localized name, an icon, a reward number and two integer
 * switches. The JSON constructor checks each field's JSON kind in order, reading the name from a
 * key/text object and the step list element by element. It throws SerializationException at the
 * first mismatch. After construction, only TranslateText changes state, replacing Name through the
 * translator.
 */
namespace cfg
{
using System;
using Bright.Serialization;
using System.Collections.Generic;
using SimpleJSON;



public sealed partial class ConstructionArea :  Bright.Config.BeanBase 
{
    /// <summary>
    /// Fields are read in declaration order, and construction stops at the first bad value.
    /// StepList keeps array order in a list pre-sized to the array count, and an empty array gives
    /// an empty list.
    /// </summary>
    public ConstructionArea(JSONNode _json) 
    {
        if(!_json["ID"].IsNumber) { throw new SerializationException(); } ID = (int)_json["ID"];
        if(!_json["TimelineID"].IsNumber) { throw new SerializationException(); } TimelineID = (int)_json["TimelineID"];
        // StepCount and StepList are read separately, and nothing here checks that the count
        // matches the list's length.
        if(!_json["StepCount"].IsNumber) { throw new SerializationException(); } StepCount = (int)_json["StepCount"];
        if(!_json["BuildingPrefeb"].IsString) { throw new SerializationException(); } BuildingPrefeb = (string)_json["BuildingPrefeb"];
        // Checked only for being a number and then narrowed to float, so a negative or zero time
        // passes.
        if(!_json["TimelinePlaytime"].IsNumber) { throw new SerializationException(); } TimelinePlaytime = (float)_json["TimelinePlaytime"];
        // The key is kept for TranslateText, while the text becomes the starting value of Name.
        if(!_json["Name"]["key"].IsString) { throw new SerializationException(); } Name_l10n_key = (string)_json["Name"]["key"];
        if(!_json["Name"]["text"].IsString) { throw new SerializationException(); } Name = (string)_json["Name"]["text"];
        if(!_json["Icon"].IsString) { throw new SerializationException(); } Icon = (string)_json["Icon"];
        // A plain int; Resolve is empty, so it is not linked to another table here.
        if(!_json["Reward"].IsNumber) { throw new SerializationException(); } Reward = (int)_json["Reward"];
        {if(!_json["StepList"].IsArray) { throw new SerializationException(); } JSONArray __json0 = (JSONArray)_json["StepList"]; StepList = new System.Collections.Generic.List<int>(__json0.Count); foreach(JSONNode __e0 in __json0.Children) { int __v0;  if(!__e0.IsNumber) { throw new SerializationException(); }  __v0 = (int)__e0;     StepList.Add(__v0); }   }
        // Stored as a plain int with no range check; this class does not interpret the value.
        if(!_json["TurnOffFreeLook"].IsNumber) { throw new SerializationException(); } TurnOffFreeLook = (int)_json["TurnOffFreeLook"];
        if(!_json["TurnOffTimeScale"].IsNumber) { throw new SerializationException(); } TurnOffTimeScale = (int)_json["TurnOffTimeScale"];
          json = _json;
    }

    /// <summary>
    /// Stores values unchecked, takes Name as text only and keeps the StepList reference as passed.
    /// json stays null.
    /// </summary>
    public ConstructionArea(int ID, int TimelineID, int StepCount, string BuildingPrefeb, float TimelinePlaytime, string Name, string Icon, int Reward, System.Collections.Generic.List<int> StepList, int TurnOffFreeLook, int TurnOffTimeScale ) 
    {
        this.ID = ID;
        this.TimelineID = TimelineID;
        this.StepCount = StepCount;
        this.BuildingPrefeb = BuildingPrefeb;
        this.TimelinePlaytime = TimelinePlaytime;
        this.Name = Name;
        this.Icon = Icon;
        this.Reward = Reward;
        this.StepList = StepList;
        this.TurnOffFreeLook = TurnOffFreeLook;
        this.TurnOffTimeScale = TurnOffTimeScale;
    }

    public static ConstructionArea DeserializeConstructionArea(JSONNode _json)
    {
        return new cfg.ConstructionArea(_json);
    }

    public int ID { get; private set; }

    /// <summary>
    /// Timeline 编号，
    /// </summary>
    public int TimelineID { get; private set; }

    /// <summary>
    /// 步骤个数.
    /// </summary>
    public int StepCount { get; private set; }

    /// <summary>
    /// 清除障碍后的 Building 的预制体.
    /// </summary>
    public string BuildingPrefeb { get; private set; }

    /// <summary>
    /// 时间轴的 Total Play Time，
    /// </summary>
    public float TimelinePlaytime { get; private set; }

    /// <summary>
    /// 区域名称，
    /// </summary>
    public string Name { get; private set; }
    /// <summary>
    /// Get-only, so it keeps the JSON key after TranslateText rewrites Name.
    /// </summary>
    public string Name_l10n_key { get; }

    /// <summary>
    /// 区域内建筑物的小图标.
    /// </summary>
    public string Icon { get; private set; }

    public int Reward { get; private set; }

    public System.Collections.Generic.List<int> StepList { get; private set; }

    /// <summary>
    /// 在此区域时ABT关闭的部分自由视角功能(1,相机位置固定  2,限制相机转动  4,限制相机缩放),
    /// </summary>
    public int TurnOffFreeLook { get; private set; }

    /// <summary>
    /// 在此区域时ABT关闭的部分时间缩放，
    /// </summary>
    public int TurnOffTimeScale { get; private set; }
    
    /// <summary>
    /// Null for instances built by the argument constructor.
    /// </summary>
    public JSONNode json;

    public const int __ID__ = 2145700126;

    public override int GetTypeId() => __ID__;

    public  void Resolve(Dictionary<string, object> _tables)
    {
    }

    public  void TranslateText(System.Func<string, string, string> translator)
    {
        // The translator gets the key and the current Name, and its result replaces Name; a
        // repeated call passes the translated text as the second argument.
        Name = translator(Name_l10n_key, Name);
    }

    /// <summary>
    /// Prints every field as name:value inside braces, with StepList formatted by the shared
    /// collection helper.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "ID:" + ID + ","
        + "TimelineID:" + TimelineID + ","
        + "StepCount:" + StepCount + ","
        + "BuildingPrefeb:" + BuildingPrefeb + ","
        + "TimelinePlaytime:" + TimelinePlaytime + ","
        + "Name:" + Name + ","
        + "Icon:" + Icon + ","
        + "Reward:" + Reward + ","
        + "StepList:" + Bright.Common.StringUtil.CollectionToString(StepList) + ","
        + "TurnOffFreeLook:" + TurnOffFreeLook + ","
        + "TurnOffTimeScale:" + TurnOffTimeScale + ","
        + "}";
    }
}

}
