/*
 * Opens the buff info popup by turning on only the child under "root" whose name matches the
 * buff's RemarkNode, then filling that child's BuffInfoPopup. With a FishBuff alone, it shows a
 * fixed duration in minutes. With FishBuffTimeData, it runs a timer that updates the time left
 * each tick. The timer closes the popup when time runs out or the buff ends. Any earlier timer is
 * cancelled before a new one starts, and again on destroy.
 */
using asap.core;
using cfg;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class FishingBuffInfoPopupPanel : MonoBehaviour
{

    Timer buff_timer;

    private BuffInfoPopup buffInfoPopup;
    private Button btn_close;

    void Start()
    {
        btn_close = transform.Find("btn_close").GetComponent<Button>();
        btn_close.onClick.AddListener(Close);
    }

    public void InitPanel(FishBuff buff)
    {
        Transform root = transform.Find("root");
        for (int i = 0; i < root.childCount; i++)
        {
            GameObject item = root.GetChild(i).gameObject;

            item.SetActive(item.name == buff.RemarkNode);
            if (item.name == buff.RemarkNode)
            {
                buffInfoPopup = item.GetComponent<BuffInfoPopup>();
            }
        }

        if (buffInfoPopup != null)
        {
            buffInfoPopup.InitPanel(buff);
            buff_timer?.Cancel();
            // Integer division gives whole minutes: a CountDown of 150 seconds shows 2.
            buffInfoPopup.SetBuffTime(LocalizationMgr.GetFormatTextValue("UI_COMMON_min", buff.CountDown / 60));
        }
    }
    
    public void InitPanel(FishBuffTimeData buffTimeData)
    {
        FishBuff buff = GContext.container.Resolve<Tables>()
            .TbFishBuff.GetOrDefault(buffTimeData.buffID);
        Transform root = transform.Find("root");
        for (int i = 0; i < root.childCount; i++)
        {
            GameObject item = root.GetChild(i).gameObject;

            item.SetActive(item.name == buff.RemarkNode);
            if (item.name == buff.RemarkNode)
            {
                buffInfoPopup = item.GetComponent<BuffInfoPopup>();
            }
        }

        if (buffInfoPopup != null)
        {
            buffInfoPopup.InitPanel(buff);

            var time = buffTimeData.buffEndTime - ZZTimeHelper.UtcNow().UtcNowOffset();
            buff_timer?.Cancel();
            var timeInSeconds = time.TotalSeconds;

            var t = buffTimeData.buffEndTime - ZZTimeHelper.UtcNow().UtcNowOffset();
            buffInfoPopup.SetBuffTime(ConvertTools.ConvertTime2(t));
            // The timer lasts the full remaining time. Each tick also checks isEnd and the live
            // remaining time, so the popup closes early if the buff ends first.
            buff_timer = this.AttachTimer((float)timeInSeconds, () =>
            {
                Close();
            }, elapsed =>
            {
                if (buffTimeData.isEnd)
                {
                    Close();
                    return;
                }
                t = buffTimeData.buffEndTime - ZZTimeHelper.UtcNow().UtcNowOffset();
                if (t.TotalSeconds <= 0)
                {
                    Close();
                    return;
                }
                buffInfoPopup.SetBuffTime(ConvertTools.ConvertTime2(t));
            });
        }
    }
    
    void Close()
    {
        UIManager.Instance.DestroyUI(UITypes.FishingBuffInfoPopupPanel);
    }


    /// <summary>
    /// Cancels the timer so its callbacks stop running after the panel is destroyed.
    /// </summary>
    void OnDestroy()
    {
        buff_timer?.Cancel();
        buff_timer = null;
    }
}
