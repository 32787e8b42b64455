/*
 * Enter carries the scene enter error id; the other two members are the scene info fetch error and
 * success ids.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 神战模块服务器回复的消息编号；GodsWarResponser 把它和 GodsWarScoreChange、GodsWarFinish、ChickenWarFinish 放进同一张表，取值互不相同
    /// </summary>
    public enum GodsWarToC
    {
        Enter = ChickenWarCMD.S2C_CHICKEN_WAR_SCENE_ENTER_ERR,
        SceneGetGodsFightInfoErr = ChickenWarCMD.S2C_CHICKEN_WAR_SCENE_INFO_GET_ERR,
        SceneGetGodsFightInfoOK = ChickenWarCMD.S2C_CHICKEN_WAR_SCENE_INFO_GET_OK,
    }
}
