/*
 * FishingTargetItem caches the references of one fish row in Init, which the panel calls for
 * children fish1 to fish4 during Awake. FishingTargetPopupPanelNew is the popup variant for
 * ETKeepsake extra drops read from collectingTargetInit. For each listed fish it shows the token
 * icon, bonus count, name, and either the catch count or the not-found markers. It then refreshes
 * the buff button from the CollectionTargetExtraPoint buff data whatever the drop type.
 */
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class FishingTargetItem : MonoBehaviour
{
    public Image icon_target;

    public TMP_Text text_num;
    public TMP_Text text_name;
    public GameObject photo_nofound;

    public TMP_Text text_catch;
    public GameObject text_nofound;

    /// <summary>
    /// The public fields are overwritten by these lookups, so Init must run before any row is read.
    /// </summary>
    public void Init()
    {
        photo_nofound = transform.Find("photo_nofound").gameObject;
        icon_target = transform.Find("text_num/icon_target").GetComponent<Image>();

        text_num = transform.Find("text_num").GetComponent<TMP_Text>();
        text_name = transform.Find("info/text_name").GetComponent<TMP_Text>();
        text_catch = transform.Find("info/text_catch").GetComponent<TMP_Text>();
        text_nofound = transform.Find("info/text_nofound").gameObject;
    }
}
public class FishingTargetPopupPanelNew : FishingTargetPopupPanelBase
{
    private HomeBuffItem buffItem;

    private System.Collections.Generic.List<FishingTargetItem> fishingTargetItems;
    private FishBuffTimeData buffTimeData;
    protected override void Awake()
    {
        fishingTargetItems = new System.Collections.Generic.List<FishingTargetItem>();

        // Runs for i from 1 to 4, so list entry i-1 is the row under child fish{i}.
        for (int i = 1; i < 5; i++)
        {
            FishingTargetItem targetInfoBase = transform.Find($"root/target_info/fish{i}").GetComponent<FishingTargetItem>();
            targetInfoBase.Init();
            fishingTargetItems.Add(targetInfoBase);
        }
        buffItem = transform.Find("root/btn_buff").GetComponent<HomeBuffItem>();
        base.Awake();
    }
    protected override void SetTargetExtra(string icon)
    {
        //set up text
        var extraDrop = _fishingEventData.collectingTargetInit.FishingExtraDrop;

        // The pattern match both tests the type and binds the cast; other types skip the rows but
        // still reach SetBuffItem.
        if (extraDrop is cfg.ETKeepsake eTKeepsake)
        {
            //set up icon
            IUIService _uiService = GContext.container.Resolve<IUIService>();
            var tables = GContext.container.Resolve<cfg.Tables>();

            var fishIDs = eTKeepsake.FishIDList;
            var extraDropIDs = eTKeepsake.FishExtraDropList;
            // FishIDList and FishExtraDropList are read by the same index, so entry i pairs a fish
            // with its bonus drop and row i.
            for (int i = 0; i < fishIDs.Count; i++)
            {
                var fishID = fishIDs[i];
                var item = tables.TbItem[fishID];
                // Catches are counted by the item's RedirectID.
                int cacthCount = _fishingEventData.GetEtDropAfterDropDic(item.RedirectID);
                var drop = tables.TbDrop[extraDropIDs[i]];

                _uiService.SetImageSprite(fishingTargetItems[i].icon_target, icon);
                fishingTargetItems[i].text_num.text = string.Format("+{0}", drop.DropList.DropCountList[0]);
                // With zero catches the photo placeholder and not-found text show and the catch
                // text hides. With 2 catches only the catch text shows, formatted with 2.
                fishingTargetItems[i].photo_nofound.SetActive(cacthCount == 0);

                fishingTargetItems[i].text_name.text = LocalizationMgr.GetText(item.Name_l10n_key) + ":";
                fishingTargetItems[i].text_catch.gameObject.SetActive(cacthCount > 0);
                fishingTargetItems[i].text_catch.text = LocalizationMgr.GetFormatTextValue("UI_FishingTargetPopupPanel_Advanced_3", cacthCount);
                fishingTargetItems[i].text_nofound.SetActive(cacthCount == 0);
            }
        }
        SetBuffItem();
    }

    private void SetBuffItem()
    {
        // Looked up again on each call, so every Init shows the current buff state.
        buffTimeData = GContext.container.Resolve<BuffDataCenter>().GetBuffData<cfg.CollectionTargetExtraPoint>();
        buffItem.InitPanel(buffTimeData, "");
    }

}
