/*
 * Adds lookup shortcuts on Tables, each choosing its own handling for an ID with no entry.
 */
namespace cfg
{
    public static class TablesExtensions
    {
        public static MapData GetMapData(this Tables tables, int id)
        {
            return tables.TbMapData[id];
        }

        /// <summary>
        /// Falls back to the first entry of DataList when the ID is missing from DataMap; e.g. an
        /// unknown ID 999 returns DataList[0]. GetRodData uses the same fallback.
        /// </summary>
        public static FishData GetFishData(this Tables tables, int id)
        {
            var tb = tables.TbFishData;
            return tb.DataMap.ContainsKey(id) ? tb[id] : tb.DataList[0];
        }

        public static RodData GetRodData(this Tables tables, int id)
        {
            var tb = tables.TbRodData;
            return tb.DataMap.ContainsKey(id) ? tb[id] : tb.DataList[0];
        }

        public static AlbumExchange GetAlbumExchange(this Tables tables, int id)
        {
            return tables.TbAlbumExchange.GetOrDefault(id);
        }

        public static Item GetItemData(this Tables tables, int id)
        {
            return tables.TbItem[id];
        }

        /// <summary>
        /// Returns an empty string instead of indexing when the ID is absent.
        /// </summary>
        public static string GetItemIconName(this Tables tables, int id)
        {
            var tb = tables.TbItem;
            return tb.DataMap.ContainsKey(id) ? tb[id].Icon : "";
        }
    }
}
