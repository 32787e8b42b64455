/// 摄像机近远配置阶段
/// </summary>
namespace HotUpdate
{
    /// <summary>
    /// None is the default value; Finish is the last stage listed.
    /// </summary>
    public enum CameraFarThenNearStage
    {
        None,
        FarDistance,
        FarAngle,
        Wait,
        NearDistance,
        NearAngle,
        Finish,
    }
}
