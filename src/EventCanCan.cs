using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One can on the shelf: a tap spends a ticket, opens the can, grants its reward and tells the
/// panel and the views through the event's aggregator. An opened can hides until a supply refills it.
/// </summary>
public class EventCanCan : MonoBehaviour
{
    [SerializeField] private Button btnOpen;

    private int _idx;

    private void Awake()
    {
        if (btnOpen == null)
        {
            btnOpen = GetComponent<Button>();
        }
        btnOpen.onClick.AddListener(OnClickOpen);
    }

    public void Init(int idx, EventCanCanInfo info)
    {
        _idx = idx;
        gameObject.SetActive(info.DoesExist);
    }

    private void OnClickOpen()
    {
        if (!EventCanAct.CanSystem.OpenCan(_idx))
        {
            return;
        }
        var rewardInfo = EventCanAct.CanSystem.GenerateReward();
        EventCanAct.CanSystem.GrantCanReward(rewardInfo);
        // Hidden before the event, so the panel counts this can as an empty slot.
        gameObject.SetActive(false);
        EventCanAct.EventAggregator.Publish(new EventCanOpenEvent(rewardInfo, transform.position));
    }
}
