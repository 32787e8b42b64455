/*
 * Renders one VIP benefit entry. Awake caches child UI parts by path and hooks the icon button.
 * The caller then sets benefitName, desc, color and Level and calls UpDisplay, which writes the
 * title, shows one of four number texts picked by color, and sets the icon. The "DailyGift"
 * benefit is handled as an item: desc holds an item id, the icon and text come from the item
 * table, and clicking the icon opens item tips. DisplayMask and HideMask toggle a locked overlay
 * that names the VIP level required.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;
using GameCore;
using cfg;
using Random = UnityEngine.Random;
using asap;
using asap.core;
using DG.Tweening;
using UniRx;
using DG.Tweening.Plugins.Core.PathCore;

public class BenefitItem : MonoBehaviour
{
    private Tables _tables;

    public TextLocalization txt_name_id;
    public TMP_Text txt_name;
    public TMP_Text txt_numbers;

    public Image image_icon;
    public Image image_bg;

    public GameObject white;
    public GameObject blue;
    public GameObject purple;
    public GameObject yellow;



    public int Level;

    public string benefitName;
    public int id;
    public string desc;

    private GameObject mask;

    public int color;

    public int index;

    private Button icon_bnt;


    /// <summary>
    /// Children are looked up by fixed names, so renaming a child in the prefab breaks these
    /// lookups. txt_numbers starts as the yellow number text, and UpDisplay reassigns it.
    /// </summary>
    void Awake()
    {
        _tables = GContext.container.Resolve<Tables>();

        txt_name_id = transform.Find("text_name").GetComponent<TextLocalization>();
        txt_name = transform.Find("text_name").GetComponent<TMP_Text>();
        txt_numbers = transform.Find("text_num_yellow").GetComponent<TMP_Text>();

        image_icon = transform.Find("icon").GetComponent<Image>();

        image_bg = transform.Find("bg").GetComponent<Image>();

        mask = transform.Find("unlock").gameObject;

        white = transform.Find("text_num_white").gameObject;
        blue = transform.Find("text_num_blue").gameObject;
        purple = transform.Find("text_num_purple").gameObject;
        yellow = transform.Find("text_num_yellow").gameObject;

        icon_bnt = image_icon.gameObject.GetComponent<Button>();
        icon_bnt.onClick.AddListener(OnClick);



    }

    /// <summary>
    /// benefitName, desc and color must be set before this runs. benefitName is the key into
    /// TbVipDetails for the title.
    /// </summary>
    public void UpDisplay()
    {
        txt_name.text = LocalizationMgr.GetText(_tables.TbVipDetails.Get(benefitName).Title_l10n_key);

        white.SetActive(false);
        blue.SetActive(false);
        purple.SetActive(false);
        yellow.SetActive(false);
        // All four number texts are hidden above. Color 1 to 4 then shows one of them and makes it
        // the target of txt_numbers. Any other value leaves all four hidden, and txt_numbers keeps
        // its previous target.
        switch (color)
        {
            case 1:
                white.SetActive(true);
                txt_numbers = white.GetComponent<TMP_Text>();
                break;
            case 2:
                blue.SetActive(true);
                txt_numbers = blue.GetComponent<TMP_Text>();
                break;
            case 3:
                purple.SetActive(true);
                txt_numbers = purple.GetComponent<TMP_Text>();
                break;
            case 4:
                yellow.SetActive(true);
                txt_numbers = yellow.GetComponent<TMP_Text>();
                break;
        }

        if (benefitName == "DailyGift")
        {
            // For DailyGift, desc holds an item id, and a value that does not parse leaves id at
            // 0. OnClick reuses this id, so UpDisplay must run before a click.
            int.TryParse(desc, out id);
            GContext.container.Resolve<IUIService>().SetImageSprite(image_icon, TablesExtensions.GetItemIconName(_tables, id), BasePanel.PanelName);
            txt_numbers.text = LocalizationMgr.GetText(_tables.TbItem.Get(id).Name_l10n_key);
            icon_bnt.enabled = true;
        }
        else
        {
            GContext.container.Resolve<IUIService>().SetImageSprite(image_icon, _tables.TbVipDetails.Get(benefitName).Image, BasePanel.PanelName);
            txt_numbers.text = desc;
            icon_bnt.enabled = false;
        }

    }


    public void DisplayMask()
    {
        mask.SetActive(true);
        TMP_Text unlock_text = mask.transform.Find("text_unlock").GetComponent<TMP_Text>();
        // Example: Level 3 gives "unlock at vip3".
        unlock_text.text = "unlock at vip" + Level.ToString();
    }

    public void HideMask()
    {
        mask.SetActive(false);
    }

    private void OnClick()
    {
        // Clicks on any benefit other than DailyGift do nothing, even though the button is also
        // disabled for them in UpDisplay.
        if (benefitName != "DailyGift")
            return;
        GContext.container.Resolve<PlayerItemData>().ShowItemTips(id, transform.Find("icon"), -1f);
    }
}
