/*
 * Abstract base for mode parameter beans; DeserializeEventSoloModeType picks the concrete subtype
 * from the node's "$type" string.
 */
namespace cfg
{
    /// <summary>
    /// 模式隔离参数
    /// </summary>
    public abstract class EventSoloModeType : Bright.Config.BeanBase 
    {
        public SimpleJSON.JSONNode json;

        public EventSoloModeType(SimpleJSON.JSONNode _json) 
        {
            json = _json; 
        }

        public EventSoloModeType() 
        {
        }

        public static EventSoloModeType DeserializeEventSoloModeType(SimpleJSON.JSONNode _json)
        {
            // Only "ES_MoreFish" is accepted; any other value falls through to the exception.
            if ((string)_json["$type"] == "ES_MoreFish") return new ES_MoreFish(_json); 
            throw new Bright.Serialization.SerializationException(); 
        }


        /// <summary>
        /// Virtual no-ops that subtypes can override; EventSoloMode calls both on its ModeParam.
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
