/*
 * Moves NewMainCamera's shared aim point, lookingPos, toward lookPos each frame. CameraNormal
 * handles ordinary following, CameraLocker frames a locked unit together with the focus, and
 * CameraSkillMove handles skill movement. NewMainCamera picks one of these three per frame, then
 * always runs CameraBorder, which snaps the aim point when the focus drifts sideways past a
 * margin. Their SetMoveState methods are called from UpdateFocus so acceleration restarts when
 * movement begins or a skill move ends.
 */
using UnityEngine;
using HotUpdate.Event;
using HotUpdate.Play;

namespace HotUpdate
{
    public class CameraBorder
    {
        private const float BORDER_X_OFFSET_PIXEL_RADIO = 0.2f;

        private readonly NewMainCamera camera;

        private float halfWidth;
        private Vector3 toPosition = Vector3.zero;

        public CameraBorder(NewMainCamera camera)
        {
            this.camera = camera;
        }

        public void UpdateConfig()
        {
            // Half the frustum width at DefaultCameraDist (dist × tan(fov/2) × aspect) times 0.6.
            // Example: dist 10, fov 60, aspect 16/9 gives about 10.26 × 0.6 ≈ 6.16. Must run after
            // DefaultCameraDist changes, as UpdateDefaultConfig does.
            halfWidth = camera.DefaultCameraDist * Mathf.Tan(Mathf.PI/180 * camera.Camera.fieldOfView / 2) * (camera.Camera.pixelWidth / (float)camera.Camera.pixelHeight) * (BORDER_X_OFFSET_PIXEL_RADIO * 3);
        }

        /// <summary>
        /// Compares only x. If the focus lies outside ±halfWidth of where the camera would sit,
        /// both points are snapped with no smoothing.
        /// </summary>
        public void Update(CameraData data)
        {
            toPosition = camera.CalculateCameraPosition(data);
            
            if(camera.RealFocusPosition.x < toPosition.x - halfWidth || camera.RealFocusPosition.x > toPosition.x + halfWidth)
            {
                data.lookingPos = data.lookPos = GetProjection(camera.RealFocusPosition);
            }
        }

        /// <summary>
        /// Puts the look point halfWidth from the focus on the camera's side, so the focus lands on
        /// the margin edge; an equal x is left unchanged.
        /// </summary>
        private Vector3 GetProjection(Vector3 position)
        {
            float x = position.x;
            if (position.x < camera.CameraTrans.position.x)
                x = position.x + halfWidth;
            else if (position.x > camera.CameraTrans.position.x)
                x = position.x - halfWidth;

            return new Vector3(x, position.y, position.z);
        }
    }

    public class CameraLocker
    {
        private readonly NewMainCamera camera;

        private MoveState moveState;

        private const float MOVE_VELOCITY = 2f;

        public UnitBase Locker { get; set; }
        /// <summary>
        /// A released unit counts as not locked even while still assigned.
        /// </summary>
        public bool Locking => Locker != null && !Locker.Released;

        private Vector3 focusPosition = Vector3.zero;
        private Vector3 lockPosition = Vector3.zero;
        private Vector3 lookPos = Vector3.zero;

        public CameraLocker(NewMainCamera camera)
        {
            this.camera = camera;
        }

        /// <summary>
        /// Starting to move from NONE restarts the shared acceleration.
        /// </summary>
        public void SetMoveState(MoveState state)
        {
            if (moveState == MoveState.NONE && state != MoveState.NONE)
            {
                camera.ClearAccelerate();
            }

            moveState = state;
        }

        /// <summary>
        /// Null or released units are ignored, the same unit does nothing, and a replaced unit gets
        /// Locked cleared.
        /// </summary>
        public void Lock(UnitBase unit)
        {
            if (unit == null || unit.Released)
                return;

            if (Locking)
            {
                if (Locker == unit)
                    return;

                Locker.Locked = false;
            }

            Locker = unit;
            Locker.Locked = true;
        }

        public void UnLock()
        {
            if (Locking)
            {
                Locker.Locked = false;
                Locker = null;
            }
            lockPosition = Vector3.zero;
        }

        public void Update(CameraData data)
        {
            if (Locking)
            {
                // Recomputed only when either position moved beyond EqualLimit's tolerance. x is
                // the midpoint of the two x values, y is one above the focus, z is the focus's z.
                // For example, focus x 0 and locker x 4 give look x 2.
                if (focusPosition.EqualLimit(camera.FocusPosition) == false || lockPosition.EqualLimit(Locker.Body.Position3D) == false)
                {
                    focusPosition = camera.FocusPosition;
                    lockPosition = Locker.Body.Position3D;
                    lookPos = new Vector3((focusPosition + lockPosition).x / 2, focusPosition.y + 1, focusPosition.z);
                }

                data.lookPos = lookPos;
                // A maximum speed of 2 instead of the default 8 gives slower following while
                // locked.
                camera.Accelerate(data, MOVE_VELOCITY, 0, null);
            }
        }
    }

    /// <summary>
    /// 跟随相机
    /// </summary>
    public class CameraNormal
    {
        private readonly NewMainCamera camera;

        private MoveState moveState;

        public CameraNormal(NewMainCamera camera)
        {
            this.camera = camera;
        }

        public void SetMoveState(MoveState state)
        {
            if (moveState == MoveState.NONE && state != MoveState.NONE)
            {
                camera.ClearAccelerate();
            }

            moveState = state;
        }

        public void Update(CameraData data)
        {
            // Already at the target and at the focus plus offset: returns without setting
            // Validating, so late-update work stops.
            if(data.lookingPos.EqualLimit(data.lookPos) && data.lookingPos.EqualLimit(camera.RealFocusPosition + camera.CameraPosOffset))
            {
                return;
            }

            // Zeros select Accelerate's defaults.
            camera.Accelerate(data, 0, 0, null);
        }
    }

    public class CameraSkillMove
    {
        private readonly NewMainCamera camera;

        private MoveState moveState;

        //摄像机跟随人物加速时间
        private const float ACCELERATE_TIME = 0.5f;
        /// <summary>
        /// Grows across frames and is reset only when leaving SKILL_MOVE.
        /// </summary>
        private float accelerateTime;
        
        public CameraSkillMove(NewMainCamera camera)
        {
            this.camera = camera;
        }

        public void SetMoveState(MoveState state)  
        {
            if (moveState == MoveState.SKILL_MOVE && state != MoveState.SKILL_MOVE)   //离开技能移动时清除加速
            {
                SkillMoveClearAccelerate();
            }

            moveState = state;
        }

        public void Update(CameraData data)
        {
            if (data.lookingPos.EqualLimit(data.lookPos) && data.lookingPos.EqualLimit(camera.RealFocusPosition + camera.CameraPosOffset))
            {
                return;
            }

            SkillMoveAccelerate(data);
        }

        private void SkillMoveAccelerate(CameraData data)
        {
            // After 0.5 s, snaps to the target each frame.
            if (accelerateTime >= ACCELERATE_TIME)
            {
                if (data.lookingPos == data.lookPos + camera.CameraPosOffset)
                    return;

                data.lookingPos = data.lookPos + camera.CameraPosOffset;
            }
            else
            {
                // Curve input runs 0..1. For example, at 0.25 s the curve is evaluated at 0.5.
                accelerateTime += Time.deltaTime;
                // Each frame covers the curve's fraction of the remaining gap, which adds the
                // camera offset to lookPos, as the snap branch above does.
                data.lookingPos += (data.lookPos + camera.CameraPosOffset - data.lookingPos) * AnimationCurveUtil.CustomAnimationCurve.mainCameraSkillCurve.Evaluate(accelerateTime / ACCELERATE_TIME);
            }
            
            // Keeps frames coming while skill movement runs.
            data.Validating = true;
        }

        private void SkillMoveClearAccelerate()
        {
            accelerateTime = 0;
        }
    }
}
