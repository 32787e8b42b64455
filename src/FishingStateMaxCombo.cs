/*
 * Fishing state for a max combo. On entry it publishes the MaxCombo panel state and a heavy
 * haptic, enlarges the splash effects, triggers the camera and rod animations, and tweens the fish
 * back toward the rod. A far fish moves in a straight line and a near fish follows a three-point
 * curve. OutState kills the fish tweens, restores the splash scale and movement speed, triggers
 * the exit animations and publishes Drawing. InState must run before OutState, because it sets
 * fishingBehavior and scale.
 */
using DG.Tweening;
using UnityEngine;
using cfg;
using asap.core;

public class FishingStateMaxCombo : IFishingState
{
    public FishingStateName fishingState => FishingStateName.MaxCombo;
    public FishingBehaviorB fishingBehavior { get; set; }
    public float fishMoveSpeed { get; set; }
    private Vector3 scale; 
    private FishingData fishingData;
    public void InState(FishingBehaviorB fishingBehavior, FishingData fishingData)
    {
        GContext.Publish(ERightState.MaxCombo);
        this.fishingData = fishingData;
        GContext.Publish(new VibrationData(HapticTypes.HeavyImpact));
        this.fishingBehavior = fishingBehavior;
        // The unenlarged scale is kept so that OutState can restore it.
        scale = Vector3.one * fishingData.curFishData.SlashFxScale;
        if(fishingBehavior.fx_fishing_splashloop != null)
        {
            fishingBehavior.fx_fishing_splashloop.transform.localScale = scale * 1.35f;
        }
        if (fishingBehavior.fx_fishing_splashwaveloop != null)
        {
            fishingBehavior.fx_fishing_splashwaveloop.transform.localScale = scale * 1.35f;
        }
        // The move speed is halved while this state is active, and OutState sets it back to 1.
        fishMoveSpeed = 0.5f;
        fishingBehavior.cameraAnimator.SetTrigger("_maxcombo");
        fishingBehavior.fishingRodAnimator.SetTrigger("_maxcombo");

        if (fishingBehavior.Far)
        {
            StatrMoveByEscape();
        }
        else
        {
            StatrMove();
        }
    }

    //最大连击时逃跑距离
    private void StatrMoveByEscape()
    {
        // The range entries are used as [0] minimum, [1] maximum, [2] base and [3] factor per
        // struggling power. For example, {2, 6, 1, 0.5} with power 4 gives 1 + 2 = 3, which stays
        // inside [2, 6].
        var range = GContext.container.Resolve<Tables>().TbFishStatsConfig.FishBackFarRangeParam;
        float moveRange = range[2] + fishingData.StrugglingPower * range[3];
        moveRange = Mathf.Clamp(moveRange, range[0], range[1]);

        Vector3 point = fishingBehavior.GetFish.transform.position;
        // Capping z at the line length first means a fish past it is pulled back from the cap; x
        // is then set to 0.
        if (point.z > fishingData.MaxLinelength)
        {
            point.z = fishingData.MaxLinelength;
        }
        point.z -= moveRange;
        point.x = 0;

        // Stopping the running tweens keeps the new rotation and move from competing with them.
        fishingBehavior.GetFish.transform.DOKill();

        // The fish faces from the target toward itself, that is, away from the direction it moves.
        Vector3 dir = fishingBehavior.GetFish.transform.position - point;
        Quaternion rotation = Quaternion.LookRotation(dir);
        fishingBehavior.GetFish.transform.DORotateQuaternion(rotation, fishingBehavior.GetTurnTime());

        // The straight move takes the rod's ComboTime at a constant rate.
        float moveTime = fishingData.fishRodData.ComboTime;
        fishingBehavior.GetFish.transform.DOMove(point, moveTime).SetEase(DG.Tweening.Ease.Linear);
    }

    //最大连击时三段路径
    private void StatrMove()
    {
        // The first waypoint keeps the fish's y and lies a third of the way from 0 toward the fish
        // on x and two thirds on z. For example, a fish at (6, y, 9) gives (2, y, 6).
        Vector3 point1 = new Vector3(0, fishingBehavior.GetFish.transform.position.y, 0);
        point1.x = Mathf.Lerp(0, fishingBehavior.GetFish.transform.position.x, 1f / 3f);
        point1.z = Mathf.Lerp(0, fishingBehavior.GetFish.transform.position.z, 2f / 3f);

        Vector3 point2 = fishingBehavior.GetFish.transform.position;
        point2.x = 0;
        // The final point is centered at x 0, at the top line's z plus the pull length.
        point2.z = fishingBehavior.RodBehaviour.TopLine.position.z + fishingData.fishingBehaviorConf.reelingToPullLength;

        //模拟贝塞尔曲线
        fishingBehavior.GetFish.transform.DOKill();

        Vector3 dir = fishingBehavior.GetFish.transform.position - point1;
        Quaternion rotation = Quaternion.LookRotation(dir);
        fishingBehavior.GetFish.transform.DORotateQuaternion(rotation, fishingBehavior.GetTurnTime());

        Vector3[] path = new Vector3[] {
            fishingBehavior.GetFish.transform.position, 
            point1,
            point2
        };

        // The near parameters use the same layout, but here moveRange divides ComboTime, so a
        // larger range shortens the path. For example, ComboTime 3 and range 1.5 give 2 seconds.
        var range = GContext.container.Resolve<Tables>().TbFishStatsConfig.FishBackNearRangeParam;
        float moveRange = range[2] + fishingData.StrugglingPower * range[3];
        moveRange = Mathf.Clamp(moveRange, range[0], range[1]);

        float turnTime = 0;
        Vector3 fishPos = fishingBehavior.GetFish.transform.position;
        float moveTime = fishingData.fishRodData.ComboTime / moveRange;
        // Once the turn time has elapsed, each frame points the fish from its new position toward
        // the previous one, which keeps it facing away from its motion. fishPos is updated every
        // frame.
        fishingBehavior.GetFish.transform.DOPath(path, moveTime, PathType.CatmullRom, PathMode.Full3D)
            .OnUpdate(() => {
                turnTime += Time.deltaTime;
                if (turnTime > fishingBehavior.GetTurnTime())
                {
                    var fwd = fishPos - fishingBehavior.GetFish.transform.position;
                    fishingBehavior.GetFish.transform.rotation = Quaternion.LookRotation(fwd);
                }
                fishPos = fishingBehavior.GetFish.transform.position;
            })
            .SetEase(DG.Tweening.Ease.Linear);
    }

    /// <summary>
    /// Movement in this state is driven entirely by the tweens started on entry.
    /// </summary>
    public void UpdateState()
    {
    }

    public void OutState()
    {
        GContext.Publish(ERightState.Drawing);
        // Killing the tweens stops the fish where it is before the next state takes over.
        fishingBehavior.GetFish.transform.DOKill();

        fishingBehavior.cameraAnimator.SetTrigger("_maxcomboExit");
        fishingBehavior.fishingRodAnimator.SetTrigger("_maxcomboExit");
        if (fishingBehavior.fx_fishing_splashloop != null)
        {
            fishingBehavior.fx_fishing_splashloop.transform.localScale = scale;
        }
        if (fishingBehavior.fx_fishing_splashwaveloop != null)
        {
            fishingBehavior.fx_fishing_splashwaveloop.transform.localScale = scale;
        }
        fishMoveSpeed = 1;
    }
}
