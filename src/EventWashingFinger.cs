/*
 * Drives the finger hint through the Animator on the same object. The Animator is switched off at
 * wake-up, is switched on by each play request before its looping state starts, and can be
 * switched off again through SetAnimationEnabled.
 */
using UnityEngine;

/// <summary>
/// 洗船事件指头动画控制
/// </summary>
public class EventWashingFinger : MonoBehaviour
{
    Animator animator;

    private void Awake()
    {
        animator = GetComponent<Animator>();
        // Starting disabled keeps the finger frozen until a hint is actually requested.
        SetAnimationEnabled(false);
    }

    /// <summary>
    /// 播放以绘画为前置规则的动画
    /// </summary>
    public void PlayAnimationForPainting()
    {
        PlayAnimation("finger_loop_wash");
    }

    /// <summary>
    /// 播放默认动画
    /// </summary>
    public void PlayAnimationDefault()
    {
        PlayAnimation("finger_loop_wash2");
    }

    /// <summary>
    /// 播放指定动画
    /// </summary>
    void PlayAnimation(string name)
    {
        // Enabling comes before Play so the chosen state starts running at once.
        SetAnimationEnabled(true);
        if (animator != null)
        {
            animator.Play(name);
        }
    }

    public void SetAnimationEnabled(bool enabled)
    {
        if (animator != null)
        {
            animator.enabled = enabled;
        }
    }
}
