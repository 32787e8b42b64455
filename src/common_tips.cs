/*
 * Shared tooltip popup obtained through UIManager, holding two child tips, one for reward lists
 * and one for an item description. Show waits a frame, requests the UI when isShowing is false,
 * activates it and moves it to the front. The Show methods switch between the two children and
 * remember the active one, so closing hides it before hiding the popup.
 */
using cfg;
using GameCore;
using System.Collections.Generic;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using UnityEngine;
using UnityEngine.UI;

public class common_tips : MonoBehaviour
{
    private static common_tips _instance;
    private Button btn_close;
    reward_tips reward_tips;
    info_tips info_tips;

    tips_base tips_base;
    /// <summary>
    /// Cleared when the instance is destroyed, so the next Show requests the UI again.
    /// </summary>
    private static bool isShowing;

    public static async Task<common_tips> Show()
    {
        await Awaiters.NextFrame;
        await ShowInit();
        if (_instance == null)
            return null;
        _instance.transform.SetAsLastSibling();
        return _instance;
    }

    private async static Task ShowInit()
    {
        if (!isShowing)
        {
            var go = await UIManager.Instance.GetUIAsync(UITypes.common_tips, null);
            if (go != null)
            {
                _instance = go.GetComponent<common_tips>();
            }
        }
        _instance.gameObject.SetActive(true);
    }

    public int clickInstanceID { get; set; }

    void Awake()
    {
        btn_close = transform.Find("btn_close").GetComponent<Button>();
        reward_tips = transform.Find("reward_tips").GetComponent<reward_tips>();
        info_tips = transform.Find("info_tips").GetComponent<info_tips>();
    }

    void Start()
    {
        btn_close.onClick.AddListener(OnClickClose);
    }

    void OnDestroy()
    {
        isShowing = false;
    }

    public void OnClickClose()
    {
        // tips_base is unset until one of the Show methods has run.
        if(tips_base)
            tips_base.gameObject.SetActive(false);
        UIManager.Instance.HideUI(UITypes.common_tips);
    }

    public void ShowRewardTips(int clickInstanceID, Vector3 pos, List<int> itemIds,List<string> itemDics)
    {
        info_tips.gameObject.SetActive(false);
        tips_base = reward_tips;
        reward_tips.gameObject.SetActive(true);
        reward_tips.SetData(itemIds, itemDics);
        reward_tips.SetContent(pos);

        // The click ID of the latest request replaces the previous one in both Show methods.
        this.clickInstanceID = clickInstanceID;
    }

    public void ShowInfo(int clickInstanceID, Vector3 pos, Item item)
    {
        reward_tips.gameObject.SetActive(false);
        tips_base = info_tips;
        info_tips.gameObject.SetActive(true);
        info_tips.SetData(item);
        info_tips.SetContent(pos);

        this.clickInstanceID = clickInstanceID;
    }
}
