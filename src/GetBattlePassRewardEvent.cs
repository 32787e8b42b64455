/*
 * Carries two level lists, normal and VIP, each starting empty.
 */
using System.Collections.Generic;
using game;
using UnityEngine;

/// <summary>
/// BP 领取奖励消息
/// </summary>
public class GetBattlePassRewardEvent
{
    public List<int> NormalLevels = new List<int>();
    public List<int> VipLevels = new List<int>();
}
