/*
 * Drives an on-screen joystick from touches, or from the mouse when isMobile is false. A press on
 * the rocker area subscribes OnUpdate to every frame. CheckStart moves the joystick base under the
 * pointer if it lies in the rocker rect, CheckMove places the knob, clamps it to radius and
 * reports the drag to InputDetection, and DoEnd resets everything and unsubscribes. FingerId and
 * Rocking are the shared state, and SetRockTouch and ClearTouch let outside code bind or release a
 * finger while no drag runs.
 */
using System;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
namespace HotUpdate.Play
{
	public class Rocker
	{
		private InputDetection detection;

		private Camera uiCamera;
		private RectTransform uiRoot;
		private RectTransform joystick;
		private RectTransform joystickCenter;
		private RectTransform indication;
		private RectTransform rockRecter;
		private float radius;
		private Vector2 orginPosition;
		/// <summary>
		/// A value of -1 means no finger is bound. It is set by the press handler, CheckStart or
		/// SetRockTouch, and reset by DoEnd and ClearTouch.
		/// </summary>
		public int FingerId { get; private set; } = -1;
		public bool Rocking { get; private set; } = false;
		public bool IsShow { get; private set; } = false;
		public Vector3 Position => joystick.position;
		/// <summary>
		/// Fixed to true, which routes every update through OnMobile.
		/// </summary>
		private bool isMobile = true;
		private Touch finger;

		public Rocker(RectTransform uiRoot, RectTransform joystick, RectTransform center,
					  float radius, RectTransform indication, GameObject rockRecter)
		{
			detection = SceneController.Ins.InputDetection;
			// Gives the scene's InputDetection a reference to this rocker. Drag start, moves and
			// end are all reported to that same object.
			detection.rocker = this;
			uiCamera = UIController.Ins.UiCamera;
			this.uiRoot = uiRoot;
            this.joystick = joystick;
			joystickCenter = center;
			this.radius = radius;
			this.indication = indication;
			// Kept so that DoEnd can return the joystick to its laid-out spot.
			orginPosition = joystick.anchoredPosition;
			this.rockRecter = rockRecter.GetComponent<RectTransform>();
			var rockerTouch = rockRecter.GetComponent<PointEvent>();
			rockerTouch.OnClickDownEvent += () =>
			{
				// A press that CanClick's raycast hits does not start the rocker.
				if (!CanClick(Input.mousePosition)) return;
				if (isMobile)
				{
					if (FingerId == -1)
					{
						finger = GetFinger();
						// No touch lies inside the rocker rect, so nothing is subscribed.
						if (finger.fingerId == -1) { return; }
						FingerId = finger.fingerId;
					}
				}
                // OnUpdate is also called directly so the press is handled this frame, not only
                // from the next Update.
                EventModule.Ins.WatchEvent(EventUnityType.Update, OnUpdate, -1);
                OnUpdate();
			};

		}

		public bool IsInRockerRange(Touch touch)
		{
			// Converts the touch's screen point into uiRoot space and tests it against the rocker
			// rect. Returns false while the main UI is hidden.
			return UIController.Ins.IsHideMainUI == false && CanMove(touch.position,true);
		}

		public void SetRockTouch(Touch touch)
		{
			// Ignored mid-drag so the bound finger cannot be swapped.
			if (Rocking) return;
			finger = touch;
			FingerId = touch.fingerId;
		}

		public void SetRockShow(bool isShow)
		{
			IsShow = isShow;
			GameObjectUtil.SetActive(joystick, IsShow);
		}

		public void ClearTouch()
		{
			// Releases the finger only when no drag is running. A live drag keeps its finger until
			// DoEnd.
			if (Rocking == false) FingerId = -1;
		}

		private void OnUpdate()
		{
			// While movement is shielded, any drag is cut short each frame; the mobile or PC step
			// is skipped.
			if (Escrower.Ins.ShieldMove)
			{
				DoEnd();
				return;
			}

			if (isMobile) OnMobile();
			else OnPC();
		}
		private void OnPC()
		{
			if (!Rocking)
			{
				if (Input.GetMouseButtonDown(0) && CanClick(Input.mousePosition))
				{
					CheckStart();
				}
			}
			if (Rocking)
			{
				if (Input.GetMouseButton(0)) CheckMove();
			}
			if (Rocking)
			{
				if (Input.GetMouseButtonUp(0)) DoEnd();
			}
		}

		private void OnMobile()
		{
			if (!Rocking)
			{
				// On a fresh mouse-down, the bound finger is dropped so CheckStart picks the
				// leftmost touch in the rocker area. Otherwise, a finger bound earlier is tried.
				if (Input.GetMouseButtonDown(0) && CanClick(Input.mousePosition))
				{
					FingerId = -1;
					CheckStart();

				}
				else if (FingerId != -1)
				{
					CheckStart();
				}
				// If no drag began, the per-frame subscription is stopped, and the next press adds
				// it again.
				if (!Rocking)
				{
					EventModule.Ins.RemoveEvent(EventUnityType.Update, OnUpdate);
				}
			}
			
			if (Rocking)
			{
				if (Input.touchCount == 0)
				{
					DoEnd();
					return;
				}
				var touches = Input.touches;
				foreach (var touch in touches)
				{
					// Only the bound finger's touch is acted on, and the method returns after it
					// whatever its phase.
					if(touch.fingerId == FingerId)
					{
						if(touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Stationary
							|| touch.phase == TouchPhase.Moved)
						{
							finger = touch;
							CheckMove();
						}
						else if (touch.phase == TouchPhase.Ended)
						{
							DoEnd();
						}
						return;
					}
				}

				// The bound finger is no longer among the touches, so the drag ends.
				DoEnd();
			}
		}



		private void CheckStart()
		{
			Vector2 targetPos;
			if (isMobile)
			{
				if (FingerId == -1)
				{
					finger = GetFinger();
					FingerId = finger.fingerId;
					// GetFinger yields fingerId -1 when no touch lies in the rocker area.
					if (FingerId == -1) return;
				}
				targetPos = finger.position;
			}
			else
			{
				targetPos = Input.mousePosition;
			}
			targetPos = GetPixelPosition(targetPos);
			// The start point must lie in the rocker rect. If it does, the base jumps there and
			// the drag starts. If not, the finger is released and a hidden joystick stays hidden.
			if (CanMove(targetPos))
			{
				Rocking = true;
				joystick.anchoredPosition = targetPos;
				if (!IsShow) GameObjectUtil.SetActive(joystick, true);
				detection.StartDragRocker();
			}
			else
			{
				Rocking = false;
				FingerId = -1;
				if (!IsShow) GameObjectUtil.SetActive(joystick, false);
			}
		}

		private void CheckMove()
		{
			Vector2 targetPos;
			if (isMobile)
			{
				targetPos = finger.position;
			}
			else
			{
				targetPos = Input.mousePosition;
			}
			targetPos = GetPixelPosition(targetPos);
			var distance = Vector2.Distance(targetPos, joystick.anchoredPosition);
			if (distance < radius)
			{
				joystickCenter.anchoredPosition = new Vector2(targetPos.x - joystick.anchoredPosition.x,
														  targetPos.y - joystick.anchoredPosition.y);
				GameObjectUtil.SetActive(indication, false);
			}
			else
			{
				// Clamps the knob to the rim. For example, radius 100 and pointer offset (300,
				// 400) at distance 500 give (60, 80), and the indicator turns toward it.
				var centerPos = (targetPos - joystick.anchoredPosition) * radius / distance;
				joystickCenter.anchoredPosition = centerPos;
				GameObjectUtil.SetActive(indication, true);
				indication.localEulerAngles = new Vector3(0, 0, CalculateDirection(centerPos));
			}
			// The reported vector is the unclamped offset from the base, so its length can exceed
			// radius.
			detection.DragingRock(targetPos - joystick.anchoredPosition);
		}

		private void DoEnd()
		{
			// Unsubscribes first so no further OnUpdate runs for this drag, then restores base,
			// knob and indicator.
			EventModule.Ins.RemoveEvent(EventUnityType.Update, OnUpdate);
			Rocking = false;
			FingerId = -1;
			joystick.anchoredPosition = orginPosition;
			joystickCenter.anchoredPosition = Vector2.zero;
			GameObjectUtil.SetActive(indication, false);
			if (!IsShow) GameObjectUtil.SetActive(joystick, false);
			detection.EndDragRock();
		}




		private float CalculateDirection(Vector2 v2)
		{
			var result = Angle360(v2, Vector2.zero);
			return result;
		}

		//求与x轴的夹角
		private float Angle360(Vector2 from, Vector2 to)
		{
			// Acos of x over length gives 0 to 180 degrees, and a negative y flips the sign, so
			// results fall between -180 and 180. For example, (0, -5) gives cos 0, which is 90,
			// and y < 0 turns it into -90.
			float x = from.x - to.x;
			float y = from.y - to.y;

			float z = Mathf.Sqrt(Mathf.Pow(x, 2) + Mathf.Pow(y, 2));
			float cos = x / z;

			float result = Mathf.Acos(cos) * (180 / Mathf.PI);
			if (y < 0)
			{
				result = -result;
			}
			else if (y == 0 && x < 0)
			{
				//特殊情况，点与to重合或者与to在一条线上时，需要判定夹角是0度还是180度
				result = 180;
			}
			return result;
		}
		private Touch GetFinger()
		{
			// Stays fingerId -1 if no touch lies in the rocker area.
			Touch result = new Touch { fingerId = -1 };
			// Keeps the touch with the smallest x among those inside the rocker rect, that is, the
			// leftmost one.
			float number = float.MaxValue;

			foreach (var touch in Input.touches)
			{
				var position = GetPixelPosition(touch.position);
				if (CanMove(position) && position.x < number)
				{
					result = touch;
					number = position.x;
				}
			}

			return result;
		}

		private Vector2 GetPixelPosition(Vector2 position)
		{
			// Maps a screen point into uiRoot's local space through uiCamera. If that fails, it
			// falls back to shifting the point by half of uiRoot's sizeDelta.
			if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(uiRoot, position, uiCamera, out var localPoint))
			{
				localPoint.x = position.x - uiRoot.sizeDelta.x / 2;
				localPoint.y = position.y - uiRoot.sizeDelta.y / 2;
			}
			return localPoint;
		}

		private bool CanMove(Vector2 position ,bool convert = false)
		{
			// Callers pass true only for raw screen points. Points already converted pass false.
			if (convert)
				return rockRecter.rect.Contains(GetPixelPosition(position));
			else
				return rockRecter.rect.Contains(position);
		}

		private bool CanClick(Vector2 position)
		{
			// Returns false when a ray from the main camera through the point hits layer 11 within
			// 70 units.
			if (Physics.Raycast(CameraManager.Ins.Camera.ScreenPointToRay(position),
								out RaycastHit hit, 70, 1 << 11))
				return false;
			return true;
		}
	}
}
