/*
 * Holds the enabled state of a render effect stored as a ScriptableObject asset, plus empty
 * virtual hooks for create, render, parameter update, editor change, update and destroy. The
 * effective switch is a runtime override when one is set, and otherwise the serialized value.
 * OnCreate calls SetDefaultLocalAsset before any subclass work.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

namespace HotUpdate.Render
{
    public abstract partial class BaseRender : ScriptableObject
    {
        public virtual bool Enable
        {
            // RunningEnableState is -1 when no override is set, 1 for forced on and 0 for forced
            // off. So RuntimeEnable(false) hides a serialized true until ClearRuntimeState runs.
            get => RunningEnableState != -1 ? RunningEnableState == 1 : SerializedEnable;
        }

        /// <summary>
        /// Marked NonSerialized so the runtime override is never written back into the asset.
        /// </summary>
        [NonSerialized] protected int RunningEnableState = -1;

        /// <summary>
        /// 序列化（资源上配置）的开关
        /// </summary>
        protected abstract bool SerializedEnable { get; }

        public virtual void OnDestroy()
        {
        }

        public virtual void SetDefaultLocalAsset()
        {
        }

        public virtual void OnCreate()
        {
            SetDefaultLocalAsset();
        }

        public void LoadSerialized()
        {
        }

        public virtual void OnRender(RenderTargetIdentifier current, Material final, List<int> needRelease)
        {
        }

        public virtual bool UpdateParams(Material final)
        {
            return false;
        }

        public virtual void PropertyChangeOnEditor()
        {
        }

        public virtual void OnUpdate()
        {
        }

        internal void RuntimeEnable(bool value)
        {
            RunningEnableState = value ? 1 : 0;
        }

        internal void ClearRuntimeState()
        {
            // Going back to -1 makes Enable read SerializedEnable again.
            RunningEnableState = -1;
        }

        protected void DisposedObject(UnityEngine.Object obj)
        {
            UnityEngine.Object.Destroy(obj);
        }
    }
}
