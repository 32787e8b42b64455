/*
 * Animates the drill through a Spine skeleton and DOTween. Init records the resting position and
 * hides the drill. PlayEnter slides the drill in from a start point back to rest. PlayDrill plays
 * the start animation once and then loops the spin. GetDrillTween snaps the drill back to rest and
 * returns a move toward a target for the caller to sequence.
 */
using asap.core;
using DG.Tweening;
using Game;
using Spine.Unity;
using System;
using System.Threading.Tasks;
using UnityEngine;
using SpineGraphic = Spine.Unity.SkeletonGraphic;

public class EventBreakDrill : EventBreakDrillDisplay
{
    /// <summary>
    /// 钻机从起始位置滑回原位的重置动画所需要使用的时长。
    /// </summary>
    [SerializeField]
    private float _jiandaDrillResetDuration = 0.3f;

    [SerializeField]
    private SkeletonGraphic aniDrill;

    [SerializeField]
    private GameObject fxDrill;

    private const string _drillAnimationStart = "drill_start";
    private const string _drillAnimationSpin = "drill_spin";
    private const string _drillAnimationIdle = "drill_idle";

    private Vector3 _originalPos;

    public override void Init()
    {
        // Every later move returns to this captured position, so Init has to run once while the
        // drill sits at its resting place.
        _originalPos = transform.position;
        gameObject.SetActive(false);
    }

    public override async void PlayDrill(float readyDuration = 0)
    {
        fxDrill.SetActive(true);
        GContext.Publish(new EventUISound("audio_ui_drill_drill_launch"));
        await PlayDrillAnimationReady(_drillAnimationStart, readyDuration);
        PlayDrillAnimationLoop(_drillAnimationSpin);
    }

    private void PlayIdle()
    {
        fxDrill.SetActive(false);
        PlayDrillAnimationLoop(_drillAnimationIdle);
    }

    private async Task PlayDrillAnimationReady(string animationName, double duration = 0)
    {
        var track = aniDrill.AnimationState.SetAnimation(0, animationName, false);
        // A zero duration means waiting for the start clip's own length; for example, a 0.8 s clip
        // delays the spin loop by 0.8 s.
        if(duration == 0)
        {
            duration = track.Animation.Duration;
        }
        await Task.Delay(TimeSpan.FromSeconds(duration));
    }

    private void PlayDrillAnimationLoop(string animationName)
    {
        try
        {
            aniDrill.AnimationState.SetAnimation(0, animationName, true);
        }
        catch (Exception e)
        {
            Debug.Log("[EventBreak] Play Spine Animation Error: " + e.Message + "\n" + e.StackTrace);
        }
    }

    public override async void PlayEnter(Vector3 startPos)
    {
        try
        {
            var oriPos = _originalPos;
            PlayIdle();
            transform.position = startPos;
            // 等待一帧后再显示钻机并移回原位。
            await Awaiters.NextFrame;
            gameObject.SetActive(true);
            transform.DOMove(oriPos, _jiandaDrillResetDuration);
        }
        catch (Exception e)
        {
            Debug.Log("[EventBreak]" + e.Message + "\n" + e.StackTrace);
        }
    }

    public override Tween GetDrillTween(Vector3 endPos, float duration = 0.5f)
    {
        // Snapping to rest first makes every drill tween start from the same point, wherever a
        // previous tween left the drill.
        transform.position = _originalPos;
        return transform.DOMove(endPos, duration).SetEase(Ease.InSine);
    }

    public override float Y => transform.position.y;
}
