/*
 * Drives a loading screen through static methods over one cached instance, the LoadingScreen
 * component on the FishingLoginPanel UI. Show fetches that panel through UIManager on first use,
 * then resets it and activates it above other UI. Hide stops its coroutines and asks UIManager to
 * hide the panel, but keeps the cached instance for the next Show. Most setters and queries do
 * nothing, or return defaults, until Show has found the instance. MoveTowards animates the bar
 * with a coroutine whose handle is kept, so only one such animation runs at a time.
 */
using System;
using System.Collections;
using System.Threading.Tasks;
using GameCore;
using Game;
using TMPro;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class LoadingScreen : MonoBehaviour
{
    public LoadingProgressBar progressBar;
    public TMP_Text downloadSzie;
    public TMP_Text loadingInfo;
    public TMP_Text versionInfo;
    private static LoadingScreen _instance;
    private Coroutine MoveTowardsCoroutine;

    
    /// <summary>
    /// 转菊花
    /// </summary>
    /// <param name="progress">默认进度</param>
    public static async Task<LoadingScreen> Show(float progress = 0f)
    {
        await ShowInit(progress);
        // Stays null when UIManager is absent or the panel has no LoadingScreen component.
        return _instance;
    } 
    private static async Task ShowInit(float progress = 0f)
    {
        // Runs before the lookup, so on the very first Show no instance exists yet and nothing is
        // cleared.
        SetLoadingInfo("");
        if(UIManager.Instance!=null)
        {
            if(_instance == null)
            {
                // The panel is requested only while no instance is cached; later calls reuse it.
                GameObject panel = await UIManager.Instance.GetUIAsync(UITypes.FishingLoginPanel);
                if(panel!=null)
                {
                    _instance = panel.GetComponent<LoadingScreen>();
                }
            }
            if (_instance != null)
            {
                ShowProgressBar();
                SetProgress(progress);
                UIManager.Instance.SetAlwaysTopSibling(_instance.transform);
                _instance.gameObject.SetActiveAsNeed(true);
            }
        }
    }

    public static void Hide()
    {
        if (_instance != null)
        {
            // This also stops any running MoveTowards animation.
            _instance.StopAllCoroutines();
            if(UIManager.Instance!=null)
            {
                UIManager.Instance.HideUI(UITypes.FishingLoginPanel);
            }
        }
    }

    public static bool isShowing()
    {
        bool ret = false;
        if (_instance != null && _instance.gameObject.activeSelf)
        {
            ret = true;
        }
        return ret;
    }

    public static bool isProgressShowing()
    {
        bool ret = false;
        // True only when the screen and its progress bar are both active.
        if (_instance != null && _instance.gameObject.activeSelf && _instance.progressBar.gameObject.activeSelf)
        {
            ret = true;
        }
        return ret;
    }
    
    public static bool isComplete()
    {
        // With no instance the result is true.
        bool ret = true;
        if (_instance != null)
        {
            // Approximately tolerates float error, so a bar tweened to 1 still counts as complete.
            if (Mathf.Approximately(_instance.progressBar.progress, 1))
            {
                ret = true;
            }
            else
            {
                ret= false;
            }
        }
        return ret;
    }

    public static void SetProgress(float progress, float tween_sec = 0)
    {
        if (_instance != null && _instance.progressBar != null)
        {
            _instance.progressBar.SetProgressValue(progress, tween_sec);
        }
    }
    
    /// <summary>
    /// Only info is used, written to the download-size text; progress is not read.
    /// </summary>
    public static void SetSubProgress(float progress, string info)
    {
        if (_instance != null && _instance.downloadSzie != null)
        {
            _instance.downloadSzie.text = info;
        }
    }


    public static void SetVersionInfo(string version)
    {
        if (_instance != null && _instance.versionInfo != null)
        {
            _instance.versionInfo.text = version;
        }
    }

    public static float GetProgress()
    {
        float ret = 0;
        if (_instance != null)
        {
            ret = _instance.progressBar.progress;
       
        }
        return ret;
    }
    public static void SetLoadingInfo(string info)
    {
        if (_instance != null && _instance.loadingInfo != null)
        {
            _instance.loadingInfo.text = info;
       
        }
    }
    /// <summary>
    /// Uses _instance without a null check, so Show must have found the instance first; the same
    /// holds for StopMoveTowards.
    /// </summary>
    public static void MoveTowards(float p1,float p2,float speed)
    {
        // Stopping first means a new animation replaces a running one instead of fighting it.
        StopMoveTowards();
        _instance.MoveTowardsCoroutine = _instance.StartCoroutine(_instance.ProcessMoveTowards(p1, p2, speed));
    }
    public static void StopMoveTowards()
    {
        if(_instance.MoveTowardsCoroutine != null)
        {
            _instance.StopCoroutine(_instance.MoveTowardsCoroutine);
            _instance.MoveTowardsCoroutine = null;
        }
    }
    
    public static void ShowProgressBar()
    {
        if (_instance != null)
        {
            _instance._ShowProgressBar();
        }
    }

    public void _ShowProgressBar()
    {
        if (progressBar != null)
        {
            progressBar.gameObject.SetActiveAsNeed(true);
        }
    }

    public static void ShowSubProgressBar()
    {
        if (_instance != null)
        {
            _instance._ShowSubProgressBar();
        }
    }

    public void _ShowSubProgressBar()
    {
        if (downloadSzie != null)
        {
            downloadSzie.gameObject.SetActiveAsNeed(true);
        }
    }

    public static void HideProgressBar()
    {
        if (_instance != null)
        {
            _instance._HideProgressBar();
        }
    }

    private void _HideProgressBar()
    {
        progressBar.gameObject.SetActiveAsNeed(false);
        // Hiding the bar also clears the loading text.
        SetLoadingInfo("");
    }
    
    public static void HideSubProgressBar()
    {
        if (_instance != null)
        {
            _instance._HideSubProgressBar();
        }
    }

    private void _HideSubProgressBar()
    {
        downloadSzie.gameObject.SetActiveAsNeed(false);
    }

    IEnumerator ProcessMoveTowards(float pp1, float pp2, float speed)
    {
        float p1 = pp1;
        float p2 = pp2;
        // Advances at speed units per second of unscaled time, so it keeps moving while
        // Time.timeScale is 0. E.g. 0.2 to 0.8 at speed 0.5 moves 0.01 per 20 ms frame and takes
        // about 1.2 seconds.
        while (Mathf.Abs(p1 - p2) > Mathf.Epsilon)
        {
            p1 = Mathf.MoveTowards(p1, p2, speed * Time.unscaledDeltaTime);
            SetProgress(p1);
            yield return null;
        }
        // Sets the exact target and clears the handle so StopMoveTowards has nothing left to stop.
        SetProgress(p2);
        MoveTowardsCoroutine = null;
    }
    private void OnDestroy()
    {
        
    }
}
