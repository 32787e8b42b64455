/*
 * Sends the client's task-module requests. Each method opens a buffer tagged with the Task module
 * id and a request type, writes an int argument when the request needs one, and sends it.
 */
using AOT;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class TaskRequester : BaseRequester<TaskRequester>
    {
        private readonly int ModId = (int)CfgModuleId.Task;

        //到达点传送
        public void ReachPoint()
        {
            // This request has no payload beyond the header.
            var buf = InitSendBuf(ModId, (int)TaskRequestType.ReachPoint);
            DoSend();
        }

        //任务提交
        public void SubmitTask(int taskId)
        {
            var buf = InitSendBuf(ModId, (int)TaskRequestType.SubmitTask);
            buf.WriteInt32(taskId);
            DoSend();
        }

        //获取护送任务采集点
        public void GetEscortPos(int template)
        {
            var buf = InitSendBuf(ModId, (int)TaskRequestType.GetEscortPos);
            buf.WriteInt32(template);
            DoSend();
        }
    }
}
