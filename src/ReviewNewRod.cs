/*
 * Panel for a newly obtained rod. SetCurData fills the title art, name, quality tag and perk
 * slots, taking perk levels from the player's piece count for that rod. Tapping a slot opens
 * perk_tips_2 beside it with the value for the slot's level. BtnCloseTips hides the tip. The next
 * button appears after a one-second delay and either runs the supplied callback or destroys
 * FishingReviewPanel. Equip selects the rod, opens FishingRodPanel, publishes a destroy event and
 * closes this panel.
 */
using asap.core;
using cfg;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using game;
using GameCore;

public class ReviewNewRod : MonoBehaviour
{
    private Tables _tables;
    private IUIService uIService;
    private readonly List<Perk> _perkList = new List<Perk>();
    /// <summary>
    /// Every quality array is indexed by Quality - 1. Qualities 1 and 2 share blue in the title and
    /// mask arrays, while peak_bg gives quality 1 white.
    /// </summary>
    string[] sp_rod_title = new string[4] { "sp_rod_title_blue", "sp_rod_title_blue", "sp_rod_title_purple", "sp_rod_title_yellow" };
    string[] sp_rod_bottom_mask = new string[4] { "sp_rod_bottom_mask_blue", "sp_rod_bottom_mask_blue", "sp_rod_bottom_mask_purple", "sp_rod_bottom_mask_yellow" };
    string[] sp_rod_top_mask = new string[4] { "sp_rod_top_mask_blue", "sp_rod_top_mask_blue", "sp_rod_top_mask_purple", "sp_rod_top_mask_yellow" };
    string[] peak_bg = new string[4] { "sp_rod_buff_white", "sp_rod_buff_blue", "sp_rod_buff_purple", "sp_rod_buff_yellow" };
    private List<Button> peark_btns = new List<Button>();
    private RodEnhancement curRodEnhancement;
    private RodData config;
    private Image icon_tag;
    private Image title_image;
    private TMP_Text text_name;
    private Button btnCloseTips;
    private Button nextButton;
    private Button btn_equip;
    private perk_tips_2 perk_tips_2;
    private Action NextNewRod;
    private void Awake()
    {
        uIService = GContext.container.Resolve<IUIService>();
        _tables = GContext.container.Resolve<Tables>();
        nextButton = transform.Find("nextButton").GetComponent<Button>();
        btn_equip = transform.Find("btn_equip/btn_green").GetComponent<Button>();
        title_image = transform.Find("bg_name").GetComponent<Image>();
        icon_tag = transform.Find("text_name/icon_tag").GetComponent<Image>();
        text_name = transform.Find("text_name").GetComponent<TMP_Text>();
        btnCloseTips = transform.Find("BtnCloseTips").GetComponent<Button>();
        perk_tips_2 = transform.Find("perk_tips_2").GetComponent<perk_tips_2>();
        Transform pearks = transform.Find("pearks");
        var num = pearks.childCount;
        // Slot i and the button under its bg child are added together, so _perkList[i] and
        // peark_btns[i] are the same slot. ShowPeark also uses that index for PerkDataList.
        for (int i = 0; i < num; i++)
        {
            _perkList.Add(pearks.GetChild(i).GetComponent<Perk>());
            peark_btns.Add(pearks.GetChild(i).Find("bg").GetComponent<Button>());
        }
    }

    void Start()
    {
        for (var i = 0; i < peark_btns.Count; i++)
        {
            // A per-iteration copy, so each listener captures its own slot index and not the
            // loop's final value.
            var index = i;
            peark_btns[i].onClick.AddListener(() => { ShowPeark(index); });
        }
        btnCloseTips.onClick.AddListener(() =>
        {
           HideAllTips();
        });
        nextButton.onClick.AddListener(ClickNextNewRod);
        btn_equip.onClick.AddListener(OnClickEquip);
    }

    private void ClickNextNewRod()
    {
        // A supplied callback takes precedence; the panel is destroyed only when SetCurData was
        // called without one.
        if (NextNewRod != null)
        {
            NextNewRod?.Invoke();
            return;
        }
        UIManager.Instance.DestroyUI(UITypes.FishingReviewPanel);
    }

    void HideAllTips()
    {
        perk_tips_2.gameObject.SetActive(false);
        btnCloseTips.gameObject.SetActive(false);
    }

    void ShowPeark(int index)
    {
        btnCloseTips.gameObject.SetActive(true);
        var perk = _perkList[index];
        int id = perk.id;
        int level = perk.level;
        var tbRodEnhancePerk = _tables.TbRodEnhancePerk.GetOrDefault(id);
        string num;
        if (level > 0)
        {
            // Each slot's row holds one value string per level, and level n reads entry n - 1. A
            // locked slot (level 0) shows the level 1 value. Example: level 3 reads entry [2].
            num = curRodEnhancement.PerkDataList[index][level - 1];
        }
        else
        {
            num = curRodEnhancement.PerkDataList[index][0];
        }
        var tran_pos = perk.transform.position;
        // Keeps the tip's own x and takes the tapped slot's y and z, so the tip lines up beside
        // that slot.
        tran_pos.x = this.perk_tips_2.transform.position.x;
        this.perk_tips_2.transform.position = tran_pos;

        this.perk_tips_2.gameObject.SetActive(true);
        this.perk_tips_2.lockIcon.SetActive(level == 0);
        // An unlock level above 1 uses a different text key from unlock level 1.
        if (perk.unlockLevel > 1)
        {
            this.perk_tips_2.text_lock.text = LocalizationMgr.GetFormatTextValue("UI_FishingRodPanel_Advanced_36", perk.unlockLevel);
        }
        else
        {
            this.perk_tips_2.text_lock.text = LocalizationMgr.GetFormatTextValue("UI_FishingRodPanel_Advanced_19", perk.unlockLevel);
        }
        
        uIService.SetImageSprite(this.perk_tips_2.icon, tbRodEnhancePerk.Icon, BasePanel.PanelName);
        var peak_bg_name = peak_bg[config.Quality - 1];
        uIService.SetImageSprite(this.perk_tips_2.bg, peak_bg_name, BasePanel.PanelName);
        if (!num.Contains("|"))
        {
            // Values containing "|" are passed to the description as raw text. A single number is
            // parsed with the invariant culture and shown as a percentage; if parsing fails,
            // result is 0.
            float.TryParse(num, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var result);num = result.ToPercentageString();
        }

        this.perk_tips_2.text_info.text = LocalizationMgr.GetFormatTextValue(tbRodEnhancePerk.Desc_l10n_key,num);
    }

    public void SetCurData(RodData config, Action nextNewRod)
    {
        gameObject.SetActive(true);
        NextNewRod = nextNewRod;
        SetCurData(config);
    }

    public void SetCurData(RodData config)
    {
        // Started on every data set, so the next button is hidden for one second each time a rod
        // is shown.
        StartCoroutine(ShowNextButton());
        this.config = config;
        var peak_bg_name = peak_bg[config.Quality - 1];
        curRodEnhancement = _tables.TbRodEnhancement.GetOrDefault(config.EnhancementID);
        for (var i = 0; i < _perkList.Count; i++)
        {
            _perkList[i].SetBg(peak_bg_name);
        }
        var tbRodSkinData = _tables.TbRodSkinData.GetOrDefault(config.ID);
        if (tbRodSkinData != null)
        {
            text_name.text = LocalizationMgr.GetText(tbRodSkinData.Name_l10n_key);
        }

        uIService.SetImageSprite(this.title_image, sp_rod_title[config.Quality - 1], BasePanel.PanelName);

        // The tag sprite name is built from Quality - 1; for example, quality 3 gives
        // "icon_rod_tag_2".
        uIService.SetImageSprite(this.icon_tag, string.Format("icon_rod_tag_{0}", config.Quality - 1), BasePanel.PanelName);
        InitPearksData();
    }

    private IEnumerator ShowNextButton()
    {
        nextButton.gameObject.SetActive(false);
        yield return new WaitForSeconds(1);
        nextButton.gameObject.SetActive(true);
    }

    private void InitPearksData()
    {
        // The first perk always starts at level 1. Each of the first curScore entries in
        // PerkUnlockOrder is a 1-based perk number whose level goes up by one, and entries above
        // perkNum are skipped. Example with order [2,1,3,2], three perks and 2 pieces: the levels
        // become [2,1,0], so perk 3 stays locked.
        var perkNum = curRodEnhancement.PerkIDList.Count;
        var curScore = GContext.container.Resolve<PlayerFishData>().GetRodPiece(config.ID);
        int[] curIndexLv = new int[perkNum];
        curIndexLv[0] = 1;
        List<int> unLockOrder = curRodEnhancement.PerkUnlockOrder;
        for (int i = 0; i < curScore; i++)
        {
            if (unLockOrder[i] <= perkNum)
                curIndexLv[unLockOrder[i] - 1]++;
        }
        // Each perk's unlock level is the 1-based position of its first appearance in the order;
        // the first perk is fixed at 1. With order [2,1,3,2], perk 2 unlocks at 1 and perk 3 at 3.
        int[] unlalockLevel = new int[perkNum]; unlalockLevel[0] = 1;
        for (int i = 0; i < unLockOrder.Count; i++)
        {
            if (unLockOrder[i] <= perkNum && unlalockLevel[unLockOrder[i] - 1] == 0)
            {
                unlalockLevel[unLockOrder[i] - 1] = (i + 1);
            }
        }

        // Slots beyond the rod's perk count are hidden so they show no stale data.
        for (int i = 0; i < _perkList.Count; i++)
        {
            if (i < perkNum)
            {
                _perkList[i].gameObject.SetActive(true);
                _perkList[i].SetData(curRodEnhancement.PerkIDList[i], curIndexLv[i], unlalockLevel[i]);
            }
            else
            {
                _perkList[i].gameObject.SetActive(false);
            }
        }

    }

    private async void OnClickEquip()
    {
        // These flags are set before ShowUI is awaited, so they are in place while FishingRodPanel
        // opens. They are restored only after the review panel is destroyed.
        GContext.container.Resolve<PlayerFishData>().RodSelectedInPack = this.config.ID;
        GContext.container.Resolve<PlayerFishData>().isReShowHome = false;
        await UIManager.Instance.ShowUI(UITypes.FishingRodPanel);
        GContext.Publish(new ShowData(RewardType.Destroy));
        UIManager.Instance.DestroyUI(UITypes.FishingReviewPanel);
        GContext.container.Resolve<PlayerFishData>().RodSelectedInPack = 0;
        GContext.container.Resolve<PlayerFishData>().isReShowHome = true;
    }
}
