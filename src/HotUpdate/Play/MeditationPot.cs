/*
 * Scoring slot for falling balls: any colliding object whose name contains "Ball" plays an effect
 * and adds a catapult score worth score times multiple, then splash-destroys the ball.
 */
using AOT;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class MeditationPot : MonoBehaviour
    {
        private int score = 0;
        private int multiple = 0;
        private MeditationWindow win;
        private Text text;

        private void Awake()
        {
            win = Singleton<WindowManager>.Ins.Get<MeditationWindow>();
            text = transform.GetComponent<Text>();
        }

        /// <summary>
        /// 碰撞检测
        /// </summary>
        /// <param name="col"></param>
        void OnCollisionEnter2D(Collision2D col)
        {
            if (col.gameObject.name.Contains("Ball"))
            {
                var ball = col.gameObject.GetComponent<MeditationBall>();
                var effectPos = col.transform.position;
                effectPos.y -= 0.3f;
                win.GetEffect().Play(effectPos, score* multiple, ball.color);
                win.OnCatapultScoreAdd(ball.catapultIdx, score, score* multiple);
                ball.SplashDestroy();
            }
        }

        /// <summary>
        /// Does not refresh the label, so call SetMultiple afterwards; multiple starts at 0, so
        /// hits are worth nothing until SetMultiple runs.
        /// </summary>
        public void SetInitScore(int score)
        {
            this.score = score;
        } 

        public void SetMultiple(int multiple)
        {
            this.multiple = multiple;
            text.text = (score * multiple).ToString();
        }

        public void PlayAnim()
        {
        }
    }
}
