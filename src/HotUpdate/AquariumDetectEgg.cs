/*
 * Builds a vertical slot-machine strip of icons under Viewport/Content and animates it so it stops
 * on a chosen icon. SetIcon must be called before Play. It clones the hidden template row for each
 * random filler entry, then for the target icon, then for one more random icon after it. Play
 * scrolls the content in steps of one row height: two fast passes, then a small random overshoot,
 * then a settle on the target row. The target always sits at row allCount + maIndex.
 */
using cfg;
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UniRx;
using UnityEngine.UI;
using asap;
using asap.core;
using DG.Tweening.Plugins;

namespace HotUpdate
{
    public class AquariumDetectEgg : MonoBehaviour
    {
        private RectTransform Content;
        private GameObject icon_item;
        // 行高
        private float height;
        // 滚动次数
        private int curAllCount;
        private IUIService uIService;

        private void Init()
        {
            uIService = GContext.container.Resolve<IUIService>();
            Content = transform.Find("Viewport/Content").GetComponent<RectTransform>();
            icon_item = transform.Find("Viewport/Content/Item").gameObject;
            // Every scroll offset in Play is a multiple of this template row height.
            height = icon_item.GetComponent<RectTransform>().rect.height;
            icon_item.SetActive(false);
        }

        /// <summary>
        /// iconNameList must be non-empty, because filler icons are drawn from it by random index.
        /// </summary>
        public void SetIcon(List<string> iconNameList, string curIcon, int index)
        {
            Init();
            curAllCount = 0;
            string str = curIcon;
            // allCount grows on every call. For example, with the default 5 and index 3, allCount
            // becomes 8, so 10 filler rows are built and the target lands on row 10.
            allCount += index;
            // 初始滚动
            for (int i = 0; i < allCount + maIndex; i++)
            {
                // Random fillers can repeat the target icon.
                var _str = iconNameList[UnityEngine.Random.Range(0, iconNameList.Count)];
                SetMapBg(_str);
            }
            // 要滚动到目标停止的位置
            SetMapBg(str);
            // 下一个
            SetMapBg(iconNameList[UnityEngine.Random.Range(0, iconNameList.Count)]);
        }

        private void SetMapBg(string bg)
        {
            var icon = GameObject.Instantiate(icon_item, Content);
            var icon_map = icon.transform.GetChild(0).GetComponent<Image>();
            icon.SetActive(true);
            uIService.SetImageSprite(icon_map, bg);
            curAllCount++;
        }

        public void Play()
        {
            var sequence = DOTween.Sequence();
            // 先快速滚动一定次数 完成
            sequence.Append(Content.DOAnchorPosY(allCount * height, 0.08f * allCount).SetLoops(2).SetEase(Ease.Linear));
            // 再慢速滚动 
            float endY = (allCount + maIndex + UnityEngine.Random.Range(-0.5f, 0.5f));
            sequence.Append(Content.DOAnchorPosY(endY * height, 0.2f).SetEase(Ease.Linear));
            // 回弹机制
            sequence.Append(Content.DOAnchorPosY((allCount + maIndex) * height, 0.2f).SetEase(Ease.InSine));

            sequence.Play();
        }

        /// <summary>
        /// SetIcon changes allCount, while maIndex stays fixed at two rows of filler beyond
        /// allCount.
        /// </summary>
        private int allCount = 5;
        private int maIndex = 2;

    }
}
