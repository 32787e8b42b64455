/*
 * Plays a list of sprites as a frame animation on the Image of the same GameObject. Update
 * advances one frame each time more than 1/FPS seconds have built up, moving forward or backward.
 * When the frames run out it wraps if Loop is set, or else stops and, with hideOnEnd, hides the
 * image. Stop restores the sprite the Image had in Awake. Enabling with AutoPlay stops and then
 * restarts, and disabling stops.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class SpritAnim : MonoBehaviour
{
    private Image ImageSource;
    private Sprite startSprite;

    public float FPS = 5;
    public List<Sprite> SpriteFrames;
    private int mCurFrame;
    private float mDelta;
    public int FrameCount => SpriteFrames.Count;

    public bool IsPlaying;

    public bool AutoPlay;

    public bool Loop;
    public bool hideOnEnd; // 播放结束后隐藏sprit

    public bool setNativeSize;

    public bool Foward = true;

    private void Awake()
    {
        ImageSource = GetComponent<Image>();
        // Captured once so that Stop can put the original sprite back.
        startSprite = ImageSource.sprite;
    }

    private void OnEnable()
    {
        if (AutoPlay)
        {
            Stop();
            Play();
        }
        else
        {
            IsPlaying = false;
        }
    }

    private void OnDisable()
    {
        Stop();
    }

    private void SetSprite(int idx)
    {
        ImageSource.sprite = SpriteFrames[idx];
        if (setNativeSize) ImageSource.SetNativeSize();
    }

    public float timeSpan()
    {
        // At 5 FPS with 10 frames this gives 2 seconds.
        return 1 / FPS * SpriteFrames.Count;
    }

    public void Play()
    {
        // A finished non-looping animation starts again from the first frame.
        if (mCurFrame >= FrameCount)
        {
            mCurFrame = 0;
        }

        IsPlaying = true;
        Foward = true;
        ImageSource.enabled = true;
    }

    /// <summary>
    /// Steps backward from the current frame; it does not reset the index or re-enable the image.
    /// </summary>
    public void PlayReverse()
    {
        IsPlaying = true;
        Foward = false;
    }


    void onPlayEnd()
    {
        if (hideOnEnd)
            ImageSource.enabled = false;
    }


    void Update()
    {
        if (!IsPlaying || FrameCount == 0)
            return;

        mDelta += Time.deltaTime;
        // mDelta is reset to 0 rather than reduced, so leftover time is dropped and at most one
        // frame advances per Update; at 5 FPS the threshold is 0.2 s.
        if (mDelta > 1 / FPS)
        {
            mDelta = 0;
            if (Foward)
            {
                mCurFrame += 1;
            }
            else
            {
                mCurFrame -= 1;
            }


            // Past the last frame, a looping animation restarts at 0; otherwise playback ends with
            // mCurFrame left equal to FrameCount.
            if (mCurFrame >= FrameCount)
            {
                if (Loop)
                {
                    mCurFrame = 0;
                }
                else
                {
                    IsPlaying = false;
                    onPlayEnd();
                    return;
                }
            }
            else if (mCurFrame < 0)
            {
                // Going backward past frame 0 wraps to the last frame when looping, and otherwise
                // ends playback.
                if (Loop)
                {
                    mCurFrame = FrameCount - 1;
                }
                else
                {
                    IsPlaying = false;
                    onPlayEnd();
                    return;
                }
            }

            SetSprite(mCurFrame);
        }
    }

    public void Pause()
    {
        IsPlaying = false;
    }

    public void Resume()
    {
        // Continues from the current frame in the current direction, without resetting either.
        if (!IsPlaying)
        {
            IsPlaying = true;
        }
    }

    public void Stop()
    {
        if (startSprite != null)
        {
            ImageSource.sprite = startSprite;
            // Resizes to native size even when setNativeSize is off.
            ImageSource.SetNativeSize();
        }

        IsPlaying = false;
        mCurFrame = 0;
        mDelta = 0;
    }

    public void Rewind()
    {
        if (SpriteFrames.Count > 0)
        {
            mCurFrame = 0;
            // Shows the first frame at once, before Play starts ticking.
            SetSprite(mCurFrame);
        }

        Play();
    }
}
