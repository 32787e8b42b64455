/*
 * Base for trigger-pack popups. It shows one pack at a time from the player's active trigger packs
 * of the type given by Type, and lets the player step between them with arrows, thumbnails or a
 * horizontal swipe. Awake caches widgets and calls InitPanel. Start loads and orders the list,
 * chooses the starting pack and starts the timer loop. The loop calls Init, which sizes the
 * thumbnail row and calls SetData to render the chosen pack. Buying or expiry removes a pack from
 * the list and runs Init again. With no packs left, the subclass's OnClickClose runs.
 */
using cfg;
using game;
using GameCore;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using asap.core;
using Object = UnityEngine.Object;
using TMPro;

public class GiftPopupPanel_Base : MonoBehaviour
{
    /// <summary>
    /// Thumbnail clones made from the hidden ImageItem template; selectGos holds each clone's
    /// "Select" child at the same position.
    /// </summary>
    List<GameObject> ImageItemList=new List<GameObject>();
    List<GameObject> selectGos = new List<GameObject>();
    Tables _tables;
    protected List<ItemData> itemDatas= new List<ItemData>();
    Button btn_close;
    Button btn_buy;
    TMP_Text text_buy;
    TMP_Text text_time;
    GameObject tag_more;
    TMP_Text text_best;
    protected TMP_Text Remaining;
    GameObject ImageItem;
    GameObject SlidingRoot;
    Button btn_left;
    Button btn_right;
    GameObject btn_left_icon;
    GameObject btn_left_icon_gray;
    GameObject btn_right_icon;
    GameObject btn_right_icon_gray;
    protected TriggerPackManager packManager;
    Pack pack;
    IAPItemList iAPItemList;
    /// <summary>
    /// The pack being shown; it is set by SetData and read by the buy path and the timer loop.
    /// </summary>
    protected TriggerPackBuyData curTriggerPackState = null;
    /// <summary>
    /// Working copy of the active packs for Type, shrunk in place as packs are bought or expire.
    /// </summary>
    List<TriggerPackBuyData> triggerPackDic;
    int index;
    int allCount;
    /// <summary>
    /// Pack ID to open on first; it is read from the UI service in Awake, and values of 0 or less
    /// mean no preference.
    /// </summary>
    int curRedirectID;
    /// <summary>
    /// Subclasses override this to pick which trigger-pack list the panel shows.
    /// </summary>
    protected virtual int Type => 0;
    private void Awake()
    {
        curRedirectID=ContainerExtensions.Resolve<IFaceUIService>(GContext.container).curRedirectID;
        _tables = ContainerExtensions.Resolve<Tables>(GContext.container);
        btn_close=transform.Find("root/btn_close").GetComponent<Button>();
        btn_buy=transform.Find("root/btn_buy/btn_green").GetComponent<Button>();
        text_buy=transform.Find("root/btn_buy/btn_green/Ani_Container/p_text").GetComponent<TMP_Text>();
        text_time=transform.Find("root/text_time").GetComponent<TMP_Text>();
        tag_more=transform.Find("root/tag_more").gameObject;
        text_best=transform.Find("root/tag_more/text_best").GetComponent<TMP_Text>();
        Remaining=transform.Find("root/text_remaining").GetComponent<TMP_Text>();
        ImageItem=transform.Find("root/SlidingRoot/Sliding/ImageItem").gameObject;
        // The template is hidden so that only its clones appear in the thumbnail row.
        ImageItem.SetActive(false);
        SlidingRoot=transform.Find("root/SlidingRoot").gameObject;
        btn_left=transform.Find("root/SlidingRoot/btn_arrow_left").GetComponent<Button>();
        btn_right=transform.Find("root/SlidingRoot/btn_arrow_right").GetComponent<Button>();
        btn_left_icon=transform.Find("root/SlidingRoot/btn_arrow_left/icon").gameObject;
        btn_left_icon_gray=transform.Find("root/SlidingRoot/btn_arrow_left/icon_gray").gameObject;
        btn_right_icon=transform.Find("root/SlidingRoot/btn_arrow_right/icon").gameObject;
        btn_right_icon_gray=transform.Find("root/SlidingRoot/btn_arrow_right/icon_gray").gameObject;
        
        InitPanel();
    }

    protected virtual void InitPanel()
    {
        
    }
    protected void Start()
    {
        triggerPackDic=ContainerExtensions.Resolve<TriggerPackData>(GContext.container).GetTriggerPackList(Type);
        if (triggerPackDic.Count <= 0)
        {
            OnClickClose();
            return;
        }
        // Sorted by ascending time, so the default index (the last item) is the pack with the
        // largest time value.
        triggerPackDic.Sort((a,b)=>a.time.CompareTo(b.time));
        index=triggerPackDic.Count-1;
        if (curRedirectID > 0)
        {
            for (int i = 0; i < triggerPackDic.Count; i++)
            {
                if (triggerPackDic[i].ID == curRedirectID)
                {
                    index = i;
                    break;
                }
            }
        }
        btn_left.onClick.AddListener(OnLeftClick);
        btn_right.onClick.AddListener(OnRightClick);
        btn_close.onClick.AddListener(OnClickClose);
        btn_buy.onClick.AddListener(OnBuy);
        SetTriggerPackTimer();
    }

    /// <summary>
    /// Rebuilds the view after the list changes. Example: 3 thumbnails and 2 packs leave the third
    /// thumbnail hidden, while 1 thumbnail and 3 packs clone two more. An index left past the end
    /// wraps to 0, and the arrows and thumbnails are hidden for a single pack.
    /// </summary>
    void Init()
    {
        allCount = triggerPackDic.Count;
        if (allCount <= 0)
        {
            OnClickClose();
            return;
        }
        if (index >= allCount)
        {
            index = 0;
        }
        SlidingRoot.SetActive(allCount>1);
        int count = ImageItemList.Count;
        if (count < allCount)
        {
            for (int i = count; i < allCount; i++)
            {
                GameObject item=Instantiate(ImageItem, ImageItem.transform.parent);
                item.SetActive(true);
                selectGos.Add(item.transform.Find("Select").gameObject);
                ImageItemList.Add(item);
            }
        }
        else if(count>allCount)
        {
            for (int i = allCount; i < count; i++)
            {
                ImageItemList[i].SetActive(false);
            }
        }
        SetData();
    }

    /// <summary>
    /// Highlights the thumbnail at index and greys out an arrow at either end of the list.
    /// </summary>
    void SetSelect()
    {
        for (int i = 0; i < selectGos.Count; i++)
        {
            selectGos[i].SetActive(i == index);
        }
        btn_left_icon.SetActive(index > 0);
        btn_left_icon_gray.SetActive(index<=0);
        btn_right_icon.SetActive(index < allCount-1);
        btn_right_icon_gray.SetActive(index>=allCount-1);
    }

    float beginDragPosX;
    /// <summary>
    /// Swipes are only tracked when there is more than one pack to move between.
    /// </summary>
    void Update()
    {
        if (allCount > 1)
        {
            if (Input.GetMouseButtonDown(0))
            {
                OnBeginDrag();
            }

            if (Input.GetMouseButtonUp(0))
            {
                OnEndDrag();
            }
        }
    }
    
    void OnBeginDrag()
    {
        beginDragPosX = Input.mousePosition.x;
    }
    
    void OnEndDrag()
    {
        // A swipe must cover more than a quarter of the screen width (integer division; 1080
        // pixels give 270). A rightward swipe steps back, like the left arrow.
        if (Mathf.Abs(Input.mousePosition.x - beginDragPosX) > Screen.width / 4)
        {
            if (Input.mousePosition.x > beginDragPosX)
            {
                OnLeftClick();
            }
            else
            {
                OnRightClick();
            }
        }
    }

    public void OnLeftClick()
    {
        if (index > 0)
        {
            index--;
            SetData();
        }
    }
    
    public void OnRightClick()
    {
        if (index < allCount-1)
        {
            index++;
            SetData();
        }
    }

    /// <summary>
    /// Renders triggerPackDic[index]. It finds the pack manager by the pack ID, then the VIP-level
    /// pack list, then the pack at the stored position, then its IAP entry and reward items.
    /// </summary>
    public void SetData()
    {
        if (allCount > 1)
        {
            SetSelect();
        }
        curTriggerPackState = triggerPackDic[index];
        int triggerPackID = curTriggerPackState.ID;
        packManager = _tables.TbTriggerPackManager.GetOrDefault(triggerPackID);
        int vipLevel=curTriggerPackState.vipLevel;
        int vipPackCount = packManager.VIPPackList[vipLevel].Count;
        
        int packIndex = curTriggerPackState.index;
        // Clamps the stored position to the last pack of the level; with 3 packs, a stored 5
        // becomes 2.
        if(packIndex >= vipPackCount)
        {
            packIndex = vipPackCount - 1;
        }
        pack = _tables.TbPack.GetOrDefault(packManager.VIPPackList[vipLevel][packIndex]);
        
        iAPItemList = _tables.TbIAPItemList.GetOrDefault(pack.IAPID);

        this.itemDatas = ContainerExtensions.Resolve<PlayerItemData>(GContext.container).GetItemDataByDropId(this.pack.DropID,curTriggerPackState.mapID);
        
        SetShowData();
        
        SKUDetailDataEvent e = new SKUDetailDataEvent(iAPItemList);
        GContext.Publish(e);
        // The price is read back from the same event object after Publish, so it must be filled in
        // by subscribers during that call.
        text_buy.text = e.price;
        tag_more.SetActive(pack.Rebate > 0.0001);
        // Rebate is a fraction; 0.25 is passed as 25.
        text_best.text = LocalizationMgr.GetFormatTextValue("UI_FishingShopPanel_2", pack.Rebate *100);
        
        TimeSpan timeSpan = ContainerExtensions.Resolve<TriggerPackData>(GContext.container).GetCurTriggerPackEndTime(curTriggerPackState);
        // An already expired pack is dropped and the view rebuilt. Init calls SetData again for
        // the new current pack.
        if (timeSpan.TotalSeconds < 0)
        {
            triggerPackDic.Remove(curTriggerPackState);
            Init();
        }
        text_time.text = ConvertTools.ConvertTime2(timeSpan.Days,timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
    }

    /// <summary>
    /// Hook for subclasses to fill their own widgets once itemDatas and the pack are set.
    /// </summary>
    protected virtual void SetShowData()
    {
        
    }

    async void OnBuy()
    {
        // The button is disabled for the whole purchase so a second tap cannot start another one.
        btn_buy.enabled=false;
        // A pack with no IAP entry is granted directly. Items are shown and added, the
        // trigger-pack count is raised, and the pack is then removed as bought.
        if (this.iAPItemList == null)
        {
            GContext.Publish(new ShowData(this.itemDatas, RewardType.Normal));
            ContainerExtensions.Resolve<PlayerItemData>(GContext.container).AddItem(this.itemDatas);
            GContext.Publish(new ShowData());
            ContainerExtensions.Resolve<TriggerPackData>(GContext.container).AddTriggerPackCount(packManager.ID);

            OnBuySuccess();
        }
        else
        {
            ShopBuyTypeData shopBuyTypeData = new ShopBuyTypeData
            {
                type = ShopBuyType.TriggerPack,
                ID = packManager.ID
            };
            
            bool success = await ContainerExtensions.Resolve<PlayerShopData>(GContext.container)
                .OnBuy(this.pack.DropID, shopBuyTypeData, this.iAPItemList, this.itemDatas, RewardType.NormalOne);
            
            if (success)
            {
                OnBuySuccess();
            }
        }
        // Re-enabled after both paths, including a failed store purchase.
        btn_buy.enabled=true;
    }

    void OnBuySuccess()
    {
        triggerPackDic.Remove(curTriggerPackState);
        Init();
    }

    protected virtual void OnClickClose()
    {
        
    }

    /// <summary>
    /// Calls Init, then refreshes the countdown about once a second. When the current pack's end
    /// time has passed, it drops that pack and rebuilds. `this != null` uses Unity's
    /// destroyed-object check, so the loop ends once the panel is gone. The bound is the start of
    /// the day after the time read at the call, and the method calls itself again when that bound
    /// is reached.
    /// </summary>
    public async void SetTriggerPackTimer()
    {
        Init();
        DateTime now = ZZTimeHelper.UtcNow().UtcNowOffset();
        DateTime tomorrow = now.AddDays(1).Date;
        while (this != null && now.Ticks < tomorrow.Ticks)
        {
            TimeSpan timeSpan = ContainerExtensions.Resolve<TriggerPackData>(GContext.container).GetCurTriggerPackEndTime(curTriggerPackState);
            if (timeSpan.TotalSeconds < 0)
            {
                triggerPackDic.Remove(curTriggerPackState);
                Init();
            }
            text_time.text = ConvertTools.ConvertTime2(timeSpan.Days,timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
            await Task.Delay(1000);
            now.AddSeconds(1);
        }
        if (this != null && now.Ticks >= tomorrow.Ticks)
        {
            SetTriggerPackTimer();
        }
    }
}
