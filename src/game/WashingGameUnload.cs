/*
 * Reuses the removal game unchanged, except that the game type is set to Removing and the state
 * starts as Invalid.
 */
using cfg;
using DG.Tweening;
using UnityEngine;

namespace game
{
    /// <summary>
    /// 游戏：抬升风帆，装载刷子（换帆）
    /// </summary>
    public class WashingGameUnload : WashingGameRemove
    {
        public override void InitGame(string name)
        {
            base.InitGame(name);
            m_GameType = EventWashingOperation.Removing;
            m_Status = EventWashingActionStatus.Invalid;
        }
    }
}
