/*
 * Serves both as the abstract base for buff rules and as their factory. DeserializeFishBuffType
 * reads the node's $type string and constructs the matching subclass, passing it the same node.
 * Subclasses call the JSON constructor here to store that node and then read their own fields.
 */
namespace cfg
{
using System;
using Bright.Common;
using Bright.Serialization;

public abstract class FishBuffType : Bright.Config.BeanBase 
{
    public SimpleJSON.JSONNode json;

    public FishBuffType(SimpleJSON.JSONNode _json) 
    {
        json = _json;
    }

    public FishBuffType() 
    {
    }

    public static FishBuffType DeserializeFishBuffType(SimpleJSON.JSONNode _json)
    {
        // Matching is exact and case-sensitive. A tag outside the thirteen listed names throws
        // SerializationException: "extragold" fails, while "ExtraGold" builds an ExtraGold.
        switch((string)_json["$type"])
        {
            case "ExtraGold": return new cfg.ExtraGold(_json);
            case "SuperEnergyMag": return new cfg.SuperEnergyMag(_json);
            case "CollectionTargetWeight": return new cfg.CollectionTargetWeight(_json);
            case "CollectionTargetExtraPoint": return new cfg.CollectionTargetExtraPoint(_json);
            case "SpMapExtraPoint": return new cfg.SpMapExtraPoint(_json);
            case "MoreFish": return new cfg.MoreFish(_json);
            case "MoreFishingCash": return new cfg.MoreFishingCash(_json);
            case "SuperBomb": return new cfg.SuperBomb(_json);
            case "SuperHunt": return new cfg.SuperHunt(_json);
            case "SuperRob": return new cfg.SuperRob(_json);
            case "ConstructionCost": return new cfg.ConstructionCost(_json);
            case "SuperSavingPot": return new cfg.SuperSavingPot(_json);
            case "Event1v1RodBuff": return new cfg.Event1v1RodBuff(_json);
            default: throw new SerializationException();
        }
    }

    /// <summary>
    /// Empty defaults that subclasses override and chain through base; FishBuff calls these on its
    /// BuffParam.
    /// </summary>
    public virtual void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public virtual void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        return "{ "
        + "}";
    }
}
}
