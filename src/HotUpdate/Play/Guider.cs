/*
 * Points an arrow effect on the player's own unit toward a target. AbsGuider holds the effect and
 * target; Validate shows the effect, turned flat toward the target, only beyond 8 units.
 * PositionGuider re-checks a fixed point on each self move, while UnitGuider follows a unit every
 * frame and hides the arrow while the camera is locked or the unit is gone. TargetGuiders keeps
 * one guider per type, stops the old type on a switch, and builds the effect on the player's step
 * binder when assets load, handing it to the current guider once it is ready.
 */
using System.Collections.Generic;
using HotUpdate.Event;
using UnityEngine;

namespace HotUpdate.Play
{
    public abstract class AbsGuider
    {
        protected const float UN_SHOW_DIST = 8f;
        
        protected Effect effect;
        protected Vector3 position;


        public bool running { get; protected set; }
        public abstract int type { get; }
        public abstract bool permanent { get; }


        public void SetEffect(Effect effect)
        {
            this.effect = effect;
            Validate();
        }

        public abstract bool Start();
        public abstract void Stop();


        protected void Validate()
        {
            if (effect != null && effect.EffTrans)
            {
                // Distance is measured on the ground plane by giving the target the effect's own
                // y. With the effect at (0,5,0) and the target at (6,0,8), the gap is 10, above 8,
                // so the arrow shows and faces (0.6,0,0.8).
                if (Vector3.Distance(new Vector3(position.x, effect.EffTrans.position.y, position.z), effect.EffTrans.position) > UN_SHOW_DIST)
                {
                    effect.EffTrans.gameObject.SetActive(true);
                    effect.EffTrans.forward = (new Vector3(position.x, effect.EffTrans.position.y, position.z) - effect.EffTrans.position).normalized;
                }
                else
                {
                    effect.EffTrans.gameObject.SetActive(false);
                }
            }
        }
    }

    public class PositionGuider : AbsGuider
    {
        public override int type { get { return 1; } }
        public override bool permanent { get { return true; } }


        public void Initialize(Vector3 position)
        {
            this.position = position;
        }

        public override bool Start()
        {
            if (!running)
            {
                running = true;

                EventModule.Ins.WatchEvent(Events.Self_UpdatePosition, OnSelfMove);
            }

            return true;
        }

        public override void Stop()
        {
            // Only the reference is dropped here; TargetGuiders releases the effect.
            effect = null;
            running = false;

            EventModule.Ins.RemoveEvent(Events.Self_UpdatePosition, OnSelfMove);
        }

        private void OnSelfMove()
        {
            Validate();
        }
    }

    public static class TargetGuiders
    {
        /// <summary>
        /// 0 means no guider is active; otherwise it is the type of the current guider.
        /// </summary>
        private static int type = 0;
        private static Effect effect;
        private const int GUIDE_EFFECT = 1236;

        /// <summary>
        /// Guiders are cached by type; permanent ones stay cached after they stop.
        /// </summary>
        private static Dictionary<int, AbsGuider> guiders = new Dictionary<int, AbsGuider>();


        public static void Start(Vector3 position)
        {
            // Switching type stops the guider of the previous type first.
            DoReady(1);

            AbsGuider guider;
            if (!guiders.TryGetValue(type, out guider))
            {
                // Only a PositionGuider is created here, stored under type 1.
                guider = new PositionGuider() as AbsGuider;
                guiders.Add(type, guider);
            }

            (guider as PositionGuider).Initialize(position);
            DoStart();
        }
      
        public static void Stop()
        {
            // The asset hook is removed only while a guider is active; DoReady(0) stops that
            // guider and marks none as active.
            if (type != 0)
            {
                DoReady(0);
                EventModule.Ins.RemoveEvent(Events.Self_AssetLoaded,OnAssetLoaded);
            }

            if (effect != null)
            {
                effect.Release();
                effect = null;
            }
        }


        private static void DoReady(int readyType)
        {
            AbsGuider guider;
            if ((type != 0) && (type != readyType) && guiders.TryGetValue(type, out guider))
            {
                guider.Stop();
                if (!guider.permanent)
                {
                    guiders.Remove(type);
                }
            }
            type = readyType;
        }

        private static void DoStart()
        {
            if (guiders[type].Start())
            {
                if (effect == null)
                {
                    EventModule.Ins.WatchEvent(Events.Self_AssetLoaded,OnAssetLoaded);
                    if (effect == null)
                    {
                        // If the body's move transform already exists, the effect is built now
                        // instead of waiting for the asset event.
                        if(GlobalModule.SelfData.Unit?.Body?.EffectiveMoveTrans)
                        { 
                            OnAssetLoaded();
                        }
                    }
                }
                else
                {
                    guiders[type].SetEffect(effect);
                }
            }
            else
            {
                Stop();
            }
        }

        private static void OnAssetLoaded()
        {
            // Every asset load drops the old effect and builds a new one on the current body.
            if (effect != null)
            {
                effect.Release();
                effect = null;
            }

            if (GlobalModule.SelfData.Unit.Body.EffectiveMoveTrans)
            {
                effect = EffectModule.Ins.Take();

                effect.Parent = GlobalModule.SelfData.Unit.Body.EffectiveMoveTrans.GetTransformBinder("BP_STEP");
                effect.Position = Vector3.zero;
                effect.OnInited = OnEffectLoaded;
                effect.Play(GUIDE_EFFECT);
            }
        }

        private static void OnEffectLoaded(Effect effect)
        {
            // If guiding stopped before the effect finished loading, the new effect is released
            // instead of being handed on.
            if (type != 0)
            {
                guiders[type].SetEffect(effect);
            }
            else
            {
                effect.Release();
            }
        }
    }
    
    public class UnitGuider : AbsGuider
    {
        private long guid;
        private UnitBase unit;
        /// <summary>
        /// The player's own state; while it has MOVING the arrow is turned again every frame.
        /// </summary>
        private StateMachine selfState;

        private CameraManager cameraManager;

        public override int type { get { return 2; } }
        public override bool permanent { get { return true; } }


        public void Initialize(UnitBase unit)
        {
            this.unit = unit;
            guid = unit.Guid;
            selfState = GlobalModule.SelfData.Unit.State;
            cameraManager = CameraManager.Ins;
        }

        public override bool Start()
        {
            // The target position is taken from the unit each time the guider starts.
            position = unit.Body.Position3D;
            if (!running)
            {
                running = true;
                EventModule.Ins.WatchEvent(EventUnityType.Update,OnUpdate);
            }

            return true;
        }

        public override void Stop()
        {
            unit = null;
            effect = null;
            running = false;
            
            EventModule.Ins.RemoveEvent(EventUnityType.Update,OnUpdate);
        }


        private void OnUpdate()
        {
            if ((effect != null) && effect.EffTrans)
            {
                if (cameraManager.Locker != null)
                {
                    effect.EffTrans.gameObject.SetActive(false);
                }
                else
                {
                    // A missing or released unit, or one whose guid no longer matches, hides the
                    // arrow and drops the unit.
                    if ((unit == null) || (unit.Released) || (unit.Guid != guid))
                    {
                        unit = null;
                        effect.EffTrans.gameObject.SetActive(false);
                        return;
                    }

                    // The arrow is turned again only when the unit has moved at least 0.1 or the
                    // player is moving.
                    if ((Vector3.Distance(position, unit.Body.Position3D) >= 0.1f) || selfState.HasEffective((ushort)StateType.MOVING))
                    {
                        position = unit.Body.Position3D;
                        Validate();
                    }
                }
            }
        }
    }
}
