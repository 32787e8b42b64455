/*
 * Drives the login act: StartAsync builds nine localized loading tips, runs the base start, then
 * fires DoLogin without awaiting it and returns true at once. DoLogin starts a per-frame loop that
 * rotates the tips, optionally prompts for a custom ID, and logs in through the user service while
 * each step updates the progress bar. A failed login blocks in a dialog that retries until it
 * succeeds. Afterwards it stops the tips, attempts the realtime connection with exceptions only
 * logged, initializes mail and purchase services, and unloads the act.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using asap.core;
using Cysharp.Threading.Tasks;
using GameCore;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace game
{
    public class PFLoginAct : AGameAct
    {
        private float Text_Change_interval = 1.5f;
        private float Text_Wait_Interval = 0.15f;
        [SerializeField] private GameObject customInput;
        [SerializeField] private InputField customIdInput;
        [SerializeField] private Button inputOkBtn;
        [SerializeField] private SimpleDialog dialog;
        [Inject] public IUserService userService { get; set;}
        [Inject] public IConfig config { get; set;}
        [Inject] public IInGameMailService MailService { get; set; }
        [Inject] public IRTService rtService { get; set; }
        [Inject] public IIAPService iapService { get; set; }
        private string[] loadingInfos;
        private float lastChangeTime = 0;
        private float lastWaitTime = 0;
        private int lastChangeIndex = 0;
        private bool isUpdatingLoadingInfo = false;
        /// <summary>
        /// The cast gives null when the injected user service is not a PlayFabUserService.
        /// </summary>
        private PlayFabUserService playFabUserService => userService as PlayFabUserService;

        public override async Task<bool> StartAsync()
        {
            Debug.Log("PFLoginAct StartAsync");
            loadingInfos = new[]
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
            }.Select(key => LocalizationMgr.GetText(key)).ToArray();

            await base.StartAsync();

            // DoLogin is async void, so StartAsync reports success before login has finished.
            DoLogin();
            return true;
        }

        private async void DoLogin()
        {
            UpdateLoadingInfo();

            var customId = config.Get<string>("CustomID", string.Empty);
            // The config value "{{input}}" switches to manual entry: the progress bar and tip loop
            // are stopped while the input panel is up and restarted afterwards; any other
            // non-empty value is assigned directly, and an empty value leaves the service's ID
            // untouched.
            if (customId == "{{input}}")
            {
                LoadingScreen.HideProgressBar();
                StopLoadingInfo();

                await InputID();

                LoadingScreen.ShowProgressBar();
                UpdateLoadingInfo();
            }
            else if (!string.IsNullOrEmpty(customId))
            {
                playFabUserService.CustomId = customId;
            }

            // Any first result other than Done hands userService.Login itself to the retry dialog,
            // which repeats it until it returns Done.
            if (await userService.Login(OnLoginStep) != ELoginStep.Done)
            {
                await ReytryDialog(userService.Login, Boostrapi18n.Instance.GetText("subtitle_loginfailed"), Boostrapi18n.Instance.GetText("msg_loginfailed"));
            }

            StopLoadingInfo();
            try
            {
                await rtService.Connect();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            
            MailService.Init();
            iapService.Init();
            
            // Unload runs only after every step above, including a retry loop that can keep
            // waiting for the player.
            Unload();
        }

        private async Task InputID()
        {
            customInput.SetActive(true);
            var lastInput = PlayerPrefs.GetString("CustomID", string.Empty);
            // The wait completes with the input field's text when the OK button is clicked.
            var inputTask = new TaskCompletionSource<string>();
            inputOkBtn.onClick.AddListener(() =>
            {
                inputTask.SetResult(customIdInput.text);
            });
            // The field is prefilled with the ID saved in PlayerPrefs; an empty entry is not saved
            // but is still assigned to the service.
            customIdInput.text = lastInput;
            lastInput = await inputTask.Task;
            if (!string.IsNullOrEmpty(lastInput))
            {
                PlayerPrefs.SetString("CustomID", lastInput);
            }
            if (playFabUserService != null)
            {
                playFabUserService.CustomId = lastInput;
            }
            else
            {
                throw new NotImplementedException("playFabUserService is null");
            }
            customInput.SetActive(false);
        }

        private async Task ReytryDialog(Func<Action<int>, Task<ELoginStep>> func, string title, string message)
        {
            ELoginStep result;
            // Each pass configures the dialog with a new completion source; both OK and close run
            // the login function again, so closing also retries, and the loop pauses one second
            // after each attempt before checking for Done.
            do
            {
                var retry = new TaskCompletionSource<ELoginStep>();
                dialog.Config(new SimpleDialog.Context()
                {
                    message = title,
                    message2 = message,
                    okAction = async () =>
                    {
                        retry.SetResult(await func(OnLoginStep));
                    },
                    closeAction = async () =>
                    {
                       retry.SetResult(await func(OnLoginStep));
                    }
                });
                result = await retry.Task;
                await Task.Delay(1000);
            } while (result != ELoginStep.Done);
        }

        private void OnLoginStep(int step)
        {
            // Maps login steps onto 0.2–0.5 of the bar: step 0 gives 0.2, step 1 gives 0.2 + 0.5 ×
            // 0.3 = 0.35, step 2 gives 0.5.
            LoadingScreen.SetProgress(0.2f + (step / 2f * 0.3f));
        }

        private async void UpdateLoadingInfo()
        {
            // The flag keeps a single loop running; StopLoadingInfo clears it and the loop exits
            // on its next check after the awaited frame.
            if (isUpdatingLoadingInfo)
                return;

            isUpdatingLoadingInfo = true;
            float deltaTime = 0;
            String txt = String.Empty;
            while (isUpdatingLoadingInfo)
            {
                txt = GetTextByDeltaTime(deltaTime, txt);
                LoadingScreen.SetLoadingInfo(txt);
                await Awaiters.NextFrame;
                // deltaTime is the time accumulated since this loop started, so a restarted loop
                // begins again at 0 and resets the tip rotation.
                deltaTime += UnityEngine.Time.deltaTime;
            }
        }


        private string GetTextByDeltaTime(float deltaTime, string txt)
        {
            // Example with the 1.5 s interval: the first tip shows from 0; at deltaTime 1.6 the
            // index becomes 1 and lastChangeTime 1.6, so the next change comes after 3.1; index 9
            // wraps to tip 0 through the modulo over nine tips.
            if (deltaTime == 0)
            {
                lastChangeTime = 0;
                lastChangeIndex = 0;
                return loadingInfos[0];
            }
            else
            {
                if (deltaTime - lastChangeTime > Text_Change_interval)
                {
                    lastWaitTime = deltaTime;
                    lastChangeTime = deltaTime;
                    lastChangeIndex = lastChangeIndex + 1;
                    return loadingInfos[lastChangeIndex % loadingInfos.Length];
                }
                else
                {
                    return txt;
                }
            }
        }
        private void StopLoadingInfo()
        {
            isUpdatingLoadingInfo = false;
        }

        protected override void OnDestroy()
        {
        }
    }
}
