/*
 * Registers handlers for the pick module's server message numbers 0 to 4. Every handler has an
 * empty body, so pick messages reach a method, but none of them reads its payload or changes any
 * state.
 */
using HotUpdate.Socket;

#region s2c

namespace HotUpdate.Play
{
    public class PickResponser : BaseResponser
    {
        public override int ModId => (int)ModuleID.Pick;

        /// <summary>
        /// Each key is a message number within ModId, and the value is the method that receives
        /// that message's buffer.
        /// </summary>
        protected override void OnInit()
        {
            handlers.Add(0, PickErr);			// 拾取错误
            handlers.Add(1, PickStart);			// 拾取开始
            handlers.Add(2, PickEnd);			// 拾取结束
            handlers.Add(3, PickInterrupted);	// 拾取中断
            handlers.Add(4, PickDeadMonster);	// 拾取未死亡的怪物
        }
        
        private void PickErr(ByteBuf buf)
        {
        }
        
        private void PickStart(ByteBuf buf)
        {
        }
        
        private void PickEnd(ByteBuf buf)
        {
        }
        
        private void PickInterrupted(ByteBuf buf)
        {
        }
        
        private void PickDeadMonster(ByteBuf buf)
        {
        }
    }
}

#endregion
