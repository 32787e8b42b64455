namespace HotUpdate.Play
{
    /// <summary>
    /// 红点编号：入口礼包和投资计划。
    /// The first key of a badge id (HDManager.GetHDID key1). The numbers lie outside the system
    /// ids and apart from the other badge groups, so they meet no badge registered by a system id.
    /// </summary>
    public static class HDConstId
    {
        public const int SaleGift = 3051;
        public const int AbyssalGuardHomePass = 3052;
        public const int InvestProgram = 3053;
        public const int InvestSale = 3054;
    }
}
