/*
 * Base for auxiliary camera behaviours that CameraManager runs one at a time in place of the main
 * camera. Each reports a Type key, starts and stops itself, and declares which types it blocks.
 */
using System.Collections.Generic;

namespace HotUpdate
{
    public abstract class CameraBase
    {
        protected NewMainCamera mainCamera;
        protected CameraManager manager;

        public abstract int Type { get; }

        public virtual bool LossControl { get; protected set; } = true;

        public abstract bool Stop();
        public abstract bool Start();

        public bool Running { get; protected set; }

        public virtual bool CanCastSkill { get; protected set; }

        public virtual bool SameTypeInterrupt { get; protected set; } = true;

        public virtual List<int> ExcludeTypes { get; protected set; }

        /// <summary>
        /// Assigned by CameraManager.StartAuxiliaryCamera only when Start succeeds.
        /// </summary>
        public int SerId { get; set; }

        public CameraBase() 
        {
            manager = CameraManager.Ins;
            mainCamera = manager.MainCamera;
        }

        public virtual void RunningCameraExcludeHandle(CameraBase camera) { }
        public virtual void WillRunCameraExcludeHandle(CameraBase camera) { }
    }
}
