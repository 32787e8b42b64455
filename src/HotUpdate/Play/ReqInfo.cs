/*
 * Gives the two gods-war scene requests, entering the scene and fetching its info, readable names
 * over their ChickenWarCMD ids.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 神战模块的请求编号（ChickenWarCMD）
    /// </summary>
    public enum ReqInfo
    {
        EnterGodsWarScene = ChickenWarCMD.C2S_CHICKEN_WAR_SCENE_ENTER,
        GodsWarSceneInfo = ChickenWarCMD.C2S_CHICKEN_WAR_SCENE_INFO_GET,
    }
}
