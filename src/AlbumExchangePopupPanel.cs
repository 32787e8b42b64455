/*
 * Shows three exchange slots where duplicate pictures are traded for rewards, each with a picture
 * cost and a cooldown. Awake finds the three rows under root/list_exchange and builds a BntState
 * and a RewardItem for each. Start reads the theme's exchange ids from AlbumData, looks up each
 * AlbumExchange in Tables and fills the rows. OnEnable refreshes the duplicate count and each
 * row's affordability, and starts a timer for every slot whose cooldown in AlbumData is still
 * running; OnDisable cancels those timers. Clicking an available slot forwards its zero-based
 * index to SelectPicturePopupPanel.
 */
using System;
using System.Collections.Generic;
using cfg;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using UnityEngine.U2D;
using asap.core;
using asap.playfab.async;
using System.Threading;
using Random = UnityEngine.Random;
using Timer = GameCore.Timer;
using game;
using Google.Protobuf.Collections;
using GameCore;
using DG.Tweening.Plugins;

public class AlbumExchangePopupPanel : MonoBehaviour
{
    private List<AlbumExchange> exhangeList = new List<AlbumExchange>();

    private List<BntState> bntStates = new List<BntState>();

    private List<RewardItem> rewards = new List<RewardItem>();

    public Button btn_close;
    public Button btn_mask;
    public SelectPicturePopupPanel selectPicturePopupPanel;
    public TMP_Text text_repetitive_card;

    /// <summary>
    /// Holds the widgets of one exchange row and picks which of two button groups is visible.
    /// isCanExchange (set in SetData) and exchangeTime (set in SetTimeShow or SetTimeText) together
    /// drive SetBtnShow.
    /// </summary>
    private class BntState
    {
        private bool isCanExchange;
        public int index;
        public TMP_Text text_time;
        public Button btn_exchange;
        public Button btn_exchange_cd;
        public GameObject exchange_cd;
        public TMP_Text text_num;
        public TMP_Text text_num1;
        public Action<int> openExchangePopupPanel;
        private float exchangeTime;
        public void SetButtonClick()
        {
            btn_exchange.onClick.AddListener(() =>
            {
                // index is 1-based because Awake assigns it from a loop starting at 1, so
                // subtracting one gives the zero-based slot used by exhangeList and bntStates.
                openExchangePopupPanel?.Invoke(index - 1);
            });
            btn_exchange_cd.onClick.AddListener(() =>
            {
                // The cooldown group is also shown when too few duplicates are owned, so the toast
                // depends on the timer: with time left it embeds the countdown text currently
                // shown, otherwise it shows a different message.
                if (exchangeTime > 0.001)
                {
                    ToastPanel.Show(LocalizationMgr.GetFormatTextValue("UI_ToastPanel_6", text_time.text));
                }
                else
                {
                    ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_7"));
                }
            });

        }
        public void SetData(AlbumExchange albumExchange)
        {
            // Checked against the duplicate count at the time of the call; OnEnable calls this
            // again so the count is re-read on every open.
            isCanExchange = albumExchange.PictureRequired <= GContext.Resolve<AlbumData>().GetPictureRepeatCount();
            // The same cost is written to both the normal button and the button inside the
            // cooldown group, since either one may be the visible one.
            text_num.text = albumExchange.PictureRequired.ToString();
            text_num1.text = albumExchange.PictureRequired.ToString();
            SetBtnShow();
        }
        public void SetTimeShow(float _exchangeTime)
        {
            exchangeTime = _exchangeTime;
            if (exchangeTime > 0.001f)
            {
                text_time.gameObject.SetActive(true);
                SetTimeText(exchangeTime);
            }
            else
            {
                text_time.gameObject.SetActive(false);
            }

            SetBtnShow();
        }
        private void SetBtnShow()
        {
            // The two objects are shown as opposites. For example, 5 duplicates against a cost of
            // 3 with no cooldown shows btn_exchange; a cost of 6, or 120 seconds of cooldown left,
            // shows exchange_cd instead.
            btn_exchange.gameObject.SetActive(isCanExchange && exchangeTime < 0.001);
            exchange_cd.gameObject.SetActive(!isCanExchange || exchangeTime > 0.001);
        }
        /// <summary>
        /// Only updates the countdown text and the stored time, and does not switch the buttons;
        /// the switch happens only through SetTimeShow. For example, 90061 seconds becomes 1 day, 1
        /// hour, 1 minute and 1 second before formatting.
        /// </summary>
        public void SetTimeText(float _exchangeTime)
        {
            exchangeTime = _exchangeTime;
            TimeSpan ts4 = TimeSpan.FromSeconds(exchangeTime);
            text_time.text = ConvertTools.ConvertTime2(ts4.Days, ts4.Hours, ts4.Minutes, ts4.Seconds);
        }
    }
    /// <summary>
    /// Holds one timer for each slot whose cooldown was started by OnEnable. OnDisable cancels and
    /// clears them, so reopening the panel starts fresh timers and does not stack them.
    /// </summary>
    private List<Timer> timers = new List<Timer>();

    void Awake()
    {
        btn_close = transform.Find("btn_close").GetComponent<Button>();
        btn_mask = transform.Find("mask").GetComponent<Button>();
        text_repetitive_card = transform.Find("root/cost/text_repetitive_card").GetComponent<TMP_Text>();
        selectPicturePopupPanel = transform.Find("SelectPicturePopupPanel").GetComponent<SelectPicturePopupPanel>();
        selectPicturePopupPanel.gameObject.SetActive(false);
        selectPicturePopupPanel.albumExchangePopupPanel = this;
        // Rows are named Item1 to Item3. rewards and bntStates are filled in the same order, so
        // list position 0 to 2 identifies a slot in both.
        for (int i = 1; i <= 3; i++)
        {
            var item = transform.Find(string.Format("root/list_exchange/Item{0}", i)).gameObject;
            rewards.Add(transform.Find(string.Format("root/list_exchange/Item{0}/reward", i)).GetComponent<RewardItem>());
            BntState bntState = new BntState()
            {
                index = i,
                openExchangePopupPanel = OpenExchangePopupPanel,
                text_num = item.
                    transform.Find("btn_exchange/btn_green_c/Ani_Container/content_cost/cost/p_text_num").GetComponent<TMP_Text>(),
                text_num1 = item.
                    transform.Find("exchange_cd/btn_exchange/btn_green_c/Ani_Container/content_cost/cost/p_text_num").GetComponent<TMP_Text>(),
                btn_exchange = item.transform.Find("btn_exchange/btn_green_c").GetComponent<Button>(),
                btn_exchange_cd = item.transform.Find("exchange_cd/btn_exchange/btn_green_c").GetComponent<Button>(),
                text_time = item.
                    transform.Find("exchange_cd/text_time").GetComponent<TMP_Text>(),
                    exchange_cd = item.transform.Find("exchange_cd").gameObject
            };
            bntState.SetButtonClick();

            bntStates.Add(bntState);
        }
    }
    void Start()
    {
        // The loop indexes list up to rewards.Count, which is three, so the theme's exchange list
        // needs at least three entries.
        var list = GContext.Resolve<AlbumData>().theme.ExchangeList;
        for (int i = 0; i < rewards.Count; i++)
        {
            var exhangedata =GContext.Resolve<Tables>().GetAlbumExchange( list[i]);
            exhangeList.Add(exhangedata);
            bntStates[i].SetData(exhangeList[i]);
            rewards[i].SetData(exhangedata.ItemID);
        }

        btn_close.onClick.AddListener(OnClickClose);
        btn_mask.onClick.AddListener(OnClickClose);
    }
    void OnClickClose()
    {
        GameCore.UIManager.Instance.HideUI(UITypes.AlbumExchangePopupPanel);
    }
    private void OnEnable()
    {
        int repetitiveNum = GContext.Resolve<AlbumData>().GetPictureRepeatCount();
        text_repetitive_card.text = LocalizationMgr.GetFormatTextValue("UI_AlbumExchangePopupPanel_101002", repetitiveNum);
        //重置按钮状态
        for (int i = 0; i < bntStates.Count; i++)
        {
            int index = i;
            // Unity calls OnEnable before Start on the first open, while exhangeList is still
            // empty. This guard skips SetData then, and Start fills the rows afterwards.
            if (index < exhangeList.Count)
            {
                bntStates[index].SetData(exhangeList[index]);
            }
            // The cooldown is looked up by zero-based slot index, the same index passed to
            // RemoveExchangeCd when the timer ends.
            float cd = GContext.Resolve<AlbumData>().GetExchangeCd(index);
            if (cd > 0.001f)
            {
                SetTimer(index, cd);
            }
            else
            {
                bntStates[index].SetTimeShow(0f);
            }
        }
    }
    private void OnDisable()
    {
        foreach (var t in timers)
        {
            t.Cancel();
        }
        timers.Clear();
    }
    public void OpenExchangePopupPanel(int index)
    {
        selectPicturePopupPanel.OpenExchangePopupPanel(index);
    }
    /// <summary>
    /// Shows the cooldown immediately, then runs a real-time timer for cd seconds. Each update
    /// shows the remaining time as cd minus elapsed: with cd 60 and 15.5 seconds elapsed, 44.5 is
    /// shown. When the timer finishes, the cooldown is cleared in AlbumData and SetTimeShow(0)
    /// swaps the buttons back.
    /// </summary>
    public void SetTimer(int index, float cd)
    {
        bntStates[index].SetTimeShow(cd);
        Timer timer = this.AttachTimer(cd, OnTimerFinished, OnUpdate, useRealTime: true);
        timers.Add(timer);

        void OnTimerFinished()
        {
            GContext.Resolve<AlbumData>().RemoveExchangeCd(index);
            bntStates[index].SetTimeShow(0f);
        }
        void OnUpdate(float elapsed)
        {
            bntStates[index].SetTimeText(cd - elapsed);
        }
    }
}
