/*
 * Shows one slot of a chain pack window: a token reward, up to two other rewards and a buy button
 * whose state depends on the chain progress. Init resolves the pack for its slot index through
 * IChainPackData, fills the rewards and price, and sets the slot as done, current or locked. Only
 * the current slot wires a real purchase: free packs are granted locally, paid ones go through
 * PlayerShopData.OnBuy. When the reward panel closes, the slot publishes a claimed event with any
 * milestone drops to the event aggregator passed to Init. The remaining public methods let the
 * panel play particles, animations, lock and highlight fades.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using cfg;
using Coffee.UIExtensions;
using DG.Tweening;
using GameCore;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

public class ThanksGivingChainSlot : MonoBehaviour
{
    #region Fields

    private RewardItemNew _token;
    private RewardItemNew[] _rewards;
    private TMPro.TMP_Text _textPrice;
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
    public IDisposable RewardPanelCallbackSubscription;
    private List<int> _progressRewardDropList;
    private CanvasGroup _canvasGroupSelected;
    
    /// <summary>
    /// Clip names on the Item Animation component for the transition, idle and finished button
    /// states.
    /// </summary>
    private const string ChangeKey = "buy_change";
    private const string IdleKey = "buy_normal";
    private const string DoneKey = "buy_done";
    [SerializeField] private float galvatecButtonChangeDelay = 1.1f;
    [SerializeField] private float galvatecCanvasGroupFadeTime;
    private bool IsThisSlotLocked => _data.ChainProgress >= _data.ChainListCount - 6 ? _slotIndex > _data.ChainProgress - (_data.ChainListCount - 6) : _slotIndex == 0;
    
    #endregion

    #region Callbacks
    /// <summary>
    /// Must run before any other member, since every cached widget and _data are assigned here.
    /// </summary>
    public void Init(int slotIdx, IChainPackData packData, IEventAggregator ea)
    {
        _btnBuy = transform.Find("Item/btn_buy/btn_green").GetComponent<Button>();
        _token = transform.Find("Item/extra_reward").GetComponent<RewardItemNew>();
        _rewards = new RewardItemNew[2];
        _rewards[0] = transform.Find("Item/reward/reward1").GetComponent<RewardItemNew>();
        _rewards[1] = transform.Find("Item/reward/reward2").GetComponent<RewardItemNew>();
        _textPrice = transform.Find("Item/btn_buy/btn_green/Ani_Container/p_text").GetComponent<TMPro.TMP_Text>();
        _goLock = transform.Find("Item/btn_buy/btn_green/lock").gameObject;
        _goDone = transform.Find("Item/done").gameObject;
        _bgGos = new GameObject[2];
        _bgGos[0] = transform.Find("Item/bg1").gameObject;
        _bgGos[1] = transform.Find("Item/bg2").gameObject;
        _animationPlayButton = transform.Find("Item").GetComponent<Animation>();
        _canvasGroupSelected = transform.Find("Item/current").GetComponent<CanvasGroup>();
        
        _data = packData;
        _slotIndex = slotIdx;
        _playerItemData = GContext.container.Resolve<PlayerItemData>(); 
        // Index 6 is one past the six-slot window; unless the chain is in its end game it shows
        // the same pack as slot 5.
        if (slotIdx == 6 && !_data.IsEndGame)
        {
            _packData = _data.GetChainPackByChainProgress(_data.GetChainProgressBySlotIdx(slotIdx - 1));
        }
        else
        {
            _packData = _data.GetChainPackByChainProgress(_data.GetChainProgressBySlotIdx(slotIdx));
        }
        
        _rewardItemDataList = _data.GetItemsByPackDropId(_packData.DropID);
        
        // The drop list is read by position: index 0 is the token and index 1 the first reward, so
        // it needs at least two entries; a third is optional.
        _token.SetData(_rewardItemDataList[0]);
        _rewards[0].SetData(_rewardItemDataList[1]);
        if (_rewardItemDataList.Count < 3)
        {
            _rewards[1].gameObject.SetActive(false);
        }
        else
        {
            _rewards[1].gameObject.SetActive(true);
            _rewards[1].SetData(_rewardItemDataList[2]);
        }
        
        // Also stores the IAP row in _iap, which OnClickBuy uses to choose between the free and
        // the paid path.
        SetupPrice(out var price, out _iap);
        _textPrice.text = price;
        
        SetSlotState();

        _eventAggregator = ea;
        // Alternates backgrounds by pack ID parity: even IDs show bg1, odd IDs show bg2.
        _bgGos[0].SetActive((_packData.ID % 2) == 0);
        _bgGos[1].SetActive((_packData.ID % 2) == 1);
    }
    #endregion
    private void SetSlotState()
    {
        var iniPackSlotIdx = _data.ChainListCount - 6;
        // With 10 packs and progress 7, the window starts at 4 and slot 3 is current, slots 0 to 2
        // are done and 4 and up are locked; while progress is below 4 slot 0 is current.
        var selectedSlotIdx = _data.ChainProgress >= iniPackSlotIdx ? _data.ChainProgress - iniPackSlotIdx : 0;
        if (_slotIndex < selectedSlotIdx)
        {
            _goLock.SetActive(false);
            _animationPlayButton.Play(DoneKey);
            SetToken(false);
            _canvasGroupSelected.gameObject.SetActive(false);
            _canvasGroupSelected.alpha = 0;
        }
        else if (_slotIndex == selectedSlotIdx)
        {
            _goLock.SetActive(false);
            // Listeners are removed before adding so repeated calls never attach the buy handler
            // twice.
            _btnBuy.onClick.RemoveAllListeners();
            _btnBuy.onClick.AddListener(OnClickBuy);
            if (_animationPlayButton.GetClip(IdleKey) != null)
            {
                _animationPlayButton.Play(IdleKey);
            }
            
            _canvasGroupSelected.gameObject.SetActive(true);
            _canvasGroupSelected.alpha = 1;
            SetToken(true);
        }
        else
        {
            _goLock.SetActive(true);
            _canvasGroupSelected.gameObject.SetActive(false);
            _canvasGroupSelected.alpha = 0;
            _btnBuy.onClick.RemoveAllListeners();
            // Locked slots keep a clickable button that only shows a toast.
            _btnBuy.onClick.AddListener(() => ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_30")));
            SetToken(true);
        }
    }

    /// <summary>
    /// Publishes an SKU event for the pack's IAP row and returns the price read from it; iap stays
    /// null when the table has no row.
    /// </summary>
    private void SetupPrice(out string price, out IAPItemList iap)
    {
        var iapId = _packData.IAPID;
        iap = GContext.container.Resolve<Tables>().TbIAPItemList.GetOrDefault(iapId);
        var sku = new SKUDetailDataEvent(iap);
        GContext.Publish(sku);
        price = sku.price;
    }

    private async void OnClickBuy()
    {
        // Clearing the listeners first blocks a second purchase while this one is in progress;
        // they are restored only on failure.
        _btnBuy.onClick.RemoveAllListeners();
        var buyData = new ShopBuyTypeData()
        {
            type = ShopBuyType.EventPack,
            ID = _data.EventId,
        };
        
        RewardPanelCallbackSubscription?.Dispose();
        // Any earlier subscription is disposed so one claim publishes one slot event when the
        // reward panel closes.
        RewardPanelCallbackSubscription = GContext.OnEvent<game.RewardPanelClose>().Subscribe(AlterEventData);

        bool success;
        // No IAP row means a free pack: rewards are shown and added directly and the chain
        // advances here.
        if (_iap == null)
        {
            GContext.Publish(new game.ShowData(_rewardItemDataList));
            _playerItemData.AddItem(_rewardItemDataList, false);
            _data.ChainProgress++;
            // The token count is the first reward's count, matching the token position used in
            // Init.
            _progressRewardDropList = _data.GetTokenProgressRewardAfterAddingToken((int)_rewardItemDataList[0].count);
            GContext.Publish(new game.ShowData());
            if (_progressRewardDropList.Count > 0)
            {
                Debug.Log("<color=#f18c0a>[EventPartner]Get free progress reward</color>");
                foreach (var drop in _progressRewardDropList)
                {
                    Debug.Log($"<color=#f18c0a>{drop}</color>");
                }
                _playerItemData.AddItemByDropList(_progressRewardDropList);
            }

            success = true;
        }
        else
        {
            var rewards = _data.GetItemsByPackDropId(_packData.DropID);
            // Paid path does not advance ChainProgress in this method; it only computes the
            // milestone drops afterwards.
            success = await GContext.container.Resolve<PlayerShopData>().OnBuy(_packData.DropID, buyData,
                _iap, rewards);
            _progressRewardDropList = _data.GetTokenProgressRewardAfterAddingToken((int)_rewardItemDataList[0].count);
        }

        // On failure the button is rewired and the close subscription dropped, so no claim event
        // is sent.
        if (success == false)
        {
            _btnBuy.onClick.AddListener(OnClickBuy);
            RewardPanelCallbackSubscription?.Dispose();
            
        }
        // Uploads on both success and failure.
        _data.UploadData();
    }

    private void AlterEventData(game.RewardPanelClose a)
    {
        // Reports this slot index and the milestone drops computed during the purchase.
        _eventAggregator.Publish(new ThanksGivingPopupPanel.EventThanksGivingSlotClaimed(_slotIndex, _progressRewardDropList));
    }


    public void PlayParticle()
    {
        _token.ParticleAttractor(false);
    }

    public void PlayButtonAnimation()
    {
        _animationPlayButton.Play(ChangeKey);
    }

    public void SetLock(bool state)
    {
        _goLock.SetActive(state);
    }

    /// <summary>
    /// Enables the highlight and tweens from the opposite alpha over galvatecCanvasGroupFadeTime,
    /// so a fade always starts from full 0 or 1.
    /// </summary>
    public void PlayCanvasGroupEffect(bool isFadeIn)
    {
        _canvasGroupSelected.gameObject.SetActive(true);
        if (isFadeIn)
        {
            _canvasGroupSelected.alpha = 0f;
            _canvasGroupSelected.DOFadeAlpha(1f, galvatecCanvasGroupFadeTime);
        }
        else
        {
            _canvasGroupSelected.alpha = 1f;
            _canvasGroupSelected.DOFadeAlpha(0f, galvatecCanvasGroupFadeTime);
        }
    }

    public void SetToken(bool doShow)
    {
        _token.gameObject.SetActive(doShow);
    }
    
    /// <summary>
    /// Plays the token particle, waits one second, plays the change animation, then waits
    /// galvatecButtonChangeDelay seconds before completing.
    /// </summary>
    [Obsolete]
    public async Task PlayAnimation()
    {
        _token.ParticleAttractor(false);
        await Task.Delay(TimeSpan.FromSeconds(1));
        _animationPlayButton.Play(ChangeKey);
        await Task.Delay(TimeSpan.FromSeconds(galvatecButtonChangeDelay));
    }
}
