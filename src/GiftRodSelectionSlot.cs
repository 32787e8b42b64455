/*
 * Fills one rod card in a gift pack's rod selection list and opens the rod detail panel from its
 * info button. Awake finds the child widgets and config tables once, and InitializeSlot then binds
 * a rod item ID to them. The item's RedirectID is the key into the enhancement, skin and rod data
 * tables, and into the player's rod records. A rod the player does not own shows an empty mask and
 * no level or stars. The Toggle property exposes the slot's own Toggle so a caller can put it in a
 * group.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using asap.core;
using cfg;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

public class GiftRodSelectionSlot : MonoBehaviour
{
    private Button _btnInfo;
    private Button _btnSelect;
    private TMP_Text _textLvl;
    private TMP_Text _textRodName;
    private TMP_Text _textRodNameSelected;
    private GameObject _selectedMask;
    private GameObject _emptyMask;
    private GameObject _stars;
    private Image _rodIcon;
    private Image _rodBg;
    /// <summary>
    /// Filled in pairs by Awake, so this list and _solidStars always have the same length and share
    /// indexes.
    /// </summary>
    private List<GameObject> _emptyStars = new List<GameObject>();
    private List<StarItem> _solidStars = new List<StarItem>();

    /// <summary>
    /// Set in Awake, so this is null until Awake has run.
    /// </summary>
    public Toggle Toggle { get => _tgl; }

    private int _rodID;
    private RodSelectionPackData _rspd;
    private TbItem _item;
    private PlayerFishData _pfd;
    private TbRodEnhancement _rodEnhance;
    private Toggle _tgl;
    private Tables _tables;

    private void Awake()
    {
        _tables = (GContext.Resolve<Tables>());
        _item = GContext.Resolve<Tables>().TbItem;
        _pfd = GContext.Resolve<PlayerFishData>();
        _rodEnhance = (GContext.Resolve<Tables>()).TbRodEnhancement;

        _btnInfo = transform.Find("btn_green/rod/btn_questionmark").GetComponent<Button>();
        _textLvl = transform.Find("btn_green/rod/text_level").GetComponent<TMP_Text>();
        _textRodName = transform.Find("btn_green/bg/text_map").GetComponent<TMP_Text>();
        _textRodNameSelected = transform.Find("btn_green/selected/text_map").GetComponent<TMP_Text>();
        int i = 1;
        _stars = transform.Find("btn_green/rod/star").gameObject;
        // Collects star1, star2, … and stops at the first index where either the empty or the
        // solid star is missing. If star3 has no solid part, only two pairs are kept.
        while (true)
        {
            Transform emptyStarT = transform.Find($"btn_green/rod/star/star_empty/star{i}");
            Transform solidStarT = transform.Find($"btn_green/rod/star/star/star{i}");
            if (emptyStarT == null || solidStarT == null)
            {
                break;
            }
            _emptyStars.Add(emptyStarT.gameObject);
            _solidStars.Add(solidStarT.GetComponent<StarItem>());
            i++;
        }
        _selectedMask = transform.Find("btn_green/selected").gameObject;
        _emptyMask = transform.Find("btn_green/rod/mask_empty").gameObject;
        _rodIcon = transform.Find("btn_green/rod/img_map").GetComponent<Image>();
        _rodBg = transform.Find("btn_green/rod/bg").GetComponent<Image>();
        _tgl = GetComponent<Toggle>();

        // Selecting the card through its toggle shows the selected overlay, and deselecting hides
        // it.
        _tgl.onValueChanged.AddListener((isOn) => _selectedMask.SetActive(isOn));
    }

    public void InitializeSlot(int rodID, RodSelectionPackData rspd)
    {
        _rodID = rodID;
        _rspd = rspd;

        // The item's RedirectID is the key for the enhancement, skin and rod tables below, and for
        // the player rod lookups.
        int l10nIndex = _item[_rodID].RedirectID;
        int maxLevel = _rodEnhance[l10nIndex].MaxEnhancement;
        int curFrag = _rodEnhance[l10nIndex].FragmentID;

        string name = LocalizationMgr.GetText(_tables.TbRodSkinData[_item[_rodID].RedirectID].Name_l10n_key);
        _textRodName.text = name;
        _textRodNameSelected.text = name;

        _ = GContext.Resolve<IUIService>().SetImageSprite(_rodIcon, _item[_rodID].Icon, BasePanel.PanelName);
        // Quality is 1-based, so quality 1 picks the first entry of sp_rod_card.
        _ = GContext.Resolve<IUIService>().SetImageSprite(_rodBg, Define.sp_rod_card[_tables.TbRodData[l10nIndex].Quality - 1], BasePanel.PanelName);

        if (_pfd.NotRod(l10nIndex))
        {
            _emptyMask.SetActive(true);
            _textLvl.gameObject.SetActive(false);
            _stars.SetActive(false);
            // Returning here means no info button listener is added for rods the player does not
            // own.
            return;
        }
        else
        {
            // SetRodStar sets the star objects from the player's piece count and the rod's max
            // enhancement, then returns how many stars are filled. Only those filled stars play
            // their show animation.
            int stars = PlayerFishData.SetRodStar(_pfd.GetRodPiece(l10nIndex), maxLevel, _emptyStars, null, _solidStars);
            for (int i = 0; i < stars; i++) 
            {
                _solidStars[i].PlayShow();
            }
            // The stored level starts at zero, so level 0 is shown as "1".
            _textLvl.text = (_pfd.GetRodLevel(l10nIndex) + 1).ToString();
        }
        _btnInfo.onClick.AddListener(async () => await OpenFishingRodPanel());
    }

    /// <summary>
    /// Sets the pack's selected rod so the rod panel can read it while it opens, then clears it to
    /// 0 once the ShowUI task has completed.
    /// </summary>
    private async Task OpenFishingRodPanel()
    {
        _pfd.RodSelectedInPack = _item[_rodID].RedirectID;
        await GameCore.UIManager.Instance.ShowUI(UITypes.FishingRodPanel);
        _pfd.RodSelectedInPack = 0;
    }
}
