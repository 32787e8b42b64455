/*
 * Turns touch input and rocker drags into leader movement, unit clicks, screen drags and pinch
 * zoom. The constructor subscribes OnUpdade to the Update event. Each frame, OnUpdade ends any
 * rocker drag when scene input is not allowed, then runs InputCheck. InputCheck tracks up to five
 * fingers that start outside UI and outside the rocker. When the last of them lifts, it does a map
 * click raycast; otherwise one moving finger raises Input_DragScreen and two raise
 * Input_MouseWheel. The rocker side calls StartDragRocker, DragingRock and EndDragRock, which set
 * axis and move the leader through CheckMove. SceneEnabled and LeaderEnabled gate both paths.
 */
using System;
using AOT;
using HotUpdate.Event;
using HotUpdate.UI;
using UnityEngine;
using UnityEngine.EventSystems;

namespace HotUpdate.Play
{
    public class InputDetection
    {
        /// <summary>
        /// Ray length for map clicks and head clicks. IsRaycastMapObject uses 10 instead.
        /// </summary>
        public const int RAYCAST_MAX_DISTANCE = 70;

        /// <summary>
        /// Number of finger slots. A touch with fingerId 5 or higher stops touch processing for the
        /// rest of that frame.
        /// </summary>
        private const int FINGER_COUNT = 5;
        /// <summary>
        /// True only from a StartDragRocker that passed both gates until the next EndDragRock.
        /// </summary>
        private bool isDragRocker;
        /// <summary>
        /// Normalized rocker direction. It is zero when no drag is active.
        /// </summary>
        private Vector2 axis;
        private readonly UnityEngine.Camera camera;
        private readonly UnityEngine.Camera uicamera;
        private LayerMask layerMask;
        private EventModule events;
        private UnitManager unitManager;
        private SceneController scene;
        private UIController ui;
        private readonly RectTransform topUI;
        private SelfData leader;

        public System.Action DragStartDelegate { get; set; }
        public System.Action DragEndDelegate { get; set; }
        public bool ControllingMove { get; private set; }

        /// <summary>
        /// 场景输入是否成功
        /// </summary>
        private bool SceneEnabled
        {
            // Scene input needs an initialized map and a camera that is both enabled and
            // controllable.
            get
            {
                if (!this.scene.MapInited || !Singleton<CameraManager>.Ins.CameraEnabled)
                {

                    return false;

                }
                if (!Singleton<CameraManager>.Ins.CameraCanControl)
                {
                    return false;
                }
                return true;
            }
        }

        private bool leaderInputEnabled = true;
        /// <summary>
        /// 主角输入是否成功
        /// </summary>
        private bool LeaderEnabled
        {
            get
            {
                if (!this.leaderInputEnabled || this.leader.Unit == null || !this.leader.Unit.Behavior.Running || !this.leader.Focused)
                {
                    return false;
                }
                // A dead leader still accepts input while spiriting is set.
                if (this.leader.IsDead && !this.leader.spiriting)
                {
                    return false;
                }
                if (this.leader.Unit.State.IsUncontrolled)
                {
                    return false;
                }

                return true;
            }
        }
        private bool sceneInputEnabled = true;

        /// <summary>
        /// Zero unless a move is in progress; otherwise the axis passed through
        /// MoveUtil.GetDirection, which is the same value given to the move delegate.
        /// </summary>
        public Vector2 DirectionInControl
        {
            get
            {
                if (!this.ControllingMove)
                {
                    return Vector2.zero;
                }
                return MoveUtil.GetDirection(this.axis);
            }
        }

        public Rocker rocker;

        /// <summary>
        /// Finger id the rocker holds, or -1 when there is no rocker. It is refreshed at the start
        /// of every InputCheck frame that has touches.
        /// </summary>
        private int rockFingerId = -1;

        public InputDetection()
        {
            this.scene = Singleton<SceneController>.Ins;
            this.unitManager = Singleton<UnitManager>.Ins;
            this.camera = Singleton<CameraManager>.Ins.Camera;
            this.events = Singleton<EventModule>.Ins;
            this.events.WatchEvent(EventUnityType.Update, this.OnUpdade);
            // Map clicks hit only layers 21, 22, 23, 25, 26 and 27. Head clicks use layer 11
            // alone.
            this.layerMask = (1 << 21) | (1 << 22) | (1 << 23) | (1 << 25) | (1 << 26) | (1 << 27);
            this.topUI = Container.GetCanvas(UIRootType.Top) as RectTransform;
            this.ui = Singleton<UIController>.Ins;
            this.uicamera = this.ui.UiCamera;
            this.leader = GlobalModule.SelfData;
            this.isPC = Device.IsPC;
        }

        /// <summary>
        /// Turning leader input off ends an active rocker drag, which zeroes axis and clears
        /// ControllingMove.
        /// </summary>
        public void SetLeaderInputEnabled(bool value)
        {
            if (this.leaderInputEnabled != value)
            {
                this.leaderInputEnabled = value;
                if (!value)
                {
                    this.EndDragRock();
                }
            }
        }

        public void SetSceneInputEnabled(bool value)
        {
            if (this.sceneInputEnabled != value)
            {
                this.sceneInputEnabled = value;
            }
        }

        private System.Action<Vector2> moveDelegate;

        /// <summary>
        /// When set, movement goes to this delegate instead of LeaderUtils.MoveByDirection. Setting
        /// null restores the default.
        /// </summary>
        public void SetMoveDelegate(Action<Vector2> action)
        {
            this.moveDelegate = action;
        }

        /// <summary>
        /// Returns true when a ray of up to 10 units hits a collider on the map mask whose name
        /// splits on '_' into exactly two parts, the same naming CheckCollider parses. Example:
        /// "3_1001" gives true, "3_1001_x" gives false.
        /// </summary>
        public bool IsRaycastMapObject(Vector3 position)
        {
            if (Physics.Raycast(this.camera.ScreenPointToRay(position), out RaycastHit hit, 10f, this.layerMask))
            {
                Collider collider = hit.collider;
                if (collider != null && !string.IsNullOrEmpty(collider.name))
                {
                    if (collider.name.Split('_', StringSplitOptions.None).Length == 2)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private void OnUpdade()
        {
            // Ending the drag whenever scene input is disallowed zeroes axis, so the leader does
            // not keep moving on a stale direction.
            if (!this.SceneEnabled)
            {
                this.EndDragRock();
            }
            this.InputCheck();
        }

        /// <summary>
        /// A non-zero axis validates the leader state and moves it on every call. A zero axis only
        /// clears ControllingMove.
        /// </summary>
        private void CheckMove()
        {
            if (this.axis != Vector2.zero)
            {
                LeaderUtils.ValidateLeaderState();
                this.ControllingMove = true;
                if (this.moveDelegate != null)
                {
                    this.moveDelegate(MoveUtil.GetDirection(this.axis));
                }
                else
                {
                    LeaderUtils.MoveByDirection(this.axis);
                }
            }
            else
            {
                this.ControllingMove = false;
            }
        }

        private void CheckHeadClick(Vector3 position)
        {
            // Head clicks apply only when MapType is 22 and no full-screen UI is open.
            if (Singleton<SceneModule>.Ins.MapType == 22 && Singleton<UIController>.Ins.FullScreenCount <= 0
                && Physics.Raycast(this.camera.ScreenPointToRay(position), out RaycastHit hit, RAYCAST_MAX_DISTANCE, 1 << 11))
            {
                this.CheckCollider(hit);
            }
        }

        private void CheckMapClick(Vector3 position)
        {
            if (Physics.Raycast(this.camera.ScreenPointToRay(position), out RaycastHit hit, RAYCAST_MAX_DISTANCE, this.layerMask))
            {
                this.CheckCollider(hit);
            }
        }

        private void CheckCollider(RaycastHit hit)
        {
            Collider collider = hit.collider;
            if (collider != null && !string.IsNullOrEmpty(collider.name))
            {
                string[] s = collider.name.Split('_', StringSplitOptions.None);
                if (s.Length == 2)
                {
                    // Collider names have the form type_id: the first part parses as the int unit
                    // type, the second as the long id. int.Parse and long.Parse throw on parts
                    // that are not numbers.
                    int type = int.Parse(s[0]);
                    long id = long.Parse(s[1]);
                    UnitData data = this.unitManager.GetUnit(id, type);
                    // A click on a unit handled less than one second ago is dropped. dealwithTime
                    // is stamped in DealWithClickedUnit.
                    if (data != null && Time.time - data.dealwithTime > 1)
                    {
                        this.DealWithClickedUnit(data);
                    }
                }
            }
        }

        private void DealWithClickedUnit(UnitData data)
        {
            data.dealwithTime = Time.time;
            // DoSelect runs first. The unit becomes the scene's selected unit only if DoSelect
            // returned false and the unit is not already selected.
            if (!data.DoSelect() && !data.Selected)// Do成功后，可能会有附带选中效果(NPC会在Do中决定自己会不会选中)
            {
                this.scene.SelectedUnit = data;
            }
        }

        /// <summary>
        /// One slot per finger id: the last stored touch, whether the finger counts as an active
        /// scene finger, and whether its start has been examined.
        /// </summary>
        private class Finger
        {
            public Touch touch;
            public bool active;
            public bool inspected;
        }

        private Finger[] fingers;
        private int fingerNum;
        /// <summary>
        /// 0 means no finger ended this frame, 1 means an active scene finger ended, 2 means an
        /// inactive one ended. The last Ended touch in the frame sets the value.
        /// </summary>
        private int endedState;
        private int operateNum;

        private const int CLICK_EFFECT_MAX_COUNT = 5;
        private int clickEffectCount = 0;

        private void InputCheck()
        {
            if (this.fingers == null)
            {
                // Slots are created on the first frame and reused after that.
                this.fingers = new Finger[FINGER_COUNT];
                for (int i = 0; i < FINGER_COUNT; i++)
                {
                    this.fingers[i] = new Finger();
                }
            }
            // With no touches, every slot resets, so a finger whose Ended phase was never seen
            // does not stay active.
            if (Input.touchCount == 0)
            {
                for (int i = 0; i < FINGER_COUNT; i++)
                {
                    this.fingers[i].active = false;
                    this.fingers[i].inspected = false;
                }
                this.fingerNum = 0;
            }
            else
            {
                this.operateNum = 0;
                this.endedState = 0;
                Touch lastTouch = new Touch();

                this.rockFingerId = this.rocker != null ? this.rocker.FingerId : -1;
                foreach (Touch touch in Input.touches)
                {
                    if (touch.fingerId >= FINGER_COUNT)
                    {
                        break;
                    }
                    // A finger is examined once: on Began, or on its first Moved if the Began was
                    // not examined.
                    if (touch.phase == TouchPhase.Began || (touch.phase == TouchPhase.Moved && !this.fingers[touch.fingerId].inspected))
                    {
                        this.fingers[touch.fingerId].inspected = true;

                        // The rocker's own finger is skipped while the rocker is rocking.
                        // Otherwise the rocker's touch is cleared and the finger is examined like
                        // a new one.
                        if (touch.fingerId == this.rockFingerId)
                        {
                            if (this.rocker.Rocking)
                            {
                                continue;
                            }
                            else
                            {
                                this.rocker.ClearTouch();
                            }
                        }
                        // A touch inside the rocker area becomes the rocker's touch unless the
                        // rocker is already rocking. Either way, it never becomes a scene finger.
                        if (this.rocker != null && this.rocker.IsInRockerRange(touch))
                        {
                            if (this.rocker.Rocking)
                            {
                                continue;
                            }
                            this.rocker.SetRockTouch(touch);
                            continue;
                        }
                        else if (!EventSystem.current.IsPointerOverGameObject(touch.fingerId))
                        {
                            // A touch not over UI becomes an active scene finger. A touch over UI
                            // is marked examined but stays inactive, so its later release gives
                            // endedState 2.
                            if (!this.fingers[touch.fingerId].active)
                            {
                                this.fingers[touch.fingerId].active = true;
                                this.fingerNum++;
                            }
                            this.fingers[touch.fingerId].touch = touch;
                        }
                        this.operateNum++;
                    }

                    if (touch.phase == TouchPhase.Moved)
                    {
                        if (this.fingers[touch.fingerId].active)
                        {
                            // An active scene finger that is also the rocker's finger is dropped
                            // from the scene count when it moves.
                            if (touch.fingerId == this.rockFingerId)
                            {
                                this.fingerNum--;
                                this.fingers[touch.fingerId].active = false;
                            }
                            else
                            {
                                this.fingers[touch.fingerId].touch = touch;

                                this.operateNum++;
                            }
                        }

                    }
                    else if (touch.phase == TouchPhase.Ended)
                    {
                        // The last Ended touch is kept for the tap and head-click tests below.
                        lastTouch = touch;
                        this.fingers[touch.fingerId].inspected = false;

                        if (this.fingers[touch.fingerId].active)
                        {
                            this.fingerNum--;
                            this.fingers[touch.fingerId].active = false;
                            this.endedState = 1;
                        }
                        else
                        {
                            this.endedState = 2;
                        }
                    }
                }

                this.lEnabled = this.LeaderEnabled;
                this.sEnabled = this.SceneEnabled;

                // Tap handling runs only when no scene finger is left and one ended this frame.
                // Example: a tap outside UI sets fingerNum to 1 on Began. On the Ended frame
                // fingerNum drops to 0 and endedState is 1, so the map click test runs.
                if (this.fingerNum == 0 && this.endedState != 0)
                {
                    if (this.endedState == 1)
                    {
                        if (this.lEnabled && this.sEnabled)
                        {
                            // The stored touch's rawPosition is where the finger first touched. A
                            // tap counts only if the finger lifted less than 1 unit from that
                            // point and not over UI.
                            if (!EventSystem.current.IsPointerOverGameObject(lastTouch.fingerId) && Vector2.Distance(lastTouch.position, this.fingers[lastTouch.fingerId].touch.rawPosition) < 1f)
                            {
                                this.CheckMapClick(lastTouch.position);
                            }
                        }
                    }
                    else
                    {
                        this.ShowClickEffect(); // 必须在外边调用
                    }

                    // The head click is tested for both ended states and does not check the leader
                    // and scene gates.
                    this.CheckHeadClick(lastTouch.position); // 必须在外边调用
                }
                else if (this.sEnabled && this.sceneInputEnabled)
                {
                    // With one finger, only a Moved touch raises a drag.
                    if (this.fingerNum == 1)
                    {
                        for (int i = 0; i < FINGER_COUNT; i++)
                        {
                            if (this.fingers[i].active)
                            {
                                if (this.fingers[i].touch.phase == TouchPhase.Began)
                                {
                                    break;
                                }
                                else if (this.fingers[i].touch.phase == TouchPhase.Moved)
                                {
                                    Vector2 delta = this.fingers[i].touch.deltaPosition;
                                    // The stored touch keeps its phase, so its delta is zeroed
                                    // here. Otherwise, on a later frame with no new movement, the
                                    // same stored delta would raise the event again.
                                    this.fingers[i].touch.deltaPosition = Vector2.zero; // 避免重复触发
                                    // Movements of 0.3 or less are ignored. The value sent is
                                    // scaled by 0.4; for example, a delta of (10, 0) sends (4, 0).
                                    if (delta.magnitude > 0.3f)
                                    {
                                        this.events.TriggerEvent(CoreEventCode.Input_DragScreen, null, delta * 0.4f);
                                    }
                                    break;
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }
                    }
                    else if (this.fingerNum == 2)
                    {
                        Finger f1 = null;
                        Finger f2 = null;
                        for (int i = 0; i < FINGER_COUNT; i++)
                        {
                            if (this.fingers[i].active)
                            {
                                if (f1 == null)
                                {
                                    f1 = this.fingers[i];
                                }
                                else
                                {
                                    f2 = this.fingers[i];
                                }
                            }
                        }
                        if (f1 != null && f2 != null)
                        {
                            if (f1.touch.phase == TouchPhase.Moved || f2.touch.phase == TouchPhase.Moved)
                            {
                                float delta = Vector2.Distance(f1.touch.position, f2.touch.position);
                                // oldDelta is the finger spacing one frame earlier. The event
                                // value is (old − new) × 0.005, so spreading the fingers gives a
                                // negative value. Example: spacing growing from 100 to 120 sends
                                // −0.1.
                                float oldDelta = Vector2.Distance(f1.touch.position - f1.touch.deltaPosition, f2.touch.position - f2.touch.deltaPosition);
                                this.events.TriggerEvent(CoreEventCode.Input_MouseWheel, null, (oldDelta - delta) * 0.005f);
                                // Marking both stored touches Stationary stops the same pinch from
                                // firing again until a new Moved is stored.
                                f1.touch.phase = TouchPhase.Stationary;
                                f2.touch.phase = TouchPhase.Stationary;
                            }
                        }
                    }
                }
            }
        }
        public void StartDragRocker()
        {
            // A drag starts only if the scene and leader gates pass at that moment. Otherwise
            // later DragingRock and EndDragRock calls do nothing.
            this.isDragRocker = this.SceneEnabled && this.LeaderEnabled;
            if (this.isDragRocker)
            {
                this.DragStartDelegate?.Invoke();
                Singleton<CameraManager>.Ins.LockUnit(null, true);
            }
        }
        public void EndDragRock()
        {
            if (this.isDragRocker)
            {
                this.isDragRocker = false;
                this.axis = Vector2.zero;
                this.CheckMove();
                this.DragEndDelegate?.Invoke();
            }
        }
        public void DragingRock(Vector2 vec)
        {
            if (this.isDragRocker)
            {
                // Only the direction is kept; the length becomes 1, and a zero vector stays zero,
                // which makes CheckMove stop the movement.
                this.axis = vec.normalized;
                this.CheckMove();
            }
        }

        private readonly bool isPC;
        private bool lEnabled;
        private bool sEnabled;

        private void ShowClickEffect()
        {
        }

        private void OnClipEffectCompleted(Effect effect)
        {
            this.clickEffectCount--;
        }
    }
}
