using System;
using System.Collections.Generic;

/// <summary>
/// Challenge progress saved as JSON to player data online.
/// </summary>
public class ChallengeData
{
    /// <summary>
    /// 第一次打开系统
    /// </summary>
    public bool FirstOpen;

    /// <summary>
    /// 排名点数，排名分段用
    /// </summary>
    public int rankPoint;

    /// <summary>
    /// 活动结算阶段，0表示还没到最终阶段，1表示已经到了最终阶段,如7表示为第八阶段
    /// </summary>
    public int step;

    /// <summary>
    /// 进度条表现阶段
    /// </summary>
    public int uiStep;

    /// <summary>
    /// 当前积分
    /// </summary>
    public int score;

    /// <summary>
    /// 消耗的能量
    /// </summary>
    public int energy;

    /// <summary>
    /// 当前地图
    /// </summary>
    public int mapId;

    /// <summary>
    /// 过了几场
    /// </summary>
    public int number;

    /// <summary>
    /// 所处档次
    /// </summary>
    public int index;

    /// <summary>
    /// 淘汰人数
    /// </summary>
    public List<int> eliminateNumber;

    /// <summary>
    /// 当前机器人
    /// </summary>
    public List<int> robotAccountList;

    /// <summary>
    /// 结束时间
    /// </summary>
    public DateTime endTime;

    /// <summary>
    /// 开始时间
    /// </summary>
    public DateTime startTime;
}
