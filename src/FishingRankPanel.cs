/*
 * Shows a leaderboard panel for one fish at a time, with the fish's localized name and portrait in
 * a banner and arrows to step through the list. Start calls Init, which takes the starting fish
 * from the current index of FishCardReviewPopupPanel.Instance. That panel must exist, and SetFish
 * must first fill fishItemData in the same order as its cards. Closing destroys this panel and
 * moves the review panel to the fish last shown.
 */
using System.Collections.Generic;
using asap.core;
using cfg;
using Cysharp.Threading.Tasks;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;

public class FishingRankPanel : MonoBehaviour
{
    /// <summary>
    /// Wraps one FishData entry for this panel's list.
    /// </summary>
    public class FishItemData
    {
        public FishData fishData;
        public FishItemData(FishData fishData)
        {
            this.fishData = fishData;
        }
    }
    private Button btn_close;
    private Button btn_left;
    private Button btn_right;

    public GameObject btn_left_icon;
    public GameObject btn_left_icon_gray;

    public GameObject btn_right_icon;
    public GameObject btn_right_icon_gray;
    public TMP_Text fishName;
    
    private int index;

    private Image fishIcon;
    public GameObject item;
    public PanelScroll scrollRect;

    private float itemHigh;
    public List<FishItemData> fishItemData = new List<FishItemData>();

    private void Awake()
    {
        btn_close = transform.Find("root/btn_close").GetComponent<Button>();
        btn_left = transform.Find("root/btn_close/btn_arrow_left").GetComponent<Button>();
        btn_right = transform.Find("root/btn_close/btn_arrow_right").GetComponent<Button>();
        btn_left_icon = transform.Find("root/btn_close/btn_arrow_left/icon").gameObject;
        btn_left_icon_gray = transform.Find("root/btn_close/btn_arrow_left/icon_gray").gameObject;
        btn_right_icon = transform.Find("root/btn_close/btn_arrow_right/icon").gameObject;
        btn_right_icon_gray = transform.Find("root/btn_close/btn_arrow_right/icon_gray").gameObject;
        
        fishName = transform.Find("root/banner/text_name").GetComponent<TMP_Text>();
        fishIcon = transform.Find("root/banner/icon_fish").GetComponent<Image>();
        scrollRect = transform.Find("root/leadboard/rank/ScrollView").GetComponent<PanelScroll>();
        item = transform.Find("root/leadboard/rank/ScrollView/Viewport/Content/Item").gameObject;
        itemHigh = item.GetComponent<RectTransform>().sizeDelta.y;
    }

    private void Start()
    {
        btn_left.onClick.AddListener(OnLeftClick);
        btn_right.onClick.AddListener(OnRightClick);
        btn_close.onClick.AddListener(() =>
        {
            UIManager.Instance.DestroyUI(UITypes.FishingRankPanel);
            // Moves the review carousel to the fish this panel showed last.
            FishCardReviewPopupPanel.Instance.SetFish(index);
        });

        Init();
    }

    /// <summary>
    /// Copies the list; the index given here is replaced when Init runs.
    /// </summary>
    public void SetFish(int _index, List<FishData> _fishDatas)
    {
        index = _index;
        fishItemData.Clear();
 
        for (int i = 0; i < _fishDatas.Count; i++)
        {
            fishItemData.Add(new FishItemData(_fishDatas[i]));
      
        }

    }

    public void Init()
    {
        // -1 tells LoadBanner to take the index from the review panel.
        index = -1;
        LoadBanner();
        loadScrollView();
    }

    private void LoadBanner()
    {
        if (index == -1)
        {
            index = FishCardReviewPopupPanel.Instance.panelScroll.currentIndex;
        }
        // index must lie within fishItemData, or this lookup throws.
        fishName.text = LocalizationMgr.GetText(fishItemData[index].fishData.Name_l10n_key);
        GContext.container.Resolve<IUIService>().SetImageSprite(fishIcon, fishItemData[index].fishData.Portrait, BasePanel.PanelName);
        OnLeftOrRight();
    }

    void OnLeftClick()
    {
        if (index > 0)
        {
            index--;
            LoadBanner();
            loadScrollView();
        }
    }

    void OnRightClick()
    {
        // Bounded by the review panel's card count rather than fishItemData.Count.
        if (index < FishCardReviewPopupPanel.Instance.fishCardItemData.Count - 1)
        {
            index++;
            LoadBanner();
            loadScrollView();
        }
    }

    /// <summary>
    /// Example: with 4 fish, index 0 greys the left arrow and index 3 greys the right.
    /// </summary>
    private void OnLeftOrRight()
    {
        btn_left_icon.SetActive(index > 0);
        btn_left_icon_gray.SetActive(index <= 0);
        btn_right_icon.SetActive(index < fishItemData.Count - 1);
        btn_right_icon_gray.SetActive(index >= fishItemData.Count - 1);
    }

    private void loadScrollView()
    {
    }
}
