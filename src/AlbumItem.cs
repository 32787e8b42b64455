/*
 * One album card in the album list. It shows a progress bar with owned/total text, a done marker
 * once every picture is collected, and a red point when any picture in the album is new. Awake
 * caches the components that SetData uses. A click hands the card back to the callback passed to
 * SetData.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using DG.Tweening.Plugins;
using DG.Tweening;
using UnityEngine.Rendering.Universal;
using System;
using asap.core;
using cfg;
using GameCore;

public class AlbumItem : MonoBehaviour
{
    /// <summary>
    /// 按钮
    /// </summary>
    public Button btn_click;
    private Action<AlbumItem> action;
    public int index;
    public AlbumAttribute albumAttribute;
    public GameObject done;
    public UIRedPoint red;
    void Awake()
    {
        albumAttribute = transform.GetComponent<AlbumAttribute>();
        btn_click = transform.GetComponent<Button>();
        done = albumAttribute.bar.transform.Find("done").gameObject;
        red = transform.Find("redpoint").GetComponent<UIRedPoint>();
    }
    void Start()
    {
        btn_click.onClick.AddListener(OnClick);
        // Every card's Start clears the "Home.Album.ID" red point through AlbumData when the album
        // list is first shown.
        GContext.Resolve<AlbumData>().SetAlubmRed("Home.Album.ID", false);

    }

    public void SetData(int _index, Album _data, Action<AlbumItem> _action)
    {
        // The key "Album"+index is also the one set below, so one new picture is enough to light
        // it; the loop breaks at the first one.
        red.SetKey("Album" + _index);
        index = _index;
        action = _action;
        albumAttribute.Init(_data);
        int progressCount = GContext.Resolve<AlbumData>().GetAlbumProgress(albumAttribute.data.PictureList);

        for (int i = 0; i < albumAttribute.data.PictureList.Count; i++)
        {

            if (GContext.Resolve<AlbumData>().IsNewPicture(albumAttribute.data.PictureList[i]))
            {
                RedPointManager.Instance.SetRedPointState("Album" + index, true);
                break;
            }
        }

        // A complete album shows a full bar with empty text. Otherwise the bar is the ratio, e.g.
        // 3 of 8 pictures gives a fill of 0.375 and the text "3/8".
        if (progressCount >= albumAttribute.data.PictureList.Count)
        {
            albumAttribute.bar.fillAmount = 1;
            albumAttribute.text_progress.text = "";
            done.SetActive(true);
        }
        else
        {
            done.SetActive(false);
            albumAttribute.bar.fillAmount = progressCount / (float)albumAttribute.data.PictureList.Count;
            albumAttribute.text_progress.text = $"{GContext.Resolve<AlbumData>().GetAlbumProgress(albumAttribute.data.PictureList)}/{albumAttribute.data.PictureList.Count}";
        }
    }
    public void OnClick()
    {
        action?.Invoke(this);
    }
}
