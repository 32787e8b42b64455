/*
 * Abstract base for target extra-drop beans; DeserializeEventTargetExtraDrop picks one of five
 * subtypes from the node's "$type" string.
 */
namespace cfg
{
    /// <summary>
    /// 目标附加掉落行为
    /// </summary>
    public abstract class EventTargetExtraDrop : Bright.Config.BeanBase 
    {
        public SimpleJSON.JSONNode json;

        public EventTargetExtraDrop(SimpleJSON.JSONNode _json) 
        {
            json = _json; 
        }

        /// <summary>
        /// Parameterless constructor leaves json null.
        /// </summary>
        public EventTargetExtraDrop() 
        {
        }

        public static EventTargetExtraDrop DeserializeEventTargetExtraDrop(SimpleJSON.JSONNode _json)
        {
            // Matching is exact and case-sensitive on the string; an unlisted or missing "$type"
            // reaches default and throws SerializationException without building anything.
            switch((string)_json["$type"])
            {
                case "ETChangeMaterial" : return new ETChangeMaterial(_json);
                case "ETDropAfterDrop" : return new ETDropAfterDrop(_json);
                case "ETDropByFish" : return new ETDropByFish(_json);
                case "ETNewItem" : return new ETNewItem(_json);
                case "ETKeepsake" : return new ETKeepsake(_json);
                default: throw new Bright.Serialization.SerializationException(); 
            }
        }


        /// <summary>
        /// Virtual no-op hooks that subtypes may override.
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
