/*
 * Panel listing the items held in the reward stash service. Each time it is enabled, it destroys
 * the item objects from the previous opening and then shows one of three views: an empty marker, a
 * grid of up to 12 cloned item cells, or, for more items, a scroll view built row by row. It
 * publishes its own open and close events on enable and disable. Awake must find the stash
 * service, or the panel switches itself off.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using asap.core;
using cfg;
using GameCore;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class TemporaryStashPanel : MonoBehaviour
{
    private IRewardStashService _stash;

    private const int RowWidth = 4;

    [SerializeField] private GameObject emptyGo;
    [SerializeField] private GameObject itemContainerGo;

    [SerializeField] private GameObject adaptiveContainer;
    [SerializeField] private GameObject scrollviewContainer;

    [SerializeField] private GameObject rowGo;
    [SerializeField] private GameObject rowContainer;
    
    /// <summary>
    /// Clones made by the layouts, kept so OnEnable can destroy them before rebuilding.
    /// </summary>
    [SerializeField] private List<GameObject> adaptiveItemGoList;
    [SerializeField] private List<GameObject> scrollViewRowList;

    [SerializeField] private PanelScroll bririvanScrollView;
    [SerializeField] private Button btnClose;

    public void Awake()
    {
        btnClose.onClick.AddListener(() => { gameObject.SetActive(false); });
        _stash = GContext.Resolve<IRewardStashService>();
        if (_stash == null)
        {
            Debug.LogError("Stash Service is not available.");
            gameObject.SetActive(false);
            return;
        }
        // The item template and both containers start hidden, and each layout turns on what it
        // uses.
        itemContainerGo.SetActive(false);
        adaptiveContainer.SetActive(false);
        scrollviewContainer.SetActive(false);
        adaptiveItemGoList = new List<GameObject>();
        scrollViewRowList = new List<GameObject>(); 

    }

    private const float RewardPopSpeed = 0.075f;
    private const int ItemCountLimit = 12;

    public void OnEnable()
    {
        GContext.Publish(new EventStashPanelOpen());
        adaptiveItemGoList.ForEach(go => Destroy(go));
        adaptiveItemGoList.Clear();
        scrollViewRowList.ForEach(go => Destroy(go));
        scrollViewRowList.Clear();

        if (_stash.IsEmpty)
        {
            adaptiveContainer.SetActive(true);
            emptyGo.SetActive(true);
            scrollviewContainer.SetActive(false);
            return;
        }

        emptyGo.SetActive(false);
        var stashItems = _stash.Items;
        
        if (stashItems.Count <= ItemCountLimit)
        {
            ShowAdaptiveLayout(stashItems);
        }
        else
        {
            // The returned task is not awaited, so OnEnable returns while rows are still being
            // added over later frames.
            ShowScrollViewLayout(stashItems);
        }
    }

    private void ShowAdaptiveLayout(IReadOnlyList<ItemData> items)
    {
        adaptiveContainer.SetActive(true);
        scrollviewContainer.SetActive(false);
        
        foreach (var item in items)
        {
            var obj = Instantiate(itemContainerGo, adaptiveContainer.transform);
            adaptiveItemGoList.Add(obj);
            obj.transform.Find("reward").GetComponent<RewardItemNew>().SetData(item, true, true, false);
            obj.SetActive(true);
        }
    }
    
    private async Task ShowScrollViewLayout(IReadOnlyList<ItemData> items)
    {
        adaptiveContainer.SetActive(false);
        scrollviewContainer.SetActive(true);
        
        // Each row holds RowWidth items. For 14 items, rows start at indexes 0, 4, 8 and 12, and
        // the last row has realRewardCount 2, so only its first two cells are shown.
        for (var startIndex = 0; startIndex < items.Count; startIndex += RowWidth)
        {
            var rowObj = Instantiate(rowGo,rowContainer.transform);
            rowObj.SetActive(true);
            scrollViewRowList.Add(rowObj.gameObject);
            var realRewardCount = items.Count - startIndex;
            
            // Each row template needs at least RowWidth children, each holding the reward view as
            // its first child. Reward views start hidden and are filled a frame later.
            for (var i = 0; i < RowWidth; i++)
            {
                rowObj.transform.GetChild(i).gameObject.SetActive(i < realRewardCount);
                rowObj.transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
            }
            await Awaiters.NextFrame;
            
            for (var i = 0; i < RowWidth; i++)
            {
                if (i >= realRewardCount) continue;
                var item = items[startIndex + i];
                rowObj.transform.GetChild(i).gameObject.SetActive(true);
                var rewardItem = rowObj.transform.GetChild(i).GetChild(0).GetComponent<RewardItemNew>();
                rewardItem.SetData(item, true, true, false);
                rewardItem.gameObject.SetActive(true);
                
                // Each item shown in the scroll layout also raises a ResAddEvent built from its
                // table record, while the adaptive layout raises none.
                var record = GContext.Resolve<Tables>().TbItem.GetOrDefault(item.id);
                GContext.Publish(new ResAddEvent(record.ID,record.Type,record.SubType));
            }
        }
        await Awaiters.NextFrame;
    }

    private void OnDisable()
    {
        GContext.Publish(new EventStashPanelClose());
    }
    public class EventStashPanelOpen{}
    public class EventStashPanelClose{}
}
