/*
 * Plain data for a fish's spawn position and trajectory timing.
 */
using UnityEngine;

public class ParabolaHarmonicSimulation
{
    public Vector3 startPos = Vector3.zero; // 刚刷出来时的鱼位置
    public float allTime; // 一个完整的轨迹所需时间.
    public float starTime; // 刚刚生成时的游动时间
    public float curTime; // 当前时间,虽然时间完整，但当前切换图层等情况可能会跳走轨迹
}
