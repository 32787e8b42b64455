/*
 * Drives one pop-up tip through its life. Show fills in its text and icon, puts it under the root
 * at the origin, restores full opacity and starts a one-shot timer. ChanngeTime can only move that
 * expiry earlier, and SetPosition eases the tip toward a stacking height. When the timer fires,
 * OnTimeOut reports the removal, then slides and fades the tip out, parks it under a hidden node
 * and hands it back through the callback for reuse. Release instead stops the timer, unloads the
 * icon and destroys the GameObject. expTime and the running timer are changed together so they
 * stay in step.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UI;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    class MessageObject
    {
        private BaseView view;
        private Transform transform;
        private Transform root;
        private Action<MessageObject> removeAc;//超时移除消息
        private Action<MessageObject> callback;//动画播放完毕释放对象

        //Tip资源
        private Text tipText;
        private Image iconImg;
        private RectTransform bgRect;
        private CanvasGroup canvasGroup;
        //私有变量
        private static Transform HIDE_LAYER; //临时存放icon的节点
        /// <summary>
        /// Expiry on the ServerTime clock. Durations in seconds are scaled by 1000 to match it, and
        /// ChanngeTime compares against this value.
        /// </summary>
        private long expTime; 

        public MessageObject(BaseView view,Transform transform, Transform root, Action<MessageObject> removeAc, Action<MessageObject> callback)
        {
            this.view = view;
            this.transform = transform;
            this.removeAc = removeAc;
            this.callback = callback;
            this.root = root;
            // The prefab must contain a "txttmp" child with a Text and a "txttmp/icon" child with
            // an Image, because both are looked up by path.
            this.tipText = transform.Find("txttmp").GetComponent<Text>();
            this.iconImg = transform.Find("txttmp/icon").GetComponent<Image>();
            this.bgRect = transform.GetComponent<RectTransform>();
            this.canvasGroup = transform.GetComponent<CanvasGroup>();
        }

        /// <summary>
        /// 播放
        /// </summary>
        /// <param name="message"></param>
        public void Show(PopMessage message, float duration)
        {
            //设置图标和文本
            view.LoadTex2d(message.iconPath, iconImg);
            tipText.text = message.tip;

            //位置设置
            transform.SetParent(root, false);
            // A recycled tip arrives from the hidden node still in the end state of its exit
            // tween, so its position, scale and sibling order are reset here. Making it the last
            // sibling draws it above older tips.
            transform.localPosition = Vector3.zero;
            transform.localScale = Vector3.one;
            transform.SetAsLastSibling();
            //正常的透明度
            canvasGroup.alpha = 1f;
            //播放时间
            expTime = ServerTime.Ins.Time + (long)(duration * 1000) ;//过期时间
            Timer.Once(duration, OnTimeOut);
        }

        /// <summary>
        /// 异常播放
        /// </summary>
        /// <param name="duration"></param>
        public void ChanngeTime(float duration)
        {
            //展示时间
            long newExpireTime = ServerTime.Ins.Time + (long)(duration * 1000);//播放异常时，新的过期时间
            //如果新的过期时间早于当前播放的，则计算新的过期时间和计时器
            if(newExpireTime < expTime) {
                // Only a shorter time replaces the current one. With 3 s left, a call with 1
                // restarts the timer for 1 s, while a call with 5 changes nothing.
                Timer.Clear(OnTimeOut);
                //设置新的过期时间和，计时器
                this.expTime = newExpireTime;
                Timer.Once(duration, OnTimeOut);
            }
        }
        /// <summary>
        /// 检查高度
        /// </summary>
        /// <param name="yValue"></param>
        public void SetPosition(float yValue)
        {
            // Each call keeps x and moves y 30% of the remaining distance. Repeated calls from 0
            // toward 100 give 30, 51, 65.7 and so on.
            this.bgRect.anchoredPosition = new Vector2(this.bgRect.anchoredPosition.x, Mathf.Lerp(this.bgRect.anchoredPosition.y, yValue, 0.3f));
        }

        //释放
        public void Release()
        {
            // A null view marks an already released tip, so a second call returns at once.
            if (view == null)
            {
                return;
            }
            Timer.Clear(OnTimeOut);
            this.view.UnLoadCacheRes(this.iconImg, true);
            this.view = null;
            if (this.transform)
            {
                GameObject.Destroy(this.transform.gameObject);
                this.transform = null;
            }
            this.callback = null;
        }

        /// <summary>
        /// 超时移除
        /// </summary>
        private void OnTimeOut()
        {
            //真正执行超时移除
            removeAc(this);  //回调给MessageComponent挪动所有的弹窗位置

            // removeAc runs first so the other tips can shift. This tip then animates out over 0.2
            // s, moving up to local Y 170 while its alpha falls from 1 to 0.
            Sequence sq = DOTween.Sequence();

            sq.Append(bgRect.DOLocalMoveY(170, 0.2f).SetEase(DG.Tweening.Ease.OutQuart)); // 移动到Y=170
            sq.Join(
                    DG.Tweening.DOTween.To(() => 1, (v) => canvasGroup.alpha = v, 0, 0.2f)
                    ); // 透明度动画
            // When the tween ends, the tip is parked under the hidden layer instead of being
            // destroyed and is passed to callback for reuse. The hidden layer is found once from
            // the "Hide" child of "UI" and shared by all tips.
            sq.onComplete = () =>
            {
                view.UnLoadCacheRes(iconImg);
                if (!HIDE_LAYER)
                {
                    HIDE_LAYER = GameObject.Find("UI").transform.Find("Hide");
                }
                this.transform.SetParent(HIDE_LAYER);
                callback(this);
            };
        }

    }
}
