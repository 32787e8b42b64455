/*
 * Patrols back and forth along a fixed path, taking the position from the server clock rather than
 * from when the action started. StartMove works out which leg and point the unit should be on now,
 * and the overridden Next turns around at either end so Move keeps cycling.
 */
using AOT;
using HotUpdate;
using UnityEngine;

namespace HotUpdate.Play
{
	/// <summary>巡逻</summary>
	public class PatrolAction : MoveAction
	{
		/// <summary>运动方向</summary>
		protected byte direction;

		protected override void StartMove(SMoveData value)
		{
			data?.Release();

			Vector2[] positions = value.positions;
			// The number of whole legs so far picks the direction and the remainder is the time
			// into the current leg; a 4000 ms leg at server time 10500 gives direction 0 and 2.5 s
			// in.
			float cuttle = MoveUtil.GetTimeConsumed(positions, value.speed); // 一个周期
			int ms = (int)(cuttle * Globaler.MILLISECONDS_TO_SECONDS);
			float remainTime = Singleton<ServerTime>.Ins.Time % ms * 0.001f;
			direction = (byte)(Singleton<ServerTime>.Ins.Time / ms % 2);
			Vector2 position = Vector2.zero;
			// Subtracts segment durations until reaching the segment that holds the remaining
			// time, then interpolates along it toward its far end.
			if (direction == ValueType.BYTE_ONE)
			{
				for (int i = positions.Length - 1; i >= ValueType.INT_ONE; i--)
				{
					float time = (positions[i] - positions[i - 1]).magnitude / value.speed;
					if (time < remainTime)
						remainTime -= time;
					else
					{
						pathIndex = i - Globaler.ONE;
						position = positions[i] + (positions[i - 1] - positions[i]).normalized * value.speed * remainTime;
						break;
					}
				}
			}
			else
			{
				for (int i = 1, count = positions.Length; i < count; i++)
				{
					float time = (positions[i] - positions[i - 1]).magnitude / value.speed;
					if (time < remainTime)
						remainTime -= time;
					else
					{
						pathIndex = i;
						position = positions[i - 1] + (positions[i] - positions[i - 1]).normalized * value.speed * remainTime;
						break;
					}
				}
			}
			// No point found: restart at the first point going forward.
			if (position == Vector2.zero)
			{
				direction = 0;
				position = value.positions[0];
				pathIndex = Globaler.ONE;
			}
			unit.Body.SetPostion(position);

			data = value;

			if (Next())
				unit.Animator.Play(ClipType.RUN);
		}

		protected override bool Next()
		{
			Vector2 position = unit.Body.Position2D; // 当前位置
			// Only ever returns true, so the base Move never finishes at the path end; direction
			// flips at either end, resuming from the second-to-last point or from index 1.
			while (true)
			{
				if (direction == ValueType.BYTE_ZERO)
				{
					if (pathIndex >= data.positions.Length)
					{
						direction = ValueType.BYTE_ONE;
						pathIndex = data.positions.Length - 2;
					}
				}
				else if (direction == ValueType.BYTE_ONE && pathIndex < Globaler.ZERO)
				{
					direction = ValueType.BYTE_ZERO;
					pathIndex = Globaler.ONE;
				}
				if ((data.positions[pathIndex] - position).magnitude > 0.01f)
				{
					ValidateForward();
					return true;
				}
				pathIndex = direction == ValueType.BYTE_ZERO ? pathIndex + 1 : pathIndex - 1;
			}
		}
	}
}
