using System.Collections.Generic;
using asap.core;
using cfg;
using GameCore;
using UnityEngine.UI;

/// <summary>
/// The daily sign-in's week, which the more menu's sign-in button opens (EventSignupPopupPanel_2): a day cell for each
/// DailySign row, shown with no special event id, so a cell's claim signs the daily week (SigninData.OnDailySign) and
/// counts toward the month's MonthlySign milestones.
/// </summary>
public class DailySignupPopupPanel : BasePanel
{
    private readonly List<SignupDayItem> signupDayItems = new List<SignupDayItem>();
    private Button btn_close;

    private void Awake()
    {
        for (int i = 1; i < 8; i++)
        {
            signupDayItems.Add(transform.Find("root/day" + i).GetComponent<SignupDayItem>());
        }
        btn_close = transform.Find("btn_close").GetComponent<Button>();
    }

    protected override void Start()
    {
        oldPanelName = panelName;
        base.Start();
        btn_close.onClick.AddListener(() => UIManager.Instance.DestroyUI(UITypes.EventSignupPopupPanel_2));

        var days = GContext.container.Resolve<Tables>().TbDailySign.DataList;
        for (int i = 0; i < days.Count && i < signupDayItems.Count; i++)
        {
            signupDayItems[i].ShowData(i, days[i].DropID, 0);
        }
    }
}
