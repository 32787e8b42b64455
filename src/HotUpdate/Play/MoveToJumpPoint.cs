/*
 * Moves the player's unit to a jump point in the current map and runs a jump behavior on arrival.
 * If the unit is already within SPACING, the jump executes at once. Otherwise jump and position
 * are stored and a move starts. Its callback forwards to OnMoveEnd only while jump still refers to
 * the target captured for that move, so a callback from a replaced move is ignored.
 */
using AOT;
using UnityEngine;
namespace HotUpdate.Play
{
    /// <summary>
    /// 移动到跳转点 
    /// </summary>
    public class MoveToJumpPoint
    {
        /// <summary>
        /// 移动间距
        /// </summary>
        const float SPACING = 1;
        /// <summary>
        /// 当前跳转点数据
        /// </summary>
        Vector2 position;
        /// <summary>
        /// 当前跳转点数据
        /// </summary>
        JumpDB jump;
        /// <summary>
        /// 自动通过跳转点
        /// </summary>
        /// <param name="data">跳转点数据</param>
        public void MoveTo(JumpPointData data)
        {
            // Ignored for a missing record or for the point already being approached.
            if (data.Db == null || data.Db == jump)
            {
                return;
            }
            // Only jump points in the current map are handled.
            if (data.Db.sceneID != Singleton<SceneController>.Ins.MapId)
            { return; }
            // Cleared before the distance check so no stale target survives an immediate jump.
            jump = null;
            if ((data.Position - GlobalModule.SelfData.Unit.Body.Position2D).magnitude <= SPACING)
            {
                JumpData wd = Singleton<BehaviorFactory>.Ins.TakeData<JumpData>();
                wd.data = data.Db;
                GlobalModule.SelfData.Unit.Behavior.Execute(wd);
            }
            else
            {
                jump = data.Db;
                position = data.Position;
                JumpDB target = data.Db;
                // Spacing 0 asks the move to reach the point itself; the arrival check below still
                // accepts anything within SPACING.
                LeaderUtils.Move(position, 0, 0, true, true, (interrupt, param) =>
                {
                    if (jump == target)
                    {
                        OnMoveEnd(interrupt, param);
                    }
                });
            }
        }
        /// <summary>
        /// 自动触发跳转
        /// </summary>
        /// <param name="interrupt">是否因触发其他移动被打断</param>
        /// <param name="param">附加参数</param>
        private void OnMoveEnd(bool interrupt, object param)
        {
            if (jump == null)
            {
                return;
            }
            if (!interrupt)
            {
                if ((position - GlobalModule.SelfData.Unit.Body.Position2D).magnitude <= SPACING)
                {
                    JumpData wd = Singleton<BehaviorFactory>.Ins.TakeData<JumpData>();
                    wd.data = jump;
                    GlobalModule.SelfData.Unit.Behavior.Execute(wd);
                }
            }
            // Cleared in every case so a later request for this point is accepted.
            jump = null;
        }
    }
}
