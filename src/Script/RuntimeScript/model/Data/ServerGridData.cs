/*
 * Compact grid state for saving, with IsOpen stored as 1 or 0; GridData.ToJson builds it.
 */
using Newtonsoft.Json;

namespace Script.RuntimeScript.model.Data
{
    [System.Serializable]
    public class ServerGridData
    {
        public int Row;
        public int Col;
        public int IsOpen;
        public int hasClickCount;

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
