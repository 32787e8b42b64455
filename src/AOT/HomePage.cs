/*
 * Drives the pre-hot-update home page, which is built lazily from a Resources prefab and kept
 * across scene loads. It has child sections for the loading bar, bottom info, login, tips and a
 * finish holder. Every public entry first touches Root, which instantiates the prefab and caches
 * the child parts on first use, so any method can be called first. Login and tips each keep one
 * pending callback that is cleared before it runs, so a click fires it at most once.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace AOT
{
    /// <summary>
    /// 首页：热更界面起来之前就显示的页面（Resources 下的 HomePage 预制体），包含加载条（Loading）、
    /// 底部信息（Bottom）、登录（Login）、提示框（Tips）和放进入游戏界面的节点（Finish）。
    /// </summary>
    public class HomePage : Singleton<HomePage>
    {
        public const string PREFAB = "HomePage";

        private GameObject root;
        private Transform loading, bottom, login, tips, finish;
        private Slider progressSlider;
        private Text progressText, loadingTipsText;
        private Action loginCallback, tipsCallback;

        /// <summary>
        /// 加载进度 0~1
        /// </summary>
        public float Progress { get; private set; }

        private Transform Root
        {
            get
            {
                // Unity reports a destroyed object as null, so a destroyed page is rebuilt on the
                // next access.
                if (root == null)
                {
                    Create();
                }
                return root.transform;
            }
        }

        private void Create()
        {
            GameObject prefab = Resources.Load<GameObject>(PREFAB);
            if (prefab == null)
            {
                LogUtil.LogError("首页预制体不存在：" + PREFAB);
                root = new GameObject(PREFAB, typeof(RectTransform));
            }
            else
            {
                root = UnityEngine.Object.Instantiate(prefab);
                root.name = PREFAB;
            }
            UnityEngine.Object.DontDestroyOnLoad(root);
            Transform t = root.transform;
            loading = t.Find("Loading");
            bottom = t.Find("Bottom");
            login = t.Find("Login");
            tips = t.Find("Tips");
            finish = t.Find("Finish");
            progressSlider = loading.Find("Progress").GetComponent<Slider>();
            progressText = loading.Find("ProgressText").GetComponent<Text>();
            loadingTipsText = loading.Find("Tips").GetComponent<Text>();
            login.Find("LoginButton").GetComponent<Button>().onClick.AddListener(OnLoginClick);
            tips.Find("Button").GetComponent<Button>().onClick.AddListener(OnTipsClick);
            // Login and tips start hidden and open only through ShowLogin or Tips.
            login.gameObject.SetActive(false);
            tips.gameObject.SetActive(false);
        }

        public void Show()
        {
            Root.gameObject.SetActive(true);
        }

        public void Hide()
        {
            Root.gameObject.SetActive(false);
        }

        public void SetParent(Transform parent)
        {
            Root.SetParent(parent, false);
        }

        #region 加载条
        public void ShowLoading()
        {
            Show();
            // Progress resets to 0 each time the bar is shown.
            LoadingProgress(0f);
            loading.gameObject.SetActive(true);
        }

        public void HideLoading()
        {
            Root.Find("Loading").gameObject.SetActive(false);
        }

        public void LoadingProgress(float progress)
        {
            // The discard read forces Create, so the cached slider and texts exist before use.
            _ = Root;
            // Out-of-range input is clamped: 1.3 stores 1, and -0.2 stores 0.
            Progress = Mathf.Clamp01(progress);
            progressSlider.value = Progress;
            // The percentage is floored, so 0.999 shows 99% and only exactly 1 shows 100%.
            progressText.text = Mathf.FloorToInt(Progress * 100f) + "%";
        }

        public void LoadingTips(string text)
        {
            _ = Root;
            loadingTipsText.text = text;
        }
        #endregion

        #region 底部
        public void ShowBottom()
        {
            Root.Find("Bottom").gameObject.SetActive(true);
        }

        public void HideBottom()
        {
            Root.Find("Bottom").gameObject.SetActive(false);
        }
        #endregion

        #region 完成（进入游戏界面的父节点）
        public void ShowFinish()
        {
            GetFinish().gameObject.SetActive(true);
        }

        public Transform GetFinish()
        {
            _ = Root;
            return finish;
        }
        #endregion

        #region 登录
        /// <summary>
        /// 显示登录，点登录按钮后记下输入的账号并回调
        /// </summary>
        public void ShowLogin(Action callback)
        {
            // A second ShowLogin before a click replaces the earlier callback, which then never
            // runs.
            Show();
            loginCallback = callback;
            login.gameObject.SetActive(true);
        }

        private void OnLoginClick()
        {
            string account = login.Find("Account").GetComponent<InputField>().text;
            // An empty account keeps the login open and the callback pending.
            if (string.IsNullOrEmpty(account))
            {
                return;
            }
            // The typed account becomes the user id directly.
            UserData.userId = account;
            login.gameObject.SetActive(false);
            // The callback is cleared before it is invoked, so it may call ShowLogin again and
            // register a new one.
            var callback = loginCallback;
            loginCallback = null;
            callback?.Invoke();
        }
        #endregion

        #region 提示框
        /// <summary>
        /// 提示框，点按钮后关闭并回调
        /// </summary>
        public void Tips(string title, string content, string button, Action callback)
        {
            Show();
            // As with login, a new Tips call replaces any callback not yet fired.
            tipsCallback = callback;
            tips.Find("Title").GetComponent<Text>().text = title;
            tips.Find("Content").GetComponent<Text>().text = content;
            tips.Find("Button/Text").GetComponent<Text>().text = button;
            tips.gameObject.SetActive(true);
        }

        private void OnTipsClick()
        {
            tips.gameObject.SetActive(false);
            var callback = tipsCallback;
            tipsCallback = null;
            callback?.Invoke();
        }
        #endregion
    }
}
