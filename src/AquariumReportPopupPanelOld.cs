/*
 * Shows a summary popup with one row per aquarium slot and the total cash earned. Awake resolves
 * the config tables and the AquariumManager and finds the child nodes by path; Start then clones
 * the row template once for each slot, pairing slotDatas[i] with aquariumResultDatas[i]. Rows with
 * positive cash show the fish and add its cash to the total, and the others show a player's name
 * and avatar. Confirm publishes a scene-change event.
 */
using UnityEngine.UI;
using TMPro;
using asap.core;
using cfg;
using UnityEngine;

public class AquariumReportPopupPanelOld : MonoBehaviour
{
    private Button btn_confirm;
    private TMP_Text text_num;
    private AquariumManager AM;
    private GameObject fishItemPrefab;
    private Transform fish_info_root;
    private Tables tables;
    private void Awake()
    {
        tables = GContext.container.Resolve<Tables>();
        AM = GContext.container.Resolve<AquariumManager>();
        text_num = transform.Find("root/bg_reward/text_num").GetComponent<TMP_Text>();
        btn_confirm = transform.Find("root/btn_confirm/btn_green").GetComponent<Button>();
        fish_info_root = transform.Find("root/fish_info1");
        // The template lives under fish_info_root, the same node that receives the clones, so the
        // clones sit beside it.
        fishItemPrefab = transform.Find("root/fish_info1/fish").gameObject;
    }

    void Start()
    {
        btn_confirm.onClick.AddListener(OnClickConfirm);
        int totalCash = 0;
        AquariumReportFishItem fishItem = null;
        Item item = null;
        MapData mapInfo = tables.TbMapData.GetOrDefault(AM.data.mapId);
        var uiser = GContext.container.Resolve<IUIService>();
        var results = AM.data.aquariumResultDatas;
        // The loop runs AM.data.slot times and indexes both slotDatas and aquariumResultDatas by
        // i, so both lists must hold at least that many entries.
        for (int i = 0; i < AM.data.slot; i++)
        {
            fishItem = Instantiate(fishItemPrefab, fish_info_root).GetComponent<AquariumReportFishItem>();
            fishItem.gameObject.SetActive(true);
            fishItem.index = i;
            var result = results[i];
            var aquariumSlotData = AM.data.slotDatas[i];
            item = tables.TbItem.GetOrDefault(aquariumSlotData.fishItemID);
            uiser.SetImageSprite(fishItem.fish_icon, item.Icon);
            uiser.SetImageSprite(fishItem.icon_rate, "icon_fish_rate_tag_" + item.Quality);
            // This activates the child of mask_bg named by the map's AquariumBg, looked up once
            // from AM.data.mapId before the loop.
            fishItem.mask_bg.Find(mapInfo.AquariumBg).gameObject.SetActive(true);

            AquariumEgg egg = GContext.container.Resolve<Tables>().TbAquariumEgg.GetOrDefault(aquariumSlotData.eggId);
            if (egg != null)
            {
                uiser.SetImageSprite(fishItem.icon_egg, egg.Icon);
            }

            // Cash picks which panel a row shows. With cashes 120, 0 and 30 the total is 150, and
            // the second row shows the player from results[1].
            fishItem.fish_info.SetActive(aquariumSlotData.cash > 0);
            fishItem.player_info.SetActive(aquariumSlotData.cash <= 0);
            if (aquariumSlotData.cash > 0)
            {
                fishItem.text_fish_name.text = GameCore.LocalizationMgr.GetText(item.Name_l10n_key);
                fishItem.text_cash.text = ConvertTools.GetNumberString2(aquariumSlotData.cash);
                totalCash += aquariumSlotData.cash;
            }
            else if (aquariumSlotData.cash <= 0)
            {
                fishItem.text_player_name.text = result.displayName;
                fishItem.text_player_head.SetData(result.avatar);
            }
        }
        text_num.text = ConvertTools.GetNumberString2(totalCash);
    }

    private void OnClickConfirm()
    {
        FishingAquariumAct.eventAggregator.Publish(default(AquariumEnterMapScene));
    }
}
