/*
 * One perk slot. SetData stores the id, level and unlock level, which ReviewNewRod later reads to
 * build its tip. It shows either the level text or the lock overlay, then loads the perk icon from
 * TbRodEnhancePerk. SetBg swaps the slot background sprite.
 */
using asap.core;
using cfg;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Perk : MonoBehaviour
{
    public Image bg;
    public Image icon;
    public GameObject lockIcon;
    public TMP_Text text_level;
    public TMP_Text text_lock;
    public int id;
    public int level;
    public int unlockLevel;

    private void InitPanel()
    {
        bg = transform.Find("bg").GetComponent<Image>();
        icon = transform.Find("bg/icon").GetComponent<Image>();
        text_level = transform.Find("bg/text_level").GetComponent<TMP_Text>();
        text_lock = transform.Find("empty/text_lock").GetComponent<TMP_Text>();
        lockIcon = transform.Find("empty").gameObject;
    }

    public void SetBg(string bgName)
    {
        GContext.container.Resolve<IUIService>().SetImageSprite(bg, bgName, BasePanel.PanelName);
    }

    public void SetData(int id, int level, int unlockLevel)
    {
        this.id = id;
        this.level = level;
        this.unlockLevel = unlockLevel;
        // Level 0 means locked: the level text is hidden and the lock overlay is shown. Any
        // positive level shows the text and hides the overlay.
        text_level.gameObject.SetActive(level > 0);
        lockIcon.SetActive(level == 0);
        text_level.text = LocalizationMgr.GetFormatTextValue("UI_PlayerGradePopupPanel_1", level);
        var perkConfig = GContext.container.Resolve<Tables>().TbRodEnhancePerk.GetOrDefault(id);
        // An unknown id returns after the fields and lock state are set, so the icon keeps
        // whatever sprite it had before.
        if (perkConfig == null)
        {
            return;
        }
        GContext.container.Resolve<IUIService>().SetImageSprite(icon, perkConfig.Icon, BasePanel.PanelName);
    }
}
