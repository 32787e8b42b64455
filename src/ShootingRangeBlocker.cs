/*
 * Publishes panel open on Awake and panel close on OnDestroy, so ShootingRangeAct blocks clicks
 * while this object lives.
 */
using UnityEngine;

public class ShootingRangeBlocker : MonoBehaviour
{
    protected virtual void Awake()
    {
        ShootingRangeAct.EventAggregator.Publish(new ShootingRangeAct.EventPanelOpen());
    }

    protected virtual void OnDestroy()
    {
        ShootingRangeAct.EventAggregator.Publish(new ShootingRangeAct.EventPanelClose());
    }
}
