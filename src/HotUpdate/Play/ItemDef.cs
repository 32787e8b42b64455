/*
 * Maps an item config's numeric quality to a six-character hex color string with no leading '#'.
 * getQualityColor and getBlackQualityColor share the same switch shape but return separate
 * palettes. Both convert the stored int to ItemQuality before matching. Neither reads any state
 * beyond the ItemBaseDB passed in.
 */
using AOT;
using LitJson;
 
namespace HotUpdate.Play
{ 
    public class ItemDef
    {
        /// <summary>
        /// 获取品阶前景色
        /// </summary>
        /// <param name="itemdb"></param>
        /// <returns></returns>
        public static string getQualityColor(ItemBaseDB itemdb)
        { 
            // The int quality is converted with ToEnum before matching. Any value without its own
            // case falls to default, which returns the same string as Default and White, so an
            // unknown quality looks like the lowest tier.
            switch (FunctionExtensions.ToEnum<ItemQuality>(itemdb.quality))
            {
                case ItemQuality.Default:
                    return "646464";
                case ItemQuality.White:
                    return "646464";
                case ItemQuality.Green:
                    return "2f9f57";
                case ItemQuality.Blue:
                    return "1b88eb";
                case ItemQuality.Purple:
                    return "9452f5";
                case ItemQuality.Orange:
                    return "e87816";
                case ItemQuality.Gold:
                    return "fdc70a";
                case ItemQuality.Red:
                    return "f65b5b";
                case ItemQuality.Feng:
                    return "de617d";
                case ItemQuality.Qing:
                    return "25e4c6";
                case ItemQuality.Cai:
                    return "fb87f4";
                default:
                    return "646464";
            } 
        } 
        /// <summary>
        /// Same quality-to-color mapping as getQualityColor, but with its own palette. Default,
        /// White and any unmatched quality again share one string. A maintainer adding a new
        /// ItemQuality member must add it to both switches, or it silently gets the fallback here.
        /// </summary>
        public static string getBlackQualityColor(ItemBaseDB itemdb)
        {
            switch (FunctionExtensions.ToEnum<ItemQuality>(itemdb.quality))
            {
                case ItemQuality.Default:
                    return "ededed";
                case ItemQuality.White:
                    return "ededed";
                case ItemQuality.Green:
                    return "38e375";
                case ItemQuality.Blue:
                    return "7bc0ff";
                case ItemQuality.Purple:
                    return "ce9aff";
                case ItemQuality.Orange:
                    return "ffae6b";
                case ItemQuality.Gold:
                    return "fffd35";
                case ItemQuality.Red:
                    return "ff6c6c";
                case ItemQuality.Feng:
                    return "e54a7c";
                case ItemQuality.Qing:
                    return "29e0c3";
                case ItemQuality.Cai:
                    return "e139d7";
                default:
                    return "ededed";
            }
        } 
    }
}
