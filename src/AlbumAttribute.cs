/*
 * Shows one album card for a cfg.Album. Init picks the card and title backgrounds by Quality, sets
 * the icon, and shows only the name text that matches the quality. If Quality is higher than the
 * number of name texts, the last text is used instead.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using asap.core;

/// <summary>
/// 图鉴等级属性
/// </summary>
public class AlbumAttribute : MonoBehaviour
{
    public Image bg_album;//卡背景
    public Image icon;//卡icon
    public Image bg_title;//卡title背景
    public TMP_Text[] text_names;//卡名称
    public Image bar;//进度条
    public TMP_Text text_progress;//进度文字

    /// <summary>
    /// Both arrays are indexed by Quality - 1 and hold five entries. Qualities 4 and 5 share the
    /// yellow art.
    /// </summary>
    public static string[] AlbumBg = new string[]
        {
            "bg_album_album_white",
            "bg_album_album_blue",
            "bg_album_album_purple",
            "bg_album_album_yellow",
            "bg_album_album_yellow"
        };
    public static string[] sp_album_card_title = new string[]
    {
            "sp_album_card_title_white",
            "sp_album_card_title_blue",
            "sp_album_card_title_purple",
            "sp_album_card_title_yellow",
            "sp_album_card_title_yellow"
        };

    public cfg.Album data;

    public void Init(cfg.Album _data)
    {
        this.data = _data;
        // Quality starts at 1; AlbumBg and title backgrounds both cover qualities 1 to 5.
        GContext.container.Resolve<IUIService>().SetImageSprite(bg_album, AlbumBg[data.Quality - 1], BasePanel.PanelName);
        GContext.container.Resolve<IUIService>().SetImageSprite(icon, data.Image, BasePanel.PanelName);
        GContext.container.Resolve<IUIService>().SetImageSprite(bg_title, sp_album_card_title[data.Quality - 1], BasePanel.PanelName);
        // Only text_names[Quality - 1] is shown and given the localized title. For example,
        // Quality 2 shows text_names[1] only.
        for (int i = 0; i < text_names.Length; i++)
        {
            text_names[i].gameObject.SetActive(i == data.Quality - 1);
            if (data.Quality - 1 == i)
            {
                text_names[i].text = GameCore.LocalizationMgr.GetText(data.Title_l10n_key);
            }
        }
        // When Quality is past the end of text_names, the loop showed no text, so the last one
        // takes the title. For example, with 4 texts and Quality 5, text_names[3] is used.
        if (data.Quality > text_names.Length)
        {
            text_names[text_names.Length - 1].text = GameCore.LocalizationMgr.GetText(data.Title_l10n_key);
            text_names[text_names.Length - 1].gameObject.SetActive(true);
        }
    }
}
