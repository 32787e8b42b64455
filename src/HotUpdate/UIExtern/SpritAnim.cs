/*
 * Plays a list of sprites frame by frame on the Image of the same GameObject. Update adds up
 * deltaTime and moves curFrame one step per 1/fps, forward or backward. At either end it wraps
 * when loop is set, or else stops and optionally hides the Image. Awake records the starting
 * sprite, which Stop restores. autoPlay restarts playback on every enable, and disabling always
 * stops it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.UIExtern
{
    [RequireComponent(typeof(Image))]
    public class SpritAnim : MonoBehaviour
    {
        /// <summary>
        /// Frames per second. A value of 0 makes 1/fps infinite, so frames never advance.
        /// </summary>
        public float fps = 5;
        public bool foward = true;

        /// <summary>
        /// 动画 精灵帧
        /// </summary>
        public List<Sprite> spriteFrames = new List<Sprite>();

        /// <summary>
        /// 是否播放
        /// </summary>
        public bool isPlaying = false;

        /// <summary>
        /// 自动播放
        /// </summary>
        public bool autoPlay = false;

        /// <summary>
        /// 循环播放
        /// </summary>
        public bool loop = false;

        /// <summary>
        /// 播放完成 隐藏
        /// </summary>
        public bool hideOnEnd = false;

        /// <summary>
        /// Sprite设置成原始大小
        /// </summary>
        public bool setNativeSize = false;

        public int FrameCount => spriteFrames.Count;

        private Image ImageSource;

        private Sprite startSprite;
        private int curFrame = 0;
        private float delta = 0;

        private void Awake()
        {
            ImageSource = GetComponent<Image>();
            startSprite = ImageSource.sprite;
        }

        private void OnEnable()
        {
            if (autoPlay)
            {
                // Stop restores the starting sprite before playing; curFrame is not reset, so
                // playback continues from the frame it was on.
                Stop();
                Play();
            }
            else
            {
                isPlaying = false;
            }
        }

        private void OnDisable()
        {
            Stop();
        }

        private void Update()
        {
            if (!isPlaying || FrameCount == 0)
            {
                return;
            }

            delta += Time.deltaTime;
            // delta is reset to 0 instead of reduced, so leftover time is dropped and at most one
            // frame advances per Update. Example: at fps 5 a frame lasts just over 0.2 s.
            if (delta > 1 / fps)
            {
                delta = 0;
                if (foward)
                {
                    curFrame++;
                }
                else
                {
                    curFrame--;
                }

                // A finished forward pass leaves curFrame at FrameCount and the last frame on
                // screen; Play resets it to 0.
                if (curFrame >= FrameCount)
                {
                    if (loop)
                    {
                        curFrame = 0;
                    }
                    else
                    {
                        isPlaying = false;
                        OnPlayEnd();
                        return;
                    }
                }
                else if (curFrame < 0)
                {
                    if (loop)
                    {
                        curFrame = FrameCount - 1;
                    }
                    else
                    {
                        isPlaying = false;
                        OnPlayEnd();
                        return;
                    }
                }

                SetSprite(curFrame);
            }
        }

        /// <summary>
        /// Seconds for one pass over all frames. Example: 10 frames at 5 fps gives 2.
        /// </summary>
        public float TimeSpan()
        {
            return 1 / fps * spriteFrames.Count;
        }

        /// <summary>
        /// 播放
        /// </summary>
        public void Play()
        {
            // Play always runs forward. No frame is shown immediately; the first change comes
            // after 1/fps.
            if (curFrame >= FrameCount)
            {
                curFrame = 0;
            }

            isPlaying = true;
            foward = true;
            ImageSource.enabled = true;
        }

        /// <summary>
        /// 反向播放
        /// </summary>
        public void PlayReverse()
        {
            isPlaying = true;
            foward = false;
            ImageSource.enabled = true;
        }

        /// <summary>
        /// 暂停
        /// </summary>
        public void Pause()
        {
            isPlaying = false;
        }

        /// <summary>
        /// 从当前帧开始播放
        /// </summary>
        public void Resume()
        {
            if (!isPlaying)
            {
                isPlaying = true;
            }
        }

        /// <summary>
        /// 停止
        /// </summary>
        public void Stop()
        {
            // Always applies SetNativeSize to the restored sprite, whatever setNativeSize says.
            // curFrame and delta are left unchanged.
            if (startSprite != null)
            {
                ImageSource.sprite = startSprite;
                ImageSource.SetNativeSize();
            }

            isPlaying = false;
        }

        /// <summary>
        /// 返回第一帧开始播放
        /// </summary>
        public void Rewind()
        {
            if (spriteFrames.Count > 0)
            {
                // Shows frame 0 at once, then plays forward from it.
                curFrame = 0;
                SetSprite(curFrame);
            }

            Play();
        }

        private void SetSprite(int idx)
        {
            // idx must lie within spriteFrames.
            ImageSource.sprite = spriteFrames[idx];
            if (setNativeSize)
            {
                ImageSource.SetNativeSize();
            }
        }

        private void OnPlayEnd()
        {
            if (hideOnEnd)
            {
                ImageSource.enabled = false;
            }
        }
    }
}
