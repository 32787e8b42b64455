using AOT;
using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// One cell of the meditation board (row, column), holding at most one ball. The two launcher
    /// cells (catapult and the waiting slot) refill themselves while the game is played: the
    /// waiting slot gets a new ball, and an empty catapult takes the waiting ball.
    /// </summary>
    public class MeditationBox : MonoBehaviour
    {
        /// <summary>
        /// Cells in a row, as the window lays them out.
        /// </summary>
        private const int Columns = 11;

        public int row;
        public int column;
        /// <summary>
        /// Horizontal shift of the cell's row (odd rows are shifted by half a cell).
        /// </summary>
        public float offset;

        private MeditationBall busy;

        /// <summary>
        /// The ball in this cell, or null; a ball put here knows this cell as its mesh.
        /// </summary>
        public MeditationBall Busy
        {
            get { return busy; }
            set
            {
                busy = value;
                if (value != null)
                {
                    value.mesh = this;
                }
            }
        }

        private MeditationWindow win;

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

        /// <summary>
        /// Cell id on the board; the window names cells and keys its squares by it.
        /// </summary>
        public static int GetBoxId(int row, int col)
        {
            return row * Columns + col;
        }

        public void SetMesh(int row, int col)
        {
            this.row = row;
            this.column = col;
        }

        /// <summary>
        /// Creates a launcher ball in this cell: the catapult's ball (full size, ready to shoot)
        /// or the waiting one.
        /// </summary>
        public MeditationBall CreateBall(BallColor color, bool isShoot)
        {
            var ball = Win.CreateFirstBall(transform.position, color, isShoot);
            Busy = ball;
            return ball;
        }

        private void LateUpdate()
        {
            var window = Win;
            if (window == null || window.boxCatapult != this || window.boxSecond == null)
            {
                return;
            }
            if (ManagedSingleton<MeditationModule>.Ins.GameStatus != MeditationGameState.Playing)
            {
                return;
            }
            if (window.boxSecond.Busy == null)
            {
                window.boxSecond.CreateBall(BallColor.Random, false);
            }
            if (Busy == null && window.boxSecond.Busy != null)
            {
                var ball = window.boxSecond.Busy;
                window.boxSecond.Busy = null;
                ball.transform.position = transform.position;
                ball.transform.localScale = Vector3.one;
                ball.isShoot = true;
                Busy = ball;
            }
        }
    }
}
