/*
 * Publishes a block-death event carrying the block's state whenever a Block's collider enters this
 * trigger; Init must supply the aggregator first.
 */
using asap.core;
using UnityEngine;

public class BlockDeathNotifier : MonoBehaviour
{
    private EventAggregator _eventAggregator;

    public void Init(EventAggregator e)
    {
        _eventAggregator = e;
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.TryGetComponent<Block>(out Block block))
        {
            _eventAggregator.Publish(new EventInfiniteBuildingBlockDeath(block.State));
        }
    }
}
