/*
 * Draws one album card from a Picture row. Quality chooses the background, the title frame, which
 * name label is visible and which star object is shown, and the card image comes from the row's
 * Image name. Show needs both the child references found in Awake and the data set in Init, so the
 * isShow flag lets whichever of the two runs second trigger it.
 */
using cfg;
using DG.Tweening;
using GameCore;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;
using asap.core;
using Spine;

public class PictureAttribute : MonoBehaviour
{
    [HideInInspector]
    public Image img_card;
    Image sp_bg_card;
    Image bg_title;
    public TMP_Text[] text_names;

    [HideInInspector]
    public TMP_Text text_num;
    string[] sp_bg_card_string = new string[5] { "sp_album_card_bg_white", "sp_album_card_bg_blue", "sp_album_card_bg_purple", "sp_album_card_bg_yellow", "sp_album_card_bg_yellow" };
    List<GameObject> starList = new List<GameObject>();
    public Picture data;
    [HideInInspector]
    public GameObject newTag;
    /// <summary>
    /// False until the first of Awake or Init has run; after that, every Init redraws at once.
    /// </summary>
    bool isShow;
    private void Awake()
    {
        InitPanel();
        if (isShow)
        {
            Show();
        }
        isShow = true;
    }
    void InitPanel()
    {
        img_card = transform.Find("img_card").GetComponent<Image>();
        sp_bg_card = transform.Find("sp_bg_card").GetComponent<Image>();
        bg_title = transform.Find("bg_title").GetComponent<Image>();
        // The new tag is optional, and cards without a "new" child keep newTag null and skip it.
        newTag = transform.Find("new")?.gameObject;
        text_num = transform.Find("extra_card/text_extra_card").GetComponent<TMP_Text>();
        Transform star = transform.Find("star");
        for (int i = 0, max = star.childCount; i < max; i++)
        {
            starList.Add(star.GetChild(i).gameObject);
        }
    }
    public void Init(Picture _data)
    {
        data = _data;
        if (isShow)
        {
            Show();
        }
        isShow = true;
    }
    bool newState;
    /// <summary>
    /// The state is kept so that Show can apply it again on a later redraw.
    /// </summary>
    public void SetNewState(bool newState)
    {
        this.newState = newState;
        if (newTag != null)
            newTag.SetActive(newState);
    }
    void Show()
    {
        if (newTag != null)
            newTag.SetActive(newState);
        // Quality starts at 1 and is used as an array index, so Quality 1 picks the first
        // background and title entries.
        GContext.container.Resolve<IUIService>().SetImageSprite(sp_bg_card, sp_bg_card_string[data.Quality-1],BasePanel.PanelName);
        GContext.container.Resolve<IUIService>().SetImageSprite(bg_title, AlbumAttribute.sp_album_card_title[data.Quality - 1],BasePanel.PanelName);
        GContext.container.Resolve<IUIService>().SetImageSprite(img_card, data.Image,BasePanel.PanelName);

        for (int i = 0; i < text_names.Length; i++)
        {
            text_names[i].gameObject.SetActive(i == data.Quality - 1);
            if (data.Quality - 1 == i)
            {
                text_names[i].text = LocalizationMgr.GetText(data.Title_l10n_key);
            }
        }
        // A quality above the label count falls back to the last label, for example Quality 5 with
        // four labels shows the fourth.
        if (data.Quality > text_names.Length)
        {
            text_names[^1].text = LocalizationMgr.GetText(data.Title_l10n_key);
            text_names[^1].gameObject.SetActive(true);
        }
        for (int i = 0; i < starList.Count; i++)
        {
            starList[i].SetActive(i == data.Quality - 1);
        }
        // Likewise, a quality above the star count shows the last star object.
        if (data.Quality > starList.Count)
        {
            starList[^1].gameObject.SetActive(true);//multiple stars
        }
    }
}
