/*
 * Runs the login step of the game. On start it subscribes to LoginTypeEvt, so a login-method panel
 * can be shown whenever one is requested, and then starts the user-service login without awaiting
 * it. Each login button on the panel closes the panel and completes the event's loginType with the
 * chosen account type. A failed login loops through a retry dialog until the service reports Done.
 * After that the real-time connection is attempted, mail, IAP and TikTok events are initialised,
 * and the act unloads itself.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using AIHelp;
using asap.core;
using Castle.Core.Internal;
using cfg;
using GameCore;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TMPro;
using tysdk;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using UIManager = GameCore.UIManager;

namespace game
{
    public class AggLoginAct : AGameAct
    {
        [SerializeField] private SimpleDialog dialog;
        [SerializeField] private GameObject loginPanel;
        [SerializeField] private Button guestBtn;
        [SerializeField] private Button googleBtn;
        [SerializeField] private Button facebookBtn;
        [SerializeField] private Button appleBtn;
        [SerializeField] private Button helpBtn;
        [Inject] public IUserService userService{get;set;}
        [Inject] public IInGameMailService MailService{get;set;}
        [Inject] public IRTService rtService{get;set;}


        /// <summary>
        /// Subscription to LoginTypeEvt made in StartAsync and disposed in OnDestroy.
        /// </summary>
        private IDisposable disposable;
        [Inject] public IIAPService iapService{get;set;}
        string[] loadingInfos;
        public override async Task<bool> StartAsync()
        {
            googleBtn.transform.parent.gameObject.SetActive(true);
            appleBtn.transform.parent.gameObject.SetActive(false);
            Debug.Log("AggLoginAct StartAsync");
            // Each stage key is looked up once at start through LocalizationMgr, giving one
            // localised string per key.
            loadingInfos = new string[9]
            {
                "UI_FishingLoginPanel_LoginGameStage_1",
                "UI_FishingLoginPanel_LoginGameStage_2",
                "UI_FishingLoginPanel_LoginGameStage_3",
                "UI_FishingLoginPanel_LoginGameStage_4",
                "UI_FishingLoginPanel_LoginGameStage_5",
                "UI_FishingLoginPanel_LoginGameStage_6",
                "UI_FishingLoginPanel_LoginGameStage_7",
                "UI_FishingLoginPanel_LoginGameStage_8",
                "UI_FishingLoginPanel_LoginGameStage_9"
            }.Select(key=>LocalizationMgr.GetText(key)).ToArray();
            
            // The subscription exists before DoLogin runs, so a LoginTypeEvt published during the
            // login call is handled.
            disposable=GContext.OnEvent<LoginTypeEvt>().Subscribe(OnChooseLoginType);
            await base.StartAsync();
            // DoLogin is async void and not awaited, so StartAsync returns true while the login is
            // still running.
            DoLogin();
            return true;
        }

        protected override void OnDestroy()
        {
            disposable.Dispose();
            disposable = null;
        }
        private void OnChooseLoginType(LoginTypeEvt evt)
        {
            OpenLoginPanel(evt);
        }

        /// <summary>
        /// Removing every listener here makes the buttons inert until OpenLoginPanel adds a fresh
        /// set. The progress bar then returns with the logging-in message.
        /// </summary>
        void CloseLoginPanel()
        {
            loginPanel.SetActive(false);
            guestBtn.onClick.RemoveAllListeners();
            googleBtn.onClick.RemoveAllListeners();
            facebookBtn.onClick.RemoveAllListeners();
            appleBtn.onClick.RemoveAllListeners();
            helpBtn.onClick.RemoveAllListeners();
            LoadingScreen.ShowProgressBar();
            LoadingScreen.SetLoadingInfo(Boostrapi18n.Instance.GetText("msg_loggingin"));
        }

        /// <summary>
        /// Listeners are added on every call and removed only when one of the four login buttons is
        /// pressed. The help button leaves the panel open.
        /// </summary>
        void OpenLoginPanel(LoginTypeEvt evt)
        {
            LoadingScreen.HideProgressBar();
            loginPanel.SetActive(true);
            guestBtn.onClick.AddListener(()=>
            {
                using (var _ = global::GEvent.RegistrationEvent())
                {
                    _.AddContent("login_type", EAccoutType.guest.ToString());
                }
                // Closing first strips all listeners before SetResult, so a second tap cannot
                // complete the same loginType again.
                CloseLoginPanel();
                evt.loginType.SetResult(EAccoutType.guest);
                    
            });
            googleBtn.onClick.AddListener(()=>
            {
                using (var _ = global::GEvent.RegistrationEvent())
                {
                    _.AddContent("login_type", EAccoutType.google.ToString());
                }
                CloseLoginPanel();
                evt.loginType.SetResult(EAccoutType.google);
                    
            });
            facebookBtn.onClick.AddListener(()=>
            {
                using (var _ = global::GEvent.RegistrationEvent())
                {
                    _.AddContent("login_type", EAccoutType.facebook.ToString());
                }
                CloseLoginPanel();
                evt.loginType.SetResult(EAccoutType.facebook);
                    
            });
            appleBtn.onClick.AddListener(()=>
            {
                using (var _ = global::GEvent.RegistrationEvent())
                {
                    _.AddContent("login_type", EAccoutType.apple.ToString());
                }
                CloseLoginPanel();
                evt.loginType.SetResult(EAccoutType.apple);
                    
            });
            helpBtn.onClick.AddListener(()=>
            {
                AIHelpSupport.Show("E001");
                using (var _ = global::GEvent.TackEvent("click_support"))
                {
                    _.AddContent("button_position",0);
                }
            });

        }
        async void DoLogin()
        {
            using (var _ = global::GEvent.TackEvent("loading"))
            {
                _.AddContent("step",7);
            }
            // OnLoginStep turns the service's step reports into progress-bar movement.
            var step = await userService.Login(OnLoginStep); 
            // Any step other than Done counts as a failure, and ReytryDialog returns only once a
            // later attempt reaches Done.
            if (step != ELoginStep.Done)
            {
                await ReytryDialog(userService.Login, 
                    Boostrapi18n.Instance.GetText("subtitle_loginfailed"),
                    Boostrapi18n.Instance.GetText("msg_loginfailed"),
                    step);
            }
            // A failed real-time connection is only logged. Login carries on, so the services
            // below are still initialised.
            try{
                await rtService.Connect();
            }catch (Exception e)
            {
                Debug.LogException(e);
            }
            MailService.Init();
            iapService.Init();
            TikTokEventManager.Init();
            // Unload runs last, after every service has been initialised.
            Unload();
        }
        

        /// <summary>
        /// Each pass logs the failing step, shows the dialog and waits for the attempt the dialog
        /// starts. It then waits one second before testing the result. step is overwritten with
        /// each new result, so the next pass logs the latest failure.
        /// </summary>
        async Task ReytryDialog(Func<Action<int>,Task<ELoginStep>> func,string title, string message, ELoginStep step)
        {
            do
            {
                using (var _ = global::GEvent.TackEvent("loginretry"))
                {
                    _.AddContent("loginstep", step.ToString());
                }
                // A fresh completion source and started flag per pass mean a callback left over
                // from an earlier dialog finds its own flag already set and returns at once.
                var retry = new TaskCompletionSource<ELoginStep>();
                var started = false;
                // OK and close both retry. Only the first press in each dialog starts an attempt.
                Action retryOnce = async () =>
                {
                    if (started) return;
                    started = true;
                    retry.SetResult(await func(OnLoginStep));
                };
                dialog.Config(new SimpleDialog.Context()
                {
                    message = title,
                    message2 = message,
                    okAction = retryOnce,
                    closeAction = retryOnce
                });
                step = await retry.Task;
                await Task.Delay(1000);
            } while (step != ELoginStep.Done);
        }

        /// <summary>
        /// Maps step onto progress from 0.2 to 0.5: step 0 gives 0.2, step 1 gives 0.3 and step 3
        /// gives 0.5. The float cast keeps step/3 from truncating to 0.
        /// </summary>
        void OnLoginStep(int step)
        {
            LoadingScreen.SetProgress((0.2f + ((float)step / 3) * 0.3f),0);
        }


        

        /// <summary>
        /// Logs the player into the AIHelp support SDK. Custom data carries the user id, level and
        /// VIP as compact JSON, the display name is the user name, and CustomId is the SDK user id.
        /// </summary>
        void LoginAIHelp()
        {
            var playerData = GContext.container.Resolve<PlayerData>();

            // 创建一个 JObject 对象
            JObject customData = new JObject();

            // 设置要传递的数据
            customData["pfid"] = userService.UserId;
            // Level and VIP are cast to int before being stored in the JSON object.
            int lv = (int)playerData.lv;
            int vip = (int)playerData.vip;
            customData["lvl"] = lv;
            customData["vip"] = vip;
            
            var userConfig = new UserConfig.Builder()
                .SetUserName(userService.DisplayName)
                .SetCustomData(customData.ToString(Formatting.None))
                .Build();
            AIHelpSupport.Login(new LoginConfig.Builder()
                .SetUserId(userService.CustomId)
                .SetUserConfig(userConfig).Build());
        }
    }
}
