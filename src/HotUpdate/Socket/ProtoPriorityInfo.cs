/*
 * Priority of one registered (modId, messageId) pair, and how many registrations share it.
 */
namespace HotUpdate.Socket
{
    public class ProtoPriorityInfo
    {
        public int priority;
        public int referenceCount;
    }
}
