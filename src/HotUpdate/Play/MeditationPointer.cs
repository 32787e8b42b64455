/*
 * Shows a pulsing pointer image tinted to a ball colour. Play swaps the sprite only when the
 * colour changes and starts the pulse once, optionally after 0.3 seconds. Clear hides it, cancels
 * a pending delayed start and pauses the pulse so the next Play can start it again; Destory kills
 * the tween for good.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class MeditationPointer
    {
        private Transform transform;
        private Image image;
        private MeditationWindow win;
        private Sequence sequence;
        private BallColor color;
        /// <summary>
        /// True from Play until Clear, so repeated Play calls only update the colour.
        /// </summary>
        private bool isPlaying;
        public MeditationPointer(MeditationWindow win, Transform transform)
        {
            this.win = win;
            this.transform = transform;
            image = transform.GetComponent<Image>();
        }

        public void SetPosition(float x, float y)
        {
            // Only x and y change; the current z is kept.
            this.image.transform.position = new Vector3(x, y,this.image.transform.position.z);
        }

        public void SetActive(bool isActive)
        {
            GameObjectUtil.SetActive(image, isActive);
        }

        public void Clear()
        {
            GameObjectUtil.SetActive(image, false);
            //防止此时播动画 被清了
            Timer.Clear(PlayAnim);
            sequence?.Pause();
            isPlaying = false;
        }

        public void Destory()
        {
            sequence?.Kill();
            sequence = null;
        }

        public void Play(BallColor color,bool delay)
        {
            if (color != this.color)
            {
                //修改图片
                this.color = color;
                win.LoadTex2d(UIAssetDefine.AtLoadMeditation + UIConfigure.GetPubblePointColor(color), image);
            }
            if (!isPlaying)
            {
                isPlaying = true;
                //显示
                if (delay)
                {
                    Timer.Once(0.3f, PlayAnim);
                }
                else
                {
                    PlayAnim();
                }
            }
        }

        /// <summary>
        /// The looping scale tween (0.6 up to 1.1 and back, 0.3 s each way, unscaled time) is built
        /// once with auto-kill off so it survives between plays; later calls restart it from scale
        /// 0.6.
        /// </summary>
        private void PlayAnim()
        {
            transform.localScale = Vector3.one * 0.6f;
            if (sequence == null)
            {
                sequence = DOTween.Sequence().SetAutoKill(false).SetUpdate(true);
                sequence.Append(transform.DOScale(1.1f, 0.3f).SetEase(Ease.InSine));
                sequence.Append(transform.DOScale(0.6f, 0.3f).SetEase(Ease.OutSine));
                sequence.SetLoops(-1);
            }
            else
            {
                sequence.Restart();
            }
        }
    }
}
