using System;
using Newtonsoft.Json.Linq;

namespace asap.core
{
    /// <summary>
    /// The game's settings by key; a key that is not set gives the default the caller names.
    /// </summary>
    public interface IConfig
    {
        T Get<T>(string key, T defaultValue);
        float GetFloat(string key, float defaultValue);
        void Set<T>(string key, T value);
    }

    /// <summary>
    /// Settings read from a JSON object (one property a key); Set changes them for this run.
    /// </summary>
    public class JsonConfig : IConfig
    {
        private readonly JObject values;

        public JsonConfig(string json)
        {
            values = string.IsNullOrWhiteSpace(json) ? new JObject() : JObject.Parse(json);
        }

        public T Get<T>(string key, T defaultValue)
        {
            var token = values[key];
            if (token == null || token.Type == JTokenType.Null)
                return defaultValue;
            try
            {
                return token.ToObject<T>();
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        public float GetFloat(string key, float defaultValue) => Get(key, defaultValue);

        public void Set<T>(string key, T value)
        {
            values[key] = value == null ? JValue.CreateNull() : JToken.FromObject(value);
        }
    }
}
