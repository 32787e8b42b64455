/*
 * Holds the guild shop level as plain state; Clean and Initialize only defer to the base
 * singleton.
 */
using HotUpdate.UI;

namespace HotUpdate.Play
{
    public class GuildShopData : DataSingleton<GuildShopData>
    {
        public int ShopLevel { get; set; }

        public override void Clean()
        {
            base.Clean();
        }

        public override void Initialize()
        {
            base.Initialize();   
        }
    }
}
