/*
 * On Awake, passes the obstacle manager's obstacle list to the fish manager, but only when both
 * references are set.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 鱼类视图控制器
/// </summary>
public class AquariumFishController : MonoBehaviour
{
    public AquariumCameraManager cameraManager;
    public FishManager fishManager;
    public FishEggManager fishEggManager;
    public AquariumObstacleManager obstacleManager;

    private void Awake()
    {
        if (obstacleManager != null && fishManager != null)
        {
            fishManager.obstacleGo = obstacleManager.obstacleGo;
        }
    }
}
