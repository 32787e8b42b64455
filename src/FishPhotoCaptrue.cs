/*
 * Fills a catch summary card in a single Init call from the values passed in, plus the current
 * user's name, avatar and level. It also adds the given medal object under the medal holder. It
 * shows the event token reward only when a token item is given.
 */
using System;
using GameCore;
using TMPro;
using UnityEngine;
using Context = asap.core.GContext;
using UnityEngine.UI;

public class FishPhotoCaptrue : MonoBehaviour
{
    [SerializeField] private TMP_Text txt_cash;
    [SerializeField] private TMP_Text txt_time;
    [SerializeField] private TMP_Text txt_fishScore;
    [SerializeField] private TMP_Text txt_fishWeight;
    [SerializeField] private TMP_Text txt_fishName;
    [SerializeField] private TMP_Text txt_level;
    [SerializeField] private TMP_Text txt_name;
    [SerializeField] private Image img_fishTag;
    [SerializeField] private Image img_avatar;
    [SerializeField] private Transform tran_medal;
    [SerializeField] private GameObject go_targetEvent;
    [SerializeField] private GameObject go_newFish;
    [SerializeField] private GameObject go_newRecord;
    [SerializeField] private RewardItemNew rewardItemNew;

    public void Init(string fishName, float fishWeight, float score, int fishQuality, GameObject medal,
        bool isNewRecord, int cash, ItemData targetEventTokenItem)
    {
        // Hides the holder's first child, so the medal passed in, which is reparented under the
        // same holder below, takes its place visually.
        tran_medal.GetChild(0).gameObject.SetActive(false);
        var userService = Context.container.Resolve<game.IUserService>();
        var playerData = Context.container.Resolve<PlayerData>();
        var uiMan = Context.container.Resolve<IUIService>();
        txt_fishName.text = LocalizationMgr.GetFormatTextValue(fishName);
        txt_fishWeight.text = LocalizationMgr.GetWeight(fishWeight);
        // The score is truncated to int before formatting, e.g. 1234.9 is shown as 1234.
        txt_fishScore.text = LocalizationMgr.GetFormatTextValue("UI_FishingRewardPanel_101014",
            ConvertTools.GetNumberString2((int)score));
        // Uses the device's local current date at the moment Init runs.
        txt_time.text = DateTime.Now.ToString("yyyy-MM-dd");
        txt_level.text = LocalizationMgr.GetFormatTextValue("UI_FishingMapPanel_101006") + playerData.lv;
        txt_name.text = userService.DisplayName;
        var avatarUrl = userService.AvatarUrl;
        uiMan.SetHeadImage(img_avatar, avatarUrl);
        // The tag sprite name is built from quality, e.g. quality 3 gives icon_fish_rate_tag_3.
        uiMan.SetImageSprite(img_fishTag, "icon_fish_rate_tag_" + fishQuality);
        // SetParent with one argument keeps the medal's world position, so it moves under the
        // holder without being re-laid out to the holder's origin.
        medal.transform.SetParent(tran_medal);
        go_newRecord.SetActive(isNewRecord);
        txt_cash.text = ConvertTools.GetNumberString2(cash);
        // A null token item hides the event panel and ends Init here. Otherwise the panel is shown
        // and the reward item renders the token.
        if (targetEventTokenItem == null)
        {
            go_targetEvent.SetActive(false);
            return;
        }

        go_targetEvent.SetActive(true);
        rewardItemNew.SetData(targetEventTokenItem, true);
    }
}
