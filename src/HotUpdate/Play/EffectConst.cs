namespace HotUpdate.Play
{
    /// <summary>
    /// 特效 id（EffectDB），名字末尾是 id
    /// </summary>
    public static class EffectConst
    {
        /// <summary> 召唤概率升级弹出 </summary>
        public const int UI_Call_Odds_Open_2100124 = 2100124;
    }
}
