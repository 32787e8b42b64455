/*
 * Defines the message types that the washing event passes over its event buses. Constructors copy
 * their arguments into public fields, and the classes with no fields carry meaning only through
 * their type. In the shown controller, LoadGame handles EventWashingGameData to pick a mini-game
 * and GameOver handles EventWashingGameOverData. EventWashingAllGameOverData is published when no
 * step remains.
 */
namespace game
{
    using UnityEngine;

    /// <summary>
    /// 摄像机移动。
    /// </summary>
    public class EventWashingCameraMoveData
    {
        /// <summary>
        /// The direction the camera is asked to move in.
        /// </summary>
        public EventWashingCameraMoveDirection direction;

        public EventWashingCameraMoveData(EventWashingCameraMoveDirection direction)
        {
            this.direction = direction;
        }
    }
    public class EventWashingCameraStopData
    {
    }

    /// <summary>
    /// 手势目标位置数据。
    /// </summary>
    public class EventWashingGestureFollowPositionData
    {
        public Vector2 position;
        /// <summary>
        /// Sent together with the position, so a single message both moves the target and says
        /// whether following is on.
        /// </summary>
        public bool isFollowing;

        public EventWashingGestureFollowPositionData(Vector2 position, bool isFollowing)
        {
            this.position = position;
            this.isFollowing = isFollowing;
        }
    }


    /// <summary>
    /// 清洁剂跟随位置更新。
    /// </summary>
    public class EventWashingCleanerFollowPositionData
    {
        public Vector3 position;
        /// <summary>
        /// Travels with the position so a receiver gets both in one message.
        /// </summary>
        public Vector3 normal;

        public EventWashingCleanerFollowPositionData(Vector3 position, Vector3 normal)
        {
            this.position = position;
            this.normal = normal;
        }
    }
    
    /// <summary>
    /// 监听泡沫量进度
    /// </summary>
    public class EventWashingMonitoringFoamProgressData
    {
        /// <summary>
        /// The foam progress value as given by the publisher; no range is enforced here.
        /// </summary>
        public float progress;

        public EventWashingMonitoringFoamProgressData(float progress)
        {
            this.progress = progress;
        }
    }

    /// <summary>
    /// 加载小游戏
    /// </summary>
    public class EventWashingGameData
    {
        /// <summary>
        /// 小游戏资源名
        /// </summary>
        public string resName;
        
        /// <summary>
        /// 小游戏类型
        /// </summary>
        public cfg.EventWashingOperation gameType;
        
        /// <summary>
        /// 小游戏ID
        /// </summary>
        public int gameID;

        /// <summary>
        /// 工具类型
        /// </summary>
        public cfg.EventWashingTool toolType;

        /// <summary>
        /// 工具ID
        /// </summary>
        public int toolID;

        /// <summary>
        /// LoadGame uses resName as the Addressables key, gameType with gameID to pick the game in
        /// the collection, and toolType with toolID to pick the tool.
        /// </summary>
        public EventWashingGameData(string resName, cfg.EventWashingOperation gameType, int gameID, cfg.EventWashingTool toolType, int toolID)
        {
            this.resName = resName;
            this.gameType = gameType;
            this.gameID = gameID;
            this.toolType = toolType;
            this.toolID = toolID;
        }
    }

    /// <summary>
    /// 小游戏结束。
    /// </summary>
    public class EventWashingGameOverData
    {

    }

    /// <summary>
    /// 刷出确认提示弹板。
    /// </summary>
    public class EventWashingConclusionData
    {

    }

    /// <summary>
    /// 步骤结束。
    /// </summary>
    public class EventWashingStepOverData
    {

    }

    /// <summary>
    /// 全部小游戏结束。
    /// </summary>
    public class EventWashingAllGameOverData
    {

    }

    /// <summary>
    /// 码头令牌更新事件。
    /// </summary>
    public class EventWashingTokenUpdateData
    {

    }

    /// <summary>
    /// 工具进入第一阶段区域
    /// </summary>
    public class EventWashingToolEnter1stStageData
    {

    }

    /// <summary>
    /// Empty marker types: the type alone identifies the event.
    /// </summary>
    public class EventWashingToolExit1stStageData
    {

    }

    public class EventWashingToolEnter2ndStageData
    {
    }
    
    public class EventWashingToolExit2ndStageData
    {
    }
}
