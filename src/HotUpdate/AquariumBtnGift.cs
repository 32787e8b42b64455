/*
 * Shows the gift button at the aquarium activity entrance for the first trigger pack from list 6,
 * and hides the button when that list is empty or the pack's end time has passed. Awake resolves
 * the pack data and picks the pack. OnEnable then starts a countdown timer against the pack's time
 * string, and clicking the button opens the aquarium gift popup. The timer's update callback
 * refreshes the remaining-time text and hides the button once the pack's index turns positive; the
 * end callback hides it when time runs out.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using asap;
using asap.core;
using cfg;
using GameCore;
using TMPro;

namespace HotUpdate
{
    // 水族活动入口处的小图标
    public class AquariumBtnGift : MonoBehaviour
    {
        private Button btn_enter;
        private TMP_Text text_time;
        private TriggerPackData triggerPackData;
        private TriggerPackBuyData triggerPack;

        private void Awake()
        {
            triggerPackData = GContext.container.Resolve<TriggerPackData>();

            btn_enter = GetComponent<Button>();
            text_time = transform.Find("text_time").GetComponent<TMP_Text>();

            // Only the first entry is used. With an empty list, triggerPack stays null and the
            // object is deactivated.
            var list = triggerPackData.GetTriggerPackList(6);
            if (list.Count <= 0)
            {
                gameObject.SetActive(false);
                return;
            }
            triggerPack = list[0];

            var ts = triggerPackData.GetCurTriggerPackEndTime(triggerPack);
            // A negative span means the end time is already past, so the button is hidden even
            // though triggerPack is set.
            if (ts.TotalSeconds < 0)
            {
                gameObject.SetActive(false);
                return;
            }
        }

        private void OnEnable()
        {
            // SetEndTime dereferences triggerPack, so this guard covers the object being enabled
            // again after Awake found no pack.
            if(triggerPack != null)
                SetEndTime();
        }

        private void Start()
        {
            btn_enter.onClick.AddListener(OnClick);
        }

        private async void OnClick()
        {
            // The button is disabled while the popup loads so repeated taps do nothing, and it is
            // enabled again once the await returns.
            btn_enter.enabled = false;
            await UIManager.Instance.ShowUILoad(UITypes.AquariumGiftPopupPanel);
            btn_enter.enabled = true;
        }

        private void SetEndTime()
        {
            var curTime = ZZTimeHelper.UtcNow().UtcNowOffset();
            var endTime = GlobalUtils.TryParseDateTime(triggerPack.time, curTime);
            var ts = endTime - curTime;
            var seconds = ts.TotalSeconds;
            // With less than one second left, the button hides at once and no timer starts. For
            // example, 0.4 s left hides it, while 90 s left starts a 90 s timer.
            if (seconds < 1)
            {
                gameObject.SetActive(false);
                return;
            }
            // The first callback runs when the timer ends. The second runs on each update and
            // reads the clock again instead of using elapsed, overwriting the captured ts.
            this.AttachTimer((float)seconds, () =>
            {
                gameObject.SetActive(false);
            }, (float elapsed) => {
                // 如果购买了那么隐藏掉
                if (triggerPack.index > 0)
                {
                    gameObject.SetActive(false);
                    return;
                }
                // 设置时间
                ts = endTime - ZZTimeHelper.UtcNow().UtcNowOffset();
                text_time.text = ConvertTools.ConvertTime2(ts.Days, ts.Hours, ts.Minutes, ts.Seconds);
            });
        }

    }
}
