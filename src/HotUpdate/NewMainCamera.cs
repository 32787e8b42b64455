/*
 * Smooths the camera's aim point toward the focus with time-based acceleration, and places the
 * parent transform at lookingPos minus LookDir times lookDist. UpdateFocus stores the focus,
 * passes the move state to the helpers and requests a frame. OnLateUpdate, subscribed only while
 * Enabled, runs one helper chosen by move state or lock, then CameraBorder. It moves the camera
 * only when the aim point changed or a skill move is active. Distance, pitch and yaw offset come
 * from UpdateDefaultConfig.
 */
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using static HotUpdate.Play.AnimationCurveUtil;
using UnityEngine;

namespace HotUpdate;
public class NewMainCamera
{
	public const float MAX_CAMERA_DIST = 30f;

	public const float MIN_CAMERA_DIST = 2f;

	public Camera Camera { get; private set; }

	public Transform CameraTrans { get; private set; }

	public bool Effective => enabled;

	public UnitBase FocusUnit { get; private set; }

	public Vector3 FocusPosition { get; private set; }

	public Vector3 RealFocusPosition { get; private set; }

	public CameraData Data { get; private set; }

	/// <summary>
	/// Uses DefaultCameraDist and the unsmoothed focus, not lookDist and lookingPos.
	/// </summary>
	public Vector3 CameraPosition => RealFocusPosition - Data.LookDir * DefaultCameraDist;

	public Vector3 CameraRotation => Quaternion.LookRotation(Data.LookDir).eulerAngles;

	public bool Enabled
	{
		get
		{
			return enabled;
		}
		// The LateUpdate subscription exists only while enabled; disabling also resets
		// acceleration.
		set
		{
			if (value != enabled)
			{
				enabled = value;
				if (value)
				{
					Data.Validating = true;
					AOT.Singleton<EventModule>.Ins.WatchEvent(EventUnityType.LateUpdate, OnLateUpdate);
				}
				else
				{
					Data.Validating = false;
					ClearAccelerate();
					AOT.Singleton<EventModule>.Ins.RemoveEvent(EventUnityType.LateUpdate, OnLateUpdate);
				}
			}
		}
	}

	public float DefaultCameraDist { get; set; }

	public float DefaultCameraAngle { get; set; }

	public float DefaultCameraRotateAngle { get; set; }

	public Vector3 CameraPosOffset { get; set; }

	/// <summary>
	/// Run after every placement in UpdateCamera; duplicates are skipped.
	/// </summary>
	private readonly List<System.Action> updates = new List<System.Action>();

	private bool enabled;

	private MoveState moveState;

	private readonly CameraNormal cameraNormal;

	private readonly CameraBorder cameraBorder;

	private readonly CameraLocker cameraLocker;

	private readonly CameraSkillMove cameraSkillMove;

	/// <summary>
	/// RealFocusPosition is FocusPosition plus this.
	/// </summary>
	private static Vector3 FOCUSE_OFFSET = Vector3.up * 1f;

	private const float MOVE_VELOCITY = 8f;

	private float velocity = 0f;

	private const float ACCELERATE_TIME = 1f;

	private float accelerateTime;

	private float frameTime;

	private bool accelerated;

	/// <summary>
	/// One entry per Unity layer; in Unity a zero entry means the far clip plane.
	/// </summary>
	private float[] cameraCullDistance = new float[32];

	public NewMainCamera(Camera camera)
	{
		Data = new CameraData(true);
		FocusPosition = Vector3.zero;
		Camera = camera;
		CameraTrans = camera.transform.parent;
		cameraBorder = new CameraBorder(this);
		cameraNormal = new CameraNormal(this);
		cameraLocker = new CameraLocker(this);
		cameraSkillMove = new CameraSkillMove(this);
	}

	public void Clear()
	{
		Enabled = false;
		Data.Validating = false;
		FocusUnit = null;
	}

	/// <summary>
	/// Needs at least three entries: distance, pitch from straight down, and yaw offset in degrees.
	/// </summary>
	public void UpdateDefaultConfig(float[] configs)
	{
		this.DefaultCameraDist = configs[0];
		this.DefaultCameraAngle = configs[1];
		this.DefaultCameraRotateAngle = configs[2];
		this.cameraBorder?.UpdateConfig();
	}

	/// <summary>
	/// Layers 15, 17 and 18 get the distance; the rest stay at zero.
	/// </summary>
	public void SetCameraCullDistances(float distance)
	{
		cameraCullDistance[15] = distance;
		cameraCullDistance[17] = distance;
		cameraCullDistance[18] = distance;
		Camera.layerCullDistances = cameraCullDistance;
	}

	public void UpdatePosYOffsetConfig(float offsetY)
	{
		this.CameraPosOffset = new Vector3(0f, offsetY);
	}

	public void AddUpdateAction(System.Action action)
	{
		if (!updates.Contains(action))
		{
			updates.Add(action);
		}
	}

	public void RemoveUpdateAction(System.Action action)
	{
		updates.Remove(action);
	}

	/// <summary>
	/// Resets the target distance to the configured default before snapping to the position.
	/// </summary>
	public void SetFocus(Vector3 position, Vector3 forward)
	{
		Data.targetDist = DefaultCameraDist;
		Data.LookDir = GetDirection(forward);
		SetFocus(position);
	}

	public void SetFocusUnit(UnitBase unit)
	{
		moveState = MoveState.NONE;
		FocusUnit = unit;
		SetFocus(FocusUnit.Body.Position3D);
	}

	/// <summary>
	/// Snaps with no smoothing and places the camera at once. lookDist takes targetDist, which only
	/// the overload above or config sets.
	/// </summary>
	public void SetFocus(Vector3 position)
	{
		FocusPosition = position;
		Data.lookingPos = Data.lookPos = RealFocusPosition = FocusPosition + FOCUSE_OFFSET;
		Data.lookDist = Data.targetDist;
		UpdateCamera(Data);
	}

	/// <summary>
	/// The helpers see the new state before moveState is overwritten. lookPos excludes
	/// CameraPosOffset; it is added when lookingPos moves toward it.
	/// </summary>
	public void UpdateFocus(Vector3 position, MoveState state)
	{
		cameraNormal.SetMoveState(state);
		cameraLocker.SetMoveState(state);
		cameraSkillMove.SetMoveState(state);
		FocusPosition = position;
		Data.lookPos = (RealFocusPosition = FocusPosition + FOCUSE_OFFSET);
		moveState = state;
		if (enabled)
		{
			Data.Validating = true;
		}
	}

	/// <summary>
	/// Same pitch rule as MainCamera.GetModeDirection, then a yaw by the rotate angle read from
	/// CameraManager's MainCamera, not from this instance.
	/// </summary>
	public Vector3 GetDirection(Vector3 forward, float angleX = float.MaxValue)
	{
		float num = Vector3.Angle(forward, Vector3.down);
		if (angleX != float.MaxValue)
		{
			num -= angleX;
		}
		else
		{
			num -= DefaultCameraAngle;
		}
		Vector3 normalized = (Quaternion.AngleAxis(num, Vector3.Cross(Vector3.up, forward)) * forward).normalized;
		float defaultCameraRotateAngle = AOT.Singleton<CameraManager>.Ins.MainCamera.DefaultCameraRotateAngle;
		if (defaultCameraRotateAngle != 0f)
		{
			normalized = Quaternion.AngleAxis(defaultCameraRotateAngle, Vector3.up) * normalized.normalized;
		}
		return normalized;
	}

	public float GetAngleX(Vector3 forward, Vector3 direction)
	{
		float num = Vector3.Angle(forward, Vector3.down);
		return num - Vector2.SignedAngle(new Vector2(forward.y, forward.z), new Vector2(direction.y, direction.z));
	}

	/// <summary>
	/// lastLookingPos lets OnLateUpdate tell whether the aim point moved.
	/// </summary>
	public void UpdateCamera(CameraData data)
	{
		data.lastLookingPos = data.lookingPos;
		CameraTrans.forward = data.LookDir;
		CameraTrans.position = CalculateCameraPosition(data);
		if (updates.Count > 0)
		{
			foreach (System.Action update in updates)
			{
				update();
			}
		}
		AOT.Singleton<EventModule>.Ins.TriggerEvent(CoreEventCode.Camera_Update);
	}

	public Vector3 CalculateCameraPosition(CameraData data)
	{
		return data.lookingPos - data.LookDir * data.lookDist;
	}

	/// <summary>
	/// Priority order: skill move, then lock, then normal; the border check always runs last.
	/// </summary>
	private void CalculateCameraData(CameraData data)
	{
		if (moveState == MoveState.SKILL_MOVE)
		{
			cameraSkillMove.Update(Data);
		}
		else if (cameraLocker.Locking)
		{
			cameraLocker.Update(Data);
		}
		else
		{
			cameraNormal.Update(Data);
		}
		cameraBorder.Update(Data);
	}

	public void ClearAccelerate()
	{
		accelerateTime = 0f;
		velocity = 0f;
		accelerated = false;
	}

	/// <summary>
	/// Zero or null arguments mean speed 8, 1 s and the activate curve. While ramping, speed
	/// follows the curve over timeMax. Each frame moves the point by deltaTime × speed of the gap:
	/// at speed 8 and 0.016 s, that is 12.8 percent. Afterwards the speed stays constant, and
	/// reaching lookPos returns without requesting a frame.
	/// </summary>
	public void Accelerate(CameraData data, float velocityMax = 0f, float timeMax = 0f, AnimationCurve curve = null)
	{
		if (timeMax == 0f)
		{
			timeMax = 1f;
		}
		if (velocityMax == 0f)
		{
			velocityMax = 8f;
		}
		if (curve == null)
		{
			curve = CustomAnimationCurve.mainCameraActivateCurve;
		}
		if (accelerated)
		{
			if (!data.lookingPos.EqualLimit(data.lookPos))
			{
				data.lookingPos += velocityMax * Time.deltaTime * (data.lookPos + CameraPosOffset - data.lookingPos);
			}
			else
			{
				return;
			}
		}
		else
		{
			frameTime = Time.deltaTime;
			accelerateTime += frameTime;
			velocity = curve.Evaluate(Mathf.Clamp01(accelerateTime / timeMax)) * velocityMax;
			data.lookingPos += frameTime * velocity * (data.lookPos + CameraPosOffset - data.lookingPos);
			if (accelerateTime >= timeMax)
			{
				accelerated = true;
			}
		}
		data.Validating = true;
	}

	/// <summary>
	/// True when the locked unit lies within 90 degrees of the camera's forward from the focus.
	/// </summary>
	public bool IsSameWithCameraForward
	{
		get
		{
			if (cameraLocker.Locking)
			{
				return Vector3.Angle((cameraLocker.Locker.Body.Position3D - FocusPosition).normalized, CameraTrans.forward) < 90f;
			}
			return false;
		}
	}

	public UnitBase Locker => cameraLocker.Locker;

	/// <summary>
	/// A frame is always requested, locked or not.
	/// </summary>
	public void LockUnit(UnitBase unit)
	{
		if (unit == null)
		{
			if (cameraLocker.Locking)
			{
				cameraLocker.UnLock();
			}
		}
		else
		{
			cameraLocker.Lock(unit);
		}
		Data.Validating = true;
	}

	public void UpdateLockerPosition()
	{
		if (enabled && cameraLocker.Locking)
		{
			Data.Validating = true;
		}
	}

	/// <summary>
	/// Validating is cleared first so helpers can set it again to ask for the next frame. If the
	/// aim point did not move and no skill move runs, it is cleared again, ending the loop even if
	/// a helper asked.
	/// </summary>
	private void OnLateUpdate()
	{
		if (!Data.Validating)
		{
			return;
		}
		Data.Validating = false;
		CalculateCameraData(Data);
		if (!Data.lookingPos.EqualLimit(Data.lastLookingPos) || moveState == MoveState.SKILL_MOVE)
		{
			UpdateCamera(Data);
		}
		else
		{
			Data.Validating = false;
		}
	}
}
