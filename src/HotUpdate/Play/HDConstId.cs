namespace HotUpdate.Play
{
    /// <summary>
    /// 红点编号：入口礼包和投资计划。
    /// The first key of a badge id (HDManager.GetHDID key1). A system's badge is keyed by its
    /// system id (SystemId), so the other ids lie above the system ids and apart from the other
    /// badge groups.
    /// </summary>
    public static class HDConstId
    {
        public const int SaleGift = SystemId.ENTRANCE_GIFT;
        public const int AbyssalGuardHomePass = 3052;
        public const int InvestProgram = 3053;
        public const int InvestSale = 3054;
    }
}
