/*
 * Shows a rod's summary view: a radar of attribute values with strength shapes, perk widgets with
 * their levels, and buttons to equip or unlock the rod. InitPanel caches widgets by path and wires
 * the radar buttons, Start wires the other buttons, and SetCurData loads the enhancement config
 * and refreshes the perks and buttons. Radar values and shapes arrive separately through
 * SetCurValue and SetMaxStrength. Equipping updates player data and the owning panel, upgrading is
 * delegated to the panel, and both then call Init to refresh the buttons.
 */
using asap.core;
using cfg;
using Coffee.UIExtensions;
using DG.Tweening;
using GameCore;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RodInfo : MonoBehaviour
{
    private Tables _tables;
    private RodItemData currentRodItemData;
    private RodEnhancement curRodEnhancement;
    private FishingRodPanel fishingRodPanel;

    private GameObject loading;
    private Button btn_questionmark_attributes;
    private MeshImage strengthImage;
    private MeshImage strengthImage_max;

    private RodAttributeRoot infoRodAttribute;
    private Button btn_equip;
    private GameObject equipped;
    private TMP_Text text_equipped;
    private Button btn_upgrade_info;
    private TMP_Text p_text_num;

    private List<Button> peark_btns = new List<Button>();
    private readonly List<Perk> _perkList = new List<Perk>();
    /// <summary>
    /// The perk widgets come from every child of "perks", so their number follows the scene, and
    /// each child needs a "bg" button. Must run before Start, which adds listeners to the buttons
    /// found here.
    /// </summary>
    public void InitPanel(FishingRodPanel fishingRodPanel, GameObject loading)
    {
        this.loading = loading;
        this.fishingRodPanel = fishingRodPanel;
        _tables = GContext.container.Resolve<Tables>();
        btn_questionmark_attributes = transform.Find("btn_questionmark").GetComponent<Button>();

        infoRodAttribute = transform.Find("radar").GetComponent<RodAttributeRoot>();
        strengthImage = transform.Find("strengthImage").GetComponent<MeshImage>();
        strengthImage_max = transform.Find("strengthImage_max").GetComponent<MeshImage>();

        btn_upgrade_info = transform.Find("btn_enhance/btn_green").GetComponent<Button>();
        p_text_num = transform.Find("btn_enhance/btn_green/Ani_Container/content_cost/cost/p_text_num").GetComponent<TMP_Text>();
        var perkTran = transform.Find("perks");
        int childCount = perkTran.childCount;
        for (int i = 0; i < childCount; i++)
        {
            _perkList.Add(perkTran.GetChild(i).GetComponent<Perk>());
            peark_btns.Add(perkTran.GetChild(i).Find("bg").GetComponent<Button>());
        }

        btn_equip = transform.Find("btn_equip/btn_green").GetComponent<Button>();
        equipped = transform.Find("equipped").gameObject;
        text_equipped = transform.Find("equipped/text_equipped").GetComponent<TMP_Text>();
        var rodBasics = _tables.TbRodBasicStats.DataList;
        var svent = new GetSpriteEvent() { panelName = BasePanel.PanelName };
        // Each stat's icon goes to the radar slot given by its one-based DisplayOrder. Its button
        // reports the stat's list position, because index is reassigned to i before the listener
        // captures it.
        for (int i = 0; i < rodBasics.Count; i++)
        {
            var index = rodBasics[i].DisplayOrder - 1;
            svent.spriteName = rodBasics[i].Icon;
            GContext.Publish(svent);
            infoRodAttribute.rodAttributes[index].icon.sprite = svent.sprite;
            var btn = infoRodAttribute.rodAttributes[index].btn;
            index = i;
            btn.onClick.AddListener(() =>
            {
                fishingRodPanel.ShowAttributes(index, btn.transform);
            });
        }
    }
    /// <summary>
    /// Refreshes perk levels whenever the view is shown again. Before the first SetCurData there is
    /// no rod, so it returns at once.
    /// </summary>
    private void OnEnable()
    {
        InitPearksData();
    }

    void Start()
    {
        btn_questionmark_attributes.onClick.AddListener(ShowTips1);
        btn_equip.onClick.AddListener(OnClickEquip);
        btn_upgrade_info.onClick.AddListener(OnClickUpgrade);
        for (int i = 0; i < peark_btns.Count; i++)
        {
            int index = i;
            peark_btns[i].onClick.AddListener(() =>
            {
                ShowPeak(index);
            });
        }
    }

    private void ShowTips1()
    {
        fishingRodPanel.ShowTips1();
    }
    public void SetCurData(RodItemData currentRodItemData, string peakBgName)
    {
        this.currentRodItemData = currentRodItemData;
        curRodEnhancement = _tables.TbRodEnhancement.GetOrDefault(currentRodItemData.config.EnhancementID);
        //技能
        for (int i = 0; i < _perkList.Count; i++)
        {
            _perkList[i].SetBg(peakBgName);
        }
        InitPearksData();
        Init();
    }

    /// <summary>
    /// Equip shows only for a rod that is unequipped and unlocked. The upgrade button shows for a
    /// locked rod with the red point set, and its cost is the first EnhancementTransformed entry.
    /// The equipped label appears for an equipped rod or a locked one without the red point.
    /// </summary>
    private void Init()
    {
        //替换按钮显示
        btn_equip.gameObject.SetActive(!currentRodItemData.isEquiped && !currentRodItemData.isLock);

        btn_upgrade_info.gameObject.SetActive(currentRodItemData.isLock && currentRodItemData.isRedPoint);

        p_text_num.text = curRodEnhancement.EnhancementTransformed[0].ToString();
        equipped.SetActive(currentRodItemData.isEquiped || (currentRodItemData.isLock && !currentRodItemData.isRedPoint));
        //装备与 解锁 get
        text_equipped.text = currentRodItemData.isEquiped ? LocalizationMgr.GetText("UI_FishingRodPanel_Advanced_7") : LocalizationMgr.GetText("UI_FishCardReviewPopupPanel_101003");

    }

    /// <summary>
    /// Writes one value per radar slot in array order, so the array must be no longer than the slot
    /// list.
    /// </summary>
    public void SetCurValue(Vector2[] pos, int[] _curValueList)
    {
        for (int i = 0; i < _curValueList.Length; i++)
        {
            infoRodAttribute.rodAttributes[i].text_num.text = _curValueList[i].ToString("F0");
        }

        strengthImage.SetPos(pos, true);
    }

    public void SetMaxStrength(Vector2[] pos)
    {
        strengthImage_max.SetPos(pos, true);
    }
    private void ShowPeak(int index)
    {
        fishingRodPanel.ShowPerk(index, _perkList[index]);
    }
    /// <summary>
    /// Computes perk levels and first-appearance positions the same way as the maxed view of
    /// RodEnhance. The first perk starts at level 1 and position 1, and each of the first count
    /// unlock-order entries raises one perk's level.
    /// </summary>
    private void InitPearksData()
    {
        if (currentRodItemData == null)
        {
            return;
        }
        var rodData = currentRodItemData.config;
        var perkCount = curRodEnhancement.PerkIDList.Count;
        var curValueList = GContext.container.Resolve<PlayerFishData>().GetRodPiece(rodData.ID);
        var perksLevelList = new int[perkCount];
        perksLevelList[0] = 1;
        var PerkUnlockOrder = curRodEnhancement.PerkUnlockOrder;
        for (int i = 0; i < curValueList; i++)
        {
            if (PerkUnlockOrder[i] <= perkCount)
            {
                perksLevelList[PerkUnlockOrder[i] - 1]++;
            }
        }
        var perksIndexList = new int[perkCount];
        perksIndexList[0] = 1;
        for (int i = 0; i < PerkUnlockOrder.Count; i++)
        {
            if (PerkUnlockOrder[i] <= perkCount)
            {
                if (perksIndexList[PerkUnlockOrder[i] - 1] == 0)
                {
                    perksIndexList[PerkUnlockOrder[i] - 1] = i + 1;
                }
            }
        }

        for (int i = 0; i < _perkList.Count; i++)
        {
            if (i < perkCount)
            {
                _perkList[i].gameObject.SetActive(true);
                _perkList[i].SetData(curRodEnhancement.PerkIDList[i], perksLevelList[i], perksIndexList[i]);
            }
            else
            {
                _perkList[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Ignored for the rod already equipped or a locked rod, and refused with a toast while the
    /// loading object is active. The previously equipped item's flag is cleared before this rod
    /// becomes the panel's equipped data.
    /// </summary>
    private void OnClickEquip()
    {
        if (currentRodItemData.config.ID == GContext.container.Resolve<PlayerData>().equipRodID || currentRodItemData.isLock)
        {
            return;
        }
        if (loading.activeSelf)
        {
            ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_26"));
            return;
        }
        GContext.container.Resolve<PlayerData>().SetEquipRodID(currentRodItemData.config.ID);

        fishingRodPanel.currentEquipedData.isEquiped = false;
        currentRodItemData.isEquiped = true;
        fishingRodPanel.currentEquipedData = currentRodItemData;

        btn_equip.gameObject.SetActive(false);
        equipped.SetActive(true);
        text_equipped.text = LocalizationMgr.GetText("UI_FishingRodPanel_Advanced_7");

        ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_11"));
        GContext.Publish(new VibrationData(HapticTypes.Light));
        fishingRodPanel.SetItemLevelRod();
        Init();
    }

    /// <summary>
    /// After a successful upgrade only the buttons and labels are refreshed, through Init.
    /// </summary>
    private void OnClickUpgrade()
    {
        if (fishingRodPanel.OnClickUpgrade())
        {
            Init();
        }
    }
}
