/*
 * Binds the widgets of the heaven hub screen. Everything lives under a single MainArea node: a
 * background, eight buttons, an HD image under five of those buttons and a label under seven of
 * them. The constructor resolves each widget by its full path and throws if any node is missing.
 */
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class HeavenComponent: ComponentBase
    {
		[HideInInspector] public S3Button quitBtn;
		[HideInInspector] public S3Button guild;
		[HideInInspector] public S3Button conquer;
		[HideInInspector] public S3Button bless;
		[HideInInspector] public S3Button meditation;
		[HideInInspector] public S3Button hire;
		[HideInInspector] public S3Button cultivate;
		[HideInInspector] public S3Button treasure;
		[HideInInspector] public Image bg;
		/// <summary>
		/// hD comes from Guild/HD. The four fields below take the HD child of Cultivate, Treasure,
		/// Hire and Bless, each under its own name. No HD is fetched for Conquer, Meditation or
		/// QuitBtn.
		/// </summary>
		[HideInInspector] public Image hD;
		[HideInInspector] public Image CultivateHDI;
		[HideInInspector] public Image TreasureHDI;
		[HideInInspector] public Image HireHDI;
		[HideInInspector] public Image BlessHDI;
		/// <summary>
		/// Each label is a direct child of its button, so hiding a button's object also hides its
		/// label.
		/// </summary>
		[HideInInspector] public Text conquerTxt;
		[HideInInspector] public Text hireTxt;
		[HideInInspector] public Text cultivateTxt;
		[HideInInspector] public Text blessTxt;
		[HideInInspector] public Text meditationTxt;
		[HideInInspector] public Text guildTxt;
		[HideInInspector] public Text treasureTxt;
		/// <summary>
		/// mainArea is the parent of every other widget here. Deactivating it hides the whole
		/// screen's contents.
		/// </summary>
		[HideInInspector] public GameObject mainArea;

        public HeavenComponent(Transform transform) : base(transform)
        {
			quitBtn = mTransform.Find("MainArea/QuitBtn").GetComponent<S3Button>();
			guild = mTransform.Find("MainArea/Guild").GetComponent<S3Button>();
			conquer = mTransform.Find("MainArea/Conquer").GetComponent<S3Button>();
			bless = mTransform.Find("MainArea/Bless").GetComponent<S3Button>();
			meditation = mTransform.Find("MainArea/Meditation").GetComponent<S3Button>();
			hire = mTransform.Find("MainArea/Hire").GetComponent<S3Button>();
			cultivate = mTransform.Find("MainArea/Cultivate").GetComponent<S3Button>();
			treasure = mTransform.Find("MainArea/Treasure").GetComponent<S3Button>();
			bg = mTransform.Find("MainArea/Bg").GetComponent<Image>();
			hD = mTransform.Find("MainArea/Guild/HD").GetComponent<Image>();
			CultivateHDI = mTransform.Find("MainArea/Cultivate/HD").GetComponent<Image>();
			TreasureHDI = mTransform.Find("MainArea/Treasure/HD").GetComponent<Image>();
			HireHDI = mTransform.Find("MainArea/Hire/HD").GetComponent<Image>();
			BlessHDI = mTransform.Find("MainArea/Bless/HD").GetComponent<Image>();
			conquerTxt = mTransform.Find("MainArea/Conquer/ConquerTxt").GetComponent<Text>();
			hireTxt = mTransform.Find("MainArea/Hire/HireTxt").GetComponent<Text>();
			cultivateTxt = mTransform.Find("MainArea/Cultivate/CultivateTxt").GetComponent<Text>();
			blessTxt = mTransform.Find("MainArea/Bless/BlessTxt").GetComponent<Text>();
			meditationTxt = mTransform.Find("MainArea/Meditation/MeditationTxt").GetComponent<Text>();
			guildTxt = mTransform.Find("MainArea/Guild/GuildTxt").GetComponent<Text>();
			treasureTxt = mTransform.Find("MainArea/Treasure/TreasureTxt").GetComponent<Text>();
			mainArea = mTransform.Find("MainArea").gameObject;
        }

    }
}
