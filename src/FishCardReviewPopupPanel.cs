/*
 * Shows a non-looping carousel of fish cards on a PanelScroll. Left and right arrows step one card
 * at a time and turn grey at either end. Each card's data carries SetFishAsync as a callback,
 * which loads the fish model through Addressables once per Fbx key, instantiates it hidden under
 * the requesting card and announces it with OnFishLoadEvent. The panel stores itself in a static
 * Instance, so FishingRankPanel can read its index and card list and move it back to a fish.
 * Loaded prefabs are released when the panel is destroyed.
 */
using System;
using System.Collections.Generic;
using asap.core;
using cfg;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using Game;

/// <summary>
/// Carries the hidden model instance for one Fbx key, or null when that model could not be loaded.
/// </summary>
public class OnFishLoadEvent
{
    public GameObject fish;
    public string fishName;
    public OnFishLoadEvent(GameObject fish, string fishName)
    {
        this.fish = fish;
        this.fishName = fishName;
    }
}
public class FishCardReviewPopupPanel : MonoBehaviour
{
    public Button btn_mask;
    public Button btn_close;
    public Button btn_left;
    public Button btn_right;
    
    public GameObject btn_left_icon;
    public GameObject btn_left_icon_gray;
    
    public GameObject btn_right_icon;
    public GameObject btn_right_icon_gray;
    
    private RectTransform content;
    
    public PanelScroll panelScroll;
    public GameObject cardItem;
    public float speed = 0.5f;
    
    private float itemWidth;
    
    /// <summary>
    /// False until Start runs. SetFish calls before then only store data, and Start builds the
    /// carousel.
    /// </summary>
    private bool isShow;
    private int index;
    public List<FishCardItemData> fishCardItemData = new List<FishCardItemData>();
    
    /// <summary>
    /// Model instance per Fbx key, while fishPrefabs holds the loaded asset that must be released.
    /// </summary>
    private Dictionary<string, GameObject> fishAvatar=new Dictionary<string, GameObject>();
    private Dictionary<string, GameObject> fishPrefabs=new Dictionary<string, GameObject>();

    /// <summary>
    /// Fbx keys whose load has started, so each key is requested from Addressables at most once.
    /// </summary>
    private List<string> fishNameList=new List<string>();
    public List<FishData> fishDatas;
        
    public static FishCardReviewPopupPanel Instance;
    
    private void Awake()
    {
        btn_mask = transform.Find("mask").GetComponent<Button>();
        btn_close = transform.Find("btn_close").GetComponent<Button>();
        panelScroll = transform.Find("root").GetComponent<PanelScroll>();
        cardItem = transform.Find("root/Viewport/Content/root").gameObject;
        content = transform.Find("root/Viewport/Content").GetComponent<RectTransform>();
        
        btn_left = transform.Find("btn_close/btn_arrow_left").GetComponent<Button>();
        btn_right = transform.Find("btn_close/btn_arrow_right").GetComponent<Button>();
        
        btn_left_icon = transform.Find("btn_close/btn_arrow_left/icon").gameObject;
        btn_left_icon_gray = transform.Find("btn_close/btn_arrow_left/icon_gray").gameObject;
        
        btn_right_icon = transform.Find("btn_close/btn_arrow_right/icon").gameObject;
        btn_right_icon_gray = transform.Find("btn_close/btn_arrow_right/icon_gray").gameObject;
        Instance = this;
    }

    void Start()
    {
        itemWidth = cardItem.GetComponent<RectTransform>().sizeDelta.x;
        btn_close.onClick.AddListener(() =>
        {
            UIManager.Instance.HideUI(UITypes.FishCardReviewPopupPanel);
        });
        btn_mask.onClick.AddListener(() =>
        {
            UIManager.Instance.HideUI(UITypes.FishCardReviewPopupPanel);
        });

        btn_left.onClick.AddListener(OnLeftClick);
        btn_right.onClick.AddListener(OnRightClick);

        panelScroll.loop = false;

        isShow = true;
        ScrollInit();
    }

    /// <summary>
    /// Rebuilds the card data from the list, and isMask is passed to every card.
    /// </summary>
    public void SetFish(int _index, List<FishData> _fishDatas,bool isMask=true)
    {
        index = _index;
        fishCardItemData.Clear();
        fishDatas = _fishDatas;
        for (int i = 0; i < _fishDatas.Count; i++)
        {
            fishCardItemData.Add(new FishCardItemData(_fishDatas[i], SetFishAsync, speed, isMask));
        }

        if (isShow) ScrollInit();
    }

    private async void SetFishAsync(FishCardItem fishCardItem)
    {
        var fishData = fishCardItem.data.fishData;
        if (!fishAvatar.ContainsKey(fishData.Fbx))
        {
            // A load for this key is already under way, so this request returns without
            // publishing; only the first request announces the model.
            if (fishNameList.Contains(fishData.Fbx)) return;
            fishNameList.Add(fishData.Fbx);
            GameObject prefab = await Addressables.LoadAssetAsync<GameObject>(fishData.Fbx).Task;
            if(prefab!=null)
            {
                // The panel may have been destroyed during the await, which Unity's overloaded
                // null check detects, so the asset is released instead of kept.
                if(this == null)
                {
                    Addressables.Release(prefab);
                    return;
                }
                if(fishPrefabs.ContainsKey(fishData.Fbx))Addressables.Release(prefab);
                else
                {
                    fishPrefabs.Add(fishData.Fbx,prefab);
                    // Parented under the card that asked first and left hidden. TankRotation must
                    // hold at least three values.
                    GameObject obj=Instantiate(prefab,fishCardItem.avatar);
                    obj.SetActive(false);
                    fishAvatar.Add(fishData.Fbx, obj);
                    obj.transform.localRotation = Quaternion.Euler(fishData.TankRotation[0], fishData.TankRotation[1], fishData.TankRotation[2]);
                    obj.transform.localScale = Vector3.one * fishData.TankScale;
                }
            }
        }
        // Publishes null if no prefab was loaded. The key stays in fishNameList, so later requests
        // for it return early without loading or publishing.
        GContext.Publish<OnFishLoadEvent>(new OnFishLoadEvent(fishAvatar.GetValueOrDefault(fishData.Fbx), fishData.Fbx));
    }

    /// <summary>
    /// Moves to a card without changing the data; FishingRankPanel calls this when it closes.
    /// </summary>
    public void SetFish(int _index)
    {
        index = _index;
        if (isShow)
        {
            ScrollInit();
        }
    }
    private void ScrollInit()
    {
        panelScroll.Init<FishCardItem, FishCardItemData>(itemWidth, cardItem, OnClickItem, fishCardItemData
            , true, index, 2);
        OnLeftOrRight();
    }

    /// <summary>
    /// Takes the index from PanelScroll. This is the only place here that makes the arrows
    /// interactable again after OnLeftClick or OnRightClick disabled them.
    /// </summary>
    void OnClickItem(FishCardItem item)
    {
        GContext.Publish(new EventUISound(SoundType.audio_ui_fishingmap_btn_detail));
        index = panelScroll.currentIndex;
        btn_left.interactable = true;
        btn_right.interactable = true;
        OnLeftOrRight();
    }

    void OnLeftClick()
    {
        if (index > 0)
        {
            btn_left.interactable = false;
            index--;
            panelScroll.JumpToTarget(index, 0);
            OnLeftOrRight();
        }
    }

    void OnRightClick()
    {
        if (index < fishCardItemData.Count - 1)
        {
            btn_right.interactable = false;
            index++;
            panelScroll.JumpToTarget(index, 0);
            OnLeftOrRight();
        }
    }

    /// <summary>
    /// Example: with 3 cards, index 0 greys the left arrow and index 2 greys the right. With no
    /// cards, both arrows are grey.
    /// </summary>
    private void OnLeftOrRight()
    {
        btn_left_icon.SetActive(index > 0);
        btn_left_icon_gray.SetActive(index <= 0);
        btn_right_icon.SetActive(index < fishCardItemData.Count - 1);
        btn_right_icon_gray.SetActive(index >= fishCardItemData.Count - 1);
    }


    /// <summary>
    /// Releases each asset held in fishPrefabs.
    /// </summary>
    private void OnDestroy()
    {
        foreach(var item in fishPrefabs)
        {
            Addressables.Release(item.Value);
        }
        fishPrefabs.Clear();
        fishAvatar.Clear();
    }
}
