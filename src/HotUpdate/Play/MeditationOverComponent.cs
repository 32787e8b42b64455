/*
 * Binds the result panel shown at the end of a meditation session. The constructor looks up each
 * button, image and text by a fixed path under mTransform and stores it in a public field, which
 * other code then fills and wires. The readouts come in stage, time, score, combo and prize
 * blocks. Each block has a label text, a number text nested under that label, and its own
 * TotalIcon image. The class keeps no state beyond these references.
 */
namespace HotUpdate.Play
{
    using HotUpdate.UI;

    using HotUpdate.UIExtern;

    using UnityEngine;

    using UnityEngine.UI;

    public class MeditationOverComponent : ComponentBase
    {
        /// <summary>
        /// mask, quitBtn and nextBtn are the clickable S3Button parts. The constructor only stores
        /// them, so the code that owns the panel must attach their click handlers.
        /// </summary>
        [HideInInspector] public S3Button mask;

        [HideInInspector] public S3Button quitBtn;

        [HideInInspector] public S3Button nextBtn;

        [HideInInspector] public Image light;

        [HideInInspector] public Image image;

        [HideInInspector] public Image currentStage;

        [HideInInspector] public Image bestImg;

        [HideInInspector] public Image totalIcon;

        [HideInInspector] public Image time;

        [HideInInspector] public Image score;

        [HideInInspector] public Image prizeIcon;

        [HideInInspector] public Image combo;

        [HideInInspector] public Image prize;

        /// <summary>
        /// Each of the four *TotalIconI fields points at a child called TotalIcon, but under a
        /// different parent (Score, Prize, Combo, Time), which is why they need distinct names.
        /// totalIcon is the one under CurrentStage.
        /// </summary>
        [HideInInspector] public Image ScoreTotalIconI;

        [HideInInspector] public Image PrizeTotalIconI;

        [HideInInspector] public Image ComboTotalIconI;

        [HideInInspector] public Image TimeTotalIconI;

        [HideInInspector] public Text comboTxt;

        [HideInInspector] public Text prizeTxt;

        [HideInInspector] public Text prizeNum;

        [HideInInspector] public Text playTime;

        [HideInInspector] public Text playTimeTxt;

        [HideInInspector] public Text scoreTxt;

        [HideInInspector] public Text scoreNumTxt;

        [HideInInspector] public Text stageNum;

        [HideInInspector] public Text stageTxt;

        [HideInInspector] public Text bestTxt;

        [HideInInspector] public Text resultTitle;

        [HideInInspector] public Text quitBtnTxt;

        [HideInInspector] public Text comboNum;

        [HideInInspector] public Text nextBtnTxt;

        public MeditationOverComponent(Transform transform) : base(transform)
        {
            // Every path is relative to mTransform and must match the prefab hierarchy exactly. If
            // a child is renamed or moved, Find returns null and the GetComponent call on it
            // throws, so one bad path stops the whole constructor.
            mask = mTransform.Find("Mask").GetComponent<S3Button>();
            quitBtn = mTransform.Find("QuitBtn").GetComponent<S3Button>();
            nextBtn = mTransform.Find("NextBtn").GetComponent<S3Button>();
            light = mTransform.Find("Light").GetComponent<Image>();
            image = mTransform.Find("Image").GetComponent<Image>();
            currentStage = mTransform.Find("CurrentStage").GetComponent<Image>();
            bestImg = mTransform.Find("BestImg").GetComponent<Image>();
            totalIcon = mTransform.Find("CurrentStage/TotalIcon").GetComponent<Image>();
            time = mTransform.Find("Time").GetComponent<Image>();
            score = mTransform.Find("Score").GetComponent<Image>();
            // prizeIcon sits inside the prize label text, not directly under Prize, so moving the
            // icon in the prefab means changing this path too.
            prizeIcon = mTransform.Find("Prize/PrizeTxt/PrizeIcon").GetComponent<Image>();
            combo = mTransform.Find("Combo").GetComponent<Image>();
            prize = mTransform.Find("Prize").GetComponent<Image>();
            ScoreTotalIconI = mTransform.Find("Score/TotalIcon").GetComponent<Image>();
            PrizeTotalIconI = mTransform.Find("Prize/TotalIcon").GetComponent<Image>();
            ComboTotalIconI = mTransform.Find("Combo/TotalIcon").GetComponent<Image>();
            TimeTotalIconI = mTransform.Find("Time/TotalIcon").GetComponent<Image>();
            comboTxt = mTransform.Find("Combo/ComboTxt").GetComponent<Text>();
            prizeTxt = mTransform.Find("Prize/PrizeTxt").GetComponent<Text>();
            prizeNum = mTransform.Find("Prize/PrizeTxt/PrizeNum").GetComponent<Text>();
            playTime = mTransform.Find("Time/PlayTimeTxt/PlayTime").GetComponent<Text>();
            playTimeTxt = mTransform.Find("Time/PlayTimeTxt").GetComponent<Text>();
            scoreTxt = mTransform.Find("Score/ScoreTxt").GetComponent<Text>();
            scoreNumTxt = mTransform.Find("Score/ScoreTxt/ScoreNumTxt").GetComponent<Text>();
            stageNum = mTransform.Find("CurrentStage/StageTxt/StageNum").GetComponent<Text>();
            stageTxt = mTransform.Find("CurrentStage/StageTxt").GetComponent<Text>();
            bestTxt = mTransform.Find("BestImg/BestTxt").GetComponent<Text>();
            resultTitle = mTransform.Find("ResultTitle").GetComponent<Text>();
            quitBtnTxt = mTransform.Find("QuitBtn/QuitBtnTxt").GetComponent<Text>();
            comboNum = mTransform.Find("Combo/ComboTxt/ComboNum").GetComponent<Text>();
            nextBtnTxt = mTransform.Find("NextBtn/NextBtnTxt").GetComponent<Text>();
        }
    }
}
