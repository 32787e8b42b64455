/*
 * Shows one album at a time from albumList as a card grid, with reward slots and a collection
 * progress label, and lets the user page between albums with the arrow buttons or a horizontal
 * swipe. SetData is the entry point: it records the page, fills pictureList from the picture table
 * and dropPackageList from the album's collection drop, then SetItem builds the cards and
 * SetReward fills the rewards, both reading that shared state. Cards are pooled PictureItem clones
 * of a hidden template, and clicking one opens a review popup for that picture.
 */
using cfg;
using DG.Tweening;
using GameCore;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;
using System.Collections.Generic;
using asap.core;
using game;

/// <summary>
/// 图鉴页面已拥有图片详情展示
/// </summary>
public class FishingAlbumPopupPanel : MonoBehaviour
{
	public Button btn_close;
	public Button btn_mask;
	public AlbumAttribute albumAttribute;
	public TMP_Text text_progress;
	public RewardItem[] rewards;
	/// <summary>
	/// 图片实例
	/// </summary>
	public GameObject pictureItem;
	public Transform content;
	public ScrollRect scrollRect;
	/// <summary>
	/// Config rows for the current album's pictures, rebuilt on each SetData and read by SetItem
	/// and SetReward.
	/// </summary>
	List<Picture> pictureList = new List<Picture>();
	/// <summary>
	/// Pool of card instances that only grows; surplus entries are hidden rather than destroyed.
	/// </summary>
	List<PictureItem> pictureItems = new List<PictureItem>();
	List<ItemData> dropPackageList;



	public TMP_Text text_page;
	public Button btn_left;
	public Button btn_right;
	public GameObject btn_left_icon;
	public GameObject btn_left_icon_gray;
	public GameObject btn_right_icon;
	public GameObject btn_right_icon_gray;
	public List<Album> albumList = new List<Album>();

	/// <summary>
	/// Zero-based position in albumList of the album shown; it bounds paging in OnLeftClick and
	/// OnRightClick.
	/// </summary>
	int currentAlbumIndex;
	public static string[] AlbumBg = new string[4] { "bg_album_album_white", "bg_album_album_blue", "bg_album_album_purple", "bg_album_album_yellow"  };
	void Awake()
	{

		// References are found by hierarchy path, so renaming or moving these children breaks the
		// panel in Awake; the paging arrows sit under btn_close.
		btn_close = transform.Find("btn_close").GetComponent<Button>();
		btn_mask = transform.Find("mask").GetComponent<Button>();
		albumAttribute = transform.Find("root/album").GetComponent<AlbumAttribute>();
		
		text_progress = transform.Find("root/reward_panel/text_reward").GetComponent<TMP_Text>();

		// Exactly three reward slots; SetReward fills them from the drop package and hides the
		// rest.
		rewards = new RewardItem[3];
		rewards[0] = transform.Find("root/reward_panel/reward1").GetComponent<RewardItem>();
		rewards[1] = transform.Find("root/reward_panel/reward2").GetComponent<RewardItem>();
		rewards[2] = transform.Find("root/reward_panel/reward3").GetComponent<RewardItem>();

		pictureItem = transform.Find("root/panel_card/ScrollView/Viewport/Content/album_photo").gameObject;
		content = transform.Find("root/panel_card/ScrollView/Viewport/Content").GetComponent<Transform>();
		scrollRect = transform.Find("root/panel_card/ScrollView").GetComponent<ScrollRect>();

		text_page = transform.Find("root/text_page").GetComponent<TMP_Text>();
		btn_left = transform.Find("btn_close/btn_arrow_left").GetComponent<Button>();
		btn_right = transform.Find("btn_close/btn_arrow_right").GetComponent<Button>();

		btn_left_icon = transform.Find("btn_close/btn_arrow_left/icon").gameObject;
		btn_left_icon_gray = transform.Find("btn_close/btn_arrow_left/icon_gray").gameObject;
		btn_right_icon = transform.Find("btn_close/btn_arrow_right/icon").gameObject;
		btn_right_icon_gray = transform.Find("btn_close/btn_arrow_right/icon_gray").gameObject;
	}

	// Start is called before the first frame update
	void Start()
	{
		// The template stays hidden inside Content, and only the clones made in SetItem are shown.
		pictureItem.SetActive(false);
		btn_close.onClick.AddListener(OnClickClose);
		btn_mask.onClick.AddListener(OnClickClose);
		btn_left.onClick.AddListener(OnLeftClick);
		btn_right.onClick.AddListener(OnRightClick);
	}
    private void OnEnable()
    {
        GContext.Publish(new OnEventTriggerGuide(GetType().Name));
    }
    private void OnDisable()
    {
        GContext.Publish(new OnEventTriggerGuide(GetType().Name));
    }
    /// <summary>
    /// Swipes are detected from raw mouse press and release anywhere on screen, not from the
    /// ScrollRect's drag events.
    /// </summary>
    private void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			OnBeginDrag();
		}
		if (Input.GetMouseButtonUp(0))
		{
			OnEndDrag();
		}
	}
	float beginDragPosX;
	private void OnBeginDrag()
	{
		beginDragPosX = Input.mousePosition.x;
	}
	private void OnEndDrag()
	{
		// A swipe must cover more than a quarter of the screen width, using integer division, so
		// at 1080 pixels wide it must exceed 270 pixels. Moving right goes to the previous album
		// and moving left goes to the next.
		if (Mathf.Abs(Input.mousePosition.x - beginDragPosX) > Screen.width / 4)
		{
			if (Input.mousePosition.x > beginDragPosX)
			{
				OnLeftClick();
			}
			else
			{
				OnRightClick();
			}
		}
	}
	private void OnClickClose()
	{
		UIManager.Instance.HideUI(UITypes.FishingAlbumPopupPanel);
	}

	public void OnLeftClick()
	{
		if (currentAlbumIndex > 0)
		{
			SetData(currentAlbumIndex - 1);
		}
	}
	public void OnRightClick()
	{
		if (currentAlbumIndex < albumList.Count - 1)
		{
			SetData(currentAlbumIndex + 1);
		}

	}
	/// <summary>
	/// index must lie within albumList, and nothing here clamps it. For index 0 of three albums,
	/// the left arrow shows its gray icon, the right arrow shows its normal icon and the page reads
	/// 1/3.
	/// </summary>
	public void SetData(int index)
	{
		this.currentAlbumIndex = index;
		btn_left_icon.SetActive(index > 0);
		btn_left_icon_gray.SetActive(index <= 0);
		btn_right_icon.SetActive(index < albumList.Count - 1);
		btn_right_icon_gray.SetActive(index >= albumList.Count - 1);
		text_page.text = $"{index + 1}/{albumList.Count}";
		Album album = albumList[index];
		albumAttribute.Init(album);
		pictureList.Clear();
		foreach (var item in album.PictureList)
		{
			// Each album entry is a picture ID, looked up in the picture table.
			pictureList.Add(GContext.container.Resolve<Tables>().TbPicture[item]);
		}
		dropPackageList = GContext.container.Resolve<PlayerItemData>().GetItemDataByDropId(album.CollectionReward);
		// The panel is activated before the cards are built so that Awake runs on the clones when
		// PictureItem is added, and SetData on those clones relies on it.
		gameObject.SetActive(true);
		SetItem();
		SetReward();

	}
	void SetItem()
	{

		// Every pooled card is hidden first, and the loop below reactivates only as many as the
		// album has pictures, so moving from a 9-picture album to a 6-picture one leaves three
		// hidden.
		int pictureItemsCount = this.pictureItems.Count;
		for (int i = 0; i < pictureItemsCount; i++)
		{
			this.pictureItems[i].gameObject.SetActive(false);
		}

		for (int i = 0; i < pictureList.Count; i++)
		{

			if (pictureItemsCount <= i)
			{
				GameObject pictureItem = GameObject.Instantiate(this.pictureItem, content);
				pictureItem.SetActive(true);
				pictureItem.name = $"{i}";
				// AddComponent runs PictureItem's Awake at once on the active clone, so its child
				// references exist before SetData is called.
				pictureItem.AddComponent<PictureItem>().SetData(pictureList[i], OnClickPictureItem);
				this.pictureItems.Add(pictureItem.GetComponent<PictureItem>());
			}
			else
			{
				this.pictureItems[i].gameObject.SetActive(true);
				this.pictureItems[i].SetData(pictureList[i], OnClickPictureItem);
			}
		}

		// Viewing the album clears its red-dot key, which is built from the page index, for
		// example Album2 for the third album.
		RedPointManager.Instance.SetRedPointState("Album" + this.currentAlbumIndex.ToString(), false, 0);
	}
	void SetReward()
	{
		for (int i = 0; i < rewards.Length; i++)
		{
			if (dropPackageList.Count > i)
			{
				rewards[i].SetData(dropPackageList[i]);
			}
			else
			{
				rewards[i].gameObject.SetActive(false);
			}
		}
		var progressCount = pictureList.Count;
		int received = 0;
		// A picture counts as collected when its progress is above zero, so duplicates add no
		// extra progress: 5 pictures with 3 owned passes 3 and 5 as the format arguments.
		for (int i = 0; i < progressCount; i++)
		{
			if (GContext.container.Resolve<AlbumData>().GetPictureProgress(pictureList[i].ID) > 0)
			{
				received++;
			}
		}
		// When every picture is owned, all three slots are marked received; an album with no
		// pictures also takes this branch, since 0 >= 0.
		if (received >= progressCount)
		{
			for (int i = 0; i < rewards.Length; i++)
			{
				rewards[i].SetReceived(true);
			}
		}
		text_progress.text = received >= progressCount ? LocalizationMgr.GetFormatTextValue("UI_FishingAlbumPanel_101003", new object[] { progressCount,progressCount }) : LocalizationMgr.GetFormatTextValue("UI_FishingAlbumPanel_101003", new object[] { received, progressCount });

	}
    /// <summary>
    /// Keeps the review popup from opening more than once while ShowUI is still being awaited.
    /// </summary>
    bool isClick = false;
    private async void OnClickPictureItem(PictureItem item)
    {
		if(isClick)
		{
			return;
		}
		else
		{
			isClick = true;
		}
        var obj=await UIManager.Instance.ShowUI(UITypes.AlbumPictureReviewPopupPanel);
        var panel = obj.GetComponent<AlbumPictureReviewPopupPanel>();
        // The review popup receives the clicked card's Picture row through its attribute
        // component.
        panel.SetData(item.pictureAttribute.data);
		isClick = false;
    }

    /// <summary>
    /// The review popup is destroyed when this panel is destroyed.
    /// </summary>
    private void OnDestroy()
    {
        UIManager.Instance.DestroyUI(UITypes.AlbumPictureReviewPopupPanel);
    }
}
