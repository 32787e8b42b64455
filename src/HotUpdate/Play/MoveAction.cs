/*
 * Moves a unit along a server-supplied path of 2D points at a given speed, turning smoothly toward
 * each segment. DoEnter passes the move data to StartMove, which reconciles the unit's position
 * with the path and the server start time, rescales speed so the unit arrives on schedule, and
 * plays the movement clip. DoExecute then calls DoMove every frame, which advances the unit
 * through Move and Next until the last point is reached. Sync and DoExit release the held data,
 * and null or released data makes the action finish.
 */
using AOT;
using HotUpdate;
using UnityEngine;

namespace HotUpdate.Play
{
	/// <summary>移动（可平滑过渡）</summary>
	public class MoveAction : BehaviorAction
	{
		protected SMoveData data;
		/// <summary>当前路径</summary>
		protected int pathIndex;
		/// <summary>
		/// Facing the unit turns toward; ValidateForward sets it from the current segment, and Move
		/// applies it directly at the path end.
		/// </summary>
		protected Vector3 forward3d;
		/// <summary>
		/// Only the first StartMove after Reset may calibrate a far-off path; later moves snap
		/// straight to the first path point.
		/// </summary>
		protected bool isFirstMove = true;

		public override int Type { get => ActionType.MOVE; }

		public override void Reset()
		{
			base.Reset();
			isFirstMove = true;
		}

		protected override void DoEnter(IBehaviorData value)
		{
			unit.State.Effective(UnitStateType.MOVE);
			if (unit.Focused)
				HeadInfo.Validating = true;
			StartMove(value as SMoveData);
		}

		protected override ActionStatus DoExecute()
		{
			if (data == null)
				return ActionStatus.Finish;
			return DoMove();
		}

		protected override void DoExit()
		{
			unit.State.Ineffective(UnitStateType.MOVE);
			if (unit.Focused)
				HeadInfo.Validating = false;
			if (data != null)
			{
				data.Release();
				data = null;
			}
		}

		/// <summary>
		/// A new MOVE request always wins and re-enters with the new path; other data interrupts a
		/// running move only when its State is INVALID, and with no data the action continues while
		/// running.
		/// </summary>
		protected override bool DoEvaluate(IBehaviorData data)
		{
			if (data != null)
			{
				if (data.Type == ActionType.MOVE)
				{
					againDoEnter = true;
					return true;
				}
                else if (Status != ActionStatus.Running)
					return false;
				return data.State == StateType.INVALID;
			}
			else
				return Status == ActionStatus.Running;
		}

		/// <summary>运动动画名</summary>
		protected virtual string GetClip()
		{
			return ClipType.RUN;
		}

		/// <summary>
		/// Clip playback rate is movement speed divided by this base, so each walk variant uses the
		/// unit's own configured speed and every other clip uses the run speed.
		/// </summary>
		protected float GetClipBaseSpeed(string clip)
		{
			if (clip == ClipType.WALK || clip == ClipType.WALK_BACK)
				return unit.Data.walkClipSpeed;
			else if (clip == ClipType.WALK_L || clip == ClipType.WALK_R)
				return unit.Data.walkLRClipSpeed;
			return unit.Data.runClipSpeed;
		}

		/// <summary>服务器同步数据</summary>
		public void Sync(MoveSyncData value)
		{
			// Dropping the path makes the next DoExecute finish; the unit is snapped only when it
			// is more than one unit from the server position, so smaller differences are left as
			// they are.
			if (data != null)
			{
				data.Release();
				data = null;
			}
			if ((unit.Body.Position2D - value.position).magnitude > 1f)
			{
				unit.Body.SetPostion(value.position);
				if (unit.Focused)
					Singleton<SceneController>.Ins.ValidateView(true, MoveState.NONE, default);
			}
			value.Release();
		}

		/// <summary>开始运动</summary>
		protected virtual void StartMove(SMoveData value)
		{
			data?.Release();
			pathIndex = 1;

			float distance = (value.positions[0] - unit.Body.Position2D).magnitude; // 起始点与已运动点距离
			if (isFirstMove)
			{
				isFirstMove = false;
				// More than 2 units off on the first move: the path is rebuilt from the start time
				// and walking heads for index 0; with no rebuilt path the unit jumps to the final
				// point and the action ends.
				if (distance > 2f)
				{
					Vector2[] calibratedPositions = MoveUtil.GetCalibratedPath(value.startTime, value.positions, value.speed);
					if (calibratedPositions != null)
					{
						value.positions = calibratedPositions;
						// 矫正
						pathIndex = 0;
					}
					else
					{
						unit.Body.SetPostion(value.positions[value.positions.Length - 1]);
						value.Release();
						data = null;
						return;
					}
				}
			}
			else
				unit.Body.SetPostion(value.positions[0]);
			// 计算状态
			if (pathIndex == Globaler.ONE)
			{
				// Remaining seconds are the whole path's time at this speed minus the time elapsed
				// since startTime on the server clock; a 4 s path started 1 s ago leaves 3 s, and
				// speed is recomputed to cover the rest in that time.
				float remainTime = MoveUtil.GetTimeConsumed(value.positions, value.speed) - (Singleton<ServerTime>.Ins.Time - value.startTime) / Globaler.MILLISECONDS_TO_SECONDS;
				if (remainTime <= Time.deltaTime)
				{
					unit.Body.SetPostion(value.positions[value.positions.Length - 1]);
					value.Release();
				}
				else
					value.speed = MoveUtil.GetSpeed(unit.Body.Position2D, value.positions, remainTime, Globaler.ONE);
			}

			// Released data is still stored so DoMove can clear it and let the action finish on a
			// following frame.
			data = value;

			if (value.Released == false)
			{
				// Rate scales with speed, so speed 6 against a run base speed of 4 plays at 1.5;
				// mounted units keep their current clip.
				if (unit.State.HasEffective(UnitStateType.MOUNTS) == false)
					unit.Animator.Play(GetClip(), false, value.speed / GetClipBaseSpeed(GetClip()));
				// 下一步
				Next();
			}
		}

		protected virtual ActionStatus DoMove()
		{
			if (data.Released)
			{
				data = null;
				return ActionStatus.Running;
			}
			// A paused game makes no progress; dividing by timeScale turns the scaled delta back
			// into real seconds, so 0.01 at timeScale 0.5 moves for 0.02 s.
			if (Time.timeScale <= 0f)
				return ActionStatus.Running;
			if (Move(Time.deltaTime / Time.timeScale))
				return ActionStatus.Finish;
			return ActionStatus.Running;
		}

		/// <summary>开始下一段路径</summary>
		protected virtual bool Next()
		{
			Vector2 position = unit.Body.Position2D; // 当前位置
			// Skips points within 0.05 of the current position and aims at the first farther one;
			// false means the path is used up.
			while (pathIndex < data.positions.Length)
			{
				if ((data.positions[pathIndex] - position).magnitude > 0.05f)
				{
					ValidateForward();
					return true;
				}
				pathIndex++;
			}
			return false;
		}

		/// <summary>运动</summary>
		protected virtual bool Move(float time)
		{
			if (pathIndex >= data.positions.Length)
				return true;
			Vector2 position1 = unit.Body.Position2D; // 开始位置
			Vector2 position2 = data.positions[pathIndex]; // 目标位置
			Vector2 delta = (position2 - position1).normalized * data.speed * time;
			float distance = (position2 - position1).magnitude;
			// The step would reach or pass the target, or no movement is possible: snap onto it
			// and spend the leftover time on the next segment. At speed 5 over 0.1 s the step is
			// 0.5; with 0.2 left, 0.06 s carries over as a 0.3 step.
			if (distance <= 0f || delta.magnitude <= 0f || distance < delta.magnitude)
			{
				//结束位置
				unit.Body.SetPostion(position2);
				if (Next())
					return Move(time - distance / data.speed);
				else
				{
					unit.Body.SetForward(forward3d);
					if (unit.Focused)
						Singleton<SceneController>.Ins.ValidateView(true, MoveState.AUTO, default);
					return true;
				}
			}
			else
			{
				unit.Body.SetPostion(position1 + delta);
				TweenForward(time);
				if (unit.Focused)
					Singleton<SceneController>.Ins.ValidateView(false, MoveState.AUTO, default);
				return false;
			}
		}

		/// <summary>验证朝向</summary>
		protected virtual void ValidateForward()
		{
			Vector2 delta = data.positions[pathIndex] - unit.Body.Position2D;
			forward3d = new Vector3(delta.x, 0f, delta.y).normalized;
		}

		/// <summary>朝向渐变</summary>
		protected virtual void TweenForward(float time)
		{
			// A facing within a dot of 0.999 is left alone and above 0.95 it snaps; otherwise it
			// turns by a fraction of 10 × time per frame, about 0.16 at 60 fps.
			float d = Vector3.Dot(unit.Body.Forward3D, forward3d);
			if (d < 0.999f)
			{
				if (d > 0.95f)
					unit.Body.SetForward(forward3d);
				else
					unit.Body.SetForward(Vector3.Slerp(unit.Body.Forward3D, forward3d, 10f * time));
			}
		}
	}
}
