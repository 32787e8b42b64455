/*
 * Fills one grade row from a cfg.Account entry: OnInit passes the row's account to SetData, which
 * fills the reward slots found in Awake in a fixed order (title icon, then enabled benefits, then
 * drop rewards) and hides the unused ones. It then compares the player's level with account.ID to
 * pick the reached or unreached background and bar fill, and marks the slots received.
 * GradeItemData sets the next-grade highlight, the bar's visibility and the partial fill for one
 * row.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Linq;
using GameCore;
using DG.Tweening;
using asap.core;

public class GradeItem : PanelItemBase<GradeItemData>
{
    GameObject bar_root;
    Image bar;
    GameObject bg_normal;
    GameObject bg_gray;
    GameObject bg_next;
    RewardItemNew[] rewardItems;
    Image[] rewardBg;
    TMP_Text text_grade;
    IUIService uiService;


    void Awake()
    {
        uiService=GContext.container.Resolve<IUIService>();
        bar_root = transform.Find("bg_bar").gameObject;
        bar = transform.Find("bg_bar/bar").GetComponent<Image>(); 
        bg_normal = transform.Find("bg_normal").gameObject;
        bg_gray = transform.Find("bg_gray").gameObject;
        bg_next = transform.Find("bg_next").gameObject;
        rewardItems = transform.Find("reward").GetComponentsInChildren<RewardItemNew>();
        rewardBg = new Image[rewardItems.Length];
        for (int i = 0; i < rewardItems.Length; i++)
        {
            rewardBg[i] = rewardItems[i].transform.Find("bg").GetComponent<Image>();
        }
        text_grade = transform.Find("text_grade").GetComponent<TMP_Text>();
    }

    public void SetData(cfg.Account account)
    {
        text_grade.text = account.ID.ToString();

        // idx is the next free slot. Each section writes slot idx and then advances it.
        int idx = 0;
        //奖励头像
        if (!string.IsNullOrEmpty(account.Icon))
        {
            uiService.SetImageSprite(rewardBg[idx], "bg_shop_gift1", "");
            rewardItems[idx].SetData(account.Icon, LocalizationMgr.GetText(account.Title_l10n_key), LocalizationMgr.GetText("UI_PlayerGradePanel_1"));
            idx++;
        }

        var displaySwitch = account.DisplaySwitch;
        var benefitsLevel=GContext.container.Resolve<PlayerData>().benefitsLevel;
        

        var Tables = GContext.container.Resolve<cfg.Tables>();
        


        for (int i = 0; i < displaySwitch.Count; i++)
        {
            // Stops when the slots run out or benefitsLevel ends. For example, 4 switches but 2
            // levels reads only indices 0 and 1.
            if (idx >= rewardItems.Length|| i>= benefitsLevel.Count) break;
            if (displaySwitch[i] > 0 && benefitsLevel[i] > 0)
            {
                // Benefit i uses item 12001 + i, so index 2 shows item 12003.
                var item=Tables.TbItem.GetOrDefault(12001+ i);
                uiService.SetImageSprite(rewardBg[idx], "bg_grade_benefit", "");
                rewardItems[idx].SetData(item, benefitsLevel[i],true);
                idx++;
            }
        }

  
      
        //设置奖励
        if (account.Rewards>0 )
        {
            var list=GContext.container.Resolve<PlayerItemData>().GetItemDataByDropId(account.Rewards);
            if (list != null)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    if (idx >= rewardItems.Length) break;
                    uiService.SetImageSprite(rewardBg[idx], "bg_shop_gift1", "");
                    rewardItems[idx].SetData(list[i],true);
                    idx++;
                }
            }
     
        }

        // Slots from idx onward got no data. For example, 2 filled out of 5 hides slots 2 to 4.
        for (int i = idx; i < rewardItems.Length; i++)
        {
            rewardItems[i].gameObject.SetActive(false);
        }

        bg_next.SetActive(data.next);
        // Reached means the player's level is at least account.ID. For example, level 5 reaches
        // grades 1 to 5.
        if (GContext.container.Resolve<PlayerData>().lv >= account.ID) //已达到
        {
            bar.fillAmount = 1;
            bg_gray.SetActive(true);
            bg_normal.SetActive(false);
        }
        else //未达到
        {
            bar.fillAmount = 0;
            bg_gray.SetActive(false);
            // bg_normal stays off on the highlighted next row.
            bg_normal.SetActive(!data.next);
        }

        //设置领取状态
        for (int i = 0; i < rewardItems.Length; i++)
        {
            rewardItems[i].SetReceived(GContext.container.Resolve<PlayerData>().lv >= account.ID);
        }

        // Runs after the 0 or 1 fill, so the row just before nextIndex keeps the supplied partial
        // fill. For example, nextIndex 4 applies it to row index 3.
        if (data.nextIndex - 1 == index)
        {
            bar.fillAmount = data.fillAmount;
        }

        
        bar_root.SetActive(data.bar);
    }



    public override void OnInit()
    {


        SetData(data.account);
    }

}

/// <summary>
/// Per-row settings: next shows bg_next, and bar hides the progress bar only when set false.
/// </summary>
public class GradeItemData
{
    public cfg.Account account;
    public int nextIndex;
    public float fillAmount;
    public bool next;
    public bool bar=true;
}
