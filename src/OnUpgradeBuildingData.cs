/*
 * Holds the commands Building.OnUpgradeBuilding reads, and the task source that Building.OnFix
 * completes after the fix timeline.
 */
using System.Threading.Tasks;

public class OnUpgradeBuildingData
{
    public EBuildingType type;

    //是否可以继续执行
    public bool CanContinue;

    //timeline index
    public int TimelineId;

    //开始时间
    public float StartTime;

    //持续时间
    public float Duration;

    //播放速度
    public float Speed = 1f;

    /// <summary>
    /// CanContinue defaults to true, and Building sets it again when a segment ends.
    /// </summary>
    public OnUpgradeBuildingData(EBuildingType buildingType, bool CanContinue = true)
    {
        type = buildingType;
        this.CanContinue = CanContinue;
    }
}

public class OnUpgradeBuildingFix
{
    public TaskCompletionSource<bool> ts = new TaskCompletionSource<bool>();
}
