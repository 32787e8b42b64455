/*
 * Button that opens the temporary stash popup, or shows a toast when the stash is empty; it also
 * plays a receive animation on request.
 */
using System;
using GameCore;
using UnityEngine;
using UnityEngine.UI;

public class RewardStashButton : MonoBehaviour
{
    private Button _btn;
    private TemporaryStashPanel _panel;
    private Animation _animation;
    public RectTransform Icon;
    
    protected virtual void Awake()
    {
        _btn = GetComponent<Button>();
        _panel = transform.Find("EventBagRewardPopupPanel").GetComponent<TemporaryStashPanel>();
        // The popup starts hidden; OnClick shows it.
        _panel.gameObject.SetActive(false);
        _btn?.onClick.AddListener(OnClick);
        _animation = GetComponent<Animation>();
    }

    private void OnClick()
    {
        var rewardStashService = asap.core.GContext.container.Resolve<IRewardStashService>();
        if (rewardStashService.IsEmpty)
        {
           ToastPanel.Show(LocalizationMgr.GetText("UI_EventWinterShootingPanel_11"));
        }
        else
        {
            _panel.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Callers do not wait for this async void. With delay 0, Task.Delay completes at once and the
    /// animation plays synchronously. A negative delay throws, and the error is logged.
    /// </summary>
    public async void PlayReceiveAnimationWithDelay(float delay)
    {
        try
        {
            await System.Threading.Tasks.Task.Delay(TimeSpan.FromSeconds(delay));
            _animation.Play("fx_anim_wintershooting_pack_01");
          
        }
        catch (Exception e)
        {
            Debug.Log(e.Message + "\n" + e.StackTrace, this);
        }
    }

    public void OnReceiveItem()
    {
        PlayReceiveAnimationWithDelay(0);
    }
}
