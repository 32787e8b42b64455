/*
 * Rotates a UIUnit's body by dragging. On press it records the mouse position and subscribes to
 * the per-frame update, and each frame the mouse distance moved turns the body. Release stops it.
 * A button click plays the unit's show action only when the mouse has not moved since the press,
 * so a drag does not also count as a click.
 */
using AOT;
using UnityEngine;
using HotUpdate.Event;
using HotUpdate.UIExtern;

namespace HotUpdate.Play {
    public class UnitRocker {
        private bool pointDown;
        private float angle;
        private UIUnit unit;
        private Vector3 fromPosition;
        /// <summary>
        /// Mouse position at press time, later compared to tell a click from a drag.
        /// </summary>
        private Vector3 mousePosition;

        private readonly PointEvent pointer;
        private readonly S3Button button;
        

        public UnitRocker(PointEvent pointer, S3Button button) {
            this.pointer = pointer;
            this.button = button;

            pointer.OnClickDownEvent += PointDown;
            pointer.OnClickUpEvent += PointUp;

            if (button != null)
            {
                button.OnClickEvent = RoleModelDoShow;
            }
        }
        /// <summary>
        /// Passing null also ends any drag in progress.
        /// </summary>
        public void SetUnit(UIUnit unit) {
            this.unit = unit;
            if (unit != null) {
                angle = unit.Body.Angle;
            }
            else {
                PointUp();
            }
        }
        /// <summary>
        /// Syncs the stored angle to the body, so rotation continues from the current facing.
        /// </summary>
        public void ValidateAngle() {
            if (unit != null) {
                angle = unit.Body.Angle;
            }
        }
        public void Destroy() {
            unit = null;
            pointer.OnClickDownEvent -= PointDown;
            pointer.OnClickUpEvent -= PointUp;

            if (button != null)
            {
                button.ClearClickEvent();
            }
            PointUp();
        }
        private void PointDown() {
            if (unit != null) {
                pointDown = true;
                ValidateAngle();
                fromPosition = Input.mousePosition;
                mousePosition = fromPosition;
                Singleton<EventModule>.Ins.WatchEvent(EventUnityType.Update, RockModel);
            }
        }
        /// <summary>
        /// The pointDown guard keeps RemoveEvent from being called when nothing was subscribed.
        /// </summary>
        private void PointUp() {
            if (pointDown) {
                pointDown = false;
                Singleton<EventModule>.Ins.RemoveEvent(EventUnityType.Update, RockModel);
            }
        }
        private void RoleModelDoShow() {
            if (unit != null && unit.Actived && unit.doShow && Input.mousePosition == mousePosition) {
                unit.DoShow();
            }
        }
        private void RockModel() {
            var currPosition = Input.mousePosition;
            // Uses the full distance, vertical included, divided by 2.5. For example, a 25-pixel
            // rightward move lowers the angle by 10.
            float rollDistance = (currPosition - fromPosition).magnitude / 2.5f;
            if (currPosition.x > fromPosition.x)
            {
                angle -= rollDistance;
            }
            else
            {
                angle += rollDistance;
            }
            // Resetting the origin each frame makes each step only the movement since the last
            // frame.
            fromPosition = currPosition;
            unit.Body.SetForward(angle);
        }
    }
}
