using System.Collections;
using System.Collections.Generic;
using AOT;
using HotUpdate.UI;
using UnityEngine;
using UnityEngine.EventSystems;

namespace HotUpdate.Play
{
    /// <summary>
    /// A ball of the meditation board. Board balls sit in a cell (mesh) and know their touching
    /// neighbours; the catapult's ball is shot at the pointer when the press is released and,
    /// on touching the board, takes the nearest free cell and hands itself to the window as
    /// checkBall. Falling balls drop with gravity into the pots, which score and destroy them.
    /// </summary>
    public class MeditationBall : MonoBehaviour
    {
        /// <summary>
        /// Layer of board balls (the window's ball queries mask it); shot and falling balls are
        /// moved off it.
        /// </summary>
        private const int BoardLayer = 6;
        private const int MovingLayer = 14;

        public BallColor color;
        public BoostType boostType = BoostType.None;
        /// <summary>
        /// Index of the shot this ball belongs to; it keys the window's score buckets.
        /// </summary>
        public int catapultIdx;
        /// <summary>
        /// Ball of the catapult (full size), as opposed to the waiting one.
        /// </summary>
        public bool isShoot;
        /// <summary>
        /// Shot and flying toward the board.
        /// </summary>
        public bool setTarget;
        /// <summary>
        /// The cell the ball sits in, or null while it is not on the board.
        /// </summary>
        public MeditationBox mesh;
        /// <summary>
        /// Touching board balls, refreshed by ConnectNearBalls.
        /// </summary>
        public List<GameObject> nearBalls = new List<GameObject>();

        private MeditationWindow win;
        private MeditationBallComponent component;

        private MeditationWindow Win
        {
            get
            {
                if (win == null)
                {
                    win = Singleton<WindowManager>.Ins.Get<MeditationWindow>();
                }
                return win;
            }
        }

        private MeditationBallComponent Component
        {
            get
            {
                if (component == null)
                {
                    component = new MeditationBallComponent(transform);
                }
                return component;
            }
        }

        public void SetColor(BallColor color)
        {
            this.color = color;
            if (boostType == BoostType.None && color != BallColor.None)
            {
                Win.LoadTex2d(UIAssetDefine.AtLoadMeditation + UIConfigure.GetPubbleColorIma(color), Component.icon);
            }
        }

        /// <summary>
        /// Turns the ball into a boost ball; None turns it back into a plain ball of its colour.
        /// </summary>
        public void SetBoost(BoostType boostType)
        {
            this.boostType = boostType;
            if (boostType == BoostType.None)
            {
                SetColor(color);
                return;
            }
            Win.LoadTex2d(UIConfigure.GetPubbleBoostIma(boostType), Component.icon);
        }

        public void ShowPreviewIma()
        {
            GameObjectUtil.SetActive(Component.high, true);
        }

        public void HidePreviewIma()
        {
            GameObjectUtil.SetActive(Component.high, false);
        }

        #region 发射
        private void Update()
        {
            if (!isShoot || setTarget || Win == null)
            {
                if (setTarget && boostType == BoostType.RocketBallBoost && Win != null
                    && transform.position.y > Win.component.topBorder.transform.position.y)
                {
                    // The rocket has gone through the board: it lands here and the window removes it.
                    Land();
                }
                return;
            }
            if (ManagedSingleton<MeditationModule>.Ins.GameStatus != MeditationGameState.Playing || Win.boxCatapult.Busy != this)
            {
                return;
            }
            if (Input.GetMouseButtonUp(0) && (EventSystem.current == null || EventSystem.current.currentSelectedGameObject == null))
            {
                Vector3 loc = UIController.Ins.UiCamera.ScreenToWorldPoint(Input.mousePosition);
                // The same band the aim line is drawn in.
                if (loc.y > Win.component.line1.transform.position.y && loc.y < Win.component.topBot.transform.position.y)
                {
                    Shoot(loc);
                }
            }
        }

        private void Shoot(Vector3 target)
        {
            Vector2 dir = ((Vector2)target - (Vector2)transform.position).normalized;
            setTarget = true;
            Win.boxCatapult.Busy = null;
            mesh = null;
            Win.HidePreviewBall();
            transform.SetParent(Win.component.shoot.transform);
            var collider = GetComponent<CircleCollider2D>();
            // The rocket goes through the balls instead of stopping at the first one.
            collider.isTrigger = boostType == BoostType.RocketBallBoost;
            Rigidbody2D rb = GetComponent<Rigidbody2D>();
            if (rb == null)
            {
                rb = gameObject.AddComponent<Rigidbody2D>();
            }
            rb.gravityScale = 0;
            rb.velocity = dir * ManagedSingleton<MeditationData>.Ins.MeditationDB.pubbleShootSpeed;
        }

        private void OnCollisionEnter2D(Collision2D col)
        {
            OnTouch(col.gameObject);
        }

        private void OnTriggerEnter2D(Collider2D col)
        {
            OnTouch(col.gameObject);
        }

        private void OnTouch(GameObject other)
        {
            if (!setTarget || mesh != null || other == null)
            {
                return;
            }
            bool touchBoard = other.layer == BoardLayer || other == Win.component.topBorder;
            if (!touchBoard)
            {
                return;
            }
            if (boostType == BoostType.RocketBallBoost)
            {
                // Every board ball within the rocket's radius falls; the rocket flies on.
                var colliders = Physics2D.OverlapCircleAll(transform.position, ManagedSingleton<MeditationData>.Ins.MeditationDB.rocketRadius, 1 << BoardLayer);
                int count = 0;
                foreach (var collider in colliders)
                {
                    var ball = collider.GetComponent<MeditationBall>();
                    if (ball != null && ball != this)
                    {
                        ball.StartFall(catapultIdx, default);
                        count++;
                    }
                }
                if (count > 0)
                {
                    Win.OnCatapultScoreAddCount(catapultIdx, count);
                }
                if (other == Win.component.topBorder)
                {
                    Land();
                }
                return;
            }
            MeditationBox box = FindFreeBox();
            if (box == null)
            {
                SplashDestroy();
                return;
            }
            SetInBox(box);
            Land();
        }

        /// <summary>
        /// The free cell nearest to the ball.
        /// </summary>
        private MeditationBox FindFreeBox()
        {
            MeditationBox nearest = null;
            float min = float.MaxValue;
            foreach (var box in Win.squares.Values)
            {
                if (box == null || box.Busy != null)
                {
                    continue;
                }
                float dist = (box.transform.position - transform.position).sqrMagnitude;
                if (dist < min)
                {
                    min = dist;
                    nearest = box;
                }
            }
            return nearest;
        }

        private void SetInBox(MeditationBox box)
        {
            var rb = GetComponent<Rigidbody2D>();
            if (rb != null)
            {
                rb.velocity = Vector2.zero;
                Destroy(rb);
            }
            box.Busy = this;
            transform.SetParent(Win.component.balls.transform);
            transform.position = box.transform.position;
            transform.localScale = Vector3.one;
            gameObject.layer = BoardLayer;
            gameObject.name = $"Ball{MeditationBox.GetBoxId(box.row, box.column)}";
            GetComponent<CircleCollider2D>().radius = 20f;
            isShoot = false;
            enabled = false;
            if (Win.topBall == null || transform.position.y > Win.topBall.position.y)
                Win.topBall = transform;
            if (Win.botBall == null || transform.position.y < Win.botBall.position.y)
                Win.botBall = transform;
        }

        /// <summary>
        /// Hands the ball to the window, which works out what it removes on its next update.
        /// </summary>
        private void Land()
        {
            setTarget = false;
            Win.catapultIdx = catapultIdx;
            Win.checkBall = gameObject;
        }
        #endregion

        #region 相邻
        /// <summary>
        /// Collects the balls in the touching cells. Odd rows are shifted right by half a cell, so
        /// a cell of an odd row touches columns c and c+1 of the rows above and below, and a cell
        /// of an even row touches c-1 and c.
        /// </summary>
        public void ConnectNearBalls()
        {
            nearBalls.Clear();
            if (mesh == null || Win == null)
            {
                return;
            }
            int r = mesh.row;
            int c = mesh.column;
            int shift = r % 2 != 0 ? 0 : -1;
            AddNear(r, c - 1);
            AddNear(r, c + 1);
            AddNear(r - 1, c + shift);
            AddNear(r - 1, c + shift + 1);
            AddNear(r + 1, c + shift);
            AddNear(r + 1, c + shift + 1);
        }

        private void AddNear(int row, int col)
        {
            var box = Win.GetSquare(row, col);
            if (box != null && box.Busy != null && box.Busy != this)
            {
                nearBalls.Add(box.Busy.gameObject);
            }
        }

        /// <summary>
        /// Adds the touching balls of the same colour to list, and theirs in turn.
        /// </summary>
        public void CheckNextNearestColor(List<MeditationBall> list)
        {
            foreach (var item in nearBalls)
            {
                if (item == null) continue;
                var ball = item.GetComponent<MeditationBall>();
                if (ball.color == color && !list.Contains(ball))
                {
                    list.Add(ball);
                    ball.CheckNextNearestColor(list);
                }
            }
        }

        /// <summary>
        /// Collects the group of touching balls this ball belongs to into nextList (and marks
        /// them in the window's controlArray). A group that reaches the top row hangs from it, so
        /// nextList is emptied; otherwise it holds the balls that are left alone and must fall.
        /// </summary>
        public void CheckNearestBall(ArrayList nextList)
        {
            var stack = new Stack<MeditationBall>();
            stack.Push(this);
            bool hanging = false;
            while (stack.Count > 0)
            {
                var ball = stack.Pop();
                if (nextList.Contains(ball.gameObject))
                {
                    continue;
                }
                nextList.Add(ball.gameObject);
                if (!Win.controlArray.Contains(ball.gameObject))
                {
                    Win.controlArray.Add(ball.gameObject);
                }
                if (ball.mesh != null && ball.mesh.row >= Win.lastRow)
                {
                    hanging = true;
                }
                foreach (var item in ball.nearBalls)
                {
                    if (item == null) continue;
                    var near = item.GetComponent<MeditationBall>();
                    if (near != null && !nextList.Contains(item))
                    {
                        stack.Push(near);
                    }
                }
            }
            if (hanging)
            {
                nextList.Clear();
            }
        }
        #endregion

        #region 掉落和消除
        /// <summary>
        /// Takes the ball off the board and lets it fall into the pots with the given push; its
        /// score counts for shot catapultIdx.
        /// </summary>
        public void StartFall(int catapultIdx, Vector2 force)
        {
            this.catapultIdx = catapultIdx;
            LeaveBoard();
            HidePreviewIma();
            nearBalls.Clear();
            setTarget = false;
            transform.SetParent(Win.component.falling.transform);
            gameObject.layer = MovingLayer;
            var collider = GetComponent<CircleCollider2D>();
            collider.isTrigger = false;
            collider.sharedMaterial = Win.bounce2;
            Rigidbody2D rb = GetComponent<Rigidbody2D>();
            if (rb == null)
            {
                rb = gameObject.AddComponent<Rigidbody2D>();
            }
            rb.isKinematic = false;
            rb.gravityScale = ManagedSingleton<MeditationData>.Ins.MeditationDB.gravityScale;
            rb.velocity = force;
        }

        /// <summary>
        /// Removes the ball. When it was the last falling ball of its shot, the shot's score is
        /// sent.
        /// </summary>
        public void SplashDestroy()
        {
            var window = Win;
            LeaveBoard();
            bool falling = window != null && transform.parent == window.component.falling.transform;
            Destroy(gameObject);
            if (!falling)
            {
                return;
            }
            foreach (Transform child in window.component.falling.transform)
            {
                if (child == transform) continue;
                var other = child.GetComponent<MeditationBall>();
                if (other != null && other.catapultIdx == catapultIdx)
                {
                    return;
                }
            }
            window.OnCatapultScoreEnd(catapultIdx);
        }

        private void LeaveBoard()
        {
            if (mesh != null)
            {
                if (mesh.Busy == this)
                {
                    mesh.Busy = null;
                }
                mesh = null;
            }
            if (Win == null)
            {
                return;
            }
            if (Win.topBall == transform)
            {
                Win.topBall = null;
            }
            if (Win.botBall == transform)
            {
                Win.botBall = null;
            }
        }
        #endregion
    }
}
