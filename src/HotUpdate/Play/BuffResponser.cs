/*
 * Applies server buff updates to a scene unit. Each handler first has the shared SceneObject
 * singleton read a unit reference from the buffer. The message is dropped when that read fails or
 * the unit is not LivingData. Only then are the buff fields read, and the add, remove and
 * time-change commands map to Add, Remove and Refresh on that unit's Buffer.
 */
using AOT;
using HotUpdate.Socket;
using Proto;

namespace HotUpdate.Play
{
    public class BuffResponser : BaseResponser
    {
        public override int ModId => (int) ModuleConst.Buff;

        protected override void OnInit()
        {
            handlers.Add((int) BuffCmdConst.Add, OnAddBuff);
            handlers.Add((int) BuffCmdConst.Remove, OnRemoveBuff);
            handlers.Add((int) BuffCmdConst.TimeChange, OnBuffTimeChange);
        }
        
        private void OnAddBuff(ByteBuf buf)
        {
            if (!Singleton<SceneObject>.Ins.Read(buf))
            {
                return;
            }
            // The unit is captured here because a later taunt read reuses the same singleton and
            // replaces its Unit and Guid.
            if (Singleton<SceneObject>.Ins.Unit is not LivingData data) { return; }
            var buffer = data.Buffer;
            if (buffer != null)
            {
                var id = buf.ReadInt32();
                var db = DB.Get<BuffDB>(buf.ReadInt32());
                if (db != null)
                {
                    long time = buf.ReadInt64();
                    // Stays -1 unless the buff is a taunt on the player's own unit; in that case a
                    // second unit reference follows in the payload.
                    long tauntTarget = -1;
                    if (data.IsSelf && db.IsTaunt)
                    {
                        Singleton<SceneObject>.Ins.Read(buf, false);
                        tauntTarget = Singleton<SceneObject>.Ins.Guid;
                    }
                    buffer.Add(id, db, time, tauntTarget);
                }
            }
        }
        
        private void OnRemoveBuff(ByteBuf buf)
        {
            if (!Singleton<SceneObject>.Ins.Read(buf))
            {
                return;
            }
            if (Singleton<SceneObject>.Ins.Unit is not LivingData data) { return; }
            data.Buffer?.Remove(buf.ReadInt32());
        }
        
        private void OnBuffTimeChange(ByteBuf buf)
        {
            if (!Singleton<SceneObject>.Ins.Read(buf))
            {
                return;
            }
            if (Singleton<SceneObject>.Ins.Unit is not LivingData data) { return; }
            // C# evaluates arguments left to right, so the int32 buff id is read before the int64
            // time.
            data.Buffer?.Refresh(buf.ReadInt32(), buf.ReadInt64());
        }
        
    }
}
