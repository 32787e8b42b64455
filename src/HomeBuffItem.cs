/*
 * Shows one active fish buff on the home screen as an icon with a countdown label, and opens a
 * buff info popup when clicked. InitPanel supplies the buff data, finds the child elements and
 * starts a timer that runs until the buff's end time, refreshing the label on each tick. When the
 * timer completes, or a tick finds the buff already marked ended, the button is hidden and refresh
 * events are published. The timer is cancelled when the object is destroyed.
 */
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class HomeBuffItem : MonoBehaviour
{
    private Button btn_buff;
    
    private TMP_Text buff_time;
    private Image buff_icon;

    private GameCore.Timer buff_timer;
    
    FishBuffTimeData buffTimeData;

    cfg.FishBuff buff;

    /// <summary>
    /// Runs only while btn_buff is unset, so repeated InitPanel calls add the click listener once.
    /// </summary>
    private void Init()
    {
        btn_buff = GetComponent<Button>();
        btn_buff.onClick.AddListener(OnClick);

        
    }


    /// <summary>
    /// Requires the children Ani_Container/text_time and Ani_Container/icon to exist.
    /// </summary>
    public void InitPanel(FishBuffTimeData buffTimeData, string iconName)
    {
        this.buffTimeData = buffTimeData;
        buff_time = transform.Find("Ani_Container/text_time").GetComponent<TMP_Text>();
        buff_icon = transform.Find("Ani_Container/icon").GetComponent<Image>();
        InitBuff(iconName);
    }

    private async void OnClick()
    {
        GameObject popUp = await GameCore.UIManager.Instance.ShowUI(UITypes.FishingBuffInfoPopupPanel);
        popUp.GetComponent<FishingBuffInfoPopupPanel>().InitPanel(buffTimeData);

    }

    /// <summary>
    /// Marks the buff ended and hides the button. It publishes the panel refresh immediately and
    /// BuffChangeEvent one second later.
    /// </summary>
    private async void PlayBuff()
    {
        buffTimeData.isEnd = true;
        btn_buff.gameObject.SetActive(false);
        
        GContext.Publish(new EventHomeBuffPanelRefresh());
        await Awaiters.Seconds(1);

        GContext.Publish(new BuffChangeEvent());
        

    }

    private void InitBuff(string iconName)
    {

        if (btn_buff == null)
        {
            Init();
        }
        
        // Null buffTimeData hides the button and starts no timer.
        btn_buff.gameObject.SetActive(buffTimeData != null);

        if (buffTimeData != null)
        {
            buff = GContext.container.Resolve<cfg.Tables>().TbFishBuff.GetOrDefault(buffTimeData.buffID);
            // A non-empty iconName overrides the icon from the buff table.
            if (string.IsNullOrEmpty(iconName))
            {
                GContext.container.Resolve<IUIService>().SetImageSprite(buff_icon, buff.Icon);
            }
            else
            {
                GContext.container.Resolve<IUIService>().SetImageSprite(buff_icon, iconName);
            }

            // Remaining time is the end time minus the current offset UTC time; for example, 90 s
            // left gives a 90 s timer whose completion calls PlayBuff. Any earlier timer is
            // cancelled first, so re-initializing does not leave two timers running.
            var time = (buffTimeData.buffEndTime - ZZTimeHelper.UtcNow().UtcNowOffset());
            buff_timer?.Cancel();

            double timeSpan = time.TotalSeconds;
            buff_timer = this.AttachTimer((float) timeSpan, () =>
            {
                PlayBuff();
            },(elapsed) =>
            {
                // If isEnd was set elsewhere, the next tick cancels the timer and ends the buff
                // early.
                if (buffTimeData.isEnd)
                {
                    buff_timer?.Cancel();
                    PlayBuff();
                    return;
                }
                var sub = buffTimeData.buffEndTime - ZZTimeHelper.UtcNow().UtcNowOffset();
                buff_time.text = ConvertTools.ConvertTime2(sub);
            });

        }
        
        
        
    }
    
    private void OnDestroy()
    {
        // Stops the timer callbacks once the object is destroyed.
        buff_timer?.Cancel();
        buff_timer = null;
    }
}
