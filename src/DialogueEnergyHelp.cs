/*
 * Chat row for a member's energy help request, showing donations so far against the required
 * count, with a donate button. Init resets the row, asks ClubService for the donor list by
 * cursorId, and runs the base setup with isSame forced to false. The donor list is a '#'-separated
 * string of ids: its segment count is the donation count, and the local user id inside it marks
 * the user as having helped. A click updates the progress locally first, then sends the donation
 * and stores the server reply.
 */
using System;
using asap.core;
using cfg;
using DG.Tweening;
using GameCore;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using game;

public class DialogueEnergyHelp : DialogueBase
{
    /// <summary>
    /// These defaults are replaced in Awake by the TbGlobalConfig values.
    /// </summary>
    private int ClubLureRequestCount = 5;
    private int ClubLureDonateLimit = 50;
    private ClubService clubService;

    public Button btn_donate;
    public Button btn_donate_gray;
    public GameObject done;
    public TMP_Text text_progress;
    public Image bar;

    public Animation ani;

    private long cursorId;
    private int count;
    private string content;
    private bool hasHelped;

    private bool isEnable = true;
    private Tables tables;

    protected override void Awake()
    {
        tables = GContext.container.Resolve<Tables>();
        ClubLureRequestCount = tables.TbGlobalConfig.ClubLureRequestCount;
        ClubLureDonateLimit = tables.TbGlobalConfig.ClubLureDonateLimit;
        base.Awake();

        clubService = GContext.container.Resolve<ClubService>();

        btn_donate.onClick.AddListener(OnClickDonate);
        // Both buttons share one handler, so tapping the grey one shows the toast that explains
        // why donating is blocked.
        btn_donate_gray.onClick.AddListener(OnClickDonate);
    }

    async void OnClickDonate()
    {
        // On the local player's own request, no donation is sent; a toast is shown and the state
        // is fetched again.
        if (playFabId == userService.UserId)
        {
            ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_68"));
            InitHelpState();
        }
        else if (hasHelped)
        {
            //已经帮助过了
            ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_67"));
        }
        else if (clubService.ClubLureDonateCount >= ClubLureDonateLimit)
        {
            //上限了
        }
        else
        {
            // The button is hidden and hasHelped is set before the await, so a second tap during
            // the request hits the already-helped branch.
            btn_donate.gameObject.SetActive(false);
            hasHelped = true;
            
            // Progress is shown before the server replies. SetHelpState gets the unclamped count,
            // which is fine because it compares with >=.
            count++;
            SetHelpState(count);
            AddProgress();
            content = await clubService.SendHelpOthersEnergy(playFabId, cursorId);
            if (!string.IsNullOrEmpty(content))
            {
                hasHelped = content.Contains(userService.UserId);
                // For example, the reply "a#b#c" gives count 3. The values are stored, but the
                // labels are not redrawn here.
                count = content.Split("#").Length;
            }

            ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_69"));
        }
    }

    /// <summary>
    /// Clamps count to the required number, so 7 donors with 5 required shows 5/5 and a full bar.
    /// The fill is tweened over 0.5 s, and when the bar is full the animation plays after the same
    /// 0.5 s.
    /// </summary>
    async void AddProgress()
    {
        if (count > ClubLureRequestCount)
            count = ClubLureRequestCount;
        text_progress.text = $"{count}/{ClubLureRequestCount}";
        bar.DOFillAmount((float)count / ClubLureRequestCount, 0.5f);

        //播放动画
        if (count >= ClubLureRequestCount)
        {
            await Awaiters.Seconds(0.5f);
            ani.Play();
        }
    }

    //设置进度
    public void Init(string userID, long cursorId, string message, DateTime timeSpan, bool isSame)
    {
        // Forced to false, so energy help rows always show the head and name whatever the caller
        // passes.
        isSame = false;
        playFabId = userID;
        this.cursorId = cursorId;
        done.gameObject.SetActive(false);
        btn_donate_gray.gameObject.SetActive(false);
        btn_donate.gameObject.SetActive(false);
        // The buttons stay hidden and hasHelped stays true until InitHelpState's reply arrives, so
        // no donation can start before the state is known.
        hasHelped = true;
        text_progress.text = $"{0}/{ClubLureRequestCount}";
        bar.fillAmount = 0;
        InitHelpState();
        Init(timeSpan, isSame);
    }

    async void InitHelpState()
    {
        content = await clubService.GetHelpEnergyState(cursorId);
        // The reply can arrive after OnDestroy; this return keeps the method from touching
        // destroyed components.
        if (!isEnable)
            return;
        
        if (!string.IsNullOrEmpty(content))
        {
            hasHelped = content.Contains(userService.UserId);
            // Splitting "id1#id2" gives 2. Contains is a substring test on the whole reply string.
            count = content.Split("#").Length;
        }
        else
        {
            // An empty reply means no donors.
            hasHelped = false;
            count = 0;
        }
        if (count > ClubLureRequestCount)
            count = ClubLureRequestCount;
        SetHelpState(count);
        text_progress.text = $"{count}/{ClubLureRequestCount}";
        bar.fillAmount = (float) count / ClubLureRequestCount;
    }

    private void SetHelpState(int curCount)
    {
        if (curCount < ClubLureRequestCount)
        {
            // The grey button shows for the player's own request, after helping, or once
            // ClubLureDonateCount reaches ClubLureDonateLimit (for example 50 of 50).
            var gray = playFabId == userService.UserId || hasHelped ||
                       clubService.ClubLureDonateCount >= ClubLureDonateLimit;
            btn_donate_gray.gameObject.SetActive(gray);
            btn_donate.gameObject.SetActive(!gray);
            done.gameObject.SetActive(false);
        }
        else
        {
            // Once the required count is reached, both buttons are hidden and the done marker is
            // shown.
            btn_donate_gray.gameObject.SetActive(false);
            btn_donate.gameObject.SetActive(false);
            done.gameObject.SetActive(true);
        }
    }
    
    protected override void OnDestroy()
    {
        // InitHelpState checks this flag after its await.
        isEnable = false;
        base.OnDestroy();
    }
}
