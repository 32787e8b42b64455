/*
 * Drives a fish model's Animator and exposes its bone transforms by name. While enabled, it
 * listens for FishRotateEvent to stop, spin or nudge its z rotation, and for the fishing play
 * event to play a click reaction with a delayed sound and splash. Its box collider starts disabled
 * until EnableCollider turns it on.
 */
using System;
using System.Collections;
using asap.core;
using DG.Tweening;
using Game;
using GameCore;
using UniRx;
using UnityEngine;
using UnityEngine.AddressableAssets;

/// <summary>
/// State 0 stops rotation, 1 starts a continuous spin and 2 turns once by rotate degrees; rotate is
/// read only for state 2.
/// </summary>
public struct FishRotateEvent
{
    
        public float rotate;
        public int state;

        public FishRotateEvent(float rotate,int state)
        {
            this.rotate = rotate;
            this.state = state;
        }
}
public class Fish : MonoBehaviour
{
    public Transform mouthPos;
    public Transform Head;
    public Transform LeftEye;
    public Transform RightEye;
    public Transform Fin;
    public Transform Tail;
    public Transform Neck;
    public Transform Root;
    
    public Animator animator;
    
    private BoxCollider boxCollider;
    /// <summary>
    /// Awake applies this flag, so the collider starts disabled unless EnableCollider has already
    /// set it.
    /// </summary>
    private bool isCollider = false;
    
    [HideInInspector]
    public GameObject modeGo;
    
    private IDisposable disposable = null;
    
    private float _fishAnimSpeed;
    /// <summary>
    /// The setter pushes the speed to the animator at once; SetTrigger forces speed 1 and
    /// PlaySwim01 restores this stored value.
    /// </summary>
    public float FishAnimSpeed
    {
        get => _fishAnimSpeed;
        set
        {
            _fishAnimSpeed = value;
            animator.speed = _fishAnimSpeed;
        }
    }


    private void Awake()
    {
        boxCollider = GetComponent<BoxCollider>();
        if (boxCollider)
        {
            boxCollider.enabled = isCollider;
        }
    }

    /// <summary>
    /// Maps six bone names to their assigned transforms; mouthPos and Root are not reachable here,
    /// and any other name returns null.
    /// </summary>
    public Transform Find(string name)
    {
        switch (name)
        {
            case "Fin":
                return Fin;
            case "Tail":
                return Tail;
            case "Neck":
                return Neck;
            case "Head":
                return Head;
            case "LeftEye":
                return LeftEye;
            case "RightEye":
                return RightEye;
            default:
                return null;    
        }
    }

    private void OnEnable()
    {
        // Kills any tween left from before the object was disabled, so a spin does not resume on
        // its own.
        transform.DOKill();
        disposable = GContext.OnEvent<FishRotateEvent>()
            .Subscribe(OnFishingRotate);
        GameEventMgr.Instance.AddListener(GameEvents.EventFishingPlay, PlayerClick);
    }
    
    private void OnDisable()
    {
        // Relies on OnEnable having subscribed, since Unity calls OnDisable only after OnEnable.
        disposable.Dispose();
        disposable = null; 
        GameEventMgr.Instance.RemoveListener(GameEvents.EventFishingPlay, PlayerClick);
    }
    
    public void EnableCollider()
    {
        isCollider = true;
        if (boxCollider)
        {
            boxCollider.enabled = true;
        }
    }

    /// <summary>
    /// Each call multiplies the box size again and returns half its diagonal, e.g. size (1,1,1)
    /// scaled by 2 becomes (2,2,2) and returns about 1.73; without a collider it returns 0.
    /// </summary>
    public float GetColliderSize(float size)
    {
        if (boxCollider)
        {
            boxCollider.isTrigger=true;
            boxCollider.size *= size;
            return boxCollider.size.magnitude / 2;
        }
        
        return 0;
    }

    private void PlayerClick()
    {
        // The click reaction plays only while layer 0 is showing the Idle01 clip.
        if (animator != null && animator.GetCurrentAnimatorClipInfo(0)[0].clip.name == "Idle01")
        {
            StartCoroutine(PlayClickSound());
            animator.SetTrigger("Click01");
        }
    }

    // 玩家抢鱼 鱼咬
    public void PlayBite()
    {
        animator.SetTrigger("Bite01");
    }

    // 玩家抢鱼跳
    public void PlayJump()
    {
        animator.SetTrigger("Jump01");
    }
    
    // 开场出场动画
    public void SetTrigger(string triggerName)
    {
        // Clears the Swim01 bool and plays the entrance at normal speed; PlaySwim01 brings back
        // the stored swim speed.
        animator.SetBool("Swim01",false);
        animator.speed = 1;
        animator.SetTrigger(triggerName);
    }

    public void PlaySwim01()
    {
        animator.speed = _fishAnimSpeed;
        animator.SetTrigger("Swim01");
    }

    
    public void SetSkillInt(int inValue)
    {
        animator.SetInteger("SkillIndex",inValue);
    }

    public void SetSkillType(int inValue)
    {
        animator.SetInteger("SkillType",inValue);
    }
    
    IEnumerator PlayClickSound()
    {
        var fishingData = GContext.container.Resolve<FishingData>();
        // The wait length comes from the current fish's data, read when the coroutine starts.
        yield return new WaitForSeconds(fishingData.curFishData.DelaySplashClick);
        GContext.Publish(new EventFishingSound(SoundType.audio_fishing_pulling_fishflapping));
        if (!string.IsNullOrEmpty(fishingData.curFishData.FxWaterSplash))
        {
            GContext.Publish(new PlayerRaindropEvent()
            {
                FxWaterSplash = fishingData.curFishData.FxWaterSplash
            });
        }
    }

    public void Pulling()
    {
        if (animator != null)
        {
            animator.SetTrigger("Pulling01");
        }
    }

    public int rotateSpeed = 10;
    
    void OnFishingRotate(FishRotateEvent fishRotateEvent)
    {
        OnFishingRotate(fishRotateEvent.rotate, fishRotateEvent.state);
    }
    void OnFishingRotate(float rotate, int state)
    {
        if (state == 0) // 停止
        {
            transform.DOKill();
        }
        else if (state == 1) // 旋转
        {
            transform.DOKill();
            // Targets the current z plus 360 with a linear, endless loop, so rotateSpeed acts as
            // the seconds per full turn, e.g. one turn every 10 seconds by default.
            transform.DOLocalRotate(Vector3.forward * (transform.localEulerAngles.z+360), rotateSpeed, RotateMode.FastBeyond360)
                .SetEase(Ease.Linear).SetLoops(-1);  
        }
        else if (state == 2) // 旋转 从方向盘调整
        {   
            // Adds rotate degrees about the local z axis once per event, without any tween.
            transform.Rotate(Vector3.forward * rotate);

        }
    }
}
