namespace HotUpdate.Play
{
    /// <summary>
    /// 神战结束的消息编号（接在 GodsWarScoreChange 之后）
    /// </summary>
    public enum GodsWarFinish
    {
        Finish = 7,
    }
}
