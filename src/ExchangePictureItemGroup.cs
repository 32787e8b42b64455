/*
 * A list row of up to three exchange picture tiles. Awake adds an ExchangePictureItem to each of
 * the children album_photo0 to album_photo2. OnInit shows one tile per data entry, ignores entries
 * past the third, hides unused tiles, and gives every tile the group's shared click callback.
 */
using System;
using System.Collections.Generic;
using cfg;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using UnityEngine.U2D;
using asap.core;
using UnityEngine.Rendering.Universal;

public class ExchangePictureItemGroup : PanelItemBase<ExchangePictureItemGroupData>
{
    private List<ExchangePictureItem> pictureItems = new List<ExchangePictureItem>();

    private void Awake()
    {
        for (int i = 0; i < 3; i++)
        {
            var item = transform.Find($"album_photo{i}").gameObject;
            pictureItems.Add(item.AddComponent<ExchangePictureItem>());
        }
    }
    public override void OnInit()
    {
        int count = data.exchangePictureItemDatas.Count;
        for (int i = 0; i < 3; i++)
        {
            if (i < count)
            {
                pictureItems[i].gameObject.SetActive(true);
                pictureItems[i].SetData(data.exchangePictureItemDatas[i], data.action);
            }
            else
            {
                pictureItems[i].gameObject.SetActive(false);
            }
        }
    }
}

/// <summary>
/// One row's tile data, of which at most the first three are shown, plus the callback that every
/// tile in the row receives.
/// </summary>
public class ExchangePictureItemGroupData
{
    public List<ExchangePictureItemData> exchangePictureItemDatas = new();
    public Action<ExchangePictureItem> action;
}
