namespace HotUpdate.Play
{
    /// <summary>
    /// BUFF作用的状态（BuffState 之外的；取值接在 BuffState 之后）
    /// </summary>
    public enum BuffEnum
    {
        /// <summary>
        /// 无敌：带这个状态的单位不会死亡
        /// </summary>
        Invincibility = 30,
    }
}
