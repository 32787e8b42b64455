/*
 * Drives the fishing challenge panel. Awake caches widgets by path, subscribes to residual-count
 * updates and reads the challenge state. Start then hides the three result views, fills the title
 * and countdown, and evaluates progress as the first elimination threshold the score has not
 * reached. Reaching every threshold shows the success view. The countdown expiring, or a state of
 * 2, settles the challenge and shows the end view or the nothing view depending on reward items.
 * Step changes are animated by publishing events that carry a completion source and awaiting it,
 * while the root CanvasGroup's blocksRaycasts stays off and also guards against overlapping
 * sequences.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using asap;
using asap.core;
using cfg;
using DG.Tweening;
using game;
using GameCore;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class EventChallangePanel : MonoBehaviour
{
    private FishingChallengeCenter FCC;

    private Button btn_questionmark;
    private CanvasGroup canvasGroup;
    
    private Image bg_map;
    private TMP_Text text_map;
    private TMP_Text text_map2;
    
    private TMP_Text text_title;
    private TMP_Text text_title2;
    
    private TMP_Text text_num;
    /// <summary>
    /// Value shown in text_num. SetEliminateNumber sets it directly and ShowResidueNumEvent tweens
    /// it.
    /// </summary>
    private int curNum;

    private TMP_Text text_time;

    private Image bar_image;
    private TMP_Text text_stage;
    private TMP_Text text_progress;

    private GameObject bar_done;
    private GameObject text_done;
    
    private Button btn_enter;
    private Button btn_close;
    
    private GameObject reward_success;
    private GameObject reward_end;
    private GameObject reward_nothing;

    private TMP_Text success_text_num;
    private List<EventChallangeHead> success_head_list = new();
    private EventChallangeHead success_head;
    private TMP_Text success_text_info;
    private Button success_btn_green;
    private ChallangReward challangRewardSuccess;
    
    private TMP_Text end_text_info;
    private TMP_Text end_text_num;
    private Button end_btn_green;
    private ChallangReward challangRewardEnd;
    
    private TMP_Text nothing_text_info;
    private TMP_Text nothing_text_num;
    private Button nothing_btn_green;
    
    
    /// <summary>
    /// Countdown created by SetTitle only when the state is not 2. Settle and OnDestroy cancel it
    /// and set it to null.
    /// </summary>
    private Timer timer;
    /// <summary>
    /// Challenge state captured once in Awake. A value of 2 skips the countdown and settles right
    /// after the step is evaluated.
    /// </summary>
    private int type;
    /// <summary>
    /// oldStep is the step stored in challenge data and newStep is the one computed from the score.
    /// When they differ, the step-change animation plays.
    /// </summary>
    private int oldStep;
    private int newStep;
    /// <summary>
    /// Reward items read from the challenge center when a result view is shown. On failure, null
    /// selects the nothing view.
    /// </summary>
    private List<ItemData> itemDataList;

    #region UIMethod

     private void Awake()
    {
        FCC = GContext.container.Resolve<FishingChallengeCenter>();
        
        canvasGroup = transform.Find("root").GetComponent<CanvasGroup>();
        btn_questionmark = transform.Find("root/title/btn_questionmark").GetComponent<Button>();
        
        bg_map = transform.Find("root/title/mask_map/img_map").GetComponent<Image>();
        text_map = transform.Find("root/bg_map/text_map").GetComponent<TMP_Text>();
        text_map2 = transform.Find("root/bg_map/text_map/text_map2").GetComponent<TMP_Text>();
        
        text_title = transform.Find("root/title/text_title").GetComponent<TMP_Text>();
        text_title2 = transform.Find("root/title/text_title/text_title2").GetComponent<TMP_Text>();
        
        text_num = transform.Find("root/challanger/text_num").GetComponent<TMP_Text>();
        text_time = transform.Find("root/title/text_time").GetComponent<TMP_Text>();
        
        bar_image = transform.Find("root/title/bg_bar/bar").GetComponent<Image>();
        text_stage = transform.Find("root/title/bg_bar/text_stage").GetComponent<TMP_Text>();
        text_progress = transform.Find("root/title/bg_bar/text_progress").GetComponent<TMP_Text>();
        
        bar_done = transform.Find("root/title/bg_bar/bar_done").gameObject;
        text_done = transform.Find("root/title/bg_bar/text_done").gameObject;
        
        btn_enter = transform.Find("root/btn_enter/btn_green").GetComponent<Button>();
        btn_close = transform.Find("root/btn_close").GetComponent<Button>();

        reward_success = transform.Find("reward_success").gameObject;
        reward_end = transform.Find("reward_end").gameObject;
        reward_nothing = transform.Find("reward_nothing").gameObject;

        
        {
            challangRewardSuccess = transform.Find("reward_success").GetComponent<ChallangReward>();
            success_head = transform.Find("reward_success/EventChallangeHead").GetComponent<EventChallangeHead>();
            var head_list=transform.Find("reward_success/layout_head");
            // One head widget per child of layout_head, in child order. OnSuccess shows a leading
            // part of this list.
            for (int i = 0; i < head_list.childCount; i++)
            {
                success_head_list.Add(head_list.GetChild(i).GetComponent<EventChallangeHead>());
            }
            
            success_text_info = transform.Find("reward_success/text_info").GetComponent<TMP_Text>();
            success_text_num = transform.Find("reward_success/challanger/text_num").GetComponent<TMP_Text>();
            success_btn_green = transform.Find("reward_success/receive/btn_play/btn_green").GetComponent<Button>();

            challangRewardEnd = transform.Find("reward_end").GetComponent<ChallangReward>();
            end_text_info = transform.Find("reward_end/text_info").GetComponent<TMP_Text>();
            end_text_num = transform.Find("reward_end/challanger/text_num").GetComponent<TMP_Text>();
            end_btn_green = transform.Find("reward_end/receive/btn_play/btn_green").GetComponent<Button>();

            
            nothing_text_info = transform.Find("reward_nothing/text_info").GetComponent<TMP_Text>();
            nothing_text_num = transform.Find("reward_nothing/challanger/text_num").GetComponent<TMP_Text>();
            nothing_btn_green = transform.Find("reward_nothing/receive/btn_play/btn_green").GetComponent<Button>();

        }

        // Subscribed here and disposed in OnDestroy.
        _disposable = GContext.OnEvent<ShowResidueNumEvent>().Subscribe(ShowResidueNumEvent);

        type = FCC.ChallengeState();

    }
     private IDisposable _disposable;

     private void Start()
     {
         FCC.IsFirstOpen = false;
         reward_success.SetActive(false);
         reward_end.SetActive(false);
         reward_nothing.SetActive(false);
         
         
         
         
         
         // SetTitle runs first so the countdown already exists when a settle in SetEliminateNumber
         // cancels it.
         SetTitle();
         SetEliminateNumber();
         
         btn_enter.onClick.AddListener(Enter);
         btn_close.onClick.AddListener(OnClose);
         
         success_btn_green.onClick.AddListener(OnClose);
         end_btn_green.onClick.AddListener(OnClose);
         nothing_btn_green.onClick.AddListener(OnClose);
         
         btn_questionmark.onClick.AddListener(() =>
         {
             UIManager.Instance.ShowUI(UITypes.EventChallangeInfoPopupPanel);
         });

         GContext.container.Resolve<GuideDataCenter>().InspectTriggerGuide("EventChallangePanel","","");


     }

     #endregion

     #region Method

     private void SetTitle()
     {
         // The sprite call is not awaited here, so the background may appear after the texts.
         GContext.container.Resolve<IUIService>().SetImageSprite(bg_map, FCC.challengeMapData.Bg);
         // Each label writes the same string to both of its text layers.
         text_map.text = text_map2.text = LocalizationMgr.GetText(FCC.challengeMapData.Name_l10n_key);

         text_title.text = text_title2.text = LocalizationMgr.GetFormatTextValue("UI_EventChallangePanel_7", FCC.challengeMatchMain.Level);

         if (type != 2)
         {
             var endTime = FCC.challengeData.endTime;
             // Duration runs until endTime. An end time already in the past gives a negative
             // duration.
             var endT = (endTime - DateTimeExtensions.UtcNowOffset(ZZTimeHelper.UtcNow()));
             var d = endT.TotalSeconds;
             timer = this.AttachTimer((float) d, null,
                 async elapsed =>
                 {
                     // The callback ignores elapsed and recomputes the remaining time from the
                     // clock on every run.
                     var re = (endTime - DateTimeExtensions.UtcNowOffset(ZZTimeHelper.UtcNow()));
                     text_time.text = ConvertTools.ConvertTime2(re.Days, re.Hours, re.Minutes,
                         re.Seconds);
                     // blocksRaycasts doubles as a re-entry guard. It is cleared before the
                     // awaits, so callbacks during OnFail skip this block, and while
                     // SetEliminateNumber has input blocked, expiry waits for that sequence to
                     // finish.
                     if (re.TotalMilliseconds < 0 && canvasGroup.blocksRaycasts)
                     {
                         canvasGroup.blocksRaycasts = false;
                         Settle();
                         await OnFail();
                         canvasGroup.blocksRaycasts = true;
                     }
                 });
         }
     }


     private void SetEliminateNumber()
     {
         oldStep = FCC.challengeData.step;
         var v = FCC.challengeMatchMain.EliminateScore;
         newStep = v.Count;
         var score = FCC.challengeData.score;
         // newStep is the index of the first threshold above the score. With thresholds [100, 300,
         // 600], score 250 gives 1 and score 650 leaves 3, the count, which means success. An
         // empty list also counts as success.
         for (var i = 0; i < v.Count; i++)
         {
             if (score < v[i])
             {
                 newStep = i;
                 break;
             }
         }

         bool isSuccess = newStep == v.Count;
         if (!isSuccess)
         {
             // The bar compares the score with the current threshold, not with the gap from the
             // previous one. For example, 250 of 300 fills 0.83.
             bar_image.fillAmount = ((float) score) / v[newStep];
             // On the last threshold the stage label uses the same text key as the success branch.
             if (newStep + 1 == v.Count)
             {
                 text_stage.text = LocalizationMgr.GetText("UI_EventChallangePanel_22");
             }
             else
             {
                 text_stage.text = LocalizationMgr.GetFormatTextValue("UI_EventChallangePanel_20", (newStep + 1));
             }
             text_progress.text = $"{score}/{v[newStep]}";
         }
         else
         {
             text_stage.text = LocalizationMgr.GetText("UI_EventChallangePanel_22");
         }

         bar_image.gameObject.SetActive(!isSuccess);
         text_progress.gameObject.SetActive(!isSuccess);
         bar_done.SetActive(isSuccess);
         text_done.SetActive(isSuccess);

         // This overload continues asynchronously, so the call returns before the animations
         // finish.
         SetEliminateNumber(isSuccess);
     }
     
     private async void SetEliminateNumber(bool isSuccess)
     {
         curNum = FCC.ResidualNumber();
         text_num.text = curNum.ToString();
         // Listeners receive the stored step before the wait and any animation.
         GContext.Publish<ChallengeShowPlayerEvent>(new ChallengeShowPlayerEvent()
         {
             oldStep = this.oldStep
         });
         canvasGroup.blocksRaycasts = false;
         await Awaiters.Seconds(0.5f);
         // The computed step is persisted after the wait and before any settle or result view.
         FCC.SetStep(newStep);
         if (type == 2 || isSuccess)
             Settle();
         if (oldStep != newStep)
         {
             var msg = new ChallengeShowPlayAniEvent()
             {
                 oldStep = oldStep,
                 newStep = newStep,
             };
             GContext.Publish(msg);
             // Waits until a listener completes the event's task source. Until then, input stays
             // blocked.
             await msg.tcs.Task;
             oldStep = newStep;
         }

         // Success takes precedence, so with state 2 and all thresholds reached only the success
         // view is shown.
         if (isSuccess)
             OnSuccess();
         else if(type == 2)
             await OnFail();
         canvasGroup.blocksRaycasts = true;
     }

     #endregion

     private void ShowResidueNumEvent(ShowResidueNumEvent showResidueNumEvent)
     {
         // Tweens curNum from its current value to the new count over 0.5 s, rewriting text_num on
         // each update.
         DOTween.To(
                 () => curNum,
                 (x) => curNum = x,
                 showResidueNumEvent.num,
                 0.5f)
             .OnUpdate(() => { text_num.text = curNum.ToString(); });
     }

     private void Settle()
     {
         // Both the timer callback and SetEliminateNumber can reach this method. Nulling the timer
         // makes a later Settle or OnDestroy skip the cancel.
         timer?.Cancel();
         timer = null;
         text_time.text = LocalizationMgr.GetText("UI_EventRankPopupPanel_13");
         FCC.OnClose();
     }

     private async Task OnFail()
     {

         // Read before awaiting the fail animation, so the choice of view uses the list as it was
         // when failure began.
         itemDataList = FCC.itemDataList;
         text_time.text = LocalizationMgr.GetText("UI_EventRankPopupPanel_13");
         var msg =new ChallengeFailEvent()
         {
             oldStep = oldStep
         };  
         GContext.Publish(msg);
         // The result texts and views wait until a listener completes the fail event's task
         // source.
         await msg.tcs.Task; 

         end_text_num.text = LocalizationMgr.GetFormatTextValue("UI_EventChallangePanel_12", FCC.rank);
         // The shown stage is newStep + 1. With thresholds [100, 300, 600] and score 250, it shows
         // 2.
         end_text_info.text = LocalizationMgr.GetFormatTextValue("UI_EventChallangePanel_19", (newStep + 1));
         nothing_text_num.text = LocalizationMgr.GetFormatTextValue("UI_EventChallangePanel_12", FCC.rank);
         nothing_text_info.text = LocalizationMgr.GetFormatTextValue("UI_EventChallangePanel_19", (newStep + 1));
         // Exactly one of the two views is activated: end when the list is non-null, even if it is
         // empty, and nothing when it is null.
         reward_end.SetActive(itemDataList != null);
         reward_nothing.SetActive(itemDataList == null);
         if (itemDataList != null)
         {
             // InitAsync is not awaited, so the view may appear before its rewards are filled.
             challangRewardEnd.InitAsync(itemDataList);
         }
     }

     private void OnSuccess()
     {
         itemDataList = FCC.itemDataList;
         if (itemDataList != null)
             challangRewardSuccess.InitAsync(itemDataList);
         var uiS = GContext.container.Resolve<IUIService>();
         var robotTable = GContext.container.Resolve<Tables>().TbRobot.DataMap;
         uiS.SetHeadImage(success_head.icon_head, GContext.container.Resolve<IUserService>().AvatarUrl);
         var v = FCC.challengeData.eliminateNumber;
         // The head count is the last eliminateNumber entry minus one. A last entry of 5 shows the
         // first 4 heads, hides the rest and puts 4 into the info text.
         var v2 = v[v.Count-1]-1;
         for (int i = 0; i < success_head_list.Count; i++)
         {
             // The i < v2 test comes first, so robotAccountList is read only for visible heads. A
             // robot id missing from the table leaves that head's image unchanged.
             if (i<v2&&robotTable.TryGetValue(FCC.challengeData.robotAccountList [i], out var robot))
             {
                 uiS.SetHeadImage(success_head_list[i].icon_head, robot.Avatar);
             }
             success_head_list[i].gameObject.SetActive(i<v2);
         }
         success_text_info.text =  LocalizationMgr.GetFormatTextValue("UI_EventChallangePanel_11", v2);
         success_text_num.text = LocalizationMgr.GetFormatTextValue("UI_EventChallangePanel_12", FCC.rank);
         reward_success.SetActive(true);
     }

     private async void Enter()
     {
         canvasGroup.blocksRaycasts = false;
         var map = GContext.container.Resolve<Tables>().TbMapData.DataMap[FCC.challengeMapData.ID];
         var loadResourceService = GContext.container.Resolve<ILoadResourceService>();
         // If the environment loads, EnterMap runs with input still blocked. Otherwise, the cloud
         // transition panel's button calls EnterMap later and this panel's input is restored.
         bool hasLoaded = await loadResourceService.Load(map.EnvName);
         if (hasLoaded)
         {
             EnterMap();
         }
         else
         {
             var go = await UIManager.Instance.ShowUI(UITypes.CloudTransitionPanel);
             go.GetComponent<CloudTransitionPanel>().SetBtn(true, EnterMap);
             canvasGroup.blocksRaycasts = true;
         }
     }

     private void EnterMap()
     {
         // The map id is set before OnClose publishes the act unload.
         GContext.container.Resolve<PlayerData>().currentMapId = FCC.challengeMapData.ID;
         OnClose();
     }

     private void OnClose()
     {
         GContext.Publish<UnloadActToNextAct>(new UnloadActToNextAct("FishingAct"));
         // Clearing these listeners stops repeated enter or close clicks from publishing the
         // unload again. The three result buttons keep their OnClose listener.
         btn_enter.onClick.RemoveAllListeners();
         btn_close.onClick.RemoveAllListeners();
     }

     private void OnDestroy()
     {
         // Undoes the Awake subscription and any countdown still running.
         _disposable?.Dispose();
         _disposable = null;
         timer?.Cancel();
         timer = null;
     }
}
