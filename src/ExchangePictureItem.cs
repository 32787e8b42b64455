/*
 * A selectable picture tile in the exchange picker. Awake and SetData may run in either order: the
 * first one only sets isShow, and the second calls Show. The picture is therefore drawn only once
 * the components are cached and itemData is set. Clicking passes the tile to the callback.
 */
using System;
using cfg;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.U2D;

public class ExchangePictureItem : MonoBehaviour
{
    public GameObject selected;
    public Button btn_click;
    public Action<ExchangePictureItem> action;
    public PictureAttribute pictureAttribute;
    public int index;
    private bool isShow;
    public ExchangePictureItemData itemData;
    public void Awake()
    {
        pictureAttribute = transform.Find("Item").GetComponent<PictureAttribute>();
        btn_click = transform.Find("Item").GetComponent<Button>();
        selected = transform.Find("Item/selected").gameObject;
        if (isShow)
        {
            Show();
        }
        isShow = true;
    }
    void Start()
    {
        btn_click.onClick.AddListener(OnClick);
    }
    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="_data"></param>
    public void SetData(ExchangePictureItemData _data, Action<ExchangePictureItem> _action)
    {
        itemData = _data;
        index = _data.index;
        action = _action;
        if (isShow)
        {
            Show();
        }
        isShow = true;
    }

    private void Show()
    {
        pictureAttribute.Init(itemData.data);
        SetSelected(itemData.isSelect);
    }
    /// <summary>
    /// Only toggles the marker; itemData.isSelect is left for the caller to update.
    /// </summary>
    public void SetSelected(bool isSelect)
    {
        selected.SetActive(isSelect);
    }
    public void OnClick()
    {
        action?.Invoke(this);
    }
}
