/*
 * Base behaviour for a tool that moves between a display pose and a work spot and plays animations
 * while in use. PrepareAction tweens the tool to a given transform over m_PreparationTime and sets
 * the status to Preparing. Update counts the elapsed time and, once it reaches that time, invokes
 * the ready callback, switches to Executing and stops the prepare animation. StartExecuting and
 * StopExecuting drive the operation animation, and MoveToExhibition or JumpToExhibition return the
 * tool to InitTransfom. Subclasses override the animation hooks and stage methods and set m_Type
 * in InitTool.
 */
using cfg;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

namespace game
{
    public class OperatingToolsBase : MonoBehaviour
    {
        /// <summary>
        /// Serves both as the tween duration in MoveToTransform and as the wait before the ready
        /// callback, so the callback fires about when the tween ends.
        /// </summary>
        [Tooltip("工具操作前的准备时间，常用于移到指定位置等。")]
        public float m_PreparationTime = 0.1f;

        [Tooltip("工具ID")]
        public int m_ID;

        /// <summary>
        /// The rest pose the tool returns to. When it is null, the exhibition methods only stop
        /// animations.
        /// </summary>
        [HideInInspector]
        public Transform InitTransfom;

        /// <summary>
        /// Gates PlayOperationAnimation and PlayPrepareAnimation; the stop calls are not gated.
        /// </summary>
        protected bool m_IsAuthorizedAnimation = true;
        /// <summary>
        /// Set by PrepareAction and invoked once per preparation from Update.
        /// </summary>
        private UnityAction<OperatingToolsBase> m_ReadyAction;
        protected EventWashingActionStatus m_Status;
        protected float m_PrepareCumulativeTime; //走到指定位置累计时间
        protected EventWashingTool m_Type;

        public void JumpToExhibition()
        {
            if (InitTransfom == null)
            {
                return;
            }

            transform.parent = InitTransfom.parent;
            // SetParent with false keeps the local values, then the world pose is copied, so the
            // final pose matches InitTransfom whatever the parent.
            transform.SetParent(InitTransfom.parent, false);
            transform.localScale = InitTransfom.localScale;
            transform.rotation = InitTransfom.rotation;
            transform.position = InitTransfom.position;
        }

        public void MoveToTransform(Transform transform)
        {
            if (transform == null) return;
            // The parameter shadows the component's transform, so this.transform is the tool
            // itself. Running tweens are killed first so a new move does not fight an older one.
            this.transform.DOKill();
            this.transform.DOMove(transform.position, m_PreparationTime).SetEase(Ease.OutQuad);
            this.transform.DOScale(transform.localScale, m_PreparationTime).SetEase(Ease.Linear);
            this.transform.DORotateQuaternion(transform.rotation, m_PreparationTime).SetEase(Ease.Linear);
        }

        public virtual void MoveToExhibition()
        {
            StopPlayOperationAnimation();
            StopPlayPrepareAnimation();
            if (InitTransfom == null)
            {
                return;
            }

            MoveToTransform(InitTransfom);
            // Invalid marks the tool as idle once it is sent back.
            m_Status = EventWashingActionStatus.Invalid;
        }

        /// <summary>
        /// 是否被授权播放操作动效
        /// </summary>
        public bool IsAuthorizedAnimation
        {
            get { return m_IsAuthorizedAnimation; }
        }

        /// <summary>
        /// 授权播放操作动效
        /// </summary>
        public void AuthorizedAnimation()
        {
            m_IsAuthorizedAnimation = true;
        }

        /// <summary>
        /// 关闭授权播放操作动效
        /// </summary>
        public void NotAuthorizedAnimation()
        {
            m_IsAuthorizedAnimation = false;
        }

        /// <summary>
        /// 播放操作动画
        /// </summary>
        protected virtual void PlayOperationAnimation()
        {
        }

        /// <summary>
        /// 停止操作动画
        /// </summary>
        protected virtual void StopPlayOperationAnimation()
        {
        }

        /// <summary>
        /// 播放准备动画
        /// </summary>
        protected virtual void PlayPrepareAnimation()
        {
        }


        /// <summary>
        /// 停止准备动画
        /// </summary>
        protected virtual void StopPlayPrepareAnimation()
        {
        }

        /// <summary>
        /// 开始执行
        /// </summary>
        public virtual void StartExecuting()
        {
            m_Status = EventWashingActionStatus.Executing;
            m_PrepareCumulativeTime = 0;
            if (m_IsAuthorizedAnimation)
            {
                PlayOperationAnimation();
            }
        }


        /// <summary>
        /// 通过动画阻塞工具
        /// </summary>
        public void PrepareAction(Transform transform, UnityAction<OperatingToolsBase> readyAction, params object[] args)
        {
            m_Status = EventWashingActionStatus.Preparing;
            m_PrepareCumulativeTime = 0;
            m_ReadyAction = readyAction;
            //移动到指定位置
            MoveToTransform(transform);
            if (m_IsAuthorizedAnimation)
            {
                PlayPrepareAnimation();
            }
        }

        /// <summary>
        /// 停止执行
        /// </summary>
        public virtual void StopExecuting()
        {
            // Only an executing tool is sent back. A preparing tool just changes status, and its
            // ready callback no longer fires because Update checks for Preparing.
            if (m_Status == EventWashingActionStatus.Executing)
            {
                MoveToExhibition();
                StopPlayOperationAnimation();
            }

            m_Status = EventWashingActionStatus.Stopping;
        }

        /// <summary>
        /// 操作第一阶段
        /// </summary>
        public virtual void Enter1stStage()
        {
        }

        /// <summary>
        /// 退出第一阶段
        /// </summary>
        public virtual void Exit1stStage()
        {
        }

        /// <summary>
        /// 操作第二阶段
        /// </summary>
        public virtual void Enter2ndStage()
        {
        }

        /// <summary>
        /// 退出第二阶段
        /// </summary>
        public virtual void Exit2ndStage()
        {
        }

        /// <summary>
        /// 状态
        /// </summary>
        public EventWashingActionStatus Status
        {
            get { return m_Status; }
        }

        /// <summary>
        /// 类型
        /// </summary>
        public EventWashingTool ToolType
        {
            get { return m_Type; }
        }

        /// <summary>
        /// 工具ID
        /// </summary>
        public int ToolID
        {
            get { return m_ID; }
        }

        /// <summary>
        /// 初始化工具
        /// </summary>
        public virtual void InitTool()
        {
            // Subclasses call this first and then set m_Type. The tool ends hidden at its rest
            // pose.
            m_Type = EventWashingTool.None;
            m_PrepareCumulativeTime = 0;
            m_Status = EventWashingActionStatus.Invalid;
            JumpToExhibition();
            gameObject.SetActive(false);
        }

        protected virtual void Start()
        {
            m_PrepareCumulativeTime = 0;
            m_Status = EventWashingActionStatus.Invalid;
        }

        protected virtual void Update()
        {
            if (m_Status == EventWashingActionStatus.Preparing)
            {
                m_PrepareCumulativeTime += Time.deltaTime;
                // With m_PreparationTime 0.1 and frames of about 1/60 s, readiness triggers around
                // the sixth frame.
                if (m_PrepareCumulativeTime >= m_PreparationTime)
                {
                    //准备完成
                    m_ReadyAction?.Invoke(this);
                    m_PrepareCumulativeTime = 0;
                    m_Status = EventWashingActionStatus.Executing;
                    //停止准备动画
                    StopPlayPrepareAnimation();
                }
            }
        }
    }
}
