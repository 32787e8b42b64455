using AOT;
using HotUpdate.Event;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    /// <summary>
    /// Limited-time activity pushes (ActivityCMD). A status push is a count followed by
    /// (activity type, state) pairs; a sign-up push is an activity type and whether the player is
    /// signed up; a notice push is an activity type.
    /// </summary>
    public class ActivityResponser : BaseResponser
    {
        public override int ModId => ActivityCMD.MOD_ID;

        protected override void OnInit()
        {
            handlers.Add(ActivityCMD.S2C_LIMIT_ACTIVITY_STATUS_PUSH, OnStatusPush);
            handlers.Add(ActivityCMD.S2C_LIMIT_ACTIVITY_SIGN_UP_STATUS_PUSH, OnSignUpStatusPush);
            handlers.Add(ActivityCMD.S2C_LIMIT_ACTIVITY_NOTICE_PUSH, OnNoticePush);
        }

        private void OnStatusPush(ByteBuf buf)
        {
            int count = buf.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                int type = buf.ReadInt32();
                var state = (EActivityState)buf.ReadInt32();
                if (ManagedSingleton<ActivityData>.Ins.SetState(type, state))
                {
                    Singleton<EventModule>.Ins.TriggerEvent(EventId.Activity_State_Changed, null, type);
                }
            }
        }

        private void OnSignUpStatusPush(ByteBuf buf)
        {
            int type = buf.ReadInt32();
            // Whether the player is signed up; the activity's own data asks the server for it.
            buf.ReadBool();
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Activity_State_Changed, null, type);
        }

        private void OnNoticePush(ByteBuf buf)
        {
            int type = buf.ReadInt32();
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Activity_Notice, null, type);
        }
    }
}
