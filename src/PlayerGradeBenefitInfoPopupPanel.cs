/*
 * Fills a popup that describes one benefit item at a given level: its title, description, reward
 * icon and the benefit value from the benefits table, which is keyed by the item's SubType. It
 * asks which panel opened it by publishing a CurBenefitPanelEvent. When the answer is
 * PlayerGradeBenefitPopupPanel, it shows the current and next values, or a max-level block at the
 * top level. Otherwise it shows a single-level block. The close button destroys the popup through
 * UIManager.
 */
using asap.core;
using cfg;
using GameCore;
using TMPro;
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.UI;

public class PlayerGradeBenefitInfoPopupPanel : MonoBehaviour
{
    [SerializeField] public Button btn_close;
    [SerializeField] public TMP_Text text_title;
    [SerializeField] public RewardItemNew reward;
    [SerializeField] public TMP_Text text_info;
    [SerializeField] public GameObject _level;
    [SerializeField] public TMP_Text _level_level;
    [SerializeField] public TMP_Text _level_num;
    [SerializeField] public GameObject current_level;
    [SerializeField] public TMP_Text current_level_level;
    [SerializeField] public TMP_Text current_level_num;
    [SerializeField] public GameObject next_level;
    [SerializeField] public TMP_Text next_level_level;
    [SerializeField] public TMP_Text next_level_num;
    [SerializeField] public GameObject max_level;
    [SerializeField] public TMP_Text max_level_level;
    [SerializeField] public TMP_Text max_level_num;
    
    
    private cfg.Tables table;
    private PlayerData playerData;
    // Start is called before the first frame update
    void Start()
    {
        btn_close.onClick.AddListener(() =>
        {
            UIManager.Instance.DestroyUI(UITypes.PlayerGradeBenefitInfoPopupPanel);
        });
    }

    /// <summary>
    /// level is used directly as an index into BenefitsValue, so it must lie in 0..Count-1; below
    /// the top level the comparison path also reads level+1.
    /// </summary>
    public void Init(cfg.Item item, int level)
    {
        table = GContext.container.Resolve<Tables>();
        playerData = GContext.container.Resolve<PlayerData>();
        text_title.text = LocalizationMgr.GetText(item.Name_l10n_key);
        text_info.text = LocalizationMgr.GetText(item.Desc_l10n_key);
        reward.SetData(item, level);
        Benefits currentBenefit = table.TbBenefits.GetOrDefault(item.SubType);

        // The event is published empty and panelName is read right after, so the branch depends on
        // a subscriber filling it during Publish. PlayerGradeBenefitPopupPanel writes its
        // GameObject name while subscribed; with no subscriber panelName stays null and the
        // single-level layout is used.
        CurBenefitPanelEvent curBenefitPanelEvent = new CurBenefitPanelEvent();
        GContext.Publish(curBenefitPanelEvent);
        if (curBenefitPanelEvent.panelName != nameof(PlayerGradeBenefitPopupPanel))
        {
            _level.SetActive(true);
            current_level.SetActive(false);
            next_level.SetActive(false);
            max_level.SetActive(false);
            // SubTypes 3, 4 and 7 are shown as plain numbers with no decimals (F0); every other
            // SubType is formatted through ToPercentageString. The same split repeats in each
            // branch below.
            if (item.SubType == 3 || item.SubType == 4 || item.SubType == 7)
            {
                _level_num.text = currentBenefit.BenefitsValue[level].ToString("F0");
            }
            else
            {
                _level_num.text =currentBenefit.BenefitsValue[level].ToPercentageString();
            }
            
            _level_level.text = LocalizationMgr.GetFormatTextValue("UI_PlayerGradePanel_8",level);
        }
        else
        {
            _level.SetActive(false);
            // The last index is the top level: with five values (indices 0..4), level 4 gives the
            // max block, while level 3 shows index 3 as current and index 4 as next.
            bool isMaxLevel = level >= currentBenefit.BenefitsValue.Count-1;
            current_level.SetActive(!isMaxLevel);
            next_level.SetActive(!isMaxLevel);
            max_level.SetActive(isMaxLevel);
            if (isMaxLevel)
            {
                if (item.SubType == 3 || item.SubType == 4 || item.SubType == 7)
                {
                    max_level_num.text = currentBenefit.BenefitsValue[level].ToString("F0");
                }
                else
                {
                    max_level_num.text =currentBenefit.BenefitsValue[level].ToPercentageString();
                }
            
                max_level_level.text = LocalizationMgr.GetFormatTextValue("UI_PlayerGradePanel_4",level);
            }
            else
            {
                if (item.SubType == 3 || item.SubType == 4 || item.SubType == 7)
                {
                    current_level_num.text = currentBenefit.BenefitsValue[level].ToString("F0");
                    next_level_num.text =currentBenefit.BenefitsValue[level+1].ToString("F0");
                }
                else
                {
                    current_level_num.text =currentBenefit.BenefitsValue[level].ToPercentageString();
                    next_level_num.text =currentBenefit.BenefitsValue[level+1].ToPercentageString();
                }
                current_level_level.text = LocalizationMgr.GetFormatTextValue("UI_PlayerGradePanel_4",level);
                next_level_level.text = LocalizationMgr.GetFormatTextValue("UI_PlayerGradePanel_5",level+1);
            }
            
        }
    }
  
}
