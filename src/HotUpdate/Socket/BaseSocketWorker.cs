/*
 * Buffers incoming protocol messages, sorts them into priority queues and hands them to per-module
 * responders, leaving connect, send and pause behaviour to subclasses. Each incoming payload goes
 * through HandleReceiveQueue, which reads its module and message ids and either dispatches it at
 * once (Frame priority) or queues it by registered priority. DistributionProto then moves at most
 * MAX queued messages into receiveQueue and dispatches each one by module id. Responders are kept
 * one per module id, and priorities are reference-counted per (modId, messageId) pair. Clear
 * empties every queue and drops all responders, so they must be added again after a close.
 */
using System;
using System.Collections.Generic;
using Google.Protobuf;
using HotUpdate;
using LogUtil = AOT.LogUtil;

namespace HotUpdate.Socket
{
    public class BaseSocketWorker
    {
        /// <summary>
        /// Cap on how many messages DistributionHandleReceiveQueue lets receiveQueue hold before it
        /// stops pulling from the priority queues.
        /// </summary>
        private const int MAX = 20; //一次从多线程获取的数据不超过20次
        /// <summary>
        /// priority, modId and count are scratch fields reused by the dispatch loops, not state
        /// carried between calls.
        /// </summary>
        private int priority;
        private int modId; //协议与模块对应id
        private int count;

        /// <summary>
        /// Scratch slot filled by TryGetValue in both dispatch paths; it holds whichever responder
        /// was matched last.
        /// </summary>
        private IResponser responser; //消息分发
        /// <summary>
        /// readBuf serves DistributionProto and priorityReadBuf serves HandleReceiveQueue;
        /// SetByteArray points each at one message's bytes before reading.
        /// </summary>
        private ByteBuf readBuf;
        private ByteBuf priorityReadBuf;

        /// 优先级列表
        private readonly Dictionary<int, ProtoPriorityInfo> priorityHandle;
        /// <summary>
        /// Pools ProtoPriorityInfo entries so that repeated registering and unregistering reuses
        /// objects; UnRegisterProtoPriority returns an entry here when its count reaches zero.
        /// </summary>
        private readonly ObjectPool<ProtoPriorityInfo> priorityInfoPool;

        /// 优先级别队列，多线程接收到协议先放这里，再放到最终进入队列
        private List<Queue<byte[]>> priorityReceiveQueue;
        
        /// 消息管理 key-modId  value-IResponser
        protected readonly Dictionary<int, IResponser> responsers;
        protected Queue<byte[]> sendQueue; //发送队列
        protected ByteBuf receiveBuf; //接收字节处理
        protected Queue<byte[]> receiveQueue; //接收队列

        /// 需要触发关闭回调
        protected bool needTriggerCloseEvent;

        /// <summary>
        /// 当前连接状态
        /// </summary>
        public SocketStatus Status { get; protected set; }

        /// <summary>
        /// 解码器
        /// </summary>
        public ISocketDecoder Decoder { get; set; }
        
        /// <summary>
        /// 编码器
        /// </summary>
        public ISocketEncoder Encoder { get; set; }
        
        /// <summary>
        /// 是否暂停接收协议数据
        /// </summary>
        public virtual bool Paused { get; protected set; }
        
        /// <summary>
        /// Starts in Closed status; receiveBuf is created with SocketModule.MAX_RECEIVE_BYTES, the
        /// same limit DefaultSocketDecoder enforces on one packet's length.
        /// </summary>
        public BaseSocketWorker()
        {
            Status = SocketStatus.Closed;
            
            responsers = new Dictionary<int, IResponser>();
            sendQueue = new Queue<byte[]>(); //发送队列
            receiveBuf = new ByteBuf(SocketModule.MAX_RECEIVE_BYTES); //接收字节处理
            receiveQueue = new Queue<byte[]>(); //接收队列
            readBuf = new ByteBuf();
            priorityReadBuf = new ByteBuf();
            // The priority queues must exist before any message reaches HandleReceiveQueue, which
            // indexes them directly by priority.
            InitPriorityReceiveQueue();
            priorityHandle = new Dictionary<int, ProtoPriorityInfo>(64);
            priorityInfoPool = new ObjectPool<ProtoPriorityInfo>(() => { return new ProtoPriorityInfo(); });
        }

        /// <summary>
        /// 连接
        /// </summary>
        public virtual void Connect(string url, int port)
        {
        }

        /// <summary>
        /// 发送消息
        /// </summary>
        public virtual void Send(byte[] bytes, bool nolimit = false)
        {
        }

        /// <summary>
        /// 关闭
        /// </summary>
        public virtual void Close()
        {
            //判断是否己关闭
            if (Status == SocketStatus.Closed)
            {
                // When the worker is already closed, returning here keeps Clear, and its Continue
                // call, from running a second time.
                return;
            }

            Clear();
        }
        
        /// <summary>
        /// 继续处理协议数据
        /// </summary>
        public virtual void Continue()
        {
        }

        /// <summary>
        /// 处理完当前逻辑流程
        /// </summary>
        public virtual void WaitForLogic()
        {
        }
        
        /// <summary>
        /// 添加消息监听
        /// </summary>
        public bool AddResponser(IResponser responser)
        {
            // A ModId of -1 is refused and logged, and AddResponser returns false.
            if (responser.ModId == -1)
            {
                LogUtil.LogError($"{responser.GetType().Name}的消息模块号为-1，不合法请检查！");
                return false;
            }

            //检查是否存在相同的key，k=modId;v=responser
            if (responsers.ContainsKey(responser.ModId))
            {
                // Only one responder is kept per module id; a second one is refused, so the first
                // registration wins.
                LogUtil.LogError($"己添加了{responser.ModId}的Responser：{responser.GetType().Name}");
                return false;
            }

            responsers.Add(responser.ModId, responser);
            
            return true;
        }

        /// <summary>
        /// 是否己添加模块
        /// </summary>
        public bool IsAddResponsers(int modId)
        {
            return responsers.ContainsKey(modId);
        }

        /// <summary>
        /// 注册协议优先级
        /// </summary>
        /// <param name="modId">协议消息模块</param>
        /// <param name="messageId">协议消息Id</param>
        /// <param name="priority">优先级（0高-2低）建议启动协议放0优先级，进入游戏后3种都可用</param>
        public void RegisterProtoPriority(int modId, int messageId, int priority)
        {
            // Several callers may register the same pair; with the same priority each call adds
            // one reference, e.g. two calls for (5, 1, 2) leave referenceCount at 2.
            int key = GeneratePriorityKey(modId, messageId);
            if (priorityHandle.TryGetValue(key, out ProtoPriorityInfo info))
            {
                // A differing priority is logged and ignored, leaving the first priority and its
                // count untouched.
                if (priority != info.priority)
                {
                    LogUtil.LogError($"添加的协议优先级已有其他优先级，不可修改：modId={modId}，messageId={messageId}");
                    return;
                }

                info.referenceCount++;
                return;
            }

            // HandleReceiveQueue uses priority as an index into priorityReceiveQueue unless it
            // equals SocketPriority.Frame, so it must be Frame or a valid queue index.
            info = priorityInfoPool.Take();
            info.priority = priority;
            info.referenceCount = 1;
            priorityHandle.Add(key, info);
        }

        /// <summary>
        /// 取消注册协议优先级
        /// </summary>
        /// <param name="modId">协议消息模块</param>
        /// <param name="messageId">协议消息Id</param>
        public void UnRegisterProtoPriority(int modId, int messageId)
        {
            int key = GeneratePriorityKey(modId, messageId);
            // Unknown pairs are ignored. Each call drops one reference, and the entry is removed
            // and pooled only at zero, so a pair registered twice needs two calls.
            if (priorityHandle.TryGetValue(key, out ProtoPriorityInfo info))
            {
                info.referenceCount--;
                if (info.referenceCount == 0)
                {
                    priorityHandle.Remove(key);
                    priorityInfoPool.Restore(info);
                }
            }
        }

        /// <summary>
        /// Empties queues and buffers and drops all responders; entries in priorityHandle are kept,
        /// with only their storage trimmed. Continue runs last, after Status is already Closed.
        /// </summary>
        protected virtual void Clear()
        {
            priorityInfoPool.Clear();

            priorityReadBuf.Dispose();
            priorityHandle.TrimExcess();
            
            foreach (Queue<byte[]> queue in priorityReceiveQueue)
            {
                queue.Clear();
                queue.TrimExcess();
            }

            sendQueue.Clear();
            sendQueue.TrimExcess();
            
            receiveQueue.Clear();
            receiveQueue.TrimExcess();
            
            receiveBuf.Clear();

            readBuf.Dispose();
            
            responsers.Clear();
            
            Status = SocketStatus.Closed;
            needTriggerCloseEvent = false;
            
            Continue();
        }

        /// <summary>
        /// 发送逻辑
        /// </summary>
        protected virtual void InternalSend(byte[] bytes)
        {
        }

        /// <summary>
        /// 处理接收队列数据
        /// </summary>
        protected void HandleReceiveQueue(byte[] bytes)
        {
            // Each payload begins with two varints, module id then message id; these reads move
            // priorityReadBuf past both.
            priorityReadBuf.SetByteArray(bytes);
            int modId = SocketByteUtil.ReadInt32(priorityReadBuf);
            int messageId = SocketByteUtil.ReadInt32(priorityReadBuf);
            
            if (priorityHandle.TryGetValue(GeneratePriorityKey(modId, messageId), out ProtoPriorityInfo info))
            {
                // Frame-priority messages skip queuing and reach the responder immediately, with
                // the buffer positioned after the ids; if no responder has that module id, the
                // message is dropped.
                if (info.priority == (int)SocketPriority.Frame)
                {
                    if (responsers.TryGetValue(modId, out responser))
                    {
                        responser.Receive(messageId, priorityReadBuf);
                    }
                }
                else
                {
                    // Any other registered priority selects the queue with the same index.
                    priorityReceiveQueue[info.priority].Enqueue(bytes);
                }
            }
            else
            {
                // Messages with no registered priority go to queue 1.
                priorityReceiveQueue[1].Enqueue(bytes);
            }

            priorityReadBuf.Dispose();
        }

        /// <summary>
        /// 处理协议数据分发
        /// </summary>
        protected void DistributionProto()
        {
            //是否暂停处理协议数据
            if (Paused)
            {
                // While paused nothing moves: messages stay in the priority queues and in
                // receiveQueue until a later call.
                return;
            }
            
            //处理数据分发
            DistributionHandleReceiveQueue();

            if (receiveQueue.Count == 0)
            {
                return;
            }

            // count is taken up front so that only the messages present now are dispatched. Only
            // modId is read, so the responder gets the buffer positioned at the message id;
            // messages whose module has no responder are dequeued and dropped.
            count = receiveQueue.Count;
            while (count > 0)
            {
                readBuf.SetByteArray(receiveQueue.Dequeue());
                modId = SocketByteUtil.ReadInt32(readBuf);
                if (responsers.TryGetValue(modId, out responser))
                {
                    responser.Receive(readBuf);
                }

                count--;
            }

            readBuf.Dispose();
        }

        private int GeneratePriorityKey(int modId, int messageId)
        {
            // Packs the pair into one key, e.g. modId 3 and messageId 12 give 3012; keys stay
            // distinct only while messageId lies in 0..999.
            return modId * 1000 + messageId;
        }

        /// <summary>
        /// 初始化优先级接收队列
        /// </summary>
        private void InitPriorityReceiveQueue()
        {
            // Creates one queue per index from SocketPriority.One up to, but not including,
            // SocketPriority.Three.
            priorityReceiveQueue = new List<Queue<byte[]>>();
            for (int i = (int)SocketPriority.One, count = (int)SocketPriority.Three; i < count; i++)
            {
                priorityReceiveQueue.Add(new Queue<byte[]>());
            }
        }

        private void DistributionHandleReceiveQueue()
        {
            ///避免主线程处理不过来，因些要限制每帧接收量
            priority = (int)SocketPriority.Three - 1;
            
            // Walks the queues from the last index down to 0, topping receiveQueue up to MAX. For
            // example, with 5 messages already waiting and 30 in the last queue, 15 are moved, the
            // count reaches 20 and the walk stops. When receiveQueue already holds MAX or more,
            // max is zero or negative and nothing moves.
            while (priority >= 0)
            {
                if (priorityReceiveQueue[priority].Count > 0)
                {
                    for (int i = 0, max = Math.Min(MAX - receiveQueue.Count, priorityReceiveQueue[priority].Count);
                        i < max;
                        i++)
                    {
                        receiveQueue.Enqueue(priorityReceiveQueue[priority].Dequeue());
                    }

                    //每帧最多只能处理20条协议，避免主线程处理不过来
                    if (receiveQueue.Count >= MAX)
                    {
                        break;
                    }
                }

                priority--;
            }
        }
    }
}
