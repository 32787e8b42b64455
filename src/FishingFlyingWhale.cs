/*
 * Plays a scripted sequence in which the hooked fish is moved to a fixed eat point and taken by a
 * larger fish before normal drawing resumes. StartFlying stores the behavior and data that every
 * step reads, then starts FishMove. FishMove waits for the fish to arrive, reparents it to the
 * animation root and fires the eat, rod, time-scale, darkness and exit steps. After drawingDelay
 * it switches the rod to drawing, and FishSwimming sends the fish back to its waiting position.
 */
using System;
using asap.core;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 鱼补伴随游动.
/// </summary>
public abstract class FishingFlyingFish : MonoBehaviour
{
	protected FishingBehaviorB fishingBehavior;
	protected FishingData fishingData;

	public abstract void StartFlying(FishingBehaviorB fishingBehavior, FishingData fishingData);
}

public class FishingFlyingWhale : FishingFlyingFish
{
	public float enterDelayTime = 1f;
	public float rodInactiveDelay = 1.1f;
	/// <summary>
	/// Both rod delays count from the start of RodMove. With the defaults the second wait is 2.83 −
	/// 1.1 = 1.73 s, so ShowRod(true) runs 2.83 s in.
	/// </summary>
	public float rodAppearDelay = 2.83f;
	/// <summary>
	/// Counted after the enter wait, so with the defaults drawing starts 1 + 3 = 4 s after
	/// StartFlying, one second before AniExitTime fires at 1 + 4 = 5 s.
	/// </summary>
	public float drawingDelay = 3f;
	public float fishSpSwimmingToMapTime = 1f;
	public float spExitDelay = 4f;
	public float spDamageProtectionTime = .2f;
	public Vector3 fishSpEatPoint = new Vector3(0, -3f, 35f);
	public Vector3 fishToMouthPos = new Vector3(-1.5f, 0, -0.1f);
	public Vector3 fishToMouthRot = new Vector3(0, 86, 0);
   
	public override void StartFlying(FishingBehaviorB fishingBehavior, FishingData fishingData)
	{
		this.fishingBehavior = fishingBehavior;
		this.fishingData = fishingData;
		FishMove();
	}
	async void FishMove()
	{
		GameObject fish = fishingBehavior.GetFish;
		Quaternion quaternion = Quaternion.LookRotation(fish.transform.position - fishSpEatPoint);
		fish.transform.DORotateQuaternion(quaternion, .1f);
		
		fish.transform.DOMove(fishSpEatPoint, enterDelayTime);
		await Awaiters.Seconds(enterDelayTime);
		fishingBehavior.CameraToFish = false;
		fishingData.mainCamera.DOLocalRotateQuaternion(Quaternion.identity, .5f);
            
		fishingBehavior.FishBehaviour.transform.parent = fishingBehavior.FishComeAnimationRoot.transform;
		fishingBehavior.FishBehaviour.transform.localPosition = fishToMouthPos;
		fishingBehavior.FishBehaviour.transform.localEulerAngles = fishToMouthRot;
        
		FishingPanel_Advanced.Instance?.ShowState(3);
		// None of these calls are awaited, so the async ones run side by side, each timing itself
		// from this point.
		EatFishAction();
		RodMove();
		AniEatTimeScale();
		DarknessTimeDelay();
		AniExitTime();
        
		await Awaiters.Seconds(drawingDelay);
            
		fishingBehavior.DestroySwimFish();
		fishingBehavior.RodDrawing();
		fishingBehavior.SetDrawingForce(1);
		asap.core.GContext.Publish<LoadFishListEvent>(new LoadFishListEvent()
		{
			isShow = true
		});
		fishingBehavior.CameraToFish = true;
		FishSwimming();
	}
    
	async void RodMove()
	{
		fishingBehavior.fishingRodAnimator.SetTrigger("_pulling");
		GContext.Publish(ERightState.Pulling);
		await Awaiters.Seconds(rodInactiveDelay);
            
		float delay = rodAppearDelay - rodInactiveDelay;
            
		fishingBehavior.ChangelineStartPos();
		GContext.Publish(ERightState.Preparing);
		await Awaiters.Seconds(delay);
		fishingBehavior.IsChangelineStartPos = false;
		fishingBehavior.ShowRod(true);
	}
	async void AniEatTimeScale()
	{
		FishingBehaviorConf fishingBehaviorConf = fishingData.fishingBehaviorConf;
		await Awaiters.Seconds(fishingBehaviorConf.timeEatStartScale);
		float fadeTime = fishingBehaviorConf.timeEatEndScale - fishingBehaviorConf.timeEatStartScale;
		// The getter always returns timeEatMinScale, so timeScale runs from that minimum back to 1
		// over timeEatEndScale − timeEatStartScale; for example, a start of 0.5 and an end of 1.5
		// give a 1 s ramp.
		DOTween.To(() => fishingBehaviorConf.timeEatMinScale, x =>
		{
			Time.timeScale = x;
		}, 1, fadeTime).SetEase(fishingBehaviorConf.timeEatScaleCurve);
		// This wait lasts the full timeEatEndScale, counted from the tween's start, and afterwards
		// timeScale is set to exactly 1.
		await Awaiters.Seconds(fishingBehaviorConf.timeEatEndScale);
		Time.timeScale = 1;
	}
	private void EatFishAction()
	{
		fishingBehavior.FishSwimBehaviour.gameObject.SetActive(false);
		fishingBehavior.fx_fishbosscome.SetActive(false);
		fishingBehavior.fishCome.FishComeStop();
		Vector3 eatPos = fishSpEatPoint;
		fishingBehavior.fishCome.transform.localPosition = eatPos;
		fishingBehavior.FishSwimBehaviour.gameObject.SetActive(true);
		fishingBehavior.fishCome.animator.Play("FishBossPullingBiteSp");
		fishingBehavior.FishSwimBehaviour.PlayBite();
		fishingBehavior.cameraAnimator.Play("CameraAnimationWhaleSp");
	}
	private void FishSwimming()
	{
		Vector3 move = new Vector3();
		move.y = fishingBehavior.GetFishUnderwaterOffset();
		move.z = fishingBehavior.WaitingZ();
		// The fish is snapped to the animation root, then tweened to x 0 at the underwater depth
		// and waiting z, and its effect position is updated each tween frame.
		fishingBehavior.GetFish.transform.position = fishingBehavior.FishComeAnimationRoot.transform.position;
		var tmpPos = new Vector3(0, move.y, move.z);
		fishingBehavior.GetFish.transform.DOMove(tmpPos, fishSpSwimmingToMapTime).OnUpdate(() =>
		{
			fishingBehavior.SetCurFishEffectPos();
		});
		fishingBehavior.FishTurn();
	}
	private void DarknessTimeDelay()
	{
		var fishEatFishData = asap.core.GContext.container.Resolve<cfg.Tables>().TbFishEatFish.GetOrDefault(fishingData.swimFishData.EatFishID);
		// With no entry for EatFishID there is neither darkness nor warning; with an entry, the
		// warning shows whether or not darkness is set.
		if (fishEatFishData == null) return;
		if (fishEatFishData.IsDarkness)
		{
			var weatherEvent = new WeatherEvent()
			{
				State = 1
			};
			GContext.Publish(weatherEvent);
			fishingData.isWeather = true;
			// IsPlay is only set true by Weather.OnWeatherEvent, so the BGM change depends on that
			// listener having handled this event.
			if (weatherEvent.IsPlay)
			{
				GContext.Publish(new Game.EventBGMSound("BGM_WeatherChange", 0));
			}
		}

		FishingPanel_Advanced.Instance?.ShowWarning(fishEatFishData.WarningAfterEat);
	}
	private async void AniExitTime()
	{
		await Awaiters.Seconds(spExitDelay);
		fishingBehavior.StartMoveFish();
		fishingBehavior.cameraAnimator.Play("Drawing01");
		fishingBehavior.fishCome.animator.Play("Idle01");

		GContext.Publish(new OnEatEndEvent());
	}
}
