/*
 * Renders one purchase slot in the chained-pack row and handles buying it. Init finds its child
 * widgets by path, picks the pack for its slot from IChainPackData, fills up to two reward icons
 * and the price, and sets the done, current or locked state from ChainProgress. A purchase
 * subscribes to the global RewardPanelClose event. When that panel closes, the slot publishes
 * EventChainPackClaimed with its index on the aggregator it received. The owning panel then calls
 * PlayButtonAnimation, SetLock and PlayCanvasGroupEffect back on the slots.
 */
using System;
using System.Collections.Generic;
using asap.core;
using cfg;
using game;
using GameCore;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ShootingChainSlot : MonoBehaviour
{
    private RewardItemNew[] _rewards;
    private TMP_Text _textPrice;
    private Button _btnBuy;
    private GameObject _goLock;
    private GameObject _goDone;
    private Animation _animationPlayButton;
    private IChainPackData _data;
    private PlayerItemData _playerItemData;
    private Pack _packData;
    private List<ItemData> _rewardItemDataList;
    private int _slotIndex;
    private IAPItemList _iap;
    private IEventAggregator _eventAggregator;
    private GameObject[] _bgGos;

    [SerializeField] private  float jiandaButtonChangeDelay= 1.1f;
    private bool IsThisSlotLocked
    {
        get
        {
            var fixedSlotIndex = _data.ChainListCount - 6;
            if(_data.ChainProgress >= fixedSlotIndex)
            {
                return _slotIndex > _data.ChainProgress - fixedSlotIndex;
            }
            else
            {
                return _slotIndex == 0;
            }
        }
    }

    /// <summary>
    /// Set by OnClickBuy. It is disposed on a failed purchase, on the next buy, or by the panel's
    /// claim coroutines once the claim has been handled.
    /// </summary>
    public System.IDisposable RewardPanelCallbackSubscription;

    /// <summary>
    /// 初始化pack道具
    /// </summary>
    /// <param name="slotIdx">在此panel的index</param>
    /// <param name="packData"></param>
    public void Init(int slotIdx, IChainPackData packData,IEventAggregator ea)
    {
        // Init runs again after every claim, so widgets are looked up on each call; every path
        // must exist in the prefab, or GetComponent on a null Find throws.
        _btnBuy = transform.Find("Item/btn_buy/btn_green").GetComponent<Button>();
        _rewards = new RewardItemNew[2];
        _rewards[0] = transform.Find("Item/reward/reward1").GetComponent<RewardItemNew>();

        _rewards[1] = transform.Find("Item/reward/reward2").GetComponent<RewardItemNew>();
        _textPrice = transform.Find("Item/btn_buy/btn_green/Ani_Container/p_text").GetComponent<TMP_Text>();
        _goLock = transform.Find("Item/btn_buy/btn_green/lock").gameObject;
        _goDone = transform.Find("Item/done").gameObject;
        _bgGos = new GameObject[2];
        _bgGos[0] = transform.Find("Item/bg1").gameObject;
        _bgGos[1] = transform.Find("Item/bg2").gameObject;

        _animationPlayButton = transform.Find("Item").GetComponent<Animation>();
        _animationPlayButton.Play(IdleKey);
        _canvasGroupSelected = transform.Find("Item/current").GetComponent<CanvasGroup>();

        _data = packData;
        _slotIndex = slotIdx;
        _playerItemData = GContext.container.Resolve<PlayerItemData>();
        // Slot 6 is the extra slot shown during the shift animation; while the game continues it
        // takes the pack that slot 5 maps to.
        if(slotIdx == 6 && !_data.IsEndGame)
        {
            _packData = _data.GetChainPackByChainProgress(_data.GetChainProgressBySlotIdx(slotIdx - 1));
        }
        else
        {
            _packData = _data.GetChainPackByChainProgress(_data.GetChainProgressBySlotIdx(slotIdx));
        }

        // The drop must yield at least one item, or index 0 throws. A second item fills the second
        // icon, otherwise that icon is hidden.
        _rewardItemDataList = _playerItemData.GetItemDataByDropId(_packData.DropID);
        _rewards[0].SetData(_rewardItemDataList[0],true);
        if (_rewardItemDataList.Count <= 1)
        {
            _rewards[1].gameObject.SetActive(false);
        }
        else
        {
            _rewards[1].gameObject.SetActive(true);
            _rewards[1].SetData(_rewardItemDataList[1],true);
        }


        SetupPrice(out var price, out _iap);
        _textPrice.text = price;
        SetSlotState();

        _eventAggregator = ea;

        // Backgrounds alternate by pack ID parity: even IDs show bg1, odd IDs show bg2. A negative
        // odd ID gives -1 in C# and shows neither.
        _bgGos[0].SetActive(_packData.ID % 2 == 0);
        _bgGos[1].SetActive(_packData.ID % 2 == 1);
    }

    private void SetSlotState()
    {

        // The row shows the last six packs once progress reaches fixedSlotIndex. Example:
        // ChainListCount 10 gives 4; ChainProgress 6 gives currentListIndex 2, so slots 0–1 are
        // done, 2 is current and 3–5 are locked. Any progress below 4 gives 0.
        var fixedSlotIndex = _data.ChainListCount - 6;
        var currentListIndex = _data.ChainProgress >= fixedSlotIndex ?
            _data.ChainProgress - fixedSlotIndex : 0;

        if (_slotIndex < currentListIndex)
        {
            _goLock.SetActive(false);
            _animationPlayButton.Play(DoneKey);
            _canvasGroupSelected.gameObject.SetActive(false);
            _canvasGroupSelected.alpha = 0;
        }
        else if (_slotIndex == currentListIndex)
        {
            _goLock.SetActive(false);
            // Listeners are cleared before adding, so repeated Init calls never stack several buy
            // handlers on one button.
            _btnBuy.onClick.RemoveAllListeners();
            _btnBuy.onClick.AddListener(OnClickBuy);
            if (_animationPlayButton.GetClip(IdleKey) != null)
            {
                _animationPlayButton.Play(IdleKey);
            }
            _canvasGroupSelected.gameObject.SetActive(true);
            _canvasGroupSelected.alpha = 1;
        }
        else
        {
            _goLock.SetActive(true);
            _canvasGroupSelected.gameObject.SetActive(false);
            _canvasGroupSelected.alpha = 0;
            _btnBuy.onClick.RemoveAllListeners();
            // Locked slots keep a clickable button that only shows a toast.
            _btnBuy.onClick.AddListener(() =>
            {
                ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_30"));
            });
        }


    }


    private void SetupPrice(out string price, out IAPItemList iap)
    {
        // 防止没有 iap
        var iapId = _packData.IAPID;
        // GetOrDefault gives null for an unknown IAP ID, and OnClickBuy treats a null _iap as a
        // free pack. The price is read back from the event after publishing, so the label shows
        // whatever a subscriber wrote into it.
        iap = GContext.container.Resolve<Tables>().TbIAPItemList.GetOrDefault(iapId);
        var eventData = new SKUDetailDataEvent(iap);
        GContext.Publish(eventData);
        price = eventData.price;
    }

    private const string ChangeKey = "buy_change2";
    private const string IdleKey = "buy_normal2";
    private const string DoneKey = "buy_done";
    async void OnClickBuy()
    {
        // Removing listeners first blocks repeat taps while the await is pending; they are
        // restored only on failure.
        _btnBuy.onClick.RemoveAllListeners();
        var buyInfo = new ShopBuyTypeData
        {
            type = ShopBuyType.EventPack,
            ID = _data.EventId
        };
        RewardPanelCallbackSubscription?.Dispose();
        // Subscribing before the purchase lets the reward panel that the purchase opens trigger
        // AlterEventData when it closes.
        RewardPanelCallbackSubscription = GContext.OnEvent<RewardPanelClose>().Subscribe(AlterEventData);
        bool res;
        // Free pack: rewards are shown and granted here, and ChainProgress is advanced locally
        // instead of through the shop.
        if(_iap == null)
        {
            var showData = new ShowData(_rewardItemDataList, RewardType.Normal);
            GContext.Publish(showData);
            _playerItemData.AddItem(_rewardItemDataList);
            _data.ChainProgress++;
            GContext.Publish(default(ShowData));
            res = true;

        }
        else
        {
            var shopData = GContext.container.Resolve<PlayerShopData>();
            res = await shopData
                .OnBuy(_packData.DropID, buyInfo, _iap,
                    GContext.container.Resolve<PlayerItemData>().GetItemDataByDropId(_packData.DropID), RewardType.Normal);
        }
        // On failure the button is re-armed and the subscription dropped, so a later reward panel
        // closing cannot claim this slot.
        if (!res)
        {
            _btnBuy.onClick.AddListener(OnClickBuy);
            RewardPanelCallbackSubscription?.Dispose();
        }
        else
        {
            ShootingRangeAct.EventAggregator.Publish(new ShootingRangeAct.EventAmmoBought());
        }


        // Runs after both success and failure.
        _data.UploadData();

    }

    private void AlterEventData(RewardPanelClose a)
    {
        _eventAggregator.Publish(new EventChainPackClaimed(_slotIndex));
    }

    public void PlayButtonAnimation()
    {
        _animationPlayButton.Play(ChangeKey);
    }

    public void SetLock(bool state)
    {
        _goLock.SetActive(state);
    }

    [SerializeField] private float jiandaCanvasGroupFadeTime;
    private CanvasGroup _canvasGroupSelected;

    /// <summary>
    /// Shows the highlight, then fades it from 0 to 1 or from 1 to 0 over
    /// jiandaCanvasGroupFadeTime. The object stays active after a fade-out, at alpha 0.
    /// </summary>
    public void PlayCanvasGroupEffect(bool isFadeIn)
    {
        _canvasGroupSelected.gameObject.SetActive(true);
        if (isFadeIn)
        {
            _canvasGroupSelected.alpha = 0;
            _canvasGroupSelected.DOFadeAlpha(1, jiandaCanvasGroupFadeTime);
        }
        else
        {
            _canvasGroupSelected.alpha = 1;
            _canvasGroupSelected.DOFadeAlpha(0, jiandaCanvasGroupFadeTime);
        }
    }


}
