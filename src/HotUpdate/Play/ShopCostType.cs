/*
 * UnKnow is -1 so that it differs from the default 0 (LingYu); 4 is skipped.
 */
namespace HotUpdate.Play
{
    public enum ShopCostType
    {
        UnKnow = -1,
        LingYu = 0,
        YuanBao = 1,
        YinLiang = 2,
        DuiHuan = 3,
        BangPai = 5,
        WeiWang = 6,
    }
}
