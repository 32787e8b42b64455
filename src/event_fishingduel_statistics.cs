/*
 * Shows the duel's catch history for both sides: the player's and the robot opponent's points,
 * plus a row for each winning catch. Awake hides the six row templates and resets the counters,
 * and Start sets the two head images. Each OnEnable appends rows only for entries from the stored
 * counter onward, tracked by my_item_count and enermy_item_count, rather than rebuilding the list.
 */
using asap.core;
using cfg;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class event_fishingduel_statistics : MonoBehaviour
{
    FishingDuelManager FDM;

    public Image icon_head_myself;
    public TMP_Text text_num_myself;
    public Transform content_myself;
    public GameObject item_myself;
    public GameObject item_myself_yellow;
    public GameObject item_myself_red;
    int my_item_count;

    public Image icon_head_enermy;
    public TMP_Text text_num_enermy;
    public Transform content_enermy;
    public GameObject item_enermy;
    public GameObject item_enermy_yellow;
    public GameObject item_enermy_red;
    int enermy_item_count;

    public Button btn_close;
    Tables tables;
    IUIService uiService;
    private void Awake()
    {
        my_item_count = 0;
        enermy_item_count = 0;
        item_myself.SetActive(false);
        item_myself_yellow.SetActive(false);
        item_myself_red.SetActive(false);
        item_enermy.SetActive(false);
        item_enermy_yellow.SetActive(false);
        item_enermy_red.SetActive(false);

        uiService = GContext.container.Resolve<IUIService>();
        FDM = GContext.container.Resolve<FishingDuelManager>();
    }

    void Start()
    {
        var headstr = GContext.container.Resolve<game.IUserService>().AvatarUrl;

        uiService.SetHeadImage(icon_head_myself, headstr);

        tables = GContext.container.Resolve<Tables>();
        // The opponent's avatar comes from the TbRobot row keyed by FDM.robotId.
        var robotData = tables.TbRobot.DataMap[FDM.robotId];
        uiService.SetHeadImage(icon_head_enermy, robotData.Avatar);

        btn_close.onClick.AddListener(() =>
        {
            this.gameObject.SetActive(false);
        });
    }

    private void OnEnable()
    {
        text_num_myself.text = ConvertTools.GetNumberString2(FDM.curPTS);
        text_num_enermy.text = ConvertTools.GetNumberString2(FDM.enermyPTS);


        // The player's loop stops one short of fishInfos.Count, so the last entry is not drawn;
        // with 5 entries, indices 0 to 3 are checked and the counter becomes 4.
        var infoCount = FDM.fishInfos.Count-1;
        for (int i = my_item_count; i < infoCount; i++)
        {
            if (FDM.fishInfos[i].isWin)
            {
                GameObject inst;
                // Tables are resolved here because OnEnable first runs before Start assigns the
                // tables field.
                var item = GContext.container.Resolve<Tables>().TbItem.DataMap[FDM.fishInfos[i].fishItemId];
                // Quality below 4 uses the plain row, above 4 the red row and exactly 4 the yellow
                // row.
                if (item.Quality < 4)
                {
                    inst = Instantiate(item_myself, content_myself);
                } else if (item.Quality > 4)
                {
                    inst = Instantiate(item_myself_red, content_myself);
                } else
                {
                    inst = Instantiate(item_myself_yellow, content_myself);
                }

                inst.SetActive(true);
                var tempInfo = inst.GetComponent<DuelFishInfo>();
                uiService.SetImageSprite(tempInfo.icon_fish, item.Icon);
                tempInfo.text_point.text = $"+{FDM.fishInfos[i].point}";
                tempInfo.text_fish_name.text = LocalizationMgr.GetText(item.Name_l10n_key);
            }
            
        }
        my_item_count = infoCount;

        // The robot side uses robotInfoCount as its bound and, unlike the player side, includes
        // the last entry.
        var robotCount = FDM.robotInfoCount;
        for (int i = enermy_item_count; i < robotCount; i++)
        {
            if (FDM.robotInfos[i].isWin)
            {
                GameObject inst;
                var item = GContext.container.Resolve<Tables>().TbItem.DataMap[FDM.robotInfos[i].fishItemId];
                if (item.Quality < 4)
                {
                    inst = Instantiate(item_enermy, content_enermy);
                }
                else if (item.Quality > 4)
                {
                    inst = Instantiate(item_enermy_red, content_enermy);
                }
                else
                {
                    inst = Instantiate(item_enermy_yellow, content_enermy);
                }

                inst.SetActive(true);
                var tempInfo = inst.GetComponent<DuelFishInfo>();
                uiService.SetImageSprite(tempInfo.icon_fish, item.Icon);
                tempInfo.text_point.text = $"+{FDM.robotInfos[i].point}";
                tempInfo.text_fish_name.text = LocalizationMgr.GetText(item.Name_l10n_key);
            }
        }
        enermy_item_count = robotCount;
    }
}
