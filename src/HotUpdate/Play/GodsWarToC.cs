namespace HotUpdate.Play
{
    /// <summary>
    /// 神战模块服务器回复的消息编号；GodsWarResponser 把它和 GodsWarScoreChange、GodsWarFinish 放进同一张表，取值互不相同
    /// </summary>
    public enum GodsWarToC
    {
        Enter = 1,
        SceneGetGodsFightInfoErr = 2,
        SceneGetGodsFightInfoOK = 3,
    }
}
