/*
 * Fills an information popup about the piggy-bank offer. Awake finds three reward rows and two bar
 * labels under fixed child paths, and resolves the UI service and the shared PiggyBankPackData
 * from the container. Start then fills these widgets once and wires the close button. Nothing
 * refreshes after Start, so the popup shows the data as it was when the popup opened.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using GameCore;
using asap.core;
using cfg;

public class GiftPiggyBankInfoPopupPanel : MonoBehaviour
{
    private List<Image> _itemIcons;
    private List<TMP_Text> _itemTexts;

    private Image _progressBar;
    private TMP_Text _textEnd;
    private TMP_Text _textMid;

    private IUIService _uiService;
    private PiggyBankPackData _pbpd;

    private Button _btnClose;

    private void Awake()
    {
        _itemIcons = new List<Image>();
        _itemTexts = new List<TMP_Text>();

        // The child paths are numbered from 1, so the loop runs from 1 to 3 and builds two
        // parallel lists of three entries each. A missing path makes Find return null, and
        // GetComponent on that null then throws.
        for (int i = 1; i <= 3; i++)
        {
            _itemIcons.Add(transform.Find($"root/info1/item/item{i}/icon_tag").GetComponent<Image>());
            _itemTexts.Add(transform.Find($"root/info1/item/item{i}/text_num").GetComponent<TMP_Text>());
        }

        _progressBar = transform.Find($"root/info2/bg_bar/bar").GetComponent<Image>();
        _textEnd = transform.Find($"root/info2/bg_bar/resin2/text_num").GetComponent<TMP_Text>();
        _textMid = transform.Find($"root/info2/bg_bar/resin3/text_num").GetComponent<TMP_Text>();

        _uiService = GContext.container.Resolve<IUIService>();
        _pbpd = GContext.container.Resolve<PiggyBankPackData>();

        _btnClose = transform.Find($"btn_close").GetComponent<Button>();
    }

    private void Start()
    {
        _btnClose.onClick.AddListener(() =>
        {
            GameCore.UIManager.Instance.DestroyUI(UITypes.GiftPiggyBankInfoPopupPanel);
        });

        for (int i = 0; i < _itemIcons.Count; i++)
        {
            // Each row is offset from its own index. Row 0 shows sprite tag 3 and
            // FishingScoreList[2], and row 2 shows tag 5 and FishingScoreList[4], so the list
            // needs at least five entries.
            _uiService.SetImageSprite(_itemIcons[i], $"icon_fish_rate_tag_{i + 3}");

            _itemTexts[i].text = "+" + _pbpd.FishingScoreList[i + 2];
        }

        _textEnd.text = _pbpd.Target.ToString();
        _textMid.text = _pbpd.CanBuyCount.ToString();

        // The bar is fixed at half full and is not derived from Progress or Target.
        _progressBar.fillAmount = 0.5f;
    }
}
