/*
 * One card in a scrolling list of rods. Awake binds the child widgets. OnInit fills them from the
 * RodItemData held in data: skin icon, quality background, level, progress bar, new tag, lock
 * mask, duel buff icon and red point. While the list scrolls, OffsetX scales and shifts the card
 * by its distance from the center. It reports the card's index through data.ChangeIndex once the
 * card is within half a width of the center. RodItemData is a plain carrier of these values, and
 * its callback is set by whoever builds the list.
 */
using System;
using cfg;
using DG.Tweening;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

internal class RodItem : PanelItemBase<RodItemData>
{
    private Transform root;
    private Image bg;
    private Image img_icon;
    private Image bar;
    private TMP_Text text_bar;
    private GameObject newGo;
    private GameObject redpoint;
    private Button btn_item;
    private GameObject mask_empty;
    private GameObject icon_limit;
    private Image buff_fishingduel; 
    private TMP_Text text_level_max;
    private GameObject text_grade;
    private bool isLvUp;

    private void Awake()
    {
        // The remaining lookups are relative to this "btn_green" node, and the card's button is
        // that node itself.
        root = transform.Find("p_icon_item/icon_item1/btn_green");

        bg = root.Find("bg").GetComponent<Image>();
        img_icon = root.Find("img_map").GetComponent<Image>();
        bar = root.Find("bg_bar/bar").GetComponent<Image>();
        text_bar = root.Find("bg_bar/text_progress").GetComponent<TMP_Text>();
        newGo = root.Find("new").gameObject;
        redpoint = root.Find("redpoint").gameObject;
        btn_item = root.GetComponent<Button>();
        mask_empty = root.Find("mask_empty").gameObject;
        icon_limit = root.Find("icon_limit").gameObject;
        text_level_max = root.Find("text_level_max").GetComponent<TMP_Text>();
        text_grade = root.Find("text_level_max/text_grade").gameObject;
        buff_fishingduel = root.Find("buff_fishingduel").GetComponent<Image>();
    }

    private void Start()
    {
        btn_item.onClick.AddListener(OnBtnItem);

    }

    public void SetIsNew()
    {
        newGo.SetActive(data.isNew);
    }

    public override void OnInit()
    {
        IUIService iuiService = asap.core.ContainerExtensions.Resolve<IUIService>(asap.core.GContext.container);
        // The card starts at 0.75, the smallest scale OffsetX allows, until the first OffsetX call
        // resizes it.
        transform.localScale = Vector3.one * 0.75f;

        buff_fishingduel.gameObject.SetActive(data.isBuffDuel);
        if (data.isBuffDuel)
        {
           iuiService.SetImageSprite(buff_fishingduel, data.buffIcon, BasePanel.PanelName);
        }

        // OnProgress sets the red point using the isLvUp value left from the last check.
        // SetLevelRod then recomputes isLvUp and sets the red point again, so the final state uses
        // the fresh value.
        SetIsNew();
        OnProgress();
        SetLevel();
        SetLevelRod();

        // Quality counts from 1, so quality 1 picks sp_rod_card[0].
        iuiService.SetImageSprite(bg, Define.sp_rod_card[data.config.Quality - 1], BasePanel.PanelName);
        iuiService.SetImageSprite(img_icon, data.skin.Avatar, BasePanel.PanelName);
    }

    public void OnProgress()
    {
        bar.fillAmount = data.progress;
        text_bar.text = data.progressText;
        redpoint.SetActive(data.isRedPoint || isLvUp);
        mask_empty.SetActive(data.isLock);
    }
    public void SetLevelRod()
    {
        // Only the equipped rod asks PlayerFishData whether it can level up. Every other rod
        // clears isLvUp.
        if (data.isEquiped)
        {
            PlayerFishData playerData = asap.core.ContainerExtensions.Resolve<PlayerFishData>(asap.core.GContext.container);
            isLvUp = playerData.CheckRodUpLevelByID(data.config.ID);
        }
        else
        {
            isLvUp = false;
        }
        redpoint.SetActive(data.isRedPoint || isLvUp);
    }
    public void SetLevel()
    {
        // Locked rods hide the level text, but the text is still updated.
        text_level_max.gameObject.SetActive(!data.isLock);
        text_level_max.text = data.level.ToString();
    }

    public override void OffsetX(float _offsetX, float width)
    {
        // The scale drops by 0.2 for each full width of offset and is clamped to [0.75, 1]. With
        // width 400, offset 200 gives 1 - 0.5 * 0.2 = 0.9, and offset 600 gives 0.7, which is
        // clamped to 0.75.
        transform.localScale = Vector3.one * Mathf.Clamp(1 - Mathf.Abs(_offsetX) / width * 0.2f, 0.75f, 1f);
        float num;
        // The child is shifted only below scale 0.8. At scale 0.75 with width 400, the shift is
        // 0.05 * 400 * 3 = 60.
        if (transform.localScale.x < 0.8f)
        {
            num = (0.8f - transform.localScale.x) * width * 3;
        }
        else
        {
            num = 0;
        }

        // The shift goes against the sign of _offsetX: a positive offset moves the child left, a
        // negative one moves it right. When num is 0 the child sits at its origin.
        transform.GetChild(0).localPosition = _offsetX > 0 ? Vector3.left * num : Vector3.right * num;

        // With width 400, any |offset| under 200 counts as centered. The callback fires on every
        // OffsetX call while the card stays in that band.
        if (Mathf.Abs(_offsetX) < width / 2)
        {
            OnCenter();
        }
    }

    public void OnCenter()
    {
        // Nothing happens when no listener is assigned.
        data.ChangeIndex?.Invoke(data.index);
    }
}

/// <summary>
/// Per-card values for RodItem. progress feeds Image.fillAmount, progressText the bar label, and
/// isLock the empty mask and hidden level. isRedPoint is combined with the equipped rod's level-up
/// check.
/// </summary>
public class RodItemData
{
    public int index;
    public int sort;
    public int level;
    public RodData config;
    public RodSkinData skin;
    public bool isNew;
    public bool isEquiped;
    public bool isLock;
    public bool isRedPoint;
    public string progressText;
    public float progress;
    public bool isMax;
    public bool isBuffDuel;
    public string buffIcon;

    /// <summary>
    /// Receives the card's index when it reaches the center of the list.
    /// </summary>
    public System.Action<int> ChangeIndex;
}
