using System.Threading.Tasks;
using game;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 洗船小结：显示评语弹板，确认（或停留 showDuration 秒）后结束本步骤。
/// </summary>
public class EventWashingConclusion : MonoBehaviour
{
    /// <summary>
    /// 确认按钮；没有时在 showDuration 秒后自动结束
    /// </summary>
    public Button btn_confirm;
    public float showDuration = 1.5f;

    bool m_IsShowing;
    TaskCompletionSource<bool> m_Confirm;

    private void Awake()
    {
        if (btn_confirm != null)
        {
            btn_confirm.onClick.AddListener(() => m_Confirm?.TrySetResult(true));
        }
    }

    /// <summary>
    /// 开始小结：结束后发布步骤结束事件
    /// </summary>
    public async void StartConclusion()
    {
        // A second call while the summary shows is ignored, so the step ends once.
        if (m_IsShowing)
        {
            return;
        }
        m_IsShowing = true;
        gameObject.SetActive(true);
        var animation = GetComponent<Animation>();
        if (animation != null)
        {
            animation.Play();
        }
        if (btn_confirm != null)
        {
            m_Confirm = new TaskCompletionSource<bool>();
            await m_Confirm.Task;
        }
        else
        {
            await Task.Delay((int)(showDuration * 1000));
        }
        m_IsShowing = false;
        if (this != null)
        {
            gameObject.SetActive(false);
        }
        FishingYachtAct.Publish(new EventWashingStepOverData());
    }
}
