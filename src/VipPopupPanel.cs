/*
 * Shows the VIP panel: the player's score progress, a frame for their current VIP level, a
 * scrollable list of levels 20 down to 0, and a benefit list for the selected level. Start
 * subscribes to three GContext events, fills the progress widgets and builds the level list.
 * Building the level list selects the player's own level and fills the benefit list. Each click on
 * a level row passes through VipItem.OnSelected, which sets currrentlySelected through the
 * SelectedVipData event, and then rebuilds the benefits. A TaskCompletionSource shared through
 * RewardPopupData is completed when the panel is destroyed.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using asap.core;
using cfg;
using GameCore;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class VipPopupPanel : BasePanel
{
    private cfg.Tables _tables;
    public Button btn_close;
    public Button btn_benefitsInfo;
    public TMPro.TMP_Text txt_progress;
    public Image image_bar;
    public Image image_frame;
    public GameObject vipScrollPanel;
    public GameObject benefitPanel;
    public GameObject vipItem;
    public GameObject benefitItem;
    public List<VipLevel> vipLevel;
    /// <summary>
    /// Written only through GetSelectedVipData or directly in LoadVipScrollView; LoadBenefitsView
    /// reads its Level.
    /// </summary>
    public VipItem currrentlySelected;
    private RewardPopupData rewardPopupData;
    public void Awake()
    {
        // The tcs is created once per panel and handed to every RewardPopupData query, so any code
        // awaiting it resumes when OnDestroy completes it.
        rewardPopupData = new RewardPopupData();
        rewardPopupData.tcs = new TaskCompletionSource<bool>();
        _tables = GContext.container.Resolve<cfg.Tables>();
        btn_close = transform.Find("btn_close").GetComponent<Button>();
        btn_benefitsInfo = transform.Find("root/text_title/btn_questionmark").GetComponent<Button>();

        txt_progress = transform.Find("root/bg_bar/text_progress").GetComponent<TMPro.TMP_Text>();
        image_bar = transform.Find("root/bg_bar/bar").GetComponent<Image>();

        image_frame = transform.Find("root/frame").GetComponent<Image>();
    }

    /// <summary>
    /// With isSet true the sender's row becomes the selection; with isSet false the sender is
    /// asking, so the current selection is written back into the message.
    /// </summary>
    private void GetSelectedVipData(SelectedVipData data)
    {
        if(data.isSet)
        {
            currrentlySelected = data.currrentlySelected;
            return;
        }
        data.currrentlySelected = currrentlySelected;

    }
    private void OnRewardPopupData(RewardPopupData data)
    {
        // Reports whether this component is enabled, so other code can tell if the VIP panel is
        // showing.
        data.isShow = enabled;
        data.tcs = rewardPopupData.tcs;
    }


    protected override void Start(){
        // Set before base.Start, which may read it.
        oldPanelName = PanelName;
        base.Start();
        GContext.OnEvent<RewardPopupData>().Subscribe(OnRewardPopupData).AddTo(disposables);
        GContext.OnEvent<SelectedVipData>().Subscribe(GetSelectedVipData).AddTo(disposables);
        vipLevel = _tables.TbVipLevel.DataList;

        btn_close.onClick.AddListener((() =>
        {
            UIManager.Instance.DestroyUI(UITypes.VipPopupPanel);
        }));

        // The button is disabled while the info popup opens, so repeated clicks cannot start a
        // second ShowUI; it is re-enabled once the await returns.
        btn_benefitsInfo.OnClickAsObservable().Subscribe(async (x) =>{
            btn_benefitsInfo.enabled = false;
            await UIManager.Instance.ShowUI(UITypes.VipInfoPopupPanel);
            btn_benefitsInfo.enabled = true;
        }).AddTo(disposables);

        // Shows the score against the current level's LevelScore, e.g. "250/1000".
        txt_progress.text = (GContext.container.Resolve<PlayerData>().vipScore).ToString() + "/" + GContext.container.Resolve<PlayerData>().curVipData.LevelScore;
        // Casting the divisor to float keeps the division fractional: 250 and 1000 give a fill of
        // 0.25.
        image_bar.fillAmount = GContext.container.Resolve<PlayerData>().vipScore / (float)GContext.container.Resolve<PlayerData>().curVipData.LevelScore;

        // The frame sprite name is "icon_vip" followed by the player's vip number, e.g.
        // "icon_vip3".
        GContext.container.Resolve<IUIService>().SetImageSprite(image_frame, "icon_vip" + GContext.container.Resolve<PlayerData>().vip.ToString(), PanelName);
        LoadVipScrollView();

        GContext.OnEvent<GetUIAsyncEvent>().Subscribe(OnGetUIAsyncEvent).AddTo(disposables);
    }

    /// <summary>
    /// When some other UI is opened, this panel moves to the end of its siblings, which Unity UI
    /// draws on top; the reward popup and the two VIP panels are left out.
    /// </summary>
    private void OnGetUIAsyncEvent(GetUIAsyncEvent data)
    {
        if (data.uIType != UITypes.RewardPopupPanel
            && data.uIType != UITypes.VipPopupPanel
            && data.uIType != UITypes.VipInfoPopupPanel)
        {
            transform.SetAsLastSibling();
        }
    }

    public void LoadVipScrollView(){

        vipScrollPanel = transform.Find("root/ScrollView_vip/Viewport/Content").gameObject;
        vipItem = transform.Find("root/ScrollView_vip/Viewport/Content/vip").gameObject;


        vipItem.SetActive(false);
        // Builds 21 rows from level 20 down to 0, so the highest level comes first in the list.
        for(int i = 20; i >= 0 ; i--){
            var vip = GameObject.Instantiate(vipItem, vipScrollPanel.transform);
            vip.transform.SetParent(vipScrollPanel.transform);
            vip.SetActive(true);
            vip.GetComponent<VipItem>().Level = i;
            var image = vip.transform.Find("icon_vip").GetComponent<Image>();
            GContext.container.Resolve<IUIService>().SetImageSprite(image, "icon_vip" + i.ToString(), PanelName);

            // The vip variable is declared inside the loop, so each listener captures its own row.
            vip.GetComponent<Button>().onClick.AddListener((() =>
            {
                vip.GetComponent<VipItem>().OnSelected();
                LoadBenefitsView();
            }));

            
        }
        // If the template is the Content's only earlier child, level L is at child index 21 - L;
        // e.g. vip 3 gives index 18, the row with Level 3.
        currrentlySelected = vipScrollPanel.transform.GetChild(21 - GContext.container.Resolve<PlayerData>().vip).GetComponent<VipItem>();
        currrentlySelected.OnSelected();
        float height = vipItem.GetComponent<RectTransform>().rect.height;
        // Offsets the content by one row height for each level below 15; with 100-unit rows and
        // vip 5, y is 1000, and above vip 15 the offset turns negative.
        vipScrollPanel.transform.localPosition = new Vector2(0, (height * (15 - GContext.container.Resolve<PlayerData>().vip))); 
        LoadBenefitsView();
    }

    /// <summary>
    /// A pool of benefit rows that only grows; LoadBenefitsView hides them all and reuses them in
    /// order.
    /// </summary>
    private List<BenefitItem> benefitItems = new List<BenefitItem>();
    public void LoadBenefitsView(){


        benefitPanel = transform.Find("root/ScrollView_benefit/Viewport/Content").gameObject;
        benefitItem = transform.Find("root/ScrollView_benefit/Viewport/Content/benefit").gameObject;
        foreach (var item in benefitItems)
        {
            item.gameObject.SetActive(false);
        }
        // New clones are made from this hidden template, so each row is explicitly switched on at
        // the start of the loop.
        benefitItem.SetActive(false);

        int currentLevel = currrentlySelected.Level;

        // Each table entry fills the row at the same index, and a clone is made only when the pool
        // has too few rows.
        var tb = _tables.TbVipDetails.DataList;
        int i = 0;
        foreach (var item in tb)
        {

            GameObject vipDetails;
            if (i >= benefitItems.Count)
            {
                vipDetails = GameObject.Instantiate(benefitItem, benefitPanel.transform);
                vipDetails.transform.SetParent(benefitPanel.transform);
                benefitItems.Add(vipDetails.GetComponent<BenefitItem>());
            }

            var benefit = benefitItems[i];
            benefit.gameObject.SetActive(true);
            benefit.benefitName = item.ID;
            // Details is indexed by VIP level, so the selected level must be a valid index into
            // each entry's Details.
            benefit.desc = item.Details[currentLevel];
            benefit.Level = currentLevel;
            benefit.color = _tables.TbVipLevel.Get(currentLevel).FontColorType;
            // Starting at the selected level, it picks the first level whose text differs from
            // level 0. For example, with Details ["-","-","x","y"] and level 1 selected, the row
            // shows "x" at level 2; if no later text differs, it keeps the selected level's own
            // text.
            for (int j = currentLevel; j < item.Details.Count; j++)
            {
                if(item.Details[j] != item.Details[0])
                {
                    benefit.desc = item.Details[j];
                    benefit.Level = j;
                    benefit.color = _tables.TbVipLevel.Get(j).FontColorType;
                    break;
                }
            }
            i++;
        }
        //从小到大到等级排列到顶部
        benefitItems.Sort((BenefitItem a, BenefitItem b) => { return a.Level.CompareTo(b.Level); });
        // A row is masked when the level it displays is above the selected level. Each row is
        // moved to the end in sorted order, so the sibling order follows the sort.
        for (int j = 0; j < benefitItems.Count; j++)
        {
            if (benefitItems[j].Level > currrentlySelected.Level)
            {
                benefitItems[j].DisplayMask();
            }
            else
            {
                benefitItems[j].HideMask();
            }

            benefitItems[j].transform.SetAsLastSibling();

            benefitItems[j].UpDisplay();
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        
        // TrySetResult completes anything awaiting the shared tcs; it does nothing if the task is
        // already complete.
        rewardPopupData.tcs.TrySetResult(true);
        
    }
}
