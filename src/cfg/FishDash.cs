/*
 * Holds three integers read from a SimpleJSON node, each checked to be a number first or else a
 * SerializationException is thrown. Resolve and TranslateText do nothing, as no field refers to
 * other tables or holds text.
 */
namespace cfg
{
public sealed class FishDash :  Bright.Config.BeanBase 
{
	public FishDash(SimpleJSON.JSONNode _json) 
	{
		{ if(!_json["Type"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Type = (int)_json["Type"]; }
		{ if(!_json["Weight"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Weight = (int)_json["Weight"]; }
		{ if(!_json["SkillIndex"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  SkillIndex = (int)_json["SkillIndex"]; }
		json = _json;
	}

	/// <summary>
	/// Direct constructor with no validation; json stays null on instances made this way.
	/// </summary>
	public FishDash(int Type, int Weight, int SkillIndex ) 
	{
		this.Type = Type;
		this.Weight = Weight;
		this.SkillIndex = SkillIndex;
	}

	public static FishDash DeserializeFishDash(SimpleJSON.JSONNode _json)
	{
		return new cfg.FishDash(_json);
	}

	public int Type { get; private set; }
	public int Weight { get; private set; }
	public int SkillIndex { get; private set; }
	public SimpleJSON.JSONNode json ;
	public const int __ID__ = -468200918;
	public override int GetTypeId() => __ID__;

	public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
	{
	}

	public  void TranslateText(System.Func<string, string, string> translator)
	{
	}

	public override string ToString()
	{
		// Every field is followed by a comma, so {"Type":1,"Weight":5,"SkillIndex":0} prints as "{
		// Type:1,Weight:5,SkillIndex:0,}".
		return "{ "
		+ "Type:" + Type + ","
		+ "Weight:" + Weight + ","
		+ "SkillIndex:" + SkillIndex + ","
		+ "}";
	}
}
}
