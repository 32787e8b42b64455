/*
 * Moves the object along a straight line from the start point to EndPoint, adding per-axis offsets
 * from curves. The duration comes from CurveX's first and last key times. Call SetStartPosition
 * and set EndPoint before Begin. Update then advances the elapsed time each frame and invokes the
 * callback once when it passes the duration.
 */
using UnityEngine;
using System;

public class MoveWithCurve : MonoBehaviour
{
    //设置终点位置
    [HideInInspector]
    public Vector3 EndPoint;
    /// <summary>
    /// X轴偏移
    /// </summary>
    [Tooltip("x轴路线形状 起始和结尾 点值必须为0")]
    public AnimationCurve CurveX;
    /// <summary>
    /// Y轴偏移
    /// </summary>
    [Tooltip("y轴路线形状 起始和结尾 点值必须为0")]
    public AnimationCurve CurveY;
    /// <summary>
    /// Z轴偏移
    /// </summary>
    [Tooltip("z轴路线形状 起始和结尾 点值必须为0")]
    public AnimationCurve CurveZ;
    /// <summary>
    /// 水平进度偏移
    /// </summary>
    [Tooltip("y轴运动速度 结尾点值必须为1")]
    public AnimationCurve CurveSpeedY;
    /// <summary>
    /// 垂直进度偏移
    /// </summary>
    [Tooltip("z轴运动速度 结尾点值必须为1")]
    public AnimationCurve CurveSpeedZ;
    [Tooltip("弧度缩放系数")]
    public float RadianScale = 1f;
    /// <summary>
    /// 持续时间
    /// </summary>
    private float _duration = 0.5f;

    private float _elapsedTime = 0;
    private Vector3 _startPoint = Vector3.zero;
    private bool _begin = false;
    private Action _effectOver;
    public void Begin(Action callBack)
    {
        _begin = true;
        _elapsedTime = 0;
        _effectOver= callBack;
    }

    private void Start()
    {
        // Keys at 0 and 0.8 give a 0.8 s move. With no keys, the 0.5 s default stays.
        if (CurveX.length > 0)
        {
            var startPoint = CurveX.keys[0].time;
            var endPoint = CurveX.keys[CurveX.length - 1].time;
            _duration = endPoint - startPoint;
        }
        // Runs one step at once, so a move started before Start is placed on its first frame.
        Update();
    }

    public void SetStartPosition(Vector3 value)
    {
        _startPoint = value;
    }

    private void Update()
    {
        if (!_begin)
        {
            return;
        }
        _elapsedTime += Time.deltaTime;
        // The time is clamped so the last frame lands on the line's end. The callback runs before
        // that final position is applied.
        if (_elapsedTime > _duration)
        {
            _elapsedTime = _duration;
            _begin = false;
            _effectOver?.Invoke();
        }
        //根据时间求出目前运行位置期望的进度值
        Vector3 line = Vector3.Lerp(_startPoint, EndPoint, _elapsedTime / _duration);
        //求出目前x y z 权重进度 transform = 起点 + 两条曲线终点乘以对应速度曲线 加上具体曲线
        float v0 = CurveSpeedY?.Evaluate(_elapsedTime) ?? 1f;
        // The speed curves scale only the Y and Z offsets. Like the shape curves, they are sampled
        // at elapsed seconds, not at 0–1 progress. RadianScale scales all three offsets.
        float v1 = CurveSpeedZ?.Evaluate(_elapsedTime) ?? 1f;
        float x = CurveX.Evaluate(_elapsedTime) * RadianScale + line.x;
        float y = CurveY.Evaluate(_elapsedTime) * RadianScale * v0 + line.y;
        float z = CurveZ.Evaluate(_elapsedTime) * RadianScale * v1 + line.z;
        transform.position = new Vector3(x, y, z);
    }
}
