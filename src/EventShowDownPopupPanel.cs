/*
 * Invites the player into the poker small-game event. Start closes the panel at once when no
 * casino is active. Otherwise it runs a countdown to the event end that refreshes the time text
 * and closes the panel on expiry. It shows the reward scaled by the last multiplier row. Confirm
 * loads the "EventPoker" resources and enters directly, or shows a cloud transition whose button
 * enters later. Entering sets the stage type, publishes the act switch and closes the panel.
 */
using asap.core;
using cfg;
using game;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;


public class EventShowDownPopupPanel : MonoBehaviour
{
    private TMP_Text text_num;
    private TMP_Text text_time;
    private Button btn_sure;
    private Button btn_close;

    private Timer timer;

    private int curRedirectID = 0;

    private void Awake()
    {
        curRedirectID = GContext.container.Resolve<IFaceUIService>()
            .curRedirectID;
        text_time = transform.Find("root/text_time").GetComponent<TMP_Text>();
        text_num = transform.Find("root/text_num").GetComponent<TMP_Text>();
        btn_sure = transform.Find("root/btn_sure/btn_green").GetComponent<Button>();
        btn_close = transform.Find("btn_close").GetComponent<Button>();
    }

    void Start()
    {
        var data = GContext.container.Resolve<SmallGameData>();
        if (data.curCasino == null)
        {
            OnClickClose();
            return;
        }

        var endTime = data.GetEndTime();
        // Remaining time is the event end minus the offset current UTC time; its total seconds set
        // the timer length.
        var ts = endTime - ZZTimeHelper.UtcNow().UtcNowOffset();
        var length = ts.TotalSeconds;
        timer = this.AttachTimer((float)length, () =>
        {
            timer = null;
            OnClickClose();
        }, (elapsed) =>
        {
            // Recomputed on every tick so the displayed countdown follows the clock, not the
            // timer's own elapsed value.
            var ts = endTime - ZZTimeHelper.UtcNow().UtcNowOffset();

            text_time.text = ConvertTools.ConvertTime2(ts.Days, ts.Hours, ts.Minutes, ts.Seconds);
        }, false, true);

        btn_sure.onClick.AddListener(OnClickSure);
        btn_close.onClick.AddListener(OnClickClose);


        var pokerNumberGameMags = GContext.container.Resolve<Tables>()
            .TbPokerNumberGamePlay.DataList;

        // The multiplier comes from the last play-table row: a reward of 200 with Mag 5 shows
        // 1000.
        var MagGroupID = pokerNumberGameMags[pokerNumberGameMags.Count - 1].Mag;
        text_num.text = ConvertTools.GetNumberString2((int)data.GetRewardData() * MagGroupID);
    }

    private void OnClickSure()
    {
        // Disabled while the load is awaited so clicks can't start a second load; re-enabled after
        // either branch finishes.
        btn_sure.enabled = false;
        InCasionSmallGameAct();
    }

    private async void InCasionSmallGameAct()
    {
        if (await GContext.container.Resolve<ILoadResourceService>().Load("EventPoker"))
        {
            EnterCasino();
        }
        else
        {
           // When loading reports failure, entering is deferred to the transition panel's button
           // instead of happening here.
           var popup =  await UIManager.Instance.ShowUI(UITypes.CloudTransitionPanel);
            popup.GetComponent<CloudTransitionPanel>().SetBtn(true, EnterCasino);
        }


        btn_sure.enabled = true;
    }

    private void EnterCasino()
    {
        var stageData = GContext.container.Resolve<IStageData>();
        // Stage flags are set before the act switch is published, then this popup is destroyed.
        stageData.IsRewardSettlement = false;
        stageData.Type = StageType.EventSmallGame;
        GContext.Publish(new UnloadActToNextAct("SmallGameAct", null, 0.5f));
        UIManager.Instance.DestroyUI(UITypes.EventShowDownPopupPanel);
    }

    private void OnClickClose()
    {
        UIManager.Instance.DestroyUI(UITypes.EventShowDownPopupPanel);
    }
}
