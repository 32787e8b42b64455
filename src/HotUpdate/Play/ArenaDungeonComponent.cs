/*
 * Binds the arena screen's prefab to typed fields in one pass: the constructor resolves every path
 * below the root transform into an Image, a Text or a plain GameObject, so later code never has to
 * call Find. The hierarchy has three parts. TopContainer holds two scrolling actor lists.
 * MidContainer holds a left and a right side, each with head, name and score widgets, around a vs
 * icon and an effect. BotContainer holds a tip and a scrolling choose list. Nothing is updated
 * here; the class only exposes the references.
 */
using Google.Protobuf.Collections;
using Google.Protobuf;

using AOT;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;

namespace HotUpdate.Play{
	public class ArenaDungeonComponent: ComponentBase {
		[HideInInspector]
		public Image rScoreIcon;

		[HideInInspector]
		public Image lHeadBg;

		/// <summary>
		/// left and right are the Image components on the side panels themselves, so the
		/// MidContainer/Left and MidContainer/Right nodes must carry an Image.
		/// </summary>
		[HideInInspector]
		public Image left;

		[HideInInspector]
		public Image rKuang;

		[HideInInspector]
		public Image tVsIcon;

		[HideInInspector]
		public Image tip;

		[HideInInspector]
		public Image playernameBg;

		[HideInInspector]
		public Image lHeadIcon;

		[HideInInspector]
		public Image lKuang;

		[HideInInspector]
		public Image vsIcon;

		[HideInInspector]
		public Image selfnameBg;

		[HideInInspector]
		public Image right;

		[HideInInspector]
		public Image rHeadBg;

		[HideInInspector]
		public Image rHeadIcon;

		[HideInInspector]
		public Image lScoreIcon;

		[HideInInspector]
		public Text lScoreNum;

		[HideInInspector]
		public Text tipTxt;

		[HideInInspector]
		public Text rNameTxt;

		[HideInInspector]
		public Text playerNameTxt;

		[HideInInspector]
		public Text rScoreNum;

		[HideInInspector]
		public Text selfNameTxt;

		[HideInInspector]
		public Text lNameTxt;

		/// <summary>
		/// effect and the containers below are kept as GameObjects, not components, so these nodes
		/// only need to exist and no particular component is required.
		/// </summary>
		[HideInInspector]
		public GameObject effect;

		[HideInInspector]
		public GameObject botContainer;

		[HideInInspector]
		public GameObject chooseLIst;

		/// <summary>
		/// Each ScoreIcon and ScoreNum pair lives under RScore or LScore, and those nodes are also
		/// kept, so a whole score block can be reached at once.
		/// </summary>
		[HideInInspector]
		public GameObject rScore;

		[HideInInspector]
		public GameObject lScore;

		[HideInInspector]
		public GameObject actorLIstD;

		/// <summary>
		/// content, ViewportContent and ViewportContent1 are the Content nodes of ActorLIst,
		/// ActorLIstD and ChooseLIst respectively. Each of those lists also has its own viewport
		/// field: viewport, ActorLIstDViewport and ChooseLIstViewport.
		/// </summary>
		[HideInInspector]
		public GameObject content;

		[HideInInspector]
		public GameObject viewport;

		[HideInInspector]
		public GameObject actorLIst;

		[HideInInspector]
		public GameObject midContainer;

		[HideInInspector]
		public GameObject topContainer;

		[HideInInspector]
		public GameObject ViewportContent;

		[HideInInspector]
		public GameObject ActorLIstDViewport;

		[HideInInspector]
		public GameObject ChooseLIstViewport;

		[HideInInspector]
		public GameObject ViewportContent1;

		/// <summary>
		/// Paths with slashes walk down the hierarchy from mTransform. The lookups are independent,
		/// so their order does not matter. A renamed or missing node makes Find return null, and
		/// the following GetComponent or gameObject access then throws and aborts construction.
		/// </summary>
		public ArenaDungeonComponent(Transform transform) : base(transform) {
			rScoreIcon = mTransform.Find("MidContainer/Right/RScore/RScoreIcon").GetComponent<Image>();
			lHeadBg = mTransform.Find("MidContainer/Left/LHeadBg").GetComponent<Image>();
			left = mTransform.Find("MidContainer/Left").GetComponent<Image>();
			rKuang = mTransform.Find("MidContainer/Right/RHeadBg/RKuang").GetComponent<Image>();
			tVsIcon = mTransform.Find("TopContainer/TVsIcon").GetComponent<Image>();
			tip = mTransform.Find("BotContainer/tip").GetComponent<Image>();
			playernameBg = mTransform.Find("TopContainer/ActorLIstD/PlayernameBg").GetComponent<Image>();
			lHeadIcon = mTransform.Find("MidContainer/Left/LHeadBg/LHeadIcon").GetComponent<Image>();
			lKuang = mTransform.Find("MidContainer/Left/LHeadBg/LKuang").GetComponent<Image>();
			vsIcon = mTransform.Find("MidContainer/VsIcon").GetComponent<Image>();
			selfnameBg = mTransform.Find("TopContainer/ActorLIst/SelfnameBg").GetComponent<Image>();
			right = mTransform.Find("MidContainer/Right").GetComponent<Image>();
			rHeadBg = mTransform.Find("MidContainer/Right/RHeadBg").GetComponent<Image>();
			rHeadIcon = mTransform.Find("MidContainer/Right/RHeadBg/RHeadIcon").GetComponent<Image>();
			lScoreIcon = mTransform.Find("MidContainer/Left/LScore/LScoreIcon").GetComponent<Image>();
			lScoreNum = mTransform.Find("MidContainer/Left/LScore/LScoreNum").GetComponent<Text>();
			tipTxt = mTransform.Find("BotContainer/tip/tipTxt").GetComponent<Text>();
			rNameTxt = mTransform.Find("MidContainer/Right/RNameTxt").GetComponent<Text>();
			playerNameTxt = mTransform.Find("TopContainer/ActorLIstD/PlayernameBg/PlayerNameTxt").GetComponent<Text>();
			rScoreNum = mTransform.Find("MidContainer/Right/RScore/RScoreNum").GetComponent<Text>();
			selfNameTxt = mTransform.Find("TopContainer/ActorLIst/SelfnameBg/SelfNameTxt").GetComponent<Text>();
			lNameTxt = mTransform.Find("MidContainer/Left/LNameTxt").GetComponent<Text>();
			effect = mTransform.Find("MidContainer/Effect").gameObject;
			botContainer = mTransform.Find("BotContainer").gameObject;
			chooseLIst = mTransform.Find("BotContainer/ChooseLIst").gameObject;
			rScore = mTransform.Find("MidContainer/Right/RScore").gameObject;
			lScore = mTransform.Find("MidContainer/Left/LScore").gameObject;
			actorLIstD = mTransform.Find("TopContainer/ActorLIstD").gameObject;
			content = mTransform.Find("TopContainer/ActorLIst/Viewport/Content").gameObject;
			viewport = mTransform.Find("TopContainer/ActorLIst/Viewport").gameObject;
			actorLIst = mTransform.Find("TopContainer/ActorLIst").gameObject;
			midContainer = mTransform.Find("MidContainer").gameObject;
			topContainer = mTransform.Find("TopContainer").gameObject;
			ViewportContent = mTransform.Find("TopContainer/ActorLIstD/Viewport/Content").gameObject;
			ActorLIstDViewport = mTransform.Find("TopContainer/ActorLIstD/Viewport").gameObject;
			ChooseLIstViewport = mTransform.Find("BotContainer/ChooseLIst/Viewport").gameObject;
			ViewportContent1 = mTransform.Find("BotContainer/ChooseLIst/Viewport/Content").gameObject;
		}
	}
}
