/*
 * Shows the active fishing buffs on the home screen as a vertical list with a fold arrow, a
 * separate slot for the collection-target buff, and fly-in animations for newly gained buffs.
 * OnEnable and RefreshPanel build one list from the group buffs, the current map's buff and the
 * target buff, measure how many rows fit, and pick a display state. ShowBuff then fills pooled
 * rows in SortID order. New buffs stay hidden in buffDic until BuffShow pops each one up in
 * HomeBuffPopupPanel and flies its icon from the popup to its row, using GetBuffPosEvent to get
 * the popup icon's position. The rebuild and arrow paths end by refreshing the target slot and
 * publishing BuffChangeEvent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using asap.core;
using cfg;
using DG.Tweening;
using Game;
using GameCore;
using UniRx;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// ReSharper disable once CheckNamespace
public class HomeBuffPanel : MonoBehaviour
{
    /// <summary>
    /// Slot for the collection-target buff. ShowBuff skips that buff in the pooled list, and
    /// ShowBuffTarget fills this slot.
    /// </summary>
    private HomeBuffItem btn_buff_target;

    /// <summary>
    /// Template that pooled rows are cloned from. GetContainerCount also reads its height, and
    /// BuffShow uses it as a temporary row for a new buff that has no pooled row.
    /// </summary>
    private HomeBuffItem btn_buff_prefab;

    /// <summary>
    /// Pool of cloned rows indexed by display position. Rows are reused across rebuilds and only
    /// ever added, never removed.
    /// </summary>
    private readonly List<HomeBuffItem> homeBuffItems = new();

    /// <summary>
    /// Maps buffID to a row that ShowBuff left hidden because its buff is new, so BuffShow can
    /// reveal and animate that exact row. Entries are overwritten per buffID.
    /// </summary>
    private readonly Dictionary<int, HomeBuffItem> buffDic = new();

    private BuffDataCenter buffDataCenter;
    private FishingData fishingData;
    /// <summary>
    /// Working buff list. ShowBuff replaces it with a filtered copy sorted by SortID, and
    /// OnClickArrow reads its Count to show everything.
    /// </summary>
    private List<FishBuffTimeData> fishBuffTimeData;
    private FishBuffTimeData targetBuffTimeData;
    private IDisposable _disposable;
    /// <summary>
    /// Stops BuffShow from starting a second run while the awaits of the first are still pending.
    /// </summary>
    private bool isShowBuff;
    private EHomeBuffPanelState _state;

    [SerializeField]
    private Image _background;

    [SerializeField]
    private RectTransform  _frame;

    [SerializeField]
    private Button _arrow;

    [SerializeField]
    private VerticalLayoutGroup _buffGroup;

    private RectTransform _transform;

    /// <summary>
    /// Number of rows that fit in _frame. It is the threshold between the Contained and Folded
    /// states.
    /// </summary>
    private int containMaxCount;

    private bool IsShowTargetPanel()
    {
        // 检测是否在显示目标面板
        return fishingData.isShowTargetPanel;
    }
    
    private void Awake()
    {
        fishingData = GContext.container.Resolve<FishingData>();
        btn_buff_target = transform.Find("btn_buff_target").GetComponent<HomeBuffItem>();
        btn_buff_target.gameObject.SetActive(false);
        btn_buff_prefab = transform.Find("btn_buff_beilv").GetComponent<HomeBuffItem>();
        _transform = GetComponent<RectTransform>();
    }

    private void OnEnable()
    {
        // Disposing first keeps a single refresh subscription even if OnEnable runs again.
        _disposable?.Dispose();
        _disposable = GContext.OnEvent<EventHomeBuffPanelRefresh>()
            .Subscribe(_ =>
            { 
                RefreshPanel(); 
            });
        // The template is hidden so that only clones and the target slot show. BuffShow turns it
        // on only briefly.
        btn_buff_prefab.gameObject.SetActive(false);
        buffDataCenter = GContext.container.Resolve<BuffDataCenter>();
        fishBuffTimeData = buffDataCenter.GetGroupBuff();
        int mapId = fishingData.MapId;
        FishBuffTimeData buffTimeData = buffDataCenter.GetMapBuffTimeData(mapId);
        if (buffTimeData != null)
        {
            fishBuffTimeData.Add(buffTimeData);
        }

        targetBuffTimeData = buffDataCenter.GetBuffData<CollectionTargetWeight>();
        if (targetBuffTimeData != null)
        {
            fishBuffTimeData.Add(targetBuffTimeData);
        }

        // Measured on every enable, so a resized frame changes the row limit.
        containMaxCount = GetContainerCount();

        _background.enabled = false;

        // 隐藏
        if (fishBuffTimeData == null || fishBuffTimeData.Count <= 0)
        {
            // With no buffs, nothing is shown and the arrow is hidden.
            _state = EHomeBuffPanelState.Hidden;
            HandleArrow(false);
        }   // 容纳
        else if (containMaxCount >= fishBuffTimeData.Count)
        {
            // Everything fits, e.g. room for 3 rows and 2 buffs, so all are shown and no arrow is
            // needed.
            _state = EHomeBuffPanelState.Contained;
            ShowBuff(containMaxCount);
            HandleArrow(false);
        }   // 折叠
        else
        {
            // More buffs than rows, e.g. 5 buffs and 3 rows: the top 3 by SortID are shown and the
            // arrow points up at 0°.
            _state = EHomeBuffPanelState.Folded;
            ShowBuff(containMaxCount);
            HandleArrow(true);            
        }
        
        // Removing before adding keeps one click handler across repeated enables.
        _arrow.onClick.RemoveListener(OnClickArrow);
        _arrow.onClick.AddListener(OnClickArrow);

        // 异步显示收集目标加成buff
        SetCollectionTargetWeightBuffShow();
    }

    /// <summary>
    /// Plays the queue in buffDataCenter.showFishBuffIds one buff at a time. Each buff pops up for
    /// 2 s, its row is shown, and its animation container flies from the popup icon to the row over
    /// 1 s. Afterwards the queue is cleared and the popup is destroyed.
    /// </summary>
    public async Task BuffShow()
    {
        if (!isShowBuff)
        {
            isShowBuff = true;
            List<FishBuffTimeData> fishBuffTimeDatas = buffDataCenter.showFishBuffIds;
            HomeBuffPopupPanel homeBuffPopupPanel = null;
            for (int i = 0; i < fishBuffTimeDatas.Count; i++)
            {
                FishBuffTimeData buffData = fishBuffTimeDatas[i];
                // Once the buff is no longer marked new, a later ShowBuff shows its row normally
                // instead of hiding it.
                buffData.isNew = false;
                if (btn_buff_prefab == null)
                {
                    return;
                }

                // Defaults to the template's container, which is replaced below by the hidden row
                // ShowBuff registered for this buffID.
                Transform aniContainer = btn_buff_prefab.transform.Find("Ani_Container");
                HomeBuffItem item = buffDic.GetValueOrDefault(buffData.buffID);
                if (item != null)
                {
                    aniContainer = item.transform.Find("Ani_Container");
                }

                GameObject buffPopupGo = await UIManager.Instance.ShowUI(UITypes.HomeBuffPopupPanel);
                homeBuffPopupPanel = buffPopupGo.GetComponent<HomeBuffPopupPanel>();
                if (homeBuffPopupPanel != null)
                {
                    homeBuffPopupPanel.Init(buffData);
                    // The popup stays up for 2 s before the row animation starts.
                    await Awaiters.Seconds(2);
                    homeBuffPopupPanel.Hide();
                }
                
                if (item != null)
                {
                    item.gameObject.SetActive(true);
                }
                else
                {
                    // No pooled row exists for this buff, so the template is filled and shown in
                    // its place, then hidden again after the flight.
                    btn_buff_prefab.InitPanel(buffData, "");
                    btn_buff_prefab.gameObject.SetActive(true);
                }

                // HomeBuffPopupPanel answers this event by writing its icon's world position into
                // Pos, which becomes the start point of the flight.
                GetBuffPosEvent getBuffPosEvent = new GetBuffPosEvent();
                GContext.Publish(getBuffPosEvent);
                aniContainer.position = getBuffPosEvent.Pos;
                // Tweening the local position to zero brings the container back to its place
                // inside the row over 1 s.
                aniContainer.DOLocalMove(Vector3.zero, 1);
                await Awaiters.Seconds(1);
                _background.enabled = true;
                btn_buff_prefab.gameObject.SetActive(false);
            }

            // Emptying the queue stops the next call from replaying these buffs.
            fishBuffTimeDatas.Clear();
            if (homeBuffPopupPanel != null)
            {
                homeBuffPopupPanel.Close();
            }

            isShowBuff = false;
        }
    }

    /*
     * 显示buff
     */
    private void ShowBuff(int showCount)
    {
        // Ended buffs are dropped and the rest are ordered by SortID, highest first: e.g. SortIDs
        // 5, 9, 2 show as 9, 5, 2.
        fishBuffTimeData = fishBuffTimeData.Where(x => !x.isEnd).ToList();
        fishBuffTimeData.Sort((a, b) => b.SortID.CompareTo(a.SortID));
        
        int count = fishBuffTimeData.Count;
        if (count < showCount)
        {
            // The count is clamped so indexing stays inside the list: e.g. room for 4 rows but
            // only 2 buffs shows 2.
            showCount = count;
        }

        int prefabCount = homeBuffItems.Count;
        // Every pooled row is hidden first, so rows at or past showCount stay hidden.
        for (int i = 0; i < prefabCount; i++)
        {
            homeBuffItems[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < showCount; i++)
        {
            if (targetBuffTimeData != null)
            {
                // The target buff has its own slot, so its index is skipped and the pooled row at
                // that index stays hidden.
                if (fishBuffTimeData[i].buffID == targetBuffTimeData.buffID)
                {
                    btn_buff_target.gameObject.SetActive(false);
                    continue;
                }
            }
            HomeBuffItem item;
            // Row i is reused if the pool already has it. Otherwise a clone of the template is
            // created under this panel and added to the pool.
            if (prefabCount > i)
            {
                item = homeBuffItems[i];
            }
            else
            {
                
                item = Instantiate(btn_buff_prefab.gameObject, transform).GetComponent<HomeBuffItem>();
                homeBuffItems.Add(item);
            }

            item.InitPanel(fishBuffTimeData[i], "");
            // New buffs stay hidden and are recorded by buffID for BuffShow. Any buff that is not
            // new turns the panel background on.
            if (fishBuffTimeData[i].isNew)
            {
                item.gameObject.SetActive(false);
                buffDic[fishBuffTimeData[i].buffID] = item;
            }
            else
            {
                _background.enabled = true;
            }
        }
    }

    /*
     * 显示收集目标加成buff
     */
    private async void SetCollectionTargetWeightBuffShow()
    {
        // When a target buff has just been added, this waits until the target panel flag is
        // raised, clears both flags so it plays once, waits 2.5 s, then flies the target slot's
        // container from the popup icon position. The method is async void, so OnEnable does not
        // wait for it.
        if (fishingData.isAddTargetBuff)
        {
            await Awaiters.Until(() => fishingData.isShowTargetPanel);
            fishingData.isShowTargetPanel = false;
            fishingData.isAddTargetBuff = false;
            await Awaiters.Seconds(2.5f);
            // Falls back to the template's container when btn_buff_target is missing.
            Transform aniContainer = btn_buff_prefab.transform.Find("Ani_Container");
            if (btn_buff_target != null)
            {
                aniContainer = btn_buff_target.transform.Find("Ani_Container");
            }
            GetBuffPosEvent getBuffPosEvent = new GetBuffPosEvent();
            GContext.Publish(getBuffPosEvent);
            aniContainer.position = getBuffPosEvent.Pos;
            aniContainer.DOLocalMove(Vector3.zero, 1);
        }
        // Runs in both cases; when there is an animation, it runs after the tween has started.
        ShowBuffTarget();
    }

    /*
     * 显示收集目标加成buff
     */
    private void ShowBuffTarget()
    {
        // Fills the target slot with targetBuffTimeData, plus the collecting target's BuffIcon
        // when one is set or an empty icon string when not. BuffChangeEvent is published even when
        // the slot is missing.
        if (btn_buff_target != null)
        {
            GameCore.FishingEventData fishData = GContext.container.Resolve<GameCore.FishingEventData>();
            var currentTarget = fishData.collectingTargetInit;
            if (currentTarget != null)
            {
                btn_buff_target.InitPanel(targetBuffTimeData, currentTarget.BuffIcon);
            }
            else
            {
                btn_buff_target.InitPanel(targetBuffTimeData, "");
            }

            if (targetBuffTimeData != null)
            {
                _background.enabled = true;
            }
        }
        GContext.Publish(new BuffChangeEvent());
    }

    /*
     * 刷新Buff面板
     */
    private void RefreshPanel()
    {
        // 记录当前状态
        EHomeBuffPanelState preState = _state;

        // Rebuilds the list the same way OnEnable does, then picks the state.
        fishBuffTimeData = buffDataCenter.GetGroupBuff();
        int mapId = fishingData.MapId;
        FishBuffTimeData buffTimeData = buffDataCenter.GetMapBuffTimeData(mapId);
        if (buffTimeData != null)
        {
            fishBuffTimeData.Add(buffTimeData);
        }

        targetBuffTimeData = buffDataCenter.GetBuffData<CollectionTargetWeight>();
        if (targetBuffTimeData != null)
        {
            fishBuffTimeData.Add(targetBuffTimeData);
        }

        containMaxCount = GetContainerCount();

        _background.enabled = false;

        // 隐藏
        if (fishBuffTimeData == null || fishBuffTimeData.Count <= 0)
        {
            _state = EHomeBuffPanelState.Hidden;
            HandleArrow(false);
        }   // 容纳
        else if (containMaxCount >= fishBuffTimeData.Count)
        {
            _state = EHomeBuffPanelState.Contained;
            ShowBuff(containMaxCount);
            HandleArrow(false);
        }   // 折叠
        else
        {
            // An overflowing list stays fully expanded (Collapsed) if it was before, otherwise it
            // becomes Folded. A list that now fits becomes Contained whatever the earlier state.
            _state = preState == EHomeBuffPanelState.Collapsed ? EHomeBuffPanelState.Collapsed : EHomeBuffPanelState.Folded;
            
            if (_state == EHomeBuffPanelState.Collapsed)
            {
                ShowBuff(fishBuffTimeData.Count);
                // The arrow is turned 180° to point down while the full list is shown.
                HandleArrow(true, false);
            }
            else
            {
                ShowBuff(containMaxCount);
                HandleArrow(true);
            }
        }
        
        // 显示收集目标加成buff
        ShowBuffTarget();
    }

    /*
     * 设置箭头位置
     */
    private void HandleArrow(bool doShow, bool isUp = true)
    {
        // isUp chooses 0° or 180° about Z. Making the arrow the last sibling puts it after all
        // rows in the vertical layout.
        _arrow.gameObject.SetActive(doShow);
        _arrow.transform.rotation = Quaternion.AngleAxis(isUp ? 0 : 180, Vector3.forward);
        _arrow.transform.SetAsLastSibling();
    }

    /*
     * 获取容纳数量
     */
    private int GetContainerCount()
    {
        // The first row reserves room for one row plus the arrow. Each further row takes one row
        // plus spacing and is counted while any height remains. E.g. frame 300, row 80, arrow 40,
        // spacing 10: one row leaves 180, then 90, then 0, which gives 3.
        var containerHeight = _frame.rect.height;
        var prefabHeight = btn_buff_prefab.GetComponent<RectTransform>().rect.height;
        var arrowHeight = _arrow.GetComponent<RectTransform>().rect.height;

        float spacing = _buffGroup.spacing;

        int count = 0;
        if (containerHeight > prefabHeight)
        {
            count++;
            containerHeight -= prefabHeight + arrowHeight;
        }

        // A frame no taller than one row skips the first step, so a frame of 50 still counts 1
        // row, and a frame of 0 counts none.
        while (containerHeight > 0)
        {
            count++;
            containerHeight -= prefabHeight + spacing;
        }

        return count;
    }

    /*
     * 点击箭头
     */
    private void OnClickArrow()
    {
        // Only toggles between Collapsed and Folded. In Hidden or Contained, a click does nothing
        // except refresh the target slot.
        if (_state == EHomeBuffPanelState.Collapsed)
        {
            _state = EHomeBuffPanelState.Folded;
            ShowBuff(containMaxCount);
            HandleArrow(true);
        }
        else if (_state == EHomeBuffPanelState.Folded)
        {
            _state = EHomeBuffPanelState.Collapsed;
            // The count passed here still includes ended buffs; ShowBuff filters them out and
            // clamps the count.
            ShowBuff(fishBuffTimeData.Count);
            HandleArrow(true, false);
        }
        
        ShowBuffTarget();
    }

    private void OnDisable()
    {
        // Releasing the subscription means a disabled panel ignores refresh events.
        _disposable?.Dispose();
        _disposable = null;
    }

    /// <summary>
    /// Hidden has no buffs; Contained fits all buffs with no arrow; Folded shows containMaxCount
    /// rows with the arrow up; Collapsed shows all rows with the arrow down.
    /// </summary>
    private enum EHomeBuffPanelState
    {
        Hidden,
        Contained,
        Folded,
        Collapsed
    }
}
