/*
 * Abstract battle unit that groups body, pendants, mount, animator, behaviour, state machine, head
 * info, effects and typed components behind one object. Init(UnitData) stores the data and chains
 * to Init(guid, type), which clears Released and calls the subclass's InitComponent. Release runs
 * OnRelease once per init cycle; OnRelease resets behaviour and state, releases head info,
 * components and effects, and restores default flags so a pooled instance can be reused.
 * Components come from UnitComponentFactory pools and return there.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AOT;

namespace HotUpdate
{
    /// <summary>
    /// 战斗单位基类
    /// 设计：使用外观模式设计，为每个战斗单位的操作提供方法
    /// 每个战斗单位由角色、动画机、行为机等部分组成
    /// </summary>
    public abstract class UnitBase
    {
        /// <summary>
        /// -1 marks a unit that is not initialised or has been released; Init sets the id and
        /// OnRelease restores -1.
        /// </summary>
        public long Guid { get; private set; } = -1;
        
        /// <summary>
        /// 表现体类型
        /// </summary>
        public int Type { get; private set; }

        /// <summary>
        /// 是否正在关注
        /// </summary>
        public bool Focused { get; set; } = false;

        /// <summary>
        /// 实体体是否被激活
        /// </summary>
        public bool Actived
        {
            get
            {
                // Without a body the unit counts as inactive.
                if (null == body)
                {
                    return false;
                }

                return body.Actived;
            }
        }

        /// <summary>
        /// 单位是否在镜头内，可见
        /// </summary>
        public bool InCamera => body != null && body.Render != null && body.Render.isVisible;

        /// <summary>
        /// 信息数据是否被锁定，整个周期的数据是稳定的，避免过度计算，优化性能
        /// </summary>
        public bool Locked { get; set; } = false;

        /// <summary>
        /// 死亡时是否移除
        /// </summary>
        public bool DeadRemove { get; set; } = true;

        /// <summary>
        /// 是否正在被释放
        /// </summary>
        public bool Released { get; private set; } = false;

        /// <summary>
        /// 存储该实体身上的所有效果
        /// </summary>
        private readonly Dictionary<int, IEffect> effects = new Dictionary<int, IEffect>();
        
        /// <summary>
        /// 该单位拥有的不同组件，可以获取不同组件调用组件方法
        /// </summary>
        private readonly Dictionary<Type, IUnitComponent> components = new Dictionary<Type, IUnitComponent>();

        /// <summary>
        /// 施法完成时是否重置单位方向
        /// </summary>
        public bool ValidateForwardAtCast { get; set; } = true;

        /// <summary>
        /// 当前是否己方
        /// 即与当前客户端控制角色属同一玩家
        /// </summary>
        public virtual bool IsSelf => false;
        
        /// <summary>
        /// 当前是否自己
        /// 即为当前客户端控制角色
        /// </summary>
        public virtual bool IsOurSelf => false;

        /// <summary>
        /// 默认层
        /// </summary>
        public virtual int DefaultLayer => 27;
        
        /// <summary>
        /// 角色表现数据
        /// </summary>
        public UnitData Data { get; private set; }
        
        /// <summary>
        /// 角色身体
        /// </summary>
        protected IUnitBody body;
        
        /// <summary>
        /// 配件
        /// </summary>
        protected IUnitPendants pendants;

        /// <summary>
        /// 坐骑
        /// </summary>
        protected IUnitMount mount;
        
        /// <summary>
        /// 动画机
        /// </summary>
        protected IUnitAnimator animator;

        /// <summary>
        /// 行为树
        /// </summary>
        protected AbsBehavior behavior;

        /// <summary>
        /// 状态切换由 StateMachine 内判断状态转换条件
        /// </summary>
        protected StateMachine stateMachine;
        
        /// <summary>
        /// 头顶信息
        /// </summary>
        public IHeadInfo HeadInfo { get; private set; }

        /// <summary>
        /// 动画机
        /// </summary>
        public IUnitAnimator Animator => animator;

        /// <summary>
        /// 角色信息
        /// </summary>
        public IUnitBody Body => body;

        /// <summary>
        /// 配件部分
        /// </summary>
        public IUnitPendants Pendants => pendants;

        /// <summary>
        /// 坐骑部分
        /// </summary>
        public IUnitMount Mount => mount;

        /// <summary>
        /// 行为机
        /// </summary>
        public AbsBehavior Behavior => behavior;

        /// <summary>
        /// 状态机
        /// </summary>
        public StateMachine State => stateMachine;


        /// <summary>
        /// 初始化
        /// </summary>
        public void Init(UnitData data)
        {
            // Data is stored first so that it is already set when the chained Init runs
            // InitComponent.
            this.Data = data;
            Init(data.Guid, data.Type);
        }
        
        /// <summary>
        /// 初始化
        /// </summary>
        public virtual void Init(long guid, int type)
        {
            this.Guid = guid;
            this.Type = type;
            // Clearing Released re-arms Release for a unit taken back out of a pool.
            this.Released = false;

            // Runs after Guid and Type are assigned, so subclass setup can read them.
            InitComponent();
        }

        /// <summary>
        /// 公共的初始化角色组件代码放在这里
        /// </summary>
        protected abstract void InitComponent();

        /// <summary>
        /// 初始化头顶信息
        /// </summary>
        public void SetHeadInfo(IHeadInfo info)
        {
            if (Released)
            {
                // A released unit rejects new head info and leaves HeadInfo unchanged.
                LogUtil.LogError("单位己销毁，无法设置其头顶信息条");
                return;
            }

            HeadInfo = info;
            // info must be non-null. It receives Data, which is null for a unit initialised
            // through Init(guid, type) alone.
            info.SetUnit(Data);
        }

        /// <summary>
        /// 释放头顶信息
        /// </summary>
        public void ReleaseHeadInfo()
        {
            if (HeadInfo != null)
            {
                HeadInfo.Release();
                HeadInfo = null;
            }
        }

        /// <summary>
        /// 回收单位
        /// </summary>
        public void Release()
        {
            if (false == Released)
            {
                // Setting the flag before OnRelease turns repeated or nested Release calls into
                // no-ops.
                Released = true;
                OnRelease();
            }
        }

        /// <summary>
        /// 中继类的重载Release方法
        /// </summary>
        protected virtual void OnRelease()
        {
            //重置行为机
            behavior?.Reset();
            //重置状态机
            stateMachine?.Reset();
            
            ReleaseHeadInfo();
            
            //销毁是回收所有组件
            ReleaseComponent();
            
            //回收所有效果
            ReleaseEffects();

            // Resets the remaining properties to their declared values. Type keeps its old value
            // until the next Init overwrites it.
            Guid = -1;
            
            DeadRemove = true;

            Data = null;
            
            Focused = false;
            
            Locked = false;
            
            ValidateForwardAtCast = true;
        }

        /// <summary>
        /// 获取效果
        /// </summary>
        public IEffect GetEffect(int id)
        {
            if (false == effects.TryGetValue(id, out IEffect effect))
            {
                return null;
            }

            return effect;
        }

        /// <summary>
        /// 附加一个效果
        /// </summary>
        public void AddEffect(IEffect effect)
        {
            //添加效果时实体必须在线，且id不重复
            if (false == Released && false == effect.Released && false == effects.ContainsKey(effect.Id))
            {
                // Effects are keyed by Id, so a second effect with the same Id is silently
                // dropped. Nothing is added to a released unit, and no released effect is added.
                effects.Add(effect.Id, effect);
            }
        }

        /// <summary>
        /// 移除一个效果
        /// </summary>
        public void RemoveEffect(IEffect effect)
        {
            if (false == Released && effects.ContainsKey(effect.Id))
            {
                // The effect's Release runs only if it has not already been released. Once the
                // unit itself is released, nothing is removed here.
                effects.Remove(effect.Id);
                if (false == effect.Released)
                {
                    effect.Release();
                }
            }
        }

        /// <summary>
        /// 回收该单位身上的效果
        /// </summary>
        private void ReleaseEffects()
        {
            if (effects.Count > 0)
            {
                // Releases every effect without checking its Released flag. The map is cleared
                // only after the loop, because removing entries inside the foreach would break the
                // enumerator.
                foreach (var effect in effects)
                {
                    effect.Value.Release();
                }

                effects.Clear();
            }
        }

        /// <summary>
        /// 获取单位组件
        /// </summary>
        public T GetComponent<T>() where T : IUnitComponent, new()
        {
            // Returns default(T) when the type was never added. Lookup uses the exact type T, so a
            // component stored under a derived type is not found through its base type.
            components.TryGetValue(typeof(T), out IUnitComponent component);
            return (T)component;
        }
        
        /// <summary>
        /// 添加单位组件
        /// </summary>
        protected T AddComponent<T>() where T : IUnitComponent, new()
        {
            Type type = typeof(T);
            // Adding a type that is already present returns the held instance instead of creating
            // a second one.
            if (false == components.TryGetValue(type, out IUnitComponent com))
            {
                // The factory reuses a pooled instance when one is available, and runs its Init
                // with this unit either way.
                com = UnitComponentFactory.GetComponent<T>(this);
                components.Add(type, com);
            }

            return (T)com;
        }

        /// <summary>
        /// 移除单位组件
        /// </summary>
        protected void RemoveComponent<T>() where T : IUnitComponent, new()
        {
            Type type = typeof(T);
            if (components.TryGetValue(type, out IUnitComponent component))
            {
                // The component returns to the factory pool before its entry is removed; removing
                // a type that was never added does nothing.
                UnitComponentFactory.RecoverComponent(component);
                components.Remove(type);
            }
        }

        /// <summary>
        /// 回收该单位身上的组件
        /// </summary>
        private void ReleaseComponent()
        {
            //回收单位组件
            foreach (var component in components.Values)
            {
                // Every component returns to its pool, and the map is cleared after the loop
                // rather than during it.
                UnitComponentFactory.RecoverComponent(component);
            }
            
            components.Clear();
            
            //清理部分常用组件对象
            body = null;
            animator = null;
            pendants = null;
            mount = null;
        }
    }
}
