/*
 * Lets the player choose duplicate pictures to spend on one of three album exchanges. Each extra
 * copy of a picture becomes a separate selectable entry with its own running index, grouped three
 * per row for the PanelScroll list, and selectPicture maps each entry index to a picture ID.
 * OpenExchangePopupPanel must set selectIndex before any other method reads exhangeList with it.
 * Confirming with exactly the required count removes the copies, grants the reward item and starts
 * the exchange cooldown.
 */
using cfg;
using GameCore;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using asap.core;
using game;
using Spine;

public class SelectPicturePopupPanel : MonoBehaviour
{
	public Button btn_close_sub;
	public Button btn_close_sub1;
	public TMP_Text text_title;
	PanelScroll scrollRect;
	/// <summary>
	/// Holds the theme's first three exchange configs, indexed by selectIndex.
	/// </summary>
	List<AlbumExchange> exhangeList = new List<AlbumExchange>();
	float itemHigh;
	List<ExchangePictureItemData> exchangePictureItemDatas = new List<ExchangePictureItemData>();
	List<ExchangePictureItemGroupData> exchangePictureItemGroupDatas = new List<ExchangePictureItemGroupData>();
	Dictionary<int,int> selectPicture = new Dictionary<int,int>();
	public GameObject pictureItem;
	public Toggle toggle_all;
	public TMP_Text text_check;
	public Button btn_exchange;
	public AlbumExchangePopupPanel albumExchangePopupPanel;
	int selectIndex = -1;
	List<Picture> pictureList;
	/// <summary>
	/// Cooldown value given to both the album data and the exchange panel's timer after a
	/// successful exchange.
	/// </summary>
	float _CD = 3600;
	private void Awake()
	{
		btn_close_sub = transform.Find("mask").GetComponent<Button>(); ;
		btn_close_sub1 = transform.Find("btn_close").GetComponent<Button>();
		text_title = transform.Find("root/text_title").GetComponent<TMP_Text>();
		scrollRect = transform.Find("root/panel_card/ScrollView").GetComponent<PanelScroll>();
		pictureItem = transform.Find("root/panel_card/ScrollView/Viewport/Content/Item").gameObject;

		toggle_all = transform.Find("root/autoselect/checkpoint").GetComponent<Toggle>();
		text_check = transform.Find("root/autoselect/text_check").GetComponent<TMP_Text>();
		btn_exchange = transform.Find("root/btn_sure/btn_green").GetComponent<Button>();

		pictureItem.SetActive(false);

		List<int> exchangeList = GContext.container.Resolve<AlbumData>().theme.ExchangeList;

		// The theme must list at least three exchange IDs.
		for (int i = 0; i < 3; i++)
		{
			AlbumExchange albumExchange = GContext.container.Resolve<Tables>().GetAlbumExchange(exchangeList[i]);
			this.exhangeList.Add(albumExchange);
		}
		// The template's height is used as the row height for the scroll list.
		itemHigh = pictureItem.GetComponent<RectTransform>().sizeDelta.y;
	}

	void Start()
	{
		btn_close_sub.onClick.AddListener(()=> {
			this.gameObject.SetActive(false);
		});
		btn_close_sub1.onClick.AddListener(() => {
			this.gameObject.SetActive(false);
		});
		toggle_all.onValueChanged.AddListener(OnToggleChange);
		btn_exchange.onClick.AddListener(OnClickExchange);
	}
	public void OpenExchangePopupPanel(int index)
	{
		gameObject.SetActive(true);
		this.selectIndex = index;
		SetExchangeItem();
		text_check.text = LocalizationMgr.GetFormatTextValue("UI_SelectPicturePopupPanel_2", new object[] { exhangeList[selectIndex].PictureRequired });
	}
	void OnToggleChange(bool isOn)
	{
		selectPicture.Clear();
		for (int i = 0,max = this.exchangePictureItemDatas.Count;i < max; i++)
		{
			// Turning the toggle on selects the first PictureRequired entries in list order, and
			// turning it off clears every selection.
			if (i < exhangeList[selectIndex].PictureRequired & isOn)
			{
				selectPicture[i] = this.exchangePictureItemDatas[i].data.ID;
			}
			this.exchangePictureItemDatas[i].isSelect = i < exhangeList[selectIndex].PictureRequired  & isOn;

		}
		SetTitle();
		this.scrollRect.Refresh();
	}
	void SetTitle()
	{
		text_title.text = $"{LocalizationMgr.GetText("UI_SelectPicturePopupPanel_1")}({selectPicture.Count }/{exhangeList[selectIndex].PictureRequired })";
	}
	void SetExchangeItem()
    {
		selectPicture.Clear();
		pictureList = new List<Picture>();
		exchangePictureItemDatas.Clear();
		exchangePictureItemGroupDatas.Clear();
		ShowList();
	}
	void ShowList()
	{
		//指定按照三行生成背包道具
		pictureList = GContext.container.Resolve<AlbumData>().GetPictureRepeatList();

		// Sorting by ascending quality puts lower-quality duplicates first, so those are the ones
		// preselected.
		pictureList.Sort((a, b) =>
		{
			return a.Quality.CompareTo(b.Quality);
		});

		int index = 0;
		for (int i = 0; i < pictureList.Count; i++)
		{
			int progress = GContext.container.Resolve<AlbumData>().GetPictureProgress(pictureList[i].ID);
            // Progress counts owned copies, and p starts at 1 to leave one copy kept, so progress
            // 3 yields two entries.
            for (int p = 1; p < progress; p++)
            {
				exchangePictureItemDatas.Add(new ExchangePictureItemData(index, pictureList[i]));
				if (index < exhangeList[selectIndex].PictureRequired)
				{
					exchangePictureItemDatas[index].isSelect = true;
					selectPicture[index] = pictureList[i].ID;
				}
				index++;
			}
		}
		// Entries are grouped into rows of three, so seven entries give rows 0 to 2, 3 to 5, and
		// 6.
		for (int i = 0; i < index; i += 3)
		{
			ExchangePictureItemGroupData exchangePictureItemGroupData = new ExchangePictureItemGroupData();
			for (int j = 0; j < 3; j++)
			{
				if (i + j < index)
				{
					exchangePictureItemGroupData.exchangePictureItemDatas.Add(exchangePictureItemDatas[i + j]);
				}
			}
			exchangePictureItemGroupData.action = OnClickPictureItem;
			exchangePictureItemGroupDatas.Add(exchangePictureItemGroupData);
		}
		scrollRect.Init<ExchangePictureItemGroup,ExchangePictureItemGroupData >(itemHigh,pictureItem,null, exchangePictureItemGroupDatas);

		SetTitle();

	}
	/// <summary>
	/// item.index is the running entry index, so it keys both the data list and selectPicture and
	/// keeps two copies of one picture apart.
	/// </summary>
	void OnClickPictureItem(ExchangePictureItem item)
	{

		item.SetSelected(!item.selected.activeSelf);
		if (item.selected.activeSelf)
		{
			exchangePictureItemDatas[item.index].isSelect = true;
			selectPicture[item.index] = item.pictureAttribute.data.ID;
		}
		else
		{
			exchangePictureItemDatas[item.index].isSelect = false;
			selectPicture.Remove(item.index);
		}
		SetTitle();
	}
	void OnClickExchange()
    {
		// Exactly the required count must be selected; fewer or more shows a toast instead.
		if (selectPicture.Count == exhangeList[selectIndex].PictureRequired)
		{
			GContext.container.Resolve<AlbumData>().RemovePictureProgress(selectPicture);
			this.gameObject.SetActive(false);
			GContext.container.Resolve<PlayerItemData>().AddItemCount( exhangeList[selectIndex].ItemID, 1);
			GContext.Publish(new ShowData());
			// The cooldown is stored in album data and mirrored on the exchange panel's timer for
			// the same index.
			GContext.container.Resolve<AlbumData>().SetExchangeCd(selectIndex, _CD);
			albumExchangePopupPanel.SetTimer(selectIndex, _CD);
			// The repeat count is read again after the removal so the exchange panel shows the
			// duplicates that remain.
			int pictureRepeatCount = GContext.container.Resolve<AlbumData>().GetPictureRepeatCount();
			albumExchangePopupPanel.text_repetitive_card.text = LocalizationMgr.GetFormatTextValue("UI_AlbumExchangePopupPanel_101002", new object[] { pictureRepeatCount });

		}
		else
		{
			ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_9"));
		}
	}
}
