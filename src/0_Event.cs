/*
 * Event payload classes: three carry no data, one carries a start position, and QuestRewardEvent
 * carries the index of a daily task row.
 */
using UnityEngine;

public class FishingCastLineEvent// 钓鱼收杆数量
{
}

public class GetFishByWeightEvent
{
}

public class CollectingEffectOffEvent
{
}

public class CollectingEffectPosEvent
{
    public Vector3 startPos;
}

public class QuestRewardEvent
{
    public int index;

    public QuestRewardEvent(int index)
    {
        this.index = index;
    }
}
