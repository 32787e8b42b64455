/*
 * Wraps one card in the album grids. SetData passes the Picture to the PictureAttribute child,
 * then shows the owned state from the player's album progress, and a click is forwarded to a
 * callback with this item. Progress is the owned count, so zero means locked and values above one
 * mean duplicates.
 */
using cfg;
using DG.Tweening;
using GameCore;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;
using asap.core;

public class PictureItem : MonoBehaviour
{
    public Button btn_click;
    public GameObject mask_empty;
    Action<PictureItem> action;
    public PictureAttribute pictureAttribute;
    public GameObject effect_kapai_loop;
    public GameObject effect_tuowei;

    void Awake()
    {
        pictureAttribute = transform.Find("Item").GetComponent<PictureAttribute>();
        mask_empty = transform.Find("Item/mask_empty").gameObject;
        btn_click = transform.Find("Item").GetComponent<Button>();
        effect_kapai_loop = transform.Find("effect_kapai_loop").gameObject;
        effect_tuowei = transform.Find("effect_tuowei").gameObject;
    }
    // Start is called before the first frame update
    void Start()
    {
        btn_click.onClick.AddListener(OnClick);
    }
    

    public void SetData(Picture _data, Action<PictureItem> _action, bool isChat = false)
    {
        //根据该图片是否可被赠送显示相应的标识图标。
        effect_kapai_loop.SetActive(!_data.IsTradable);
        effect_tuowei.SetActive(!_data.IsTradable);

        action = _action;
        this.pictureAttribute.Init(_data);
        int progress = GContext.container.Resolve<AlbumData>().GetPictureProgress(pictureAttribute.data.ID);
        // Cards that are not owned show the empty mask and hide the art.
        mask_empty.SetActive(progress <= 0);
        pictureAttribute.img_card.gameObject.SetActive(progress > 0);
        // In chat mode the duplicate counter and the new tag are left untouched.
        if (isChat)
        {
            return;
        }
        pictureAttribute.text_num.transform.parent.gameObject.SetActive(progress > 1);
        if (progress > 1)
        {
            // The counter shows copies beyond the first, so progress 3 reads +2.
            pictureAttribute.text_num.text = $"+{progress - 1}";
        }
        bool newState = GContext.container.Resolve<AlbumData>().IsNewPicture(pictureAttribute.data.ID);
        pictureAttribute.SetNewState(newState);
        // The new flag is removed from album data as soon as it is read, so the tag appears on one
        // fill only.
        if (newState)
        {
            GContext.container.Resolve<AlbumData>().RemoveNewPicture(pictureAttribute.data.ID);
        }

    }

    public void OnClick()
    {
        action?.Invoke(this);

    }


}
