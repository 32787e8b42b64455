/*
 * Shows one perk slot made of a background sprite, a level label and a perk icon. A lock overlay
 * appears while the level is zero. SetData stores the ids and level and looks up the icon in the
 * rod enhance perk table. InitPanel can fill the references by child path instead of the
 * inspector.
 */
using cfg;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using asap.core;
using GameCore;

public class Peak : MonoBehaviour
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


    /// <summary>
    /// Level 0 shows the lock overlay and hides the level label, and any positive level does the
    /// reverse. The label text is set in both cases. If the id has no perk table row, the method
    /// returns early and the icon keeps its previous sprite.
    /// </summary>
    public void SetData(int id, int level, int unlockLevel)
    {
        this.id = id;
        this.level = level;
        this.unlockLevel = unlockLevel;
        text_level.gameObject.SetActive(level > 0);
        lockIcon.SetActive(level == 0);
        text_level.text = LocalizationMgr.GetFormatTextValue("UI_PlayerGradePopupPanel_1", level);
        var rodEnhancePerk = GContext.container.Resolve<Tables>().TbRodEnhancePerk.GetOrDefault(id);
        if (rodEnhancePerk == null)
        {
            return;
        }
        GContext.container.Resolve<IUIService>().SetImageSprite(icon, rodEnhancePerk.Icon, BasePanel.PanelName);
    }
}
