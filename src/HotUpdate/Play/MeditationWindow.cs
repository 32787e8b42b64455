/*
 * Runs a ball-matching board inside a full-screen window. A staggered grid of boxes under the
 * creator transform holds coloured balls, and a coroutine moves the creator down while new rows
 * are added at the top. When outside code sets checkBall, OnUpdate resolves it into falling balls,
 * combo changes and score. Board state lives in the squares dictionary keyed by
 * MeditationBox.GetBoxId, the static map queue of colour codes, and the topBall/botBall extremes
 * that drive row spawning and the loss test. StartGame must call AddMap before CreateMesh and
 * LoadMap, because AddMap sets the row range and fills the colour queue the other two consume.
 * Per-shot scores are kept in catapultScoreDict by catapult index, and after each resolved shot
 * GetLayout writes the board in the format AddMap reads back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using AOT;
using DG.Tweening;
using HotUpdate.Event;
using HotUpdate.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


namespace HotUpdate.Play
{
    public class MeditationWindow : Window
    {
        /// <summary>
        /// Snapshot of one rigidbody's motion, taken by PauseGame and written back by ResumeGame,
        /// so a paused ball carries on with the same speed and spin instead of starting from rest.
        /// </summary>
        private struct PauseResumeData
        {
            public Vector2 velocity;    // X 和 Y 轴的速度
            public float angularVelocity; // 角速度
        }
        
        /// <summary>
        /// Prefab templates filled in by the constructor's asset-load callbacks; CreateBall,
        /// AddMesh, CreateMesh, GetEffect and GeneratePoints instantiate from them, so they must be
        /// loaded before a round is built.
        /// </summary>
        private GameObject ball;
        private GameObject box;
        private GameObject gift;
        private GameObject effect;
        private GameObject comboEffect;
        public MeditationBox boxCatapult;
        public MeditationBox boxSecond;
        /// <summary>
        /// Grid geometry in anchored UI units: columns are offsetX apart, rows offsetY apart, and
        /// odd rows are shifted right by offsetStep. Example: row 5, column 3 sits at x = 3*66 + 35
        /// = 233, y = 5*57 = 285.
        /// </summary>
        private float offsetStep = 35;
        private float offsetX = 66;
        private float offsetY = 57;
        /// <summary>
        /// Boxes per even row; every loop over the grid skips the last column on odd rows, so those
        /// rows have 10 boxes.
        /// </summary>
        private static int columns = 11;
        /// <summary>
        /// Queue of BallColor codes consumed from the front, one per box, by LoadMap and AddMesh; a
        /// None code leaves that box empty and an empty queue means random colours. It is static,
        /// so StartGame clears it before a new board.
        /// </summary>
        public static List<int> map = new List<int>();
        public PhysicsMaterial2D bounce1;
        public PhysicsMaterial2D bounce2;
        /// <summary>
        /// Emptied at the start of each DestroyAloneBall pass; that pass skips any ball child
        /// already contained here.
        /// </summary>
        public ArrayList controlArray = new ArrayList();
        /// <summary>
        /// Rows that fit in one screen height, measured in OnInited and used by AddMap as the
        /// newest row of a fresh board.
        /// </summary>
        private static int initRows;
        public Transform topBall;  // 第一排最上方的球
        public Transform botBall;  // 最后一排最下方的球
        /// <summary>
        /// Row range of the board: firstRow is the oldest row that still has boxes, lastRow the
        /// newest, and startRow the first row LoadMap fills with balls. Each AddMesh call adds one
        /// row above lastRow and removes firstRow's row, so the number of box rows stays the same.
        /// </summary>
        public int lastRow;
        private int firstRow;
        private int startRow;
        /// <summary>
        /// Index handed to each new shooting ball as its catapultIdx, then incremented; StartGame
        /// resets it to 0.
        /// </summary>
        private int newballIdx = 0;
        /// <summary>
        /// Last known bag counts of the two boost items; OnBagItemChange compares fresh counts with
        /// these to spot a gain.
        /// </summary>
        private int item1Count = 0;
        private int item2Count = 0;
        /// <summary>
        /// Set from outside this class when a shot ball comes to rest; the next OnUpdate while
        /// Playing resolves it and clears it. catapultIdx names the shot whose score record that
        /// resolution feeds.
        /// </summary>
        public GameObject checkBall;
        public int catapultIdx;

        /// <summary>
        /// Balls currently highlighted by the aim preview, kept so the next preview or
        /// HidePreviewBall can remove their highlight.
        /// </summary>
        List<MeditationBall> previewBall = new List<MeditationBall>();
        List<Vector2> waypoints = new List<Vector2>(); // 从炮到第一个碰撞点
        /// <summary>
        /// drawLine follows the left mouse button, and showedLine records whether dots were laid
        /// out so that HidePoints clears them only once. pointers is a growing pool of dot objects
        /// reused by index.
        /// </summary>
        private bool drawLine;
        private bool showedLine = false;
        private GameObject pointer;
        private List<MeditationPointer> pointers = new List<MeditationPointer>();


        /// <summary>
        /// Stage shown in the header; PlayStageAnim compares it with the data's stage to detect a
        /// level-up.
        /// </summary>
        private int stage = 1;

        private int scoreLv = 1;
        /// <summary>
        /// Score counter tween, killed before each new roll so two tweens never write the score
        /// text at once.
        /// </summary>
        private Tweener scoreRollTween;

        /// <summary>
        /// Boxes on the board keyed by MeditationBox.GetBoxId(row, col); GetSquare returns null for
        /// ids with no stored box, such as rows already removed.
        /// </summary>
        public Dictionary<int, MeditationBox> squares = new();
        /// <summary>
        /// Running score of each shot keyed by catapult index. A record is created on the shot's
        /// first clear and is sent to the server and removed by OnCatapultScoreEnd or on game over.
        /// </summary>
        private Dictionary<int, MeditationCatapultScore> catapultScoreDict = new Dictionary<int, MeditationCatapultScore>();
        private Dictionary<Rigidbody2D, PauseResumeData> rigidbodyStates = new Dictionary<Rigidbody2D, PauseResumeData>(); // 存储 Rigidbody 的状态
        /// <summary>
        /// Idle pot effects waiting for reuse; GetEffect takes from the front before it
        /// instantiates a new one.
        /// </summary>
        public List<MeditationPotEffect> EffectPool { get; set; } = new();
        
        /// <summary>
        /// Score slots taken from the children of component.cops. Each is seeded from SlotScore at
        /// the same index and receives the current multiplier from SetSoltScore.
        /// </summary>
        private List<MeditationPot> pots;
        /// <summary>
        /// Praise text sequences, one per level, built on first use and restarted after that.
        /// </summary>
        private Sequence txtSequence1;
        private Sequence txtSequence2;
        private Sequence txtSequence3;

        private MeditationGiftMgr giftMgr;
        private MeditationComboMgr comboMgr;
        public MeditationComponent component;
        
        /// <summary>
        /// Queues loading of the window prefab and each asset; each callback stores its loaded
        /// asset in the field that later creation code reads.
        /// </summary>
        public MeditationWindow()
        {
            LoadViewPrefab("Meditation/Meditation.prefab");
            LoadItemPrefab<PhysicsMaterial2D>("Material/Bounce1.physicsMaterial2D", (asset) => bounce1 = asset);
            LoadItemPrefab<PhysicsMaterial2D>("Material/Bounce2.physicsMaterial2D", (asset) => bounce2 = asset);
            LoadItemPrefab<GameObject>("UI/Meditation/Item/MeditationBall.prefab", (asset) => ball = asset);
            LoadItemPrefab<GameObject>("UI/Meditation/Item/MeditationBox.prefab", (asset) => box = asset);
            LoadItemPrefab<GameObject>("UI/Meditation/Item/MeditationGift.prefab", (asset) => gift = asset);
            LoadItemPrefab<GameObject>("UI/Meditation/Item/MeditationPotEffect.prefab", (asset) => effect = asset);
            LoadItemPrefab<GameObject>("UI/Meditation/Item/MeditationCombo.prefab", (asset) => comboEffect = asset);
            LoadItemPrefab<GameObject>("UI/Meditation/Item/MeditationPointer.prefab", (asset) => pointer = asset);
        }

        /// <summary>
        /// One-time setup after the view exists. It keeps the window alive across closes
        /// (Permanent), wires the component references, seeds the slot scores, measures rows per
        /// screen and creates the gift and combo helpers before binding the buttons.
        /// </summary>
        protected override void OnInited()
        {
            base.OnInited();
            Permanent = true;
            CrossClose = false;
            IsFullScreen = true;
            component = new MeditationComponent(Transform);
            boxCatapult = component.boxCatapult.GetComponent<MeditationBox>();
            boxSecond = component.boxSecond.GetComponent<MeditationBox>();
            
            pots = component.cops.transform.GetAllChild().ConvertAll(x => x.GetComponent<MeditationPot>());
            for (int i = 0; i < pots.Count; i++)
            {
                pots[i].SetInitScore(ManagedSingleton<MeditationData>.Ins.SlotScore[i]);
            }
            // Example: a mesh 1140 units tall gives 1140 / 57 = 20, plus 1 = 21 rows, so a partly
            // visible row at the edge is still covered.
            initRows = (int)(component.mesh.GetComponent<RectTransform>().rect.height / offsetY) + 1; // 一屏行数
            giftMgr = new MeditationGiftMgr(this, gift);
            comboMgr = new MeditationComboMgr(this, comboEffect);
            EnableGridColliders();

            BtnBind();
        }

        /// <summary>
        /// The search button reacts on press (OnClickDownEvent) rather than on click, and tapping
        /// the pause mask resumes play.
        /// </summary>
        private void BtnBind()
        {
            component.pauseBtn.OnClickEvent = PauseGame;
            component.resumeBtn.OnClickEvent = ResumeGame;
            component.item1.OnClickEvent = OnClickItem1Btn;
            component.item2.OnClickEvent = OnClickItem2Btn;
            component.searchBtn.OnClickDownEvent = OpenPrizePop;
            component.closeBtn.OnClickEvent = Close;
            component.rankBtn.OnClickEvent = OpenRankWin;
            component.ruleBtn.OnClickEvent = OpenRulePop;
            component.pauseMask.OnClickEvent = ResumeGame;
        }

        /// <summary>
        /// Refreshes the header each time the window appears and starts the one-second countdown
        /// loop, which OnHide clears again.
        /// </summary>
        protected override void OnShow()
        {
            base.OnShow();
            // The boost item counts are stored here so a later bag change can tell whether an item
            // was gained.
            item1Count = ManagedSingleton<BagData>.Ins.GetBagItemCount(ManagedSingleton<MeditationData>.Ins.ItemId1);
            item2Count = ManagedSingleton<BagData>.Ins.GetBagItemCount(ManagedSingleton<MeditationData>.Ins.ItemId2);
            LoadTex2d(UIConfigure.GetHeadIcon(GlobalModule.SelfData.headId), component.headIcon);
            component.timeTxt.text = $"{ManagedSingleton<MeditationData>.Ins.Times}/{ManagedSingleton<MeditationData>.Ins.MeditationDB.maxChallengeTimes}";
            // Prop entries 1 and 2 supply the two boost item icons and counts.
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(ManagedSingleton<MeditationData>.Ins.PropsDB[1].itemId).icon, component.itemIcon1);
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(ManagedSingleton<MeditationData>.Ins.PropsDB[2].itemId).icon, component.itemIcon2);
            component.itemCount1.text = ManagedSingleton<BagData>.Ins.GetBagItemCount(ManagedSingleton<MeditationData>.Ins.PropsDB[1].itemId).ToString();
            component.itemCount2.text = ManagedSingleton<BagData>.Ins.GetBagItemCount(ManagedSingleton<MeditationData>.Ins.PropsDB[2].itemId).ToString();

            // The prize icon and its click always use stage 1's first prize currency; the amount
            // text follows the current stage in RefreshView.
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(ManagedSingleton<MeditationData>.Ins.GetStageDB(1).PRIZE_CurrencyStruct.First().Key).icon, component.prizeIcon);
            component.stagePrize.OnClickEvent = () => OpenItemPop(ManagedSingleton<MeditationData>.Ins.GetStageDB(1).PRIZE_CurrencyStruct.First().Key);
            
            Countdown();
            Timer.Loop(1f, Countdown);
            // Because && binds tighter than ||, this reads as (neither Playing nor Pause) or
            // (Pause with no boxes). Any other state builds a new board, while a paused session
            // that still has a board only redraws its labels.
            if (ManagedSingleton<MeditationModule>.Ins.GameStatus != MeditationGameState.Playing && ManagedSingleton<MeditationModule>.Ins.GameStatus != MeditationGameState.Pause || ManagedSingleton<MeditationModule>.Ins.GameStatus == MeditationGameState.Pause && squares.Count == 0)
            {
                StartGame();
            }
            else
            {
                RefreshView();
            }
        }
        
        /// <summary>
        /// Each hook here is removed in OnUnRegister. OnMeditationNext restarts the round through
        /// StartGame, and the Update event drives OnUpdate every frame.
        /// </summary>
        protected override void OnRegister()
        {
            base.OnRegister();
            AOT.Singleton<EventModule>.Ins.WatchEvent(EventId.View_BagItemChange, OnBagItemChange);
            AOT.Singleton<EventModule>.Ins.WatchEvent(EventId.OnMeditationTimeUpdate, RefreshRecoverTime);
            AOT.Singleton<EventModule>.Ins.WatchEvent(EventId.OnMeditationStartOk, RefreshView);
            AOT.Singleton<EventModule>.Ins.WatchEvent(EventUnityType.Update, OnUpdate);
            AOT.Singleton<EventModule>.Ins.WatchEvent(EventId.OnMeditationQuit, OnMeditationQuit);
            AOT.Singleton<EventModule>.Ins.WatchEvent(EventId.OnMeditationNext, StartGame);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            AOT.Singleton<EventModule>.Ins.RemoveEvent(EventId.View_BagItemChange, OnBagItemChange);
            AOT.Singleton<EventModule>.Ins.RemoveEvent(EventId.OnMeditationTimeUpdate, RefreshRecoverTime);
            AOT.Singleton<EventModule>.Ins.RemoveEvent(EventId.OnMeditationStartOk, RefreshView);
            AOT.Singleton<EventModule>.Ins.RemoveEvent(EventUnityType.Update, OnUpdate);
            AOT.Singleton<EventModule>.Ins.RemoveEvent(EventId.OnMeditationQuit, OnMeditationQuit);
            AOT.Singleton<EventModule>.Ins.RemoveEvent(EventId.OnMeditationNext, StartGame);
        }

        /// <summary>
        /// Pausing on hide saves the moving balls' velocities so they are frozen while the window
        /// is away.
        /// </summary>
        protected override void OnHide()
        {
            Timer.Clear(Countdown);
            if (ManagedSingleton<MeditationModule>.Ins.GameStatus == MeditationGameState.Playing)
            {
                PauseGame();
            }
            base.OnHide();
        }
        
        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.nameTxt.text = Lang.Ins.Get("我");
            component.titleTxt.text = Lang.Ins.Get("冥想");
            component.timeDesTxt.text = Lang.Ins.Get("次数：");
            component.recoverDesTxt.text = Lang.Ins.Get("恢复：");
            component.rankTxt.text = Lang.Ins.Get("排行榜");
            component.stageTxt.text = Lang.Ins.Get("阶段");
            component.effectTxt1.text = Lang.Ins.Get("厉害");
            component.effectTxt2.text = Lang.Ins.Get("非常棒");
            component.effectTxt3.text = Lang.Ins.Get("难以置信");
            component.comboTxt.text = Lang.Ins.Get("连击");
        }

        /// <summary>
        /// 开始游戏
        /// </summary>
        public void StartGame()
        {
            // Builds a fresh round. It shows the resume button and mask so the round starts
            // paused, then destroys the old board balls, the boxes and the two queued catapult
            // balls. It then resets the score display, stage, score level and shot index, and sets
            // the pot multiplier from the carried combo before laying out the map. AddMap must run
            // first because it sets the row range and fills the colour queue that CreateMesh and
            // LoadMap rely on.
            component.resumeBtn.gameObject.SetActive(true);
            component.pauseBtn.gameObject.SetActive(false);
            component.pauseMask.gameObject.SetActive(true);
            if (squares.Count > 0)
            {
                foreach (var square in squares.Values)
                {
                    var meditationBox = square.GetComponent<MeditationBox>();
                    var meditationBall = meditationBox.Busy;
                    if (meditationBall != null)
                    {
                        GameObject.Destroy(meditationBall.gameObject);
                    }
                    GameObject.Destroy(meditationBox.gameObject);
                }
                if (boxCatapult.Busy != null)
                {
                    GameObject.Destroy(boxCatapult.Busy.gameObject);
                    boxCatapult.Busy = null;
                }
                if (boxSecond.Busy != null)
                {
                    GameObject.Destroy(boxSecond.Busy.gameObject);
                    boxSecond.Busy = null;
                }
                topBall = null;
                botBall = null;
                map.Clear();
                squares.Clear();
            }

            giftMgr.SetScore(0);
            stage = ManagedSingleton<MeditationData>.Ins.GetStage();
            scoreLv = ManagedSingleton<MeditationData>.Ins.GetScoreLv();
            newballIdx = 0;

            // The multiplier grows by Multiple for every EachCount combos. Example: Combo 7,
            // EachCount 5 and Multiple 2 give (7/5 + 1) * 2 = (1 + 1) * 2 = 4, which SetSoltScore
            // then caps at MaxMultiple.
            var multiple = (ManagedSingleton<MeditationData>.Ins.Combo / ManagedSingleton<MeditationData>.Ins.EachCount + 1) * ManagedSingleton<MeditationData>.Ins.Multiple;
            SetSoltScore(multiple);
            RefreshView();
            AddMap();
            CreateMesh(); // 创建棋盘
            LoadMap(); // 读取地图并生成棋盘上的所有球
        }

        /// <summary>
        /// Does nothing in Wait, GameOver or Pause. It saves the velocity and spin of every falling
        /// ball and of shooting balls with setTarget, then makes each body kinematic and puts it to
        /// sleep. The dictionary is cleared first, so only bodies from this pause get restored.
        /// </summary>
        public void PauseGame()
        {
            if (ManagedSingleton<MeditationModule>.Ins.GameStatus == MeditationGameState.Wait || ManagedSingleton<MeditationModule>.Ins.GameStatus == MeditationGameState.GameOver || ManagedSingleton<MeditationModule>.Ins.GameStatus == MeditationGameState.Pause)
            {
                return;
            }
            
            rigidbodyStates.Clear();
            foreach (Transform child in component.falling.transform)
            {
                Rigidbody2D rb = child.GetComponent<Rigidbody2D>();
                rigidbodyStates[rb] = new PauseResumeData
                {
                    velocity = rb.velocity,
                    angularVelocity = rb.angularVelocity,
                };
                rb.isKinematic = true;  // 暂停运动
                rb.Sleep();  // 让物体进入睡眠状态，停止物理模拟
            }
            
            foreach (Transform child in component.shoot.transform)
            {
                if (child.TryGetComponent(out MeditationBall ball))
                {
                    if (ball.setTarget)
                    {
                        Rigidbody2D rb = child.GetComponent<Rigidbody2D>();
                        rigidbodyStates[rb] = new PauseResumeData
                        {
                            velocity = rb.velocity,
                            angularVelocity = rb.angularVelocity,
                        };
                        rb.isKinematic = true;  // 暂停运动
                        rb.Sleep();  // 让物体进入睡眠状态，停止物理模拟
                    }
                }
            }
            ManagedSingleton<MeditationModule>.Ins.GameStatus = MeditationGameState.Pause;
            component.pauseBtn.gameObject.SetActive(false);
            component.resumeBtn.gameObject.SetActive(true);
            component.pauseMask.gameObject.SetActive(true);
        }

        /// <summary>
        /// From Wait or GameOver with zero plays left, it shows a tip and does nothing else.
        /// Otherwise it marks the game Playing before restoring the bodies, because the movement
        /// coroutine started by StartMove exits at once unless the status is Playing.
        /// </summary>
        public void ResumeGame()
        {
            if (ManagedSingleton<MeditationModule>.Ins.GameStatus == MeditationGameState.Wait || ManagedSingleton<MeditationModule>.Ins.GameStatus == MeditationGameState.GameOver)
            {
                if (ManagedSingleton<MeditationData>.Ins.Times == 0)
                {
                    TipsUtils.OpenLangTips("游玩时间不足，无法继续游戏");
                    return;
                }
            }
            
            ManagedSingleton<MeditationModule>.Ins.GameStatus = MeditationGameState.Playing;
            foreach (var kvp in rigidbodyStates)
            {
                // A body destroyed during the pause compares equal to null in Unity and is
                // skipped; its entry stays until the next PauseGame clears the dictionary.
                if (kvp.Key != null)  // 确保物体未被销毁
                {
                    kvp.Key.WakeUp();  // 结束睡眠状态，恢复物理运算
                    kvp.Key.isKinematic = false;  // 恢复 Rigidbody 的正常物理状态
                    // 恢复之前的速度和角速度
                    kvp.Key.velocity = kvp.Value.velocity;  
                    kvp.Key.angularVelocity = kvp.Value.angularVelocity;  
                }
            }
            component.pauseBtn.gameObject.SetActive(true);
            component.resumeBtn.gameObject.SetActive(false);
            component.pauseMask.gameObject.SetActive(false);
            StartMove();
        }

        /// <summary>
        /// Runs the descent coroutine on Bootstraps.Ins; the coroutine ends itself as soon as the
        /// status is no longer Playing.
        /// </summary>
        public void StartMove()
        {
            Bootstraps.Ins.StartCoroutine(MoveUpDownCor());
        }

        /// <summary>
        /// Each pass moves the creator, which parents the boxes, down by speed * 0.1 units, spread
        /// over about one second of frames, and checks every frame for a loss or a gap at the top.
        /// speed starts at downSpeed and grows by half of how far the bottom ball is above y =
        /// 1000. Example: downSpeed 10 with the bottom ball at y 1040 gives 10 + 40 * 0.5 = 30, so
        /// the creator drops 3 units in that second.
        /// </summary>
        private IEnumerator MoveUpDownCor()
        {
            while (true)
            {
                if (ManagedSingleton<MeditationModule>.Ins.GameStatus != MeditationGameState.Playing)
                {
                    yield break;
                }
                if (topBall != null && botBall != null)
                {
                    float speed = ManagedSingleton<MeditationData>.Ins.MeditationDB.downSpeed;
                    if (botBall != null)
                    {
                        if (botBall.position.y - 1000 > 0)
                        {
                            speed += (botBall.position.y - 1000) * 0.5f;
                        }
                    }
                    Vector3 targetPos = component.creator.transform.position - Vector3.up * speed * 0.1f;
                    Vector3 startPos = component.creator.transform.position;
                    var speed2 = 1;
                    var distCovered = 0f;
                    while (distCovered < 1)
                    {
                        if (ManagedSingleton<MeditationModule>.Ins.GameStatus != MeditationGameState.Playing)
                        {
                            yield break;
                        }
                        // With speed2 = 1, distCovered reaches 1 after about one second;
                        // Vector3.Lerp clamps t to 1, so the last frame lands exactly on
                        // targetPos.
                        distCovered += Time.deltaTime * speed2;
                        component.creator.transform.position = Vector3.Lerp(startPos, targetPos, distCovered);
                        // 判断游戏失败
                        if (botBall != null && botBall.position.y <
                            component.line1.transform.position.y + 0.25f)
                        {
                            // The game is lost once the lowest ball falls below line1 + 0.25.
                            // Every unfinished shot score is reported, the status becomes
                            // GameOver, and all falling and flying balls are splashed away.
                            foreach (var data in catapultScoreDict.Values)
                            {
                                BaseRequester<MeditationRequester>.Ins.OnMeditationShoot(data.totalScore, data.initScore, data.fallCount, data.combo, ManagedSingleton<MeditationData>.Ins.RandomCode);
                            }
                            catapultScoreDict.Clear();
                            ManagedSingleton<MeditationModule>.Ins.GameStatus = MeditationGameState.GameOver;
                            OnOverClear();
                            yield break;
                        }
                        // 自顶端增加新行
                        if (topBall == null || topBall.position.y < component.topBorder.transform.position.y - 0.3f)
                        {
                            // A row is added whenever no top ball is known or the top ball has
                            // sunk more than 0.3 below topBorder, which keeps the top of the
                            // screen filled.
                            AddMesh();
                        }
                        yield return new WaitForEndOfFrame();
                    }
                }
                // 都被移除掉后
                if (topBall == null && botBall == null)
                {
                    // With no board balls left, a row is added so the board refills; CreateBall
                    // then sets topBall and botBall again.
                    AddMesh();
                }
                yield return new WaitForEndOfFrame();
            }
        }
        
        /// <summary>
        /// 持续下移
        /// </summary>
        public void AddMesh()
        {
            // Adds one row at lastRow + 1 and removes the row at firstRow, so the board slides up
            // by one row. Each new box takes its colour from the front of map, stays empty for a
            // None code, and uses a random colour once map is empty. Odd rows are shifted by
            // offsetStep and skip the last column.
            lastRow++;
            BallColor color;
            float withOffsetPos = lastRow % 2 != 0 ? offsetStep : 0;
            for (int col = 0; col < columns; col++)
            {
                if (withOffsetPos > 0 && col == columns - 1) continue;
                GameObject meshObj = GameObject.Instantiate(box, component.creator.transform);
                Vector3 pos = new Vector3(col * offsetX + withOffsetPos, lastRow * offsetY, component.creator.transform.position.z);
                (meshObj.transform as RectTransform).anchoredPosition3D = pos;
                meshObj.name = $"Box{MeditationBox.GetBoxId(lastRow, col)}";
                var mesh = meshObj.GetComponent<MeditationBox>();
                mesh.offset = withOffsetPos;
                mesh.SetMesh(lastRow, col);
                meshObj.SetActive(true);
                squares.Add(MeditationBox.GetBoxId(lastRow, col), mesh);
                if (map.Count > 0)
                {
                    color = (BallColor)map[0];
                    map.RemoveAt(0);
                    if (color == BallColor.None) continue;
                }
                else
                {
                    color = BallColor.Random;
                }
                MeditationBall ball = CreateBall(meshObj.transform.position, color, false, false, $"Ball{MeditationBox.GetBoxId(lastRow, col)}");
                meshObj.GetComponent<MeditationBox>().Busy = ball;
            }
            // 清除当前行数球
            for (int col = columns - 1; col >= 0; col--)
            {
                // The oldest row's boxes are removed from squares and destroyed. The row shape
                // follows firstRow's parity, so the skipped last column of an odd row is never
                // looked up.
                if (firstRow % 2 != 0 && col == columns - 1) continue;
                var mesh = GetSquare(firstRow, col);
                squares.Remove(MeditationBox.GetBoxId(firstRow, col));
                GameObject.Destroy(mesh.gameObject);
            }
            
            // 重连
            ConnectNearBallsGlobal();
            // firstRow moves up only after the removal loop, which needed its old value; the
            // neighbour refresh just above rebuilds the links for the changed grid.
            firstRow += 1;
        }

        /// <summary>
        /// Sets the row range, the creator position and the colour queue. A saved Layout
        /// (firstRow=bottomRow=lastRow=creatorY=catapultColour=secondColour=digits, as written by
        /// GetLayout) is restored once and then cleared, so the next start builds a new board.
        /// Otherwise the creator returns to (-330, -35) and filling starts at initRows - lineCount;
        /// for example 21 - 8 = 13, so rows 13 through 21 receive balls.
        /// </summary>
        public void AddMap()
        {
            if (!string.IsNullOrEmpty(ManagedSingleton<MeditationData>.Ins.Layout))
            {
                var layouts = ManagedSingleton<MeditationData>.Ins.Layout.Split('=');
                firstRow = int.Parse(layouts[0]);
                startRow = int.Parse(layouts[1]);
                lastRow = int.Parse(layouts[2]);
                component.creator.GetComponent<RectTransform>().anchoredPosition = new Vector2(-330, float.Parse(layouts[3]));
                boxCatapult.CreateBall((BallColor)int.Parse(layouts[4]), true);
                boxSecond.CreateBall((BallColor)int.Parse(layouts[5]), false);
                // Each character of the last part is one box's colour code, in the same
                // row-then-column order that LoadMap consumes.
                map.AddRange(layouts[6].Select(c => int.Parse(c.ToString())).ToList());
                ManagedSingleton<MeditationData>.Ins.Layout = string.Empty;
            }
            else
            {
                component.creator.GetComponent<RectTransform>().anchoredPosition = new Vector2(-330, - 35);
                startRow = initRows - ManagedSingleton<MeditationData>.Ins.MeditationDB.lineCount; // 生成地图的起始行数
                firstRow = 0;
                lastRow = initRows;
                AddDbMap();
            }
        }

        /// <summary>
        /// 初始化关卡数据
        /// </summary>
        private void AddDbMap()
        {
            // Picks one layout id at random from the score level's '='-separated list and appends
            // that layout's codes to map; '=' and '_' both separate codes. An empty layout field
            // leaves map empty, so every ball is random.
            MeditationScorePrizeDB scorePrizeDB = ManagedSingleton<MeditationData>.Ins.GetScoreDB(scoreLv); // 获取当前关卡数据
            if (!string.IsNullOrEmpty(scorePrizeDB.layout))
            {
                int[] boards = scorePrizeDB.layout.ToIntArr('=');
                System.Random random = new System.Random();
                int randomIndex = random.Next(boards.Length);
                var meditationLayoutDB = ManagedSingleton<MeditationData>.Ins.GetLayoutDBForId(boards[randomIndex]);
                foreach (var b in meditationLayoutDB.layout.Split(new char[] { '=', '_' }))
                {
                    map.Add(int.Parse(b));
                }
            }
        }

        /// <summary>
        /// 生成棋盘
        /// </summary>
        public void CreateMesh()
        {
            // Creates empty boxes for every row from firstRow to lastRow inclusive, with the same
            // staggered geometry as AddMesh; LoadMap places the balls afterwards, only from
            // startRow upward.
            float withOffsetPos = 0;
            for (int row = firstRow; row <= lastRow; row++)
            {
                withOffsetPos = row % 2 != 0 ? offsetStep : 0;
                for (int col = 0; col < columns; col++)
                {
                    if (withOffsetPos > 0 && col == columns - 1) continue;
                    GameObject meshObj = GameObject.Instantiate(box, component.creator.transform);
                    Vector3 pos = new Vector3(col * offsetX + withOffsetPos, row * offsetY, component.creator.transform.position.z);
                    (meshObj.transform as RectTransform).anchoredPosition3D = pos;
                    meshObj.name = $"Box{row * columns + col}";
                    var mesh = meshObj.GetComponent<MeditationBox>();
                    mesh.offset = withOffsetPos;
                    mesh.SetMesh(row, col);
                    meshObj.SetActive(true);
                    meshObj.transform.localScale = Vector3.one;
                    squares.Add(MeditationBox.GetBoxId(row, col), mesh);
                }
            }
        }

        /// <summary>
        /// Fills the boxes from startRow to lastRow with balls, taking colour codes from the front
        /// of map in row-then-column order; the skipped last column of odd rows uses no code. A
        /// None code leaves the box empty and, once map runs out, colours are random. CreateMesh
        /// must have made the boxes first, because GetSquare supplies every position.
        /// </summary>
        public void LoadMap()
        {
            BallColor color;
            for (int row = startRow; row <= lastRow; row++)
            {
                for (int col = 0; col < columns; col++)
                {
                    if (row % 2 != 0 && col == columns - 1) continue;
                        if (map.Count > 0)
                        {
                            color = (BallColor)map[0];
                            map.RemoveAt(0);
                            if (color == BallColor.None) continue;
                        }
                        else
                        {
                            color = BallColor.Random;
                        }
                        var mesh = GetSquare(row, col);
                        var ball = CreateBall(mesh.transform.position, color, false, false, $"Ball{MeditationBox.GetBoxId(row, col)}");
                        mesh.Busy = ball;
                }
            }
        }

        /// <summary>
        /// Opens a shot's score record the first time that shot clears balls, storing the cleared
        /// count and the current combo. A later call for the same index leaves the existing record
        /// as it is.
        /// </summary>
        public void OnCreateCatapultScore(int index, int count)
        {
            if (!catapultScoreDict.TryGetValue(index, out var data))
            {
                data = new MeditationCatapultScore(this, index, count, ManagedSingleton<MeditationData>.Ins.Combo, 0);
                catapultScoreDict.Add(index, data);
            }
        }

        /// <summary>
        /// Adds points to a shot's record, clamped so its total never exceeds maxScore. Example:
        /// maxScore 1000 and totalScore 950 with score 80 adds only 50. The clamped amount also
        /// drives the header roll and the stage check, and unknown indexes are ignored.
        /// </summary>
        public void OnCatapultScoreAdd(int index, int initScore, int score)
        {
            if (catapultScoreDict.TryGetValue(index, out var data))
            {
                var remSCore = ManagedSingleton<MeditationData>.Ins.MeditationDB.maxScore - data.totalScore;
                if (score > remSCore)
                {
                    score = remSCore;
                }
                PlayScoreAnim(score);
                PlayStageAnim();
                data.AddScore(initScore, score);
            }
        }

        /// <summary>
        /// Adds fallen balls to a shot's count and returns the running total. A missing record is
        /// created with zero count and Combo + 1 as its combo.
        /// </summary>
        public int OnCatapultScoreAddCount(int index, int count)
        {
            if (!catapultScoreDict.TryGetValue(index, out var data))
            {
                data = new MeditationCatapultScore(this, index, 0, ManagedSingleton<MeditationData>.Ins.Combo + 1, 0);
                catapultScoreDict.Add(index, data);
            }
            data.fallCount += count;
            return data.fallCount;
        }

        /// <summary>
        /// Closes a shot: initScore is lowered to totalScore if it is larger, then the record is
        /// sent to the server with the session's RandomCode and dropped. An unknown index does
        /// nothing.
        /// </summary>
        public void OnCatapultScoreEnd(int index)
        {
            if (catapultScoreDict.TryGetValue(index, out var data))
            {
                if (data.initScore > data.totalScore)
                {
                    data.initScore = data.totalScore;
                }
                BaseRequester<MeditationRequester>.Ins.OnMeditationShoot(data.totalScore, data.initScore, data.fallCount, data.combo, ManagedSingleton<MeditationData>.Ins.RandomCode);
                catapultScoreDict.Remove(index);
            }
        }

        /// <summary>
        /// Splashes every ball under falling, plus every child of shoot that has a MeditationBall
        /// component; other children of shoot are left alone.
        /// </summary>
        public void OnOverClear()
        {
            foreach (Transform child in component.falling.transform)
            {
                MeditationBall falling = child.GetComponent<MeditationBall>();
                falling.SplashDestroy();
            }

            foreach (Transform child in component.shoot.transform)
            {
                if (child.TryGetComponent(out MeditationBall shooting))
                {
                    shooting.SplashDestroy();
                }
            }
        }

        /// <summary>
        /// Instantiates a ball under component.balls at vec, with z taken from mTransform, and
        /// resolves Random to a concrete colour first. A newball becomes a projectile: it moves
        /// under shoot, shrinks to 0.75 unless it is the ball being fired, and gets bounce1, layer
        /// 14, a zero-gravity continuous Rigidbody2D and the next catapult index. A board ball gets
        /// no rigidbody, radius 20 and a disabled script, and it widens the topBall/botBall range
        /// unless its name contains "BallPile".
        /// </summary>
        public MeditationBall CreateBall(Vector3 vec, BallColor color = BallColor.Random, bool newball = false, bool isShoot = false, string name = "")
        {
            GameObject ballGo = null;
            if (color == BallColor.Random)
            {
                color = ManagedSingleton<MeditationData>.Ins.RamdomColor(newball);
            }
            ballGo = GameObject.Instantiate(ball, component.balls.transform);
            ballGo.SetActive(true);
            ballGo.transform.position = new Vector3(vec.x, vec.y, component.mTransform.position.z);
            var meditationBall = ballGo.GetComponent<MeditationBall>();
            meditationBall.SetColor(color);
            ballGo.name = name;
            if (newball)
            {
                ballGo.transform.SetParent(component.shoot.transform);
                meditationBall.isShoot = isShoot;
                if (!isShoot)
                {
                    ballGo.transform.localScale = Vector3.one * 0.75f;
                }
                ballGo.GetComponent<CircleCollider2D>().sharedMaterial = bounce1;
                ballGo.layer = 14;
                Rigidbody2D rb = ballGo.AddComponent<Rigidbody2D>();
                rb.collisionDetectionMode = CollisionDetectionMode2D.Continuous;
                meditationBall.catapultIdx = newballIdx;
                newballIdx++;
                rb.gravityScale = 0;
            }
            else
            {
                ballGo.transform.localScale = Vector3.one;
                meditationBall.enabled = false;
                ballGo.GetComponent<CircleCollider2D>().radius = 20f;
                if (!name.Contains("BallPile"))
                {
                    if (topBall == null || vec.y > topBall.position.y)
                        topBall = ballGo.transform;
                    if (botBall == null || vec.y < botBall.position.y)
                        botBall = ballGo.transform;
                }
            }
            return meditationBall;
        }

        /// <summary>
        /// Asks every board ball to rebuild its neighbour links; runs after grid changes so match
        /// and isolation checks see current neighbours.
        /// </summary>
        public void ConnectNearBallsGlobal()
        {
            foreach (var child in component.balls.transform.GetAllChild())
            {
                child.GetComponent<MeditationBall>().ConnectNearBalls();
            }
        }

        /// <summary>
        /// 查找相邻有联系的同色球
        /// </summary>
        public List<MeditationBall> FindNearestColor(MeditationBall checkBall)
        {
            // The result always starts with checkBall. Each same-colour neighbour is added and
            // continues the search through CheckNextNearestColor with the same list, and the
            // Contains check keeps any ball from being added or expanded twice. Null neighbour
            // slots are skipped.
            List<MeditationBall> controlList = new List<MeditationBall>();
            controlList.Add(checkBall);

            foreach (var item in checkBall.nearBalls)
            {
                if (item == null) continue;
                MeditationBall ball = item.GetComponent<MeditationBall>();
                if (ball.color == checkBall.color)
                {
                    if (!controlList.Contains(ball))
                    {
                        controlList.Add(ball);
                        ball.CheckNextNearestColor(controlList);
                    }
                }
            }
            return controlList;
        }

        /// <summary>
        /// Clears the old highlight, then picks what the loaded ball would remove if it hit
        /// checkBall. That is layer-6 balls within fireRadius - 0.3 for a fire boost, the
        /// light-boost rows, every ball of checkBall's colour for a colour boost, or the
        /// same-colour group when the colours match. Highlights show only when two or more balls
        /// are picked, and there is no preview without a loaded ball.
        /// </summary>
        public void PreviewBall(MeditationBall checkBall)
        {
            // 预判球
            if (previewBall.Count > 0)
            {
                foreach (var item in previewBall)
                {
                    item.HidePreviewIma();
                }
                previewBall.Clear();
            }

            if (boxCatapult.Busy != null)
            {
                var meditationBall = boxCatapult.Busy;
                if (meditationBall.boostType == BoostType.FireBallBoost)
                {
                    Collider2D[] colliders = Physics2D.OverlapCircleAll(checkBall.transform.position, ManagedSingleton<MeditationData>.Ins.MeditationDB.fireRadius - 0.3f, 1 << 6);
                    foreach (var collider in colliders)
                    {
                        previewBall.Add(collider.gameObject.GetComponent<MeditationBall>());
                    }
                }
                else if (meditationBall.boostType == BoostType.LightBallBoost)
                {
                    // The returned list replaces previewBall; the old list was already
                    // un-highlighted and cleared above.
                    previewBall = GetLightBoostBalls(false);
                }
                else if (meditationBall.boostType == BoostType.ColorBallBoost)
                {
                    previewBall = GetColorBoostBalls(checkBall.color);
                }
                else if (checkBall.color == meditationBall.color)
                {
                    previewBall = FindNearestColor(checkBall);
                }

                if (previewBall.Count >= 2)
                {
                    foreach (var item in previewBall)
                    {
                        item.ShowPreviewIma();
                    }
                }
            }
        }

        /// <summary>
        /// Removes every preview highlight and forgets those balls; does nothing when no preview is
        /// shown.
        /// </summary>
        public void HidePreviewBall()
        {
            if (previewBall.Count > 0)
            {
                foreach (var item in previewBall)
                {
                    item.HidePreviewIma();
                }
                previewBall.Clear();
            }
        }

        /// <summary>
        /// Marks the ball in boxCatapult with the boost; a ball must be loaded there.
        /// </summary>
        public void SpendBoost(BoostType boostType)
        {
            boxCatapult.Busy.SetBoost(boostType);
        }

        /// <summary>
        /// Looks up a box by grid coordinates and returns null when no box is stored under that id.
        /// </summary>
        public MeditationBox GetSquare(int row, int col)
        {
            if (squares.TryGetValue(MeditationBox.GetBoxId(row, col), out var mesh))
            {
                return mesh;
            }
            return null;
        }

        /// <summary>
        /// Creates a shooting ball named "FirstBall"; isShoot false gives it the smaller 0.75
        /// scale.
        /// </summary>
        public MeditationBall CreateFirstBall(Vector3 vector3, BallColor color = BallColor.Random, bool isShoot = false)
        {
            return CreateBall(vector3, color, true, isShoot, "FirstBall");
        }

        /// <summary>
        /// Turns on the BoxCollider2D of each box currently in squares; boxes added later are not
        /// touched here.
        /// </summary>
        public void EnableGridColliders()
        {
            foreach (var mesh in squares.Values)
            {
                var meshCollider = mesh.GetComponent<BoxCollider2D>();
                meshCollider.enabled = true;
            }
        }

        /// <summary>
        /// Counterpart of EnableGridColliders: turns off the BoxCollider2D of each stored box.
        /// </summary>
        public void OffGridColliders()
        {
            foreach (var mesh in squares.Values)
            {
                var meshCollider = mesh.GetComponent<BoxCollider2D>();
                meshCollider.enabled = false;
            }
        }

        /// <summary>
        /// Writes the board for later restoring as "firstRow=row=lastRow=y=cCol=nCol=" plus one
        /// digit per box, from the bottom ball's row up to just below lastRow. Empty boxes are
        /// written as '0' and other boxes as their colour value; an empty catapult slot or a None
        /// colour is written as 7. Returns an empty string when there is no bottom ball or it has
        /// no box. Example prefix: "4=6=25=-180.5=2=3=".
        /// </summary>
        private string GetLayout()
        {
            if (botBall == null)
            {
                return "";
            }
            var mesh = botBall.GetComponent<MeditationBall>().mesh;
            if (mesh == null)
            {
                return "";
            }
            int row = mesh.row;
            float y = component.creator.GetComponent<RectTransform>().anchoredPosition.y;
            int cCol = 7;
            int nCol = 7;
            if (boxCatapult.Busy != null)
            {
                var cColor = boxCatapult.Busy.color;
                if (cColor == BallColor.None)
                {
                    cCol = 7;
                }
                else
                {
                    cCol = (int)cColor;
                }
            }
            if (boxSecond.Busy != null)
            {
                var nColor = boxSecond.Busy.color;
                if (nColor == BallColor.None)
                {
                    nCol = 7;
                }
                else
                {
                    nCol = (int)nColor;
                }
            }
            StringBuilder layout = new StringBuilder($"{firstRow}={row}={lastRow}={y}={cCol}={nCol}=");
            for (int i = row; i < lastRow; i++)
            {
                for (int j = 0; j < columns; j++)
                {
                    var square = GetSquare(i, j);
                    if (square == null) continue;
                    var ball = square.Busy;
                    if (ball == null)
                    {
                        layout.Append('0');
                        continue;
                    }
                    layout.Append((int)ball.GetComponent<MeditationBall>().color);
                }
            }

            return layout.ToString();
        }

        /// <summary>
        /// Per-frame driver, in this order: Space toggles pause by whichever button is visible;
        /// nothing else runs once the status is Win; a landed checkBall is resolved while Playing;
        /// then the aim line is drawn or hidden and the gift helper ticks.
        /// </summary>
        private void OnUpdate()
        {
            if (Input.GetKeyDown(KeyCode.Space))
            {
                if (component.pauseBtn.gameObject.activeSelf)
                {
                    PauseGame();
                }
                else
                {
                    ResumeGame();
                }
            }

            if (ManagedSingleton<MeditationModule>.Ins.GameStatus == MeditationGameState.Win)
            {
                return;
            }

            // Resolution depends on the boost. Fire removes everything within fireRadius plus
            // isolated balls. Rocket drops only isolated balls and takes its effect position from
            // mTransform. Light drops the light rows, and colour drops every ball of that colour
            // plus isolated ones. A plain ball needs a same-colour group of at least 3. A count of
            // 3 or more extends the combo and opens the shot's record; anything less resets the
            // combo, and the layout is sent afterwards.
            if (checkBall != null && ManagedSingleton<MeditationModule>.Ins.GameStatus == MeditationGameState.Playing)
            {
                MeditationBall ball = checkBall.GetComponent<MeditationBall>();
                Vector3 pos = checkBall.transform.position;
                int count = 0;
                if (ball.boostType == BoostType.FireBallBoost)
                {
                    EffectUtils.PlayEffect(2100076, ball.mesh.transform);
                    Collider2D[] colliders = Physics2D.OverlapCircleAll(ball.transform.position, ManagedSingleton<MeditationData>.Ins.MeditationDB.fireRadius, 1 << 6);
                    foreach (var collider in colliders)
                    {
                        collider.GetComponent<MeditationBall>().StartFall(catapultIdx, default);
                    }
                    ball.SplashDestroy();
                    count = DestroyAloneBall(catapultIdx) + colliders.Count();
                }
                else if (ball.boostType == BoostType.RocketBallBoost)
                {
                    ball.SplashDestroy();
                    pos = component.mTransform.position;
                    // OnCatapultScoreAddCount creates the shot record if needed and returns its
                    // accumulated fall count, so this count can include balls already counted for
                    // the same shot.
                    count = OnCatapultScoreAddCount(catapultIdx, DestroyAloneBall(catapultIdx));
                }
                else if (ball.boostType == BoostType.LightBallBoost)
                {
                    var balls = GetLightBoostBalls(true);
                    foreach (var meditationBall in balls)
                    {
                        meditationBall.StartFall(catapultIdx, default);
                    }

                    count = balls.Count();
                    // Neighbour links are rebuilt once the light rows have been handed to
                    // StartFall; no isolation pass runs for this boost.
                    ConnectNearBallsGlobal();
                    ball.SplashDestroy();
                }
                else if (ball.boostType == BoostType.ColorBallBoost)
                {
                    var balls = GetColorBoostBalls(ball.color);
                    foreach (var meditationBall in balls)
                    {
                        meditationBall.StartFall(catapultIdx, default);
                    }

                    count = balls.Count();
                    count += DestroyAloneBall(catapultIdx);
                    ball.SplashDestroy();
                }
                else
                {
                    ball.ConnectNearBalls();
                    List<MeditationBall> controlList = FindNearestColor(ball);
                    // Three is the match size: the landed ball plus at least two connected balls
                    // of its colour.
                    if (controlList.Count >= 3)
                    {
                        EffectUtils.PlayEffect(2100077, ball.mesh.transform);
                        foreach (var item in controlList)
                        {
                            item.StartFall(catapultIdx, default);
                        }
                        // 去除孤立球
                        count = DestroyAloneBall(catapultIdx) + controlList.Count;
                        
                    }
                }
                // Example with shootCount1 = 5: clearing 4 balls extends the combo without praise,
                // clearing 6 also shows a praise text, and clearing 2 resets the combo.
                if (count >= 3)
                {
                    if (count >= ManagedSingleton<MeditationData>.Ins.MeditationDB.shootCount1)
                    {
                        PlayTextEffect(count);
                    }
                    SetCombo(true, pos);
                    OnCreateCatapultScore(catapultIdx, count);
                }
                else
                {
                    SetCombo(false);
                }

                checkBall = null;
                // 检查一次最后排的球
                if (botBall == null)
                {
                    // If the tracked bottom ball is gone, the lowest remaining child of balls
                    // becomes botBall, so the descent speed and the loss test keep working.
                    foreach (Transform item in component.balls.transform)
                    {
                        if (botBall == null || item.position.y < botBall.position.y)
                        {
                            botBall = item.transform;
                        }
                    }
                }
                // A layout snapshot in the format AddMap parses is sent after every resolved shot.
                BaseRequester<MeditationRequester>.Ins.OnMeditationShootLayout(GetLayout());
            }

            // A press rebuilds neighbour links before aiming starts, so preview groups use current
            // links.
            if (Input.GetMouseButtonDown(0))
            {
                drawLine = true;
                ConnectNearBallsGlobal();
            }
            else if (Input.GetMouseButtonUp(0))
            {
                drawLine = false;
            }
            // Aiming is skipped while the EventSystem has a selected UI object; the pointer must
            // also lie between line1 and topBot, otherwise the dots and the preview are hidden.
            if (drawLine && EventSystem.current.currentSelectedGameObject == null)
            {
                //激活预判线和圆点 并发射转换点
                if (boxCatapult.Busy != null && ManagedSingleton<MeditationModule>.Ins.GameStatus == MeditationGameState.Playing)
                {
                    Vector3 loc = UIController.Ins.UiCamera.ScreenToWorldPoint(Input.mousePosition); // 任何依赖屏幕的操作
                    if (loc.y > component.line1.transform.position.y && loc.y < component.topBot.transform.position.y)
                    {
                        DrawLine();
                    }
                    else
                    {
                        HidePoints();
                        HidePreviewBall();
                    }
                }
            }
            else if (drawLine == false)
            {
                HidePoints();
                HidePreviewBall();
            }

            giftMgr.OnUpdate();
        }
        
        /// <summary>
        /// Builds the aim path as waypoints starting at the catapult, with up to four box casts
        /// (0.255 square, 10 units, walls and balls) toward the pointer. A wall hit adds a point,
        /// reflects the direction off the wall normal and casts again from there. A ball hit adds
        /// the final point, previews that ball and stops, and missing everything ends the path.
        /// Dots are then laid along the collected points.
        /// </summary>
        private void DrawLine()
        {
            waypoints.Clear(); // 清除之前的所有线段
            waypoints.Add(component.boxCatapult.transform.position); // 起点位置
            Vector2 start = waypoints[0]; // 起点位置
            Vector2 end = (Vector2)UIController.Ins.UiCamera.ScreenToWorldPoint(Input.mousePosition);

            int layerNumber = (1 << 20) + (1 << 6); // 墙与球的层级
            for (int i = 0; i <= 3; i++)
            {
                //从起始位置发出光束 直到碰撞，并记录点存到初始点到这一段
                Vector2 dir = (end - start).normalized;
                RaycastHit2D hit = Physics2D.BoxCast(start, new Vector3(0.255f, 0.255f), 0, dir, 10f, layerNumber); // 向当前方向发射射线检测碰撞;
                if (hit.collider == null) // 未碰撞到任何物体
                    break;

                // 计算的数据 检测到的碰撞位置 和 碰撞物体的表面方向
                Vector2 pos = hit.point;
                Vector2 normal = hit.normal;

                // 检查碰撞的物体是否是墙壁 通过层级来检查 1 << 20 是墙壁的层级
                if (hit.collider.gameObject.layer == 20)
                {
                    // Wall hit points are pulled 0.15 units toward x = 0, so the next cast starts
                    // off the wall's surface.
                    pos.x += pos.x < 0 ? 0.15f : -0.15f;
                    waypoints.Add(pos);
                    var dire = end - start;
                    dire = Vector2.Reflect(dire.normalized, normal); // 反射角
                    Vector2 direction = dire.normalized;
                    start = pos;
                    // Multiplying by Vector2.one leaves direction unchanged, so end lies one unit
                    // along the reflected direction, which is all the next normalisation needs.
                    end = start + direction * Vector2.one;
                }
                else if (hit.collider.gameObject.layer == 6) // 检测到球
                {
                    var ball = hit.collider.gameObject.GetComponent<MeditationBall>();
                    if (ball.mesh == null)
                    {
                        break;
                    }
                    var mesh = ball.mesh;
                    // On even rows, a hit on column 0 or column 10 is redirected to the ball one
                    // row lower at column 0 or 9, when that box holds a ball.
                    if (mesh != null && mesh.row % 2 == 0)
                    {
                        MeditationBox newMesh = null;
                        if (mesh.column == 0)
                        {
                            newMesh = GetSquare(mesh.row - 1, 0);
                        }
                        if (mesh.column == 10)
                        {
                            newMesh = GetSquare(mesh.row - 1, 9);
                        }
                        if (newMesh != null && newMesh.Busy != null)
                        {
                            ball = newMesh.Busy;
                        }
                    }
                    // The final point is put back on the cast ray at the hit distance, so the last
                    // dot segment stays straight.
                    Vector2 dire = pos - start;
                    var magnitude = dire.magnitude;
                    pos = start + magnitude * dir;
                    waypoints.Add(pos);
                    var shoot = boxCatapult.Busy;
                    // A colour boost takes the colour of the ball it is aimed at, so the preview
                    // is computed for that colour.
                    if (shoot.boostType == BoostType.ColorBallBoost)
                    {
                        shoot.color = ball.color;
                    }
                    PreviewBall(ball); // 预判是否有可连接的球
                    break;
                }
            }

            GeneratePositionsPoints();
        }

        /// <summary>
        /// On a good shot, Combo rises by one unless it already equals maxCombo. Every EachCount
        /// steps the pot multiplier is recomputed, with an effect while it stays under MaxMultiple.
        /// comboMgr plays from pos toward the counter, and every tenth combo turns the waiting
        /// second ball into a rocket. On a miss, a combo of at least EachCount drops the multiplier
        /// back to 1 before Combo resets to 0. Example: EachCount 5 and Multiple 2 at combo 10 give
        /// (10/5 + 1) * 2 = 6.
        /// </summary>
        public void SetCombo(bool isCombo, Vector3 pos = default)
        {
            if (isCombo)
            {
                if (ManagedSingleton<MeditationData>.Ins.Combo == ManagedSingleton<MeditationData>.Ins.MeditationDB.maxCombo)
                {
                    return;
                }
                ManagedSingleton<MeditationData>.Ins.Combo++;
                if (ManagedSingleton<MeditationData>.Ins.Combo % ManagedSingleton<MeditationData>.Ins.EachCount == 0)
                {
                    var multiple = (ManagedSingleton<MeditationData>.Ins.Combo / ManagedSingleton<MeditationData>.Ins.EachCount + 1) * ManagedSingleton<MeditationData>.Ins.Multiple;
                    if (multiple < ManagedSingleton<MeditationData>.Ins.MaxMultiple)
                    {
                        EffectUtils.PlayEffect(2100068, component.line1.transform);
                    }

                    SetSoltScore(multiple);
                }

                comboMgr.Play(
                    pos,
                    component.comboNum.transform.position, 
                    ManagedSingleton<MeditationData>.Ins.Combo
                    );
                if (ManagedSingleton<MeditationData>.Ins.Combo % 10 == 0)
                {
                    if (boxSecond.Busy != null)
                    {
                        boxSecond.Busy.SetBoost(BoostType.RocketBallBoost);
                    }
                }
            }
            else
            {
                if (ManagedSingleton<MeditationData>.Ins.Combo >= ManagedSingleton<MeditationData>.Ins.EachCount)
                {
                    EffectUtils.PlayEffect(2100069, component.line1.transform);
                    SetSoltScore(1);
                }
                ManagedSingleton<MeditationData>.Ins.Combo = 0;
            }

            component.comboNum.text = $"x{ManagedSingleton<MeditationData>.Ins.Combo}";
        }

        /// <summary>
        /// After rebuilding the links, every ball child not in controlArray runs CheckNearestBall
        /// into a fresh list, and each ball returned is started falling. The return value counts
        /// distinct balls, so a ball reported by several searches counts once; it is 0 when nothing
        /// is reported.
        /// </summary>
        public int DestroyAloneBall(int catapultIdx)
        {
            ConnectNearBallsGlobal();
            controlArray.Clear();
            ArrayList destroyList = new ArrayList();
            foreach (var go in component.balls.transform.GetAllChild())
            {
                if (!controlArray.Contains(go))
                {
                    ArrayList nextList = new ArrayList();
                    go.GetComponent<MeditationBall>().CheckNearestBall(nextList);
                    foreach (GameObject item in nextList)
                    {
                        item.GetComponent<MeditationBall>().StartFall(catapultIdx, default);
                        if (!destroyList.Contains(item))
                        {
                            destroyList.Add(item);
                        }
                    }
                }
            }
            return destroyList.Count;
        }

        /// <summary>
        /// Reuses the oldest pooled pot effect or, when the pool is empty, instantiates a new one
        /// under the creator; this method only takes from EffectPool.
        /// </summary>
        public MeditationPotEffect GetEffect()
        {
            MeditationPotEffect effectPool = null;
            if (EffectPool.Count > 0)
            {
                effectPool = EffectPool[0];
                EffectPool.RemoveAt(0);
            }
            else
            {
                var go = GameObject.Instantiate(effect, component.creator.transform);
                effectPool = new MeditationPotEffect(this, go.transform);
            }
            return effectPool;
        }

        /// <summary>
        /// Collects every ball in MeditationDB.rows rows starting at the bottom ball's row; for
        /// example, bottom row 6 with rows 3 covers rows 6, 7 and 8. With isPlayEffect, an effect
        /// plays at column 5 of each row that still has that box. Returns an empty list when no
        /// bottom ball is known.
        /// </summary>
        private List<MeditationBall> GetLightBoostBalls(bool isPlayEffect)
        {
            List<MeditationBall> list = new List<MeditationBall>();
            if (botBall != null)
            {
                // 获取该行最后一位下方的所有球
                int row = botBall.GetComponent<MeditationBall>().mesh.row;
                for (int i = row; i < row + ManagedSingleton<MeditationData>.Ins.MeditationDB.rows; i++)
                { 
                    for (int j = 0; j < columns; j++)
                    {
                        var square = GetSquare(i, j);
                        if (square == null) continue;
                        var ball = square.Busy;
                        if (ball == null) continue;
                        list.Add(ball.GetComponent<MeditationBall>());
                    }
                    var effectBox = GetSquare(i, 5);
                    if (effectBox != null)
                    {
                        if (isPlayEffect)
                        {
                            EffectUtils.PlayEffect(2100079, effectBox.transform);
                        }
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Scans every child of balls, so the result holds every board ball of that colour, not
        /// only connected ones.
        /// </summary>
        private List<MeditationBall> GetColorBoostBalls(BallColor color)
        {
            List<MeditationBall> list = new List<MeditationBall>();
            foreach (Transform child in component.balls.transform)
            {
                var ball = child.GetComponent<MeditationBall>();
                if (ball.color == color)
                {
                    list.Add(ball);
                }
            }
            return list;
        }

        #region 追踪线

        /// <summary>
        /// Clears the dots only when a line was laid out since the last hide, so hiding every frame
        /// repeats no work.
        /// </summary>
        private void HidePoints()
        {
            if (showedLine)
            {
                // 如果之前显示过线
                foreach (var item in pointers)
                {
                    item.Clear();
                }
            }

            showedLine = false;
        }

        /// <summary>
        /// Hides all pooled dots and picks one line colour from the loaded ball: its own colour, or
        /// a fixed colour per boost. Dots are then placed every 0.4 units (j / 2.5) along each
        /// waypoint segment, starting at the segment's first point; a 1.0-unit segment gets dots at
        /// 0, 0.4 and 0.8. With no colour picked (no loaded ball, or a colour boost), dots cycle
        /// through colour values 1 to 6, and the bool alternates per dot.
        /// </summary>
        private void GeneratePositionsPoints()
        {
            showedLine = true;
            // 处理颜色数据
            foreach (var item in pointers)
            {
                item.SetActive(false);
            }

            var nextColor = BallColor.None;
            var b = component.boxCatapult.GetComponent<MeditationBox>().Busy;
            if (b != null)
            {
                var meditationBall = b.GetComponent<MeditationBall>();
                if (meditationBall.boostType == BoostType.None)
                {
                    nextColor = meditationBall.color;
                }
                else if (meditationBall.boostType == BoostType.LightBallBoost)
                {
                    nextColor = BallColor.Blue;
                }
                else if (meditationBall.boostType == BoostType.FireBallBoost)
                {
                    nextColor = BallColor.Red;
                }
                else if (meditationBall.boostType == BoostType.RocketBallBoost)
                {
                    nextColor = BallColor.Yellow;
                }
            }

            // 都是从上个点到当前点的绘制余生成点
            // Create points
            Vector2 a = waypoints[0];
            int pNum = 0;
            for (int i = 1; i < waypoints.Count; i++)
            {
                Vector2 dir = (waypoints[i] - a).normalized;
                int j = 0;
                while (j / 2.5f < (waypoints[i] - a).magnitude)
                {
                    MeditationPointer pointer = GeneratePoints(pNum);
                    Vector2 point = a + j / 2.5f * dir;
                    pointer.SetPosition(point.x, point.y); // 记录当前点的位置;
                    pointer.SetActive(true);

                    if (nextColor == BallColor.None)
                    {
                        var temp = pNum % 6;
                        pointer.Play((BallColor)(temp + 1), pNum % 2 == 0);
                    }
                    else
                    {
                        pointer.Play(nextColor, pNum % 2 == 0);
                    }

                    j++;
                    pNum++;
                }

                a = waypoints[i];
            }
        }

        /// <summary>
        /// Grows the dot pool by one when index is the first unused slot; GeneratePositionsPoints
        /// asks for indexes in increasing order from 0, so the pool has no gaps.
        /// </summary>
        private MeditationPointer GeneratePoints(int index)
        {
            if (pointers.Count < index + 1)
            {
                GameObject point = GameObject.Instantiate(pointer, component.line.transform);
                pointers.Add(new MeditationPointer(this, point.transform)
                );
            }

            return pointers[index];
        }

        #endregion

        /// <summary>
        /// Redraws the combo, score, stage and prize labels from MeditationData and passes the
        /// score to the gift helper; it also runs on OnMeditationStartOk.
        /// </summary>
        private void RefreshView()
        {
            component.comboNum.text = $"x{ManagedSingleton<MeditationData>.Ins.Combo}";
            component.totalScoreTxt.text = BigInt.ToNumberStr(ManagedSingleton<MeditationData>.Ins.Score, 0);

            giftMgr.SetScore(ManagedSingleton<MeditationData>.Ins.Score);
            component.stageTxt.text = string.Format(Lang.Ins.Get("第{0}阶段："),  stage);
            component.prizeNum.text = ManagedSingleton<BagData>.Ins.GetItemValueStr(ManagedSingleton<MeditationData>.Ins.PrizeId,ManagedSingleton<MeditationData>.Ins.GetStageDB(stage).PRIZE_CurrencyStruct.First().Value);

            RefreshItemCount();
        }

        /// <summary>
        /// For each boost item, shows its count while the bag holds any; otherwise it shows the ad
        /// icon with the remaining ad uses and logs an error if the ad entry is missing.
        /// </summary>
        private void RefreshItemCount()
        {
            var count = ManagedSingleton<BagData>.Ins.GetBagItemCount(ManagedSingleton<MeditationData>.Ins.ItemId1);
            component.adImage1.SetActive(count <= 0);
            component.itemCount1.SetActive(count > 0);
            if (count > 0)
            {
                component.itemCount1.text = count.ToString();
            }
            else
            {
                var info = ManagedSingleton<AdvertData>.Ins.GetAdvertInfoById(ManagedSingleton<MeditationData>.Ins.AdvertId1);
                if (info != null)
                {
                    component.adCount1.text = info.surplusCount.ToString();
                }
                else
                {
                    LogUtil.LogError($"冥想广告ID不存在id={ManagedSingleton<MeditationData>.Ins.AdvertId1}");
                }
            }
            
            count = ManagedSingleton<BagData>.Ins.GetBagItemCount(ManagedSingleton<MeditationData>.Ins.ItemId2);
            component.adImage2.SetActive(count <= 0);
            component.itemCount2.SetActive(count > 0);
            if (count > 0)
            {
                component.itemCount2.text = count.ToString();
            }
            else
            {
                var info = ManagedSingleton<AdvertData>.Ins.GetAdvertInfoById(ManagedSingleton<MeditationData>.Ins.AdvertId2);
                if (info != null)
                {
                    component.adCount2.text = info.surplusCount.ToString();
                }
                else
                {
                    LogUtil.LogError($"冥想广告ID不存在id={ManagedSingleton<MeditationData>.Ins.AdvertId2}");
                }
            }
        }
        
        /// <summary>
        /// Adds score to the stored total at once, then rolls the header from the old total to the
        /// new one over 0.3 seconds; for example, 1200 plus 300 counts from 1200 to 1500. Any
        /// running roll is killed first, so the latest call owns the text.
        /// </summary>
        private void PlayScoreAnim(int score)
        {
            if (scoreRollTween != null)
            {
                scoreRollTween.Kill();
                scoreRollTween = null;
            }
            var initValue = ManagedSingleton<MeditationData>.Ins.Score;
            ManagedSingleton<MeditationData>.Ins.Score += score;
            scoreRollTween = DOTween.To(()=> initValue, v => component.totalScoreTxt.text = BigInt.ToNumberStr(v, 0), ManagedSingleton<MeditationData>.Ins.Score, 0.3f).SetAutoKill(false);
        }

        /// <summary>
        /// When the data's stage is above the shown one, the prize text counts from the old stage's
        /// prize to the new one over 1.5 seconds, and a "+difference" label fades out over the same
        /// time. Example: prizes of 50 and 80 show "+30". stage is updated last so the old value
        /// supplies the starting amount.
        /// </summary>
        private void PlayStageAnim()
        {
            var curStage = ManagedSingleton<MeditationData>.Ins.GetStage();
            if (curStage > stage)
            {
                component.stageTxt.text = string.Format(Lang.Ins.Get("第{0}阶段："),  curStage);
                var count1 = ManagedSingleton<MeditationData>.Ins.GetStageDB(stage).PRIZE_CurrencyStruct.First().Value.ToInt();
                var count2 = ManagedSingleton<MeditationData>.Ins.GetStageDB(curStage).PRIZE_CurrencyStruct.First().Value.ToInt();
                var count = count2 - count1;
                DOTween.To(() => count1, v => component.prizeNum.text = ManagedSingleton<BagData>.Ins.GetItemValueStr(ManagedSingleton<MeditationData>.Ins.PrizeId, v), count2, 1.5f);
                component.addPrizeNum.text = "+" + count;
                Color aColor = component.addPrizeNum.color;
                aColor.a = 1f;
                component.addPrizeNum.color = aColor;
                component.addPrizeNum.DOFade(0,1.5f);
                stage = curStage;
            }
        }
        
        /// <summary>
        /// Gives every pot the same multiplier, capped at MaxMultiple; for example, count 10 with
        /// MaxMultiple 8 gives 8.
        /// </summary>
        private void SetSoltScore(int count)
        {
            int target = Mathf.Min(count, ManagedSingleton<MeditationData>.Ins.MaxMultiple);
            for (int i = 0; i < pots.Count; i++)
            {
                pots[i].SetMultiple(target);
            }
        }
        
        /// <summary>
        /// Shows only the highest praise reached, checked from shootCount3 down to shootCount1, and
        /// a count below shootCount1 shows nothing. Each text is reset to 2.5 scale and full
        /// opacity before its sequence runs.
        /// </summary>
        private void PlayTextEffect(int fallCount)
        {

            if (fallCount >= ManagedSingleton<MeditationData>.Ins.MeditationDB.shootCount3)
            {
                EffectUtils.PlayEffect(2100071, component.effectTxt.transform);
                component.effectTxt3.transform.localScale = Vector3.one * 2.5f;
                Color aColor = component.effectTxt3.color;
                aColor.a = 1;
                component.effectTxt3.color = aColor;
                if (txtSequence3 == null)
                {
                    txtSequence3 = CreateEffectTxtSequence(component.effectTxt3);
                }
                else
                {
                    txtSequence3.Restart();
                }
            }
            else if (fallCount >= ManagedSingleton<MeditationData>.Ins.MeditationDB.shootCount2)
            {
                EffectUtils.PlayEffect(2100072, component.effectTxt.transform);
                component.effectTxt2.transform.localScale = Vector3.one * 2.5f;
                Color aColor = component.effectTxt2.color;
                aColor.a = 1;
                component.effectTxt2.color = aColor;
                if (txtSequence2 == null)
                {
                    txtSequence2 = CreateEffectTxtSequence(component.effectTxt2);
                }
                else
                {
                    txtSequence2.Restart();
                }
            }
            else if (fallCount >= ManagedSingleton<MeditationData>.Ins.MeditationDB.shootCount1)
            {
                EffectUtils.PlayEffect(2100073, component.effectTxt.transform);
                component.effectTxt1.transform.localScale = Vector3.one * 2.5f;
                Color aColor = component.effectTxt1.color;
                aColor.a = 1;
                component.effectTxt1.color = aColor;
                if (txtSequence1 == null)
                {
                    txtSequence1 = CreateEffectTxtSequence(component.effectTxt1);
                }
                else
                {
                    txtSequence1.Restart();
                }
            }
        }

        /// <summary>
        /// Shrinks the text to 0.8 in 0.2 s, settles it at 1 in 0.1 s, holds for 0.5 s and fades it
        /// over 0.3 s, 1.1 s in all. It is not auto-killed so it can be restarted, and
        /// SetUpdate(true) runs it on unscaled time.
        /// </summary>
        private Sequence CreateEffectTxtSequence(Text text)
        {
            Sequence sequence = DOTween.Sequence().SetAutoKill(false).SetUpdate(true);
            sequence.Append(text.transform.DOScale(0.8f, 0.2f));
            sequence.Append(text.transform.DOScale(1f, 0.1f));
            sequence.AppendInterval(0.5f);
            sequence.Append(text.DOFade(0, 0.3f));
            return sequence;
        }

        /// <summary>
        /// Redraws the remaining plays as Times/maxChallengeTimes whenever OnMeditationTimeUpdate
        /// fires.
        /// </summary>
        private void RefreshRecoverTime()
        {
            component.timeTxt.text = $"{ManagedSingleton<MeditationData>.Ins.Times}/{ManagedSingleton<MeditationData>.Ins.MeditationDB.maxChallengeTimes}";
        }
        
        /// <summary>
        /// Shows the time left until RecoverTime as hh:mm:ss, treating the difference as
        /// milliseconds. Example: 3,725,000 becomes 3725 seconds, shown as 01:02:05. Once that time
        /// has passed it shows 00:00:00.
        /// </summary>
        private void Countdown()
        {
            if (ManagedSingleton<MeditationData>.Ins.RecoverTime > ServerTime.Ins.Time)
            {
                var _recoverTime = (int)((ManagedSingleton<MeditationData>.Ins.RecoverTime - ServerTime.Ins.Time) * 0.001f);
                component.recoverTxt.text = $"{_recoverTime / 3600:D2}:{(_recoverTime % 3600) / 60:D2}:{_recoverTime % 60:D2}";
            }
            else
            {
                component.recoverTxt.text = "00:00:00";
            }
        }

        /// <summary>
        /// Each popup opener pauses first, so the board does not move while the popup covers it.
        /// </summary>
        private void OpenRankWin()
        {
            PauseGame();
            Singleton<WindowManager>.Ins.Open<MeditationRankWindow>();
        }
        
        private void OpenRulePop()
        {
            PauseGame();
            TipsUtils.OpenCommonRulePop(73);
        }
        
        private void OpenPrizePop()
        {
            PauseGame();
            Singleton<WindowManager>.Ins.Open<MeditationPrizePopWindow>();
        }

        private void OpenItemPop(int itemId)
        {
            PauseGame();
            TipsUtils.OpenCommonItemPop(itemId);
        }
        
        /// <summary>
        /// Rebuilds the board through StartGame before closing, so the next open starts from a new
        /// board.
        /// </summary>
        private void OnMeditationQuit()
        {
            StartGame();
            Close();
        }
        
        /// <summary>
        /// data is the list of changed item ids. When a boost item's count rises above the
        /// remembered count and a ball is loaded, that ball gets the matching boost. The remembered
        /// count is updated either way and the item labels refresh.
        /// </summary>
        public void OnBagItemChange(object data)
        {
            var list = data as List<int>;
            if ((data as List<int>).Contains(ManagedSingleton<MeditationData>.Ins.ItemId1))
            {
                var newCount = ManagedSingleton<BagData>.Ins.GetBagItemCount(ManagedSingleton<MeditationData>.Ins.ItemId1);
                if (newCount > item1Count)
                {
                    if (boxCatapult.Busy != null)
                    {
                        SpendBoost(BoostType.FireBallBoost);
                    }
                }
                item1Count = newCount;
            }

            if (list.Contains(ManagedSingleton<MeditationData>.Ins.ItemId2))
            {
                var newCount = ManagedSingleton<BagData>.Ins.GetBagItemCount(ManagedSingleton<MeditationData>.Ins.ItemId2);
                if (newCount > item2Count)
                {
                    if (boxCatapult.Busy != null)
                    {
                        SpendBoost(BoostType.LightBallBoost);
                    }
                }
                item2Count = newCount;
            }
            RefreshItemCount();
        }
        
        /// <summary>
        /// With the item in the bag, the fire boost is applied straight away. Otherwise an ad is
        /// offered when maxCount is 0, which is treated as uncapped, or when uses remain; the game
        /// pauses before the ad, and if no use remains a tip is shown instead.
        /// </summary>
        private void OnClickItem1Btn()
        {
            if (ManagedSingleton<BagData>.Ins.GetBagItemCount(ManagedSingleton<MeditationData>.Ins.ItemId1) > 0)
            {
                SpendBoost(BoostType.FireBallBoost);
            }
            else
            {
                var info = ManagedSingleton<AdvertData>.Ins.GetAdvertInfoById(ManagedSingleton<MeditationData>.Ins.AdvertId1);
                if (info.maxCount == 0 || info.maxCount - info.useCount > 0)
                {
                    PauseGame();
                    ManagedSingleton<AdvertModule>.Ins.WatchAdvert(info.id);
                }
                else
                {
                    TipsUtils.OpenLangTips("今日广告次数已用尽，请明日再来");
                }
            }
        }
        
        /// <summary>
        /// Same flow as OnClickItem1Btn for the second item, applying the light boost.
        /// </summary>
        private void OnClickItem2Btn()
        {
            if (ManagedSingleton<BagData>.Ins.GetBagItemCount(ManagedSingleton<MeditationData>.Ins.ItemId2) > 0)
            {
                SpendBoost(BoostType.LightBallBoost);
            }
            else
            {
                var info = ManagedSingleton<AdvertData>.Ins.GetAdvertInfoById(ManagedSingleton<MeditationData>.Ins.AdvertId2);
                if (info.maxCount == 0 || info.maxCount - info.useCount > 0)
                {
                    PauseGame();
                    ManagedSingleton<AdvertModule>.Ins.WatchAdvert(info.id);
                }
                else
                {
                    TipsUtils.OpenLangTips("今日广告次数已用尽，请明日再来");
                }
            }
        }
    }
}
