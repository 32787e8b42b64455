/*
 * Detail view for a fish card that steps through dataList, showing the card, the level change an
 * upgrade would give, and the attribute rows. The index changes through the arrow buttons or a
 * wide horizontal swipe and wraps at both ends. Every change goes through SetData, which refreshes
 * this panel and then the card. Upgrading writes the new level to player data before refreshing,
 * so both views read the raised level, and it replays the level-up effects.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;
using TMPro;
using asap.core;
using cfg;
using GameCore;

public class MapCardInfo : MonoBehaviour
{
    public Button btn_close;
    public FishCardUI fish_card;
    public MapFishAttribute mapFishAttribute;
    public TMP_Text text_level_max;  //已满级
    public Button btn_upgrade;
    public Button btn_upgrade_gray;
    public GameObject max_level;   //满级提示
    public GameObject arrow;   //箭头
    public TMP_Text text_level_num_before;
    public TMP_Text text_level_num_after;
    public Button btn_arrow_left;
    public Button btn_arrow_right;

    /// <summary>
    /// Read by SetData on enable, so it should point into dataList before the panel is activated.
    /// </summary>
    public int currentIndex;
    public FishData data;
    public List<FishData> dataList;

    public List<GameObject> levelup;

    private void Start()
    {
        btn_upgrade.onClick.AddListener(OnClickUp);
        btn_arrow_left.onClick.AddListener(OnLeftClick);
        btn_arrow_right.onClick.AddListener(OnRightClick);
    }

    private float beginDragPosX;
    private void OnEnable()
    {
        // Hides level-up effects left over from a previous visit.
        for (int i = 0; i < levelup.Count; i++)
        {
            levelup[i].gameObject.SetActive(false);
        }
        SetData();
    }

    void Update()
    {
        // Polled every frame over the whole screen, so taps on buttons also start and end a drag.
        if (Input.GetMouseButtonDown(0))
        {
            OnBeginDrag();
        }
        if (Input.GetMouseButtonUp(0))
        {
            OnEndDrag();
        }
    }

    void OnBeginDrag()
    {
        //记录点击位置
        beginDragPosX = Input.mousePosition.x;
    }

    void OnEndDrag()
    {
        // The threshold is a quarter of the screen width by integer division, e.g. 270 pixels on a
        // 1080-wide screen; shorter moves, including taps, change nothing.
        if (Mathf.Abs(Input.mousePosition.x - beginDragPosX) > Screen.width / 4)
        {
            // Dragging right shows the previous card, dragging left the next.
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

    void OnLeftClick()
    {
        currentIndex--;
        if (currentIndex < 0)
        {
            // Wraps around to the last card.
            currentIndex = dataList.Count - 1;
        }
        SetData();
    }

    void OnRightClick()
    {
        currentIndex++;
        if (currentIndex >= dataList.Count)
        {
            currentIndex = 0;
        }
        SetData();
    }

    private void SetData()
    {
        // Leaves the view unchanged when there is no list or the index is past its end.
        if (dataList == null || dataList.Count <= currentIndex)
        {
            return;
        }
        data = dataList[currentIndex];
        SetProficiency();
        fish_card.data = data;
        fish_card.Init();
    }

    //点击升级
    private void OnClickUp()
    {
        GContext.container.Resolve<PlayerFishData>().SetDataLevel(data.ID);
        for (int i = 0; i < levelup.Count; i++)
        {
            // Deactivating then activating restarts each effect object even if it was still
            // active.
            levelup[i].gameObject.SetActive(false);
            levelup[i].gameObject.SetActive(true);
        }
        SetProficiency();
        fish_card.SetProficiency();
        // Called after the refresh, once the level has already been raised.
        GContext.container.Resolve<PlayerData>().AddWeightScore(1, data.ID);
    }
    private void SetProficiency()
    {
        int level = GContext.container.Resolve<PlayerFishData>().GetDataLevel(data.ID);          //当前等级
        int nums = GContext.container.Resolve<PlayerFishData>().GetCardDataProficiency(data.FishCardID);       //当前积分
        FishCard fishCard = GContext.container.Resolve<Tables>().TbFishCard[data.FishCardID];            //图鉴配置
        max_level.SetActive(level >= fishCard.MaxLevel);
        text_level_max.gameObject.SetActive(level >= fishCard.MaxLevel);
        arrow.SetActive(level < fishCard.MaxLevel);
        if (level < fishCard.MaxLevel)
        {
            text_level_num_before.text = level.ToString();
            text_level_num_after.text = string.Format("{0}", level + 1);
            // Same cumulative thresholds as FishCardUI: total points must reach the entry at the
            // current level. E.g. [2,5,10] at level 1 with 5 points shows the upgrade button and
            // "1" to "2".
            int nextLevelProf = fishCard.CardsRequiredList[level];                  //下级所需积分
            btn_upgrade.gameObject.SetActive(nums >= nextLevelProf);
            btn_upgrade_gray.gameObject.SetActive(nums < nextLevelProf);

        }
        else
        {
            text_level_max.text = GameCore.LocalizationMgr.GetFormatTextValue("UI_FishingMapPanel_101006", fishCard.MaxLevel);
            btn_upgrade.gameObject.SetActive(false);
            btn_upgrade_gray.gameObject.SetActive(false);
        }
        SetFishAttribute();
    }

    //FishAttribute
    private void SetFishAttribute()
    {
        mapFishAttribute.SetFishAttribute(data);
    }
}
