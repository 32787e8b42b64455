/*
 * Shooting-range target that records its stage and target index and appears with an animation
 * unless it was already hit. It can also play a break animation and then deactivate itself.
 */
using System;
using System.Threading.Tasks;
using UnityEngine;

public class ShootingTarget : MonoBehaviour
{
    public int stageIdx;
    public int targetIdx;
    public Animation ani;

    private const string Break = "breaking";
    private const string Broken = "broken";
    private const string Normal = "normal";

    private const string Appear = "into";

    public void InitAndPlayAppearAnimation(bool isHit, int stageIdx, int targetIdx)
    {
        this.stageIdx = stageIdx;
        this.targetIdx = targetIdx;
        
        gameObject.SetActive(!isHit);
        
        if (!isHit)
        {
            PlayAppear();
        }
    }
    
    
    public async Task PlayBreakAnimationWithDelay(float delay = 0)
    {
        // Task.Delay counts real time, so these waits ignore Time.timeScale. With the default
        // delay of 0, the break starts at once.
        await Task.Delay(TimeSpan.FromSeconds(delay));
        
        ani.Play(Break);

        await Task.Delay(TimeSpan.FromSeconds(0.23333333432674408));
        
        gameObject.SetActive(false);
    }

    public void PlayAppear()
    {
        // If Play fails, the message and stack trace are logged instead of the exception reaching
        // the caller.
        try
        {
            ani.Play(Appear);
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
            Debug.LogError(e.StackTrace);
        }
    }
}
