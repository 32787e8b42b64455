/*
 * Plays a slot-machine style map roll for the aquarium. SetMap refreshes the random map through
 * AquariumManager and fills the scroll Content with clones of a hidden template item. It then
 * tweens Content so it comes to rest on the map AM.MapId names, while the result panel shows that
 * map's name and the player's fish level there. InitEgg and PlayEgg drive the AquariumDetectEgg
 * children, one per unlocked slot up to AM.Slot. Awake must run before any of these because it
 * resolves the services and finds the child objects by path, and each SetMap call appends more
 * items to Content.
 */
using asap.core;
using CodeStage.AntiCheat.ObscuredTypes;
using cfg;
using DG.Tweening;
using GameCore;
using HotUpdate;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class AquariumRandomMapPanel : MonoBehaviour
{
    private AquariumManager AM;
    private RectTransform Content;
    private GameObject img_map;
    private float height;
    private IUIService uIService;
    private GameObject result;
    private TMP_Text text_map;
    private TMP_Text text_level;
    private AquariumDetectEgg[] aquariumDetectEggs;
    private Transform eggRoot;
    private Tables _tables;
    /// <summary>
    /// allCount is how many random filler maps are drawn and how many item heights the fast scroll
    /// spans; maIndex is the extra offset that puts the stop point at item allCount + maIndex.
    /// </summary>
    private int allCount = 5;
    private int maIndex = 2;

    private Transform door;

    private void Awake()
    {
        _tables = GContext.container.Resolve<Tables>();
        uIService = GContext.container.Resolve<IUIService>();
        AM = GContext.container.Resolve<AquariumManager>();
        Content = transform.Find("Viewport/Content").GetComponent<RectTransform>();
        img_map = transform.Find("Viewport/Content/Item").gameObject;
        // The template's height is the scroll step: every anchored Y target in SetMap is a
        // multiple of it.
        height = img_map.GetComponent<RectTransform>().rect.height;
        img_map.SetActive(false);
        result = transform.Find("result").gameObject;
        text_map = transform.Find("result/text_map").GetComponent<TMP_Text>();
        text_level = transform.Find("result/fishcard/text_level").GetComponent<TMP_Text>();
        eggRoot = transform.Find("eggRoot");
        aquariumDetectEggs = eggRoot.GetComponentsInChildren<AquariumDetectEgg>();
        door = transform.Find("door");
    }

    public void SetMap()
    {
        var playerData = GContext.container.Resolve<PlayerData>();

        //需要刷新地图数据
        AM.GetRandmMap();

        ObscuredInt lastMapId = playerData.lastMapId; //当前地图id

        List<MapData> list = _tables.TbMapData.DataList;
        var showList = new List<int>();

        // Collects the row indices of maps up to lastMapId; the loop stops at the first larger ID,
        // so it relies on the table being in ascending ID order.
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].ID > lastMapId)
            {
                break;
            }
            showList.Add(i);
        }
        // Doubles the pool until it holds at least allCount entries, e.g. 3 unlocked maps become
        // 0,1,2,0,1,2, so the five draws below never run out.
        while(showList.Count < allCount)
        {
            showList.AddRange(showList);
        }
        List<int> iMaps = new List<int>();

        for (int i = 0; i < allCount; i++)
        {
            var index = UnityEngine.Random.Range(0, showList.Count);
            var mapIndex = showList[index];
            iMaps.Add(mapIndex);
            // Remove drops only the first equal entry, so a map duplicated above can still be
            // drawn a second time.
            showList.Remove(mapIndex);
        }
        iMaps.AddRange(iMaps);

        // Creates items for the first seven entries, which are the five picks followed by the
        // first two picks again; the current map's item then comes at offset allCount + maIndex,
        // with one more copy of the first pick after it.
        for (int i = 0; i < allCount + maIndex; i++)
        {
            SetMapBg(list[iMaps[i]].Bg);
        }

        //当前地图
        MapData mapData = _tables.TbMapData.DataMap[AM.MapId];
        SetMapBg(mapData.Bg);

        SetMapBg(list[iMaps[0]].Bg);

        text_map.text = LocalizationMgr.GetText(mapData.Name_l10n_key);

        string txt = LocalizationMgr.GetText("UI_FishingMapPanel_101006");

        int fishLv = GContext.container.Resolve<PlayerFishData>().GetFishLevelByMap(AM.MapId);

        text_level.text = txt + fishLv.ToString();

        Sequence sequence = DOTween.Sequence();
        sequence.Append(door.DOLocalMoveX(900f,0.5f).SetEase(Ease.Linear));
        // Scrolls five item heights twice, then stops up to half an item short of or past the
        // target and eases back to exactly (allCount + maIndex) * height, where the current map's
        // item sits.
        sequence.Append(Content.DOAnchorPosY(allCount * height, 0.8f).SetLoops(2).SetEase(Ease.Linear));
        var pos = allCount + maIndex + Random.Range(-0.5f, 0.5f);
        sequence.Append(Content.DOAnchorPosY(pos * height, 0.2f).SetEase(Ease.Linear));
        sequence.Append(Content.DOAnchorPosY((allCount + maIndex) * height, 0.2f).SetEase(Ease.InSine));
        sequence.Play();
    }

    private void SetMapBg(string bg)
    {
        var img = Instantiate(img_map, Content);
        var icon_bg = img.transform.GetChild(0).GetComponent<Image>();

        img.SetActive(true);
        uIService.SetImageSprite(icon_bg, bg);
    }

    public void InitEgg()
    {
        for (int i = 0; i < aquariumDetectEggs.Length; i++)
        {
            // Only slots below AM.Slot show an egg, using the icon of the egg in that slot; the
            // remaining eggs are hidden.
            if (i < AM.Slot)
            {
                var data = AM.data.slotDatas[i];
                var cfg = _tables.TbAquariumEgg.GetOrDefault(data.eggId);
                aquariumDetectEggs[i].SetIcon(AM.eggNames, cfg.Icon, i);
            }
            else
            {
                aquariumDetectEggs[i].gameObject.SetActive(false);
            }
        }
    }

    public void PlayEgg()
    {
        for (int i = 0; i < aquariumDetectEggs.Length; i++)
        {
            if (i < AM.Slot)
            {
                var data = AM.data.slotDatas[i];
                var cfg = _tables.TbAquariumEgg.GetOrDefault(data.eggId);
                aquariumDetectEggs[i].Play();
            }
        }
    }

    public void HideMap()
    {
        Content.gameObject.SetActive(false);
    }
}
