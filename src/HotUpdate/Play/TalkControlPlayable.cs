/*
 * Drives a UI Text from a timeline. SetTarget finds the Text under the bound object. On each frame
 * the clip time picks one line of talkList, looks it up through Lang, and fades it in and out.
 */
using AOT;
using System;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    [Serializable]
    public class TalkControlPlayable : PlayableBehaviour
    {
        /// <summary>
        /// Seconds per line. The inspector minimum of 0.3 stays above twice lerpTime, so the
        /// fade-in and fade-out don't overlap.
        /// </summary>
        [Range(0.3f, 100f)]
        public float avgTime = 0.5f;

        public string[] talkList;

        //控制结点
        private GameObject control;

        //控制物体挂的组件
        private Text text;

        private readonly float lerpTime = 0.1f;

        public void SetTarget(GameObject pControl)
        {
            //脚本对象绑定一个置顶的GameObject
            control = pControl;
            //在子物体中查找指定脚本
            TalkComponent com = control.GetComponentInChildren<TalkComponent>();
            if (com)
            {
                //赋初值
                text = com.text;
            }
        }

        //在这里控制脚本对象的行为
        //激活该结点时被调用，控制text脚本的内容信息，每帧调用
        public override void ProcessFrame(Playable playable, FrameData info, object playerData)
        {
            //如果控制时间文件长度小于0，或者控制物体为空，则不控制
            if (playable.GetDuration() <= 0 || !text)
            {
                return;
            }

            SetTextAndAlpha((float)playable.GetTime());
        }

        private void SetTextAndAlpha(float time)
        {
            // Each line gets avgTime seconds, so time 1.23 at 0.5 gives index 2, with 0.23 s
            // elapsed in that line.
            int index = (int)(time / avgTime);
            if (index >= 0 && index < talkList.Length)
            {
                //计算单句对白播放已经进行的时间
                float realTime = time - index * avgTime;
                // Lerp clamps t to the range 0 to 1, so alpha rises over the first 0.1 s, holds at
                // 1, then falls over the last 0.1 s; at 0.45 of a 0.5 s line it is 0.5.
                float lerpT = lerpTime;
                float unLerpT = avgTime - lerpT;
                //计算透明度 前半段渐变出现 后半段渐变消失
                float alpha = Mathf.Lerp(0, 1, realTime / lerpT) * Mathf.Lerp(1, 0, (realTime - unLerpT) / lerpT);

                string word = Singleton<Lang>.Ins.Get(talkList[index]);
                if (text.text != word)
                {
                    text.text = word;
                }
                Color curColor = text.color;
                text.color = new Color(curColor.r, curColor.g, curColor.b, alpha);
            }
            else
            {
                text.text = string.Empty;
            }
        }
    }
}
