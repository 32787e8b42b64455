/*
 * Shows the popup for a found fishing challenge match. It fills in the map name, level title and
 * winner rewards from the challenge center. It then runs a timed reveal: the player's own head
 * appears, the robot heads become visible after a second, and a counter climbs from 1 to the full
 * participant count. The full-screen mask button is enabled only once that reveal has finished.
 * Tapping the mask calls InChallenge again, waits half a second and destroys the panel. Start and
 * PlayAni depend on the child references cached in Awake, so Awake must run first.
 */
using System;
using System.Collections.Generic;
using asap.core;
using cfg;
using DG.Tweening;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class EventChallangeMatchingPopupPanel : MonoBehaviour
{
    /// <summary>
    /// Resolved once in Awake; every match, map, reward and robot value shown here is read from it.
    /// </summary>
    private FishingChallengeCenter FCC;

    private Button btn_mask;
    private TMP_Text text_map;
    private TMP_Text text_map2;
    private TMP_Text text_title;
    private TMP_Text text_title2;
    private GameObject[] icon_rewards;

    private TMP_Text text_num_ticket;
    private TMP_Text text_num_card;
    private TMP_Text text_num_cash;

    private TMP_Text text_num;
    private GameObject text_match_success;
    private GameObject text_match;
    private GameObject text_continue;
    private Animation player;
    private RectTransform region;
    private List<CardLogoNum> cardLogoNums = new List<CardLogoNum>();
    private List<EventChallangeHead> headList = new List<EventChallangeHead>();
    public GameObject eventChallangeHead;

    private void Awake()
    {
        FCC = GContext.container.Resolve<FishingChallengeCenter>();
        btn_mask = transform.Find("mask").GetComponent<Button>();
        text_map = transform.Find("root/text_map").GetComponent<TMP_Text>();
        text_map2 = transform.Find("root/text_map/text_map2").GetComponent<TMP_Text>();
        text_title = transform.Find("root/text_title").GetComponent<TMP_Text>();
        text_title2 = transform.Find("root/text_title/text_title2").GetComponent<TMP_Text>();
        text_num_ticket = transform.Find("root/taizi_reward/text_num_ticket").GetComponent<TMP_Text>();
        text_num_card = transform.Find("root/taizi_reward/text_num_card").GetComponent<TMP_Text>();
        text_num_cash = transform.Find("root/taizi_reward/text_num_cash").GetComponent<TMP_Text>();
        text_num = transform.Find("root/challanger/text_num").GetComponent<TMP_Text>();

        // Exactly four slots, named icon_reward_1 to icon_reward_4. Start keeps only the one whose
        // object name equals WinnerRewardResource, so renaming a child hides it permanently.
        icon_rewards = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            icon_rewards[i] = transform.Find(string.Format("root/taizi_reward/icon_reward_{0}", i + 1)).gameObject;
        }


        // Starts at 1 to match the child names icon_card1 to icon_card3; Start gives all three the
        // same item model.
        for (int i = 1; i < 4; i++)
        {
            cardLogoNums.Add(transform.Find(string.Format("root/taizi_reward/icon_card{0}", i))
                .GetComponent<CardLogoNum>());
        }

        text_match_success = transform.Find("root/text_match_success").gameObject;
        text_match = transform.Find("root/text_match").gameObject;
        text_continue = transform.Find("root/text_continue").gameObject;
        region = transform.Find("root/region").GetComponent<RectTransform>();

        player = transform.Find("root/player").GetComponent<Animation>();
        // Kept hidden until SetPlay runs, one second into PlayAni.
        player.gameObject.SetActive(false);
    }

    private void Start()
    {
        // Disabled so the popup cannot be dismissed mid-animation; PlayAni re-enables it as its
        // last step.
        btn_mask.enabled = false;
        text_continue.SetActive(false);
        text_match_success.SetActive(false);
        text_match.SetActive(true);
        text_map.text = text_map2.text = LocalizationMgr.GetText(FCC.challengeMapData.Name_l10n_key);
        text_title.text = text_title2.text =
            LocalizationMgr.GetFormatTextValue("UI_EventChallangePanel_7", FCC.challengeMatchMain.Level);

        for (int i = 0; i < icon_rewards.Length; i++)
        {
            icon_rewards[i].SetActive(icon_rewards[i].name == FCC.challengeMatchMain.WinnerRewardResource);
        }

        // PlayAni is async void and is not awaited, so the listener and reward texts below are set
        // while the animation is still running.
        PlayAni();

        btn_mask.onClick.AddListener(OnEnter);

        var temp = GContext.container.Resolve<PlayerItemData>().GetItemDataByDropId(
            FCC.challengeMatchMain.WinnerReward, FCC.challengeData.mapId);

        // Needs at least three entries: index 0 is the card item, 1 the ticket count, 2 the cash
        // count. With fewer entries the texts keep their prefab values. The card count is not
        // passed through ConvertTools.
        if (temp != null && temp.Count > 2)
        {
            text_num_ticket.text = "x" + ConvertTools.GetNumberString((int)temp[1].count);
            text_num_cash.text = "x" + ConvertTools.GetNumberString((int)temp[2].count);
            text_num_card.text = "x" + temp[0].count;
            var model = GContext.container.Resolve<Tables>().TbItem.GetOrDefault(temp[0].id);
            for (int i = 0; i < cardLogoNums.Count; i++)
            {
                cardLogoNums[i].Init(model);
            }
        }

        GContext.container.Resolve<GuideDataCenter>().InspectTriggerGuide("EventChallangeMatchingPopupPanel");
    }

    async void PlayAni()
    {
        FCC.InChallenge();
        int curPlay = 0;
        text_num.text = "1";
        // The counter starts at 1, which stands for the local player.
        FCC.MatchComplete();

        ShowPlay();
        //n秒等待
        await Awaiters.Seconds(1);
        SetPlay();
        curPlay = 1;
        // Adds one for the player, e.g. RobotNumber 9 gives target 10, tweened linearly from 1 to
        // 10 over the clip length.
        var target = FCC.challengeMatchMain.RobotNumber + 1;
        float playTime = player.clip.length;

        DOTween.To(() => curPlay, x => curPlay = x, target, playTime)
            .OnUpdate(() => { text_num.text = curPlay.ToString(); })
            .SetEase(Ease.Linear);

        // Waits as long as the tween runs; the next line then writes the final value directly, so
        // the label ends on the target even if the last update lands short.
        await Awaiters.Seconds(playTime);

        text_num.text = target.ToString();
        text_match_success.SetActive(true);
        text_match.SetActive(false);
        text_continue.SetActive(true);

        btn_mask.enabled = true;
    }

    void SetPlay()
    {
        player.gameObject.SetActive(true);
    }

    void ShowPlay()
    {
        var _robots = FCC.challengeData.robotAccountList;
        var _robot = GContext.container.Resolve<Tables>().TbRobot.DataMap;
        var UIManager = GContext.container.Resolve<IUIService>();
        var tempHead = player.transform.Find("myself/EventChallangeHead");
        var head = tempHead.GetComponent<EventChallangeHead>();
        UIManager.SetHeadImage(head.icon_head, GContext.container.Resolve<game.IUserService>().AvatarUrl);
        head.bg_head_myself.SetActive(true);
        // i holds the child count. Children named "1" to count-1 are read, so robotAccountList
        // index 0 is never used here. A robot id missing from TbRobot keeps the prefab image but
        // is still added to headList.
        for (int i = player.transform.childCount, ai = 1; ai < i; ai++)
        {
            var aihead = player.transform.Find(string.Format("{0}/EventChallangeHead", ai)).GetComponent<EventChallangeHead>();
            if (_robot.TryGetValue(_robots[ai], out var robotBase))
            {
                UIManager.SetHeadImage(aihead.icon_head, robotBase.Avatar);
            }

            headList.Add(aihead);
        }
    }

    /// <summary>
    /// Returns residual points in the region's local space. The folded y maps |r.y| = 0 to the top
    /// edge and 1 to the bottom, e.g. 0.5 lands at 0. z scales from 0.7 at the top to 1 at the
    /// bottom, and the list is sorted top to bottom.
    /// </summary>
    List<Vector3> GetRandomPos(RectTransform region, int residual)
    {
        var rect = region.rect;
        float halfW = rect.width / 2;
        float halfH = rect.height / 2;

        List<Vector3> list = new List<Vector3>();


        for (int i = 0; i < residual; i++)
        {
            Vector3 random = Random.insideUnitCircle;
            random.x *= halfW;
            
            var y = - Math.Abs(random.y) * 2 * halfH + halfH;
            random.y = y;
            random.z = Mathf.Lerp(1,0.7f, (random.y + halfH)/rect.height);
            list.Add(random);
        }

        list.Sort((a, b) => b.y.CompareTo(a.y));
        return list;
    }

    async void OnEnter()
    {
        // InChallenge is called here a second time, before the half-second delay and teardown.
        FCC.InChallenge();
        await Awaiters.Seconds(0.5f);
        UIManager.Instance.DestroyUI(UITypes.EventChallangeMatchingPopupPanel);
    }
}
