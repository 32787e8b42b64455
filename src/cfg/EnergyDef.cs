/*
 * Holds one row of energy settings read from JSON: seven integers, an icon string and a float luck
 * multiplier. Unlike the event types here, it derives directly from Bright.Config.BeanBase and
 * passes no node to a base constructor, so its own constructor reads every field. Its Resolve and
 * TranslateText do nothing, and ToString prints all nine fields.
 */
using SimpleJSON;
using System;
using System.Collections.Generic;
using Bright.Serialization;




namespace cfg
{
public sealed class EnergyDef : Bright.Config.BeanBase 
{
    /// <summary>
    /// Fields are checked and converted in the order written. The first one that is not the
    /// expected JSON type, such as Icon given as 5, throws SerializationException, and no later
    /// field is read.
    /// </summary>
    public EnergyDef(SimpleJSON.JSONNode _json) 
    {
        if(!_json["Mag"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Mag = (int)_json["Mag"];
        if(!_json["Icon"].IsString) { throw new Bright.Serialization.SerializationException(); }  Icon = (string)_json["Icon"];
        if(!_json["ShopID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ShopID = (int)_json["ShopID"];
        if(!_json["PackID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  PackID = (int)_json["PackID"];
        if(!_json["Energy"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Energy = (int)_json["Energy"];
        if(!_json["FishBuffEnergy"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  FishBuffEnergy = (int)_json["FishBuffEnergy"];
        if(!_json["RetryCost"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  RetryCost = (int)_json["RetryCost"];
        if(!_json["AirDrop"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  AirDrop = (int)_json["AirDrop"]; 
        // LuckMultipier is the only float field; every other number is converted to int.
        if(!_json["LuckMultipier"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  LuckMultipier = (float)_json["LuckMultipier"]; 
        json = _json;
    }

    /// <summary>
    /// Builds the object from values alone; json is not set and stays null.
    /// </summary>
    public EnergyDef(int Mag, string Icon, int ShopID, int PackID, int Energy, int FishBuffEnergy, int RetryCost, int AirDrop, float LuckMultipier ) {
        this.Mag = Mag;
        this.Icon = Icon;
        this.ShopID = ShopID;
        this.PackID = PackID;
        this.Energy = Energy;
        this.FishBuffEnergy = FishBuffEnergy;
        this.RetryCost = RetryCost;
        this.AirDrop = AirDrop;
        this.LuckMultipier = LuckMultipier;
    }

    public static EnergyDef DeserializeEnergyDef(SimpleJSON.JSONNode _json)
    {
        return new cfg.EnergyDef(_json);
    }

    /// <summary>
    /// Mag
    /// </summary>
    public int Mag { get; private set; }
    /// <summary>
    /// Icon
    /// </summary>
    public string Icon { get; private set; }
    /// <summary>
    /// ShopID
    /// </summary>
    public int ShopID { get; private set; }
    /// <summary>
    /// PackID
    /// </summary>
    public int PackID { get; private set; }
    /// <summary>
    /// Energy
    /// </summary>
    public int Energy { get; private set; }
    /// <summary>
    /// FishBuffEnergy
    /// </summary>
    public int FishBuffEnergy { get; private set; }
    /// <summary>
    /// RetryCost
    /// </summary>
    public int RetryCost { get; private set; }
    /// <summary>
    /// AirDrop
    /// </summary>
    public int AirDrop { get; private set; }
    /// <summary>
    /// LuckMultipier
    /// </summary>
    public float LuckMultipier { get; private set; }
   
    public SimpleJSON.JSONNode json;

    public const int __ID__ = 1081379901;
    /// <summary>
    /// Overrides the base member to return this class's fixed constant.
    /// </summary>
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// These two methods are declared without override, so a call made through a BeanBase reference
    /// does not reach them. Both bodies are empty.
    /// </summary>
    public  void Resolve(Dictionary<string, object> _tables)
    {
    }

    public  void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // Mag 1, Icon "e" and all other fields 0 print as {
        // Mag:1,Icon:e,ShopID:0,PackID:0,Energy:0,FishBuffEnergy:0,RetryCost:0,AirDrop:0,LuckMultipier:0,}
        // with a comma after the last field.
        return "{ "
        + "Mag:" + Mag + ","
        + "Icon:" + Icon + ","
        + "ShopID:" + ShopID + ","
        + "PackID:" + PackID + ","
        + "Energy:" + Energy + ","
        + "FishBuffEnergy:" + FishBuffEnergy + ","
        + "RetryCost:" + RetryCost + ","
        + "AirDrop:" + AirDrop + ","
        + "LuckMultipier:" + LuckMultipier + ","
        + "}";
    }
}

}
