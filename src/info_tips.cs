/*
 * Tooltip variant that sets width to 500 and shows an item's localized description in the
 * text_info label found under bg.
 */
using cfg;
using GameCore;
using UnityEngine;

public class info_tips : tips_base
{
    public TMPro.TMP_Text text_info;

    protected override void Awake()
    {
        base.Awake();

        text_info = bg.Find("text_info").GetComponent<TMPro.TMP_Text>();
    }

    public void SetData(Item item)
    {
        width = 500;
        text_info.text = LocalizationMgr.GetText(item.Desc_l10n_key);
    }
}
