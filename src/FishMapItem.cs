/*
 * Item view for one map in a horizontal carousel, filled from a FishMapItemData. OnInit applies
 * the data once. OffsetX receives the item's distance from the carousel centre: it shrinks the
 * item and slides its contents toward the centre. When the item is near the centre, OffsetX
 * reports it as the centred map through the data's ChangeMapName callback.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using asap.core;
using GameCore;
using DG.Tweening;

public partial class FishMapItem : PanelItemBase<FishMapItemData>
{
    private Transform root;
    private Image img_map;
    private GameObject mask;
    private Image bar;
    private TMP_Text text_bar;
    private GameObject newGo;
    private GameObject redpoint;
    private Button btn_item;
    //锁住
    private GameObject mask_empty;
    private TMP_Text text_require;
    //挑战赛
    private GameObject event_challange;
    private TMP_Text c_text_title;
    private TMP_Text c_text_title2;

    private void Awake()
    {
        root = transform.Find("p_icon_item/icon_item1/btn_green");
        img_map = root.Find("mask_map/img_map").GetComponent<Image>();
        bar = root.Find("mask_empty/bg_bar/bar").GetComponent<Image>();
        text_bar = root.Find("mask_empty/bg_bar/text_progress").GetComponent<TMP_Text>();
        newGo = root.Find("new").gameObject;
        redpoint = root.Find("redpoint").gameObject;
        btn_item = root.GetComponent<Button>();
        //锁住
        mask_empty = root.Find("mask_empty").gameObject;
        text_require = root.Find("mask_empty/text_require").GetComponent<TMP_Text>();
        //挑战赛
        event_challange = root.Find("event_challange").gameObject;
        c_text_title = event_challange.transform.Find("text_title").GetComponent<TMP_Text>();
        c_text_title2 = event_challange.transform.Find("text_title/text_title2").GetComponent<TMP_Text>();
    }

    private void Start()
    {
        btn_item.onClick.AddListener(OnBtnItem);
    }

    public override void OffsetX(float _offsetX, float width)
    {
        // Scale drops by 0.2 per item width of distance, clamped to 0.75..1.
        transform.localScale = Vector3.one * Mathf.Clamp((1f - Mathf.Abs(_offsetX) / width * 0.2f), 0.75f, 1f);
        float _ratio;
        if (transform.localScale.x < 0.8f)
        {
            // Below 0.8 the child is pulled back toward the centre. E.g. width 400 and offset 600:
            // scale 1 - 0.3 = 0.7, clamped to 0.75, so ratio = (0.8 - 0.75) * 400 * 3 = 60 and the
            // child moves 60 left.
            _ratio = (0.8f - transform.localScale.x) * width * 3f;
        }
        else
        {
            _ratio = 0f;
        }
        transform.GetChild(0).localPosition = _offsetX > 0f ? Vector3.left * _ratio : Vector3.right * _ratio;

        // Fires on every call while within half a width of the centre, not only when the item
        // first arrives there.
        if(Mathf.Abs(_offsetX) < width / 2f)
        {
            OnCenter();
        }
    }

    public void OnCenter()
    {
        data.ChangeMapName(data.index, data.name);
    }

    public void SetRed()
    {
        redpoint.SetActive(data.isRedPoint);
    }

    public override void OnInit()
    {
        // Starts at the smallest scale until the first OffsetX call.
        transform.localScale = Vector3.one * 0.75f;
        SetRed();
        //挑战赛
        if (data.challengeIsOpen)
        {
            event_challange.SetActive(true);
            // Both title texts get the same name.
            c_text_title.text = c_text_title2.text = data.challengeName;
        }
        else
        {
            event_challange.SetActive(false);
        }
        SetIsNew();
        bar.fillAmount = data.progress;
        text_bar.text = data.progressText;
        // The progress bar and its text sit under this mask, so progress shows only while the map
        // is locked.
        mask_empty.SetActive(!data.unLock);
        text_require.text = data.levelRequired.ToString();
        GContext.container.Resolve<IUIService>().SetImageSprite(img_map, data.icon, "");

    }

    public void SetIsNew()
    {
        newGo.SetActive(data.isNew);
    }
}
