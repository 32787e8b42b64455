/*
 * Drives the score-gift marker in the meditation window. SetScore returns shown gift icons to the
 * pool and queues the score-prize rows above the given score. OnUpdate, polled repeatedly, takes
 * the head of that queue and slides its icon left in proportion to score progress. Once
 * MeditationData.Score reaches the threshold, it shakes the icon, flies it to the window's point
 * and awards the prize: a boost lifts a new ball along a curve into the catapult, and a ball pile
 * sprays a fan of falling balls. The playing flag makes OnUpdate return while a tween runs, so
 * only one gift animates at a time.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class MeditationGiftMgr
    {
        private MeditationWindow win;
        private int curScore = 0;
        /// <summary>
        /// Threshold of the last claimed gift; progress toward the current gift is measured from
        /// here.
        /// </summary>
        private int lastScore = 0;
        private ObjectPool<GameObject> giftPool;
        private GameObject giftObj = null;
        /// <summary>
        /// Icon of the following gift, created ahead of time beneath the current one and handed
        /// over when the current one is claimed.
        /// </summary>
        private GameObject nextGiftObj = null;
        private MeditationScorePrizeDB curScoreDB = null;
        /// <summary>
        /// Pending gift rows in ScoreDB enumeration order; OnUpdate consumes them from the front.
        /// </summary>
        private List<MeditationScorePrizeDB> scoreDB = new List<MeditationScorePrizeDB>();
        private BoostType boostType;
        private bool playing = false;
        public MeditationGiftMgr(MeditationWindow win, GameObject prefab)
        {
            this.win = win;
            //预先开辟内存
            if (giftPool == null)
            {
                giftPool = new ObjectPool<GameObject>(() =>
                {
                    return GameObject.Instantiate(prefab);
                });
            }

        }

        /// <summary>
        /// 设置分数
        /// </summary>
        /// <param name="score"></param>
        public void SetScore(int score)
        {
            // Rebuilds the queue from scratch: the current target is dropped, both icons go back
            // to the pool, and only rows with an item prize and a threshold strictly above score
            // are queued, so a row exactly at score counts as already claimed.
            curScore = score;
            curScoreDB = null;
            scoreDB.Clear();
            if (giftObj != null)
            {
                giftPool.Restore(giftObj);
                giftObj = null;
            }
            if (nextGiftObj != null)
            {
                giftPool.Restore(nextGiftObj);
                nextGiftObj = null;
            }
            foreach (var db in ManagedSingleton<MeditationData>.Ins.ScoreDB.Values)
            {
                if (db.PRIZE_PLAY_ItemStruct != null && db.score > curScore)
                {
                    scoreDB.Add(db);
                }
            }
        }

        public void OnUpdate()
        {
            if (playing)
            {
                return;
            }
            // With no current target the queue head becomes it, and a pre-created next icon is
            // reused so it is not built twice.
            if (curScoreDB == null)
            {
                if (scoreDB.Count > 0)
                {
                    curScoreDB = scoreDB[0];
                    boostType = (BoostType)curScoreDB.PRIZE_PLAY_ItemStruct.First().Key;
                    scoreDB.RemoveAt(0);
                    if (nextGiftObj == null)
                    {
                        giftObj = CreateGo(curScoreDB);
                    }
                    else
                    {
                        giftObj = nextGiftObj;
                        nextGiftObj = null;
                    }
                }
                else
                {
                    //没有了
                    return;
                }

            }
            // Also taken on the same call that picked a target whose threshold Score already
            // meets.
            if (ManagedSingleton<MeditationData>.Ins.Score >= curScoreDB.score)
            {
                // The next icon is prepared first and moved to the back of the sibling order so it
                // sits beneath the icon about to fly off.
                if (scoreDB.Count > 0 && nextGiftObj == null)
                {
                    nextGiftObj = CreateGo(scoreDB[0]);
                    nextGiftObj.transform.SetAsFirstSibling();
                }
                playing = true;
                // SetUpdate(true) runs the tween on unscaled time, so it plays even when Unity's
                // time scale is changed.
                Sequence sequence = DOTween.Sequence().SetUpdate(true);
                sequence.Append(giftObj.transform.DOLocalMoveX(-295, 0.3f));
                sequence.Append(giftObj.transform.DOShakePosition(0.5f, new Vector2(3, 3), 20, 90, false, false));
                // Clearing curScoreDB lets the next OnUpdate take the following row, and moving
                // lastScore to this threshold makes the next gift's progress start from zero.
                sequence.onComplete = () =>
                {
                    playing = false;
                    lastScore = curScoreDB.score;
                    OnFlyGifePlay(giftObj,boostType);
                    curScoreDB = null;
                };
            }
            else
            {
                // Below the threshold the icon moves only when the score changed since its last
                // move.
                if (curScore != ManagedSingleton<MeditationData>.Ins.Score)
                {
                    if (scoreDB.Count > 0 && nextGiftObj == null)
                    {
                        nextGiftObj = CreateGo(scoreDB[0]);
                        nextGiftObj.transform.SetAsFirstSibling();
                    }
                    playing = true;
                    curScore = ManagedSingleton<MeditationData>.Ins.Score;
                    // The fraction of the gap from lastScore to the threshold times -295, the
                    // claim position. With lastScore 100, threshold 300 and Score 200 the icon
                    // moves to -147.5.
                    float x1 = ((float)(ManagedSingleton<MeditationData>.Ins.Score - lastScore) / (curScoreDB.score - lastScore)) * -295;
                    giftObj.transform.DOLocalMoveX(x1, 0.3f).onComplete = () =>
                    {
                        playing = false;
                    };
                }
                
            }
        }

        /// <summary>
        /// Takes an icon from the pool, parents it to the window's gift container, picks its image
        /// by prize type and labels it with the threshold.
        /// </summary>
        private GameObject CreateGo(MeditationScorePrizeDB db)
        {
            GameObject go = giftPool.Take();
            go.transform.SetParent(win.component.gift.transform);
            // Pooled icons come back moved and scaled to 1.5 by the fly tween, so scale and local
            // position are reset on every take.
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            //首先根据GiftTip显示对应的资源与文本
            Image img = go.GetComponent<Image>();
            Text txt = go.transform.Find("GiftTxt").GetComponent<Text>();
            // Pile (collect) rows get the tri-colour ball icon; every other boost uses the box icon.
            if (db.PRIZE_PLAY_ItemStruct.First().Key == (int)BoostType.PileBallBoost)
            {
                win.LoadTex2dAndSetNative(UIAssetDefine.AtLoadMeditation + "icon_mx_sanseqiu.png", img);
            }
            else
            {
                win.LoadTex2dAndSetNative(UIAssetDefine.AtLoadMeditation + "icon_mx_baox1.png", img);
            }
            txt.text = BigInt.ToNumberStr(db.score);
            GameObjectUtil.SetActive(txt, true);
            return go;
        }

        /// <summary>
        /// Hides the label, moves the icon to the window's point while growing it to 1.5 over one
        /// second, then returns it to the pool and awards the prize by type.
        /// </summary>
        private void OnFlyGifePlay(GameObject go, BoostType type)
        {
            GameObjectUtil.SetActive(go.transform.Find("GiftTxt"), false);
            Sequence sequence = DOTween.Sequence().SetUpdate(true);
            sequence.Append(go.transform.DOMove(win.component.point.transform.position, 1f));
            sequence.Join(go.transform.DOScale(1.5f, 1f));
            sequence.AppendCallback(() =>
            {
                giftPool.Restore(go);
                //播放动画 给点东西
                if (type != BoostType.PileBallBoost)
                {
                    PlayGift(type);
                }
                else
                {
                    PlayBallPile();
                }
            });
        }


        /// <summary>
        /// 升起新球
        /// </summary>
        /// <param name="type"></param>
        private void PlayGift(BoostType type)
        {
            //升起新球
            EffectUtils.PlayEffect(2100074,win.component.effetPoint.transform,Vector3.zero);
            MeditationBall ball1 = win.CreateBall(win.component.mTransform.position, BallColor.None, true,true, "FirstBall");
            var ball = ball1.GetComponent<MeditationBall>();
            
            ball.SetBoost(type);
            // Disabling the MeditationBall component stops its Update and similar callbacks while
            // the path tween carries it; it is turned back on when it lands.
            ball.enabled = false;
            ball.GetComponent<CircleCollider2D>().sharedMaterial = win.bounce1;
            //拿出
            Vector3 center = win.component.mTransform.position;
            // Three waypoints curve up and left from the spawn point before ending at the
            // catapult.
            var path = new List<Vector3>();
            path.Add(new Vector3(center.x, center.y + 0.7f, center.z));
            path.Add(new Vector3(center.x -0.7f, center.y + 1.4f, center.z));
            path.Add(new Vector3(center.x - 1.4f, center.y + 0.7f, center.z));
            var box = win.boxCatapult;
            path.Add(box.transform.position);
            ball1.transform.DOPath(path.ToArray(), 1.3f, PathType.CatmullRom, PathMode.Full3D).OnComplete(() =>
            {
                // A free catapult simply takes the ball. Otherwise the catapult's ball is demoted
                // to the second box at 0.75 scale with isShoot cleared, any ball already there is
                // destroyed, and the new ball takes the catapult.
                if (box.Busy == null)
                {
                    box.Busy = ball;
                }
                else
                {
                    if (win.boxSecond.Busy != null)
                    {
                        GameObject.Destroy(win.boxSecond.Busy.gameObject);
                    }
                    box.Busy.isShoot = false;
                    win.boxSecond.Busy = box.Busy;
                    win.boxSecond.Busy.transform.position = win.boxSecond.transform.position;
                    win.boxSecond.Busy.transform.localScale = Vector3.one * 0.75f;
                    box.Busy = ball;
                }
                ball.enabled = true;
            });
             
            
        }

        private void PlayBallPile()
        {
            int pileCount = ManagedSingleton<MeditationData>.Ins.MeditationDB.pileCount;
            // Each pile gets a new catapultIdx, shared by its balls and by the score label created
            // for it, so pot hits are credited to this pile.
            win.catapultIdx += 1;
            //显示文本
            win.OnCreateCatapultScore(win.catapultIdx, pileCount);

            // Angles start at -45 degrees and step by 270/pileCount. With a pileCount of 6 the
            // step is 45 and the angles are -45, 0, 45, 90, 135 and 180; the last never reaches
            // 225.
            float delta = 270.0f / pileCount;
            for (int i = 0; i < pileCount; i++)
            {
                MeditationBall ball = win.CreateBall(win.component.point.transform.position, BallColor.Random,false,false, "BallPile" + i);
                ball.catapultIdx = win.catapultIdx;
                float degree = -45 + i * delta;
                float rad = degree * Mathf.PI / 180;
                // The unit direction for the angle, scaled by 15, is the starting vector passed to
                // StartFall.
                Vector2 d = Vector2.one * 15.0f * (Vector2)new Vector3(Mathf.Cos(rad), Mathf.Sin(rad));
                ball.StartFall(win.catapultIdx, d);
            }
        }
    }
}
