/*
 * Saved dig progress serialised with Newtonsoft.Json; Reset clears only PassPropIds, leaving
 * ClampId and ClickCount as they are.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Script.RuntimeScript.model.Data
{
    [System.Serializable]
    public class SandDigServerData
    {
        public List<int> PassPropIds = new List<int>();
        public int ClampId;
        public int ClickCount;

        public void Reset()
        {
            PassPropIds.Clear();
        }

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
