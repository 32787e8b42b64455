/*
 * Lets the player choose a rod for the fishing duel and shows the two rod buff bonuses. Start
 * fills in the buff texts and builds the list: each rod row becomes a DuelRodItem, with buffed
 * rods first and each group sorted by Sort. currentRodItem tracks the highlighted rod and
 * currentEqRodItem the equipped one. Confirming equips the highlighted rod. Closing by either
 * button triggers OnDisable, which re-highlights the equipped rod so that an unconfirmed choice is
 * dropped.
 */
using System.Collections.Generic;
using asap.core;
using cfg;
using GameCore;
using UnityEngine;
using UnityEngine.UI;
using TMPro;


public class event_fishingduel_rod_change : MonoBehaviour
{
    TMP_Text text_buff1;
    TMP_Text text_buff2;
    Button btn_back;
    Button btn_confrim;
    GameObject item;
    Transform Content;
    List<DuelRodItemData> rodItemDatas = new List<DuelRodItemData>();
    List<DuelRodItemData> rodItemBuffDatas = new List<DuelRodItemData>();

    DuelRodItem currentRodItem;
    DuelRodItem currentEqRodItem;
    PlayerFishData playerFishData;
    private void Awake()
    {
        text_buff1 = transform.Find("buff1/text_buff").GetComponent<TMP_Text>();
        text_buff2 = transform.Find("buff2/text_buff").GetComponent<TMP_Text>();
        btn_back = transform.Find("btn_back/btn_green").GetComponent<Button>();
        btn_confrim = transform.Find("btn_confrim/btn_green").GetComponent<Button>();
        Content = transform.Find("ScrollView/Viewport/Content");
        item = transform.Find("ScrollView/Viewport/Content/item").gameObject;
        item.SetActive(false);
    }

    void Start()
    {
        playerFishData = GContext.container.Resolve<PlayerFishData>();
        // Buff rows 1001 and 1002 fill the two texts only when the row exists and carries an
        // Event1v1RodBuff; otherwise the text keeps its prefab value.
        var config = GContext.container.Resolve<Tables>().TbFishBuff.GetOrDefault(1001);
        Event1v1RodBuff eventBuff;
        if (config != null && config.BuffParam is Event1v1RodBuff)
        {
            eventBuff = config.BuffParam as Event1v1RodBuff;
            text_buff1.text = LocalizationMgr.GetFormatTextValue("UI_EventFishingDuelPanel_21",
                eventBuff.Param.ToPercentageString());
        }

        config = GContext.container.Resolve<Tables>().TbFishBuff.GetOrDefault(1002);
        if (config != null && config.BuffParam is Event1v1RodBuff)
        {
            eventBuff = config.BuffParam as Event1v1RodBuff;
            text_buff2.text = LocalizationMgr.GetFormatTextValue("UI_EventFishingDuelPanel_21",
                eventBuff.Param.ToPercentageString());
        }
        
        btn_back.onClick.AddListener(() =>
        {
            this.gameObject.SetActive(false);
        });


        btn_confrim.onClick.AddListener(OnClickConfrim);
        InitRodList();
    }

    void OnClickConfrim()
    {
        // A locked rod shows a toast and the panel stays open without equipping anything.
        if (currentRodItem.data.isLock)
        {
            ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_85"));
            return;
        }
        GContext.container.Resolve<PlayerData>().SetEquipRodID(currentRodItem.data.config.ID);
        // currentEqRodItem is updated before deactivating, so OnDisable keeps the newly equipped
        // rod highlighted.
        currentEqRodItem = currentRodItem;
        GContext.Publish(new ActChangeRodDataEvent(currentRodItem.data.config.ID));

        this.gameObject.SetActive(false);
    }

    void InitRodList()
    {
        var table = GContext.container.Resolve<Tables>();
        var list = table.TbRodData.DataList;
        var len = list.Count;
        RodData config;
        var playerFishData = GContext.container.Resolve<PlayerFishData>(); 
        for (int i = 0; i < len; i++)
        {
            config = list[i];
            var isLock = playerFishData.NotRod(list[i].ID);
            int level = playerFishData.GetRodLevel(config.ID);
            int piece = playerFishData.GetRodPiece(config.ID);
            // level is the stored rod level plus one, and start carries the rod's piece count.
            var duelData = new DuelRodItemData()
            {
                config = list[i],
                isLock = isLock,
                level = level + 1,
                start = piece,
                isEquiped = list[i].ID == GContext.container.Resolve<PlayerData>().equipRodID,
                isBuffDuel = playerFishData.GetIsRodBuff(config.ID, config.Quality)
            };

            int skinID = playerFishData.GetRodSkin(config.ID);
            // A skin ID above zero with a matching skin row sets the avatar; otherwise avatar is
            // left unset.
            if(skinID > 0)
            {
                RodSkinData skinData = table.TbRodSkinData.GetOrDefault(skinID);
                if (skinData != null)
                {
                    duelData.avatar = skinData.Avatar;
                }
            }

            if (duelData.isBuffDuel)
            {
                duelData.buffIcon = playerFishData.GetRodBuffByQuality(config.Quality)?.Icon;
                rodItemBuffDatas.Add(duelData);
            } else
            {
                rodItemDatas.Add(duelData);
            }
           
        }

        // Each group is sorted on its own and normal rods are appended after buffed ones, so every
        // buffed rod is listed above every normal rod.
        rodItemDatas.Sort(Sort);
        rodItemBuffDatas.Sort(Sort);
        rodItemBuffDatas.AddRange(rodItemDatas);

        for (int i = 0; i < rodItemBuffDatas.Count; i++)
        {
            var obj = Object.Instantiate(item, Content);
            obj.SetActive(true);
            // DuelRodItem is added at runtime, so the template does not need to carry it.
            var dur = obj.AddComponent<DuelRodItem>();
            dur.Init(rodItemBuffDatas[i]);
            dur.onClick = OnRodItemClick;
            // The rod matching equipRodID starts highlighted and is remembered as the equipped
            // one.
            if (rodItemBuffDatas[i].isEquiped)
            {
                currentRodItem = dur;
                currentEqRodItem = currentRodItem;
                dur.SetSelected(true);
            }
        }
    }

    int Sort(DuelRodItemData a, DuelRodItemData b)
    {
        // Locked rods count as level -1, so they sort below unlocked ones; higher levels come
        // first and ties go to higher Quality. Example: unlocked level 3 quality 4, unlocked level
        // 3 quality 2 and locked level 5 sort in exactly that order.
        var aLevel = a.isLock ? -1 : a.level;
        var bLevel = b.isLock ? -1 : b.level;
        if (aLevel == bLevel)
        {
            return b.config.Quality.CompareTo(a.config.Quality);
        }
        else
        {
            return bLevel.CompareTo(aLevel);
        }
    }

    void OnRodItemClick(DuelRodItem duelRodItem)
    {
        // Tapping a locked rod only shows a toast; the highlight stays where it was.
        if (duelRodItem.data.isLock)
        {
            ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_85"));
            return;
        }
        if (currentRodItem != null)
        {
            currentRodItem.SetSelected(false);
        }
        currentRodItem = duelRodItem;
        currentRodItem.SetSelected(true);
    }

    void OnDisable()
    {
        // Restores the highlight to the equipped rod, then asks the home UI to show again.
        OnRodItemClick(currentEqRodItem);
        GContext.Publish(new RestartShowHomeUIEvent());
    }
}
