/*
 * Save record that nests the dig progress and the grid states as JSON strings.
 * GetSerializableGridData returns an empty array when AllGridJson is null or empty, while
 * GetSerializableData deserialises SandDigServerData without that check.
 */
using System;
using Newtonsoft.Json;

namespace Script.RuntimeScript.model.Data
{
    [Serializable]
    public class SaveDataJson
    {
        public int ActivityId;
        public string SandDigServerData;
        public string AllGridJson;

        public int TempIndex = -1;

        public SandDigServerData GetSerializableData()
        {
            return JsonConvert.DeserializeObject<SandDigServerData>(this.SandDigServerData);
        }

        public ServerGridData[] GetSerializableGridData()
        {
            if (string.IsNullOrEmpty(AllGridJson))
            {
                return new ServerGridData[0];
            }
            return JsonConvert.DeserializeObject<ServerGridData[]>(AllGridJson);
        }
    }
}
