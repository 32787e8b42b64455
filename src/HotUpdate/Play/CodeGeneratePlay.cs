/*
 * Binds parts of a prefab hierarchy to typed fields, and supplies cell behavior for scrolling
 * lists. Each of the three component classes passes its root Transform to the base and then, in
 * its constructor, resolves fixed child paths under mTransform with Transform.Find. It stores
 * either a component (S3Button, Image, Text) or the GameObject itself. Fields are filled once at
 * construction, so the hierarchy must already contain every path. The two cell delegates are
 * driven through Initialize, SetData and OnSelectedChanged, and BubbleLoopItem's later calls read
 * what Initialize cached.
 */
using DG.Tweening;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play;

/// <summary>
/// Holds the chat face panel's widgets. These are the template items placed directly under panel
/// (HistoryLoopItem, UsefulLoopItem, FaceLoopItem, BubbleLoopItem, PhotoFramLoopItem, MoreBubble,
/// TMPAnim) and six list containers under panel/di, each with its own Viewport and Content.
/// </summary>
public class ChatFaceComponent : ComponentBase
{
	/// <summary>
	/// HideInInspector keeps these public fields out of the Unity inspector; every one of them is
	/// assigned by the constructor below from a child path.
	/// </summary>
	[HideInInspector]
	public S3Button btn;

	[HideInInspector]
	public S3Button historyLoopItem;

	[HideInInspector]
	public S3Button newBtn;

	[HideInInspector]
	public S3Button placeholder;

	[HideInInspector]
	public S3Button moreBubble;

	[HideInInspector]
	public S3Button tMPAnim;

	[HideInInspector]
	public S3Button faceLoopItem;

	[HideInInspector]
	public Image pointEvent;

	[HideInInspector]
	public Image b2;

	[HideInInspector]
	public Image b3;

	[HideInInspector]
	public Image b5;

	[HideInInspector]
	public Image bg;

	[HideInInspector]
	public Image img;

	[HideInInspector]
	public Image usefulInput;

	[HideInInspector]
	public Image bubbleLoopItem;

	[HideInInspector]
	public Image photoFramLoopItem;

	[HideInInspector]
	public Image b6;

	[HideInInspector]
	public Image b1;

	[HideInInspector]
	public Image b4;

	[HideInInspector]
	public Image di;

	[HideInInspector]
	public Image viewport;

	[HideInInspector]
	public Image PhotoFrameLoopListViewportI;

	[HideInInspector]
	public Image UsefulLoopListViewportI;

	[HideInInspector]
	public Image b6ImgI;

	[HideInInspector]
	public Image b5ImgI;

	[HideInInspector]
	public Image BagEquipLoopListViewportI;

	[HideInInspector]
	public Image HistoryLoopListViewportI;

	[HideInInspector]
	public Image b4ImgI;

	[HideInInspector]
	public Image b2ImgI;

	[HideInInspector]
	public Image BubbleLoopListViewportI;

	[HideInInspector]
	public Image BubbleLoopItemImgI;

	[HideInInspector]
	public Image PhotoFramLoopItemImgI;

	[HideInInspector]
	public Image b3ImgI;

	[HideInInspector]
	public Text cback;

	[HideInInspector]
	public Text icon;

	[HideInInspector]
	public Text text;

	[HideInInspector]
	public Text t;

	[HideInInspector]
	public Text newBtnTT;

	[HideInInspector]
	public Text MoreBubbleTextT;

	[HideInInspector]
	public GameObject photoFrameLoopList;

	[HideInInspector]
	public GameObject textArea;

	[HideInInspector]
	public GameObject bagEquipLoopList;

	[HideInInspector]
	public GameObject usefulLoopList;

	[HideInInspector]
	public GameObject content;

	[HideInInspector]
	public GameObject historyLoopList;

	[HideInInspector]
	public GameObject chatFaceLoopList;

	[HideInInspector]
	public GameObject emoji;

	[HideInInspector]
	public GameObject bubbleLoopList;

	[HideInInspector]
	public GameObject panel;

	[HideInInspector]
	public GameObject usefulLoopItem;

	/// <summary>
	/// ViewportContent through ViewportContent4 are, in order, the Content objects of
	/// BagEquipLoopList, UsefulLoopList, HistoryLoopList, BubbleLoopList and PhotoFrameLoopList.
	/// ChatFaceLoopList's Content is the separate content field.
	/// </summary>
	[HideInInspector]
	public GameObject ViewportContent;

	[HideInInspector]
	public GameObject ViewportContent1;

	[HideInInspector]
	public GameObject ViewportContent2;

	[HideInInspector]
	public GameObject ViewportContent3;

	[HideInInspector]
	public GameObject ViewportContent4;

	/// <summary>
	/// Every lookup runs once, here. Transform.Find returns null for a missing path, so a renamed
	/// or moved child makes the chained GetComponent or gameObject access throw and the constructor
	/// fails. A child that exists but lacks the requested component instead leaves that field null.
	/// </summary>
	public ChatFaceComponent(Transform transform)
		: base(transform)
	{
		// Paths are relative to mTransform with slash-separated child names; here btn resolves to
		// the child btn of HistoryLoopItem, which is itself under panel.
		btn = mTransform.Find("panel/HistoryLoopItem/btn").GetComponent<S3Button>();
		historyLoopItem = mTransform.Find("panel/HistoryLoopItem").GetComponent<S3Button>();
		newBtn = mTransform.Find("panel/UsefulLoopItem/newBtn").GetComponent<S3Button>();
		placeholder = mTransform.Find("panel/UsefulLoopItem/UsefulInput/TextArea/Placeholder").GetComponent<S3Button>();
		moreBubble = mTransform.Find("panel/MoreBubble").GetComponent<S3Button>();
		tMPAnim = mTransform.Find("panel/TMPAnim").GetComponent<S3Button>();
		faceLoopItem = mTransform.Find("panel/FaceLoopItem").GetComponent<S3Button>();
		// pointEvent sits directly under the root, outside panel, so its path has no panel prefix.
		pointEvent = mTransform.Find("pointEvent").GetComponent<Image>();
		b2 = mTransform.Find("panel/di/b2").GetComponent<Image>();
		b3 = mTransform.Find("panel/di/b3").GetComponent<Image>();
		b5 = mTransform.Find("panel/di/b5").GetComponent<Image>();
		bg = mTransform.Find("panel/UsefulLoopItem/bg").GetComponent<Image>();
		img = mTransform.Find("panel/di/b1/img").GetComponent<Image>();
		usefulInput = mTransform.Find("panel/UsefulLoopItem/UsefulInput").GetComponent<Image>();
		// The bubble and photo frame templates are bound as Image beside their lists, and their
		// img children are bound separately as BubbleLoopItemImgI and PhotoFramLoopItemImgI.
		bubbleLoopItem = mTransform.Find("panel/BubbleLoopItem").GetComponent<Image>();
		photoFramLoopItem = mTransform.Find("panel/PhotoFramLoopItem").GetComponent<Image>();
		b6 = mTransform.Find("panel/di/b6").GetComponent<Image>();
		b1 = mTransform.Find("panel/di/b1").GetComponent<Image>();
		b4 = mTransform.Find("panel/di/b4").GetComponent<Image>();
		di = mTransform.Find("panel/di").GetComponent<Image>();
		viewport = mTransform.Find("panel/di/ChatFaceLoopList/Viewport").GetComponent<Image>();
		PhotoFrameLoopListViewportI = mTransform.Find("panel/di/PhotoFrameLoopList/Viewport").GetComponent<Image>();
		UsefulLoopListViewportI = mTransform.Find("panel/di/UsefulLoopList/Viewport").GetComponent<Image>();
		b6ImgI = mTransform.Find("panel/di/b6/img").GetComponent<Image>();
		b5ImgI = mTransform.Find("panel/di/b5/img").GetComponent<Image>();
		BagEquipLoopListViewportI = mTransform.Find("panel/di/BagEquipLoopList/Viewport").GetComponent<Image>();
		HistoryLoopListViewportI = mTransform.Find("panel/di/HistoryLoopList/Viewport").GetComponent<Image>();
		b4ImgI = mTransform.Find("panel/di/b4/img").GetComponent<Image>();
		b2ImgI = mTransform.Find("panel/di/b2/img").GetComponent<Image>();
		BubbleLoopListViewportI = mTransform.Find("panel/di/BubbleLoopList/Viewport").GetComponent<Image>();
		BubbleLoopItemImgI = mTransform.Find("panel/BubbleLoopItem/img").GetComponent<Image>();
		PhotoFramLoopItemImgI = mTransform.Find("panel/PhotoFramLoopItem/img").GetComponent<Image>();
		b3ImgI = mTransform.Find("panel/di/b3/img").GetComponent<Image>();
		// Text lookups reach into the templates; cback is two levels inside HistoryLoopItem
		// through its emoji child, which is also bound further down as a GameObject.
		cback = mTransform.Find("panel/HistoryLoopItem/emoji/cback").GetComponent<Text>();
		icon = mTransform.Find("panel/FaceLoopItem/Icon").GetComponent<Text>();
		text = mTransform.Find("panel/UsefulLoopItem/UsefulInput/TextArea/Text").GetComponent<Text>();
		t = mTransform.Find("panel/UsefulLoopItem/bg/t").GetComponent<Text>();
		newBtnTT = mTransform.Find("panel/UsefulLoopItem/newBtn/t").GetComponent<Text>();
		MoreBubbleTextT = mTransform.Find("panel/MoreBubble/Text").GetComponent<Text>();
		// These fields store the node itself rather than a component. Several lists are therefore
		// bound twice, once here and once through the Image on their Viewport above.
		photoFrameLoopList = mTransform.Find("panel/di/PhotoFrameLoopList").gameObject;
		textArea = mTransform.Find("panel/UsefulLoopItem/UsefulInput/TextArea").gameObject;
		bagEquipLoopList = mTransform.Find("panel/di/BagEquipLoopList").gameObject;
		usefulLoopList = mTransform.Find("panel/di/UsefulLoopList").gameObject;
		content = mTransform.Find("panel/di/ChatFaceLoopList/Viewport/Content").gameObject;
		historyLoopList = mTransform.Find("panel/di/HistoryLoopList").gameObject;
		chatFaceLoopList = mTransform.Find("panel/di/ChatFaceLoopList").gameObject;
		emoji = mTransform.Find("panel/HistoryLoopItem/emoji").gameObject;
		bubbleLoopList = mTransform.Find("panel/di/BubbleLoopList").gameObject;
		panel = mTransform.Find("panel").gameObject;
		usefulLoopItem = mTransform.Find("panel/UsefulLoopItem").gameObject;
		ViewportContent = mTransform.Find("panel/di/BagEquipLoopList/Viewport/Content").gameObject;
		ViewportContent1 = mTransform.Find("panel/di/UsefulLoopList/Viewport/Content").gameObject;
		ViewportContent2 = mTransform.Find("panel/di/HistoryLoopList/Viewport/Content").gameObject;
		ViewportContent3 = mTransform.Find("panel/di/BubbleLoopList/Viewport/Content").gameObject;
		ViewportContent4 = mTransform.Find("panel/di/PhotoFrameLoopList/Viewport/Content").gameObject;
	}
}
/// <summary>
/// Binds a recruit panel under bg with four slots, item0 to item3. Each slot holds an onBtn and a
/// player subtree with name, level, zl, iconhead, iconframe, iconDi and zlbg/pf. The panel also has
/// a grid of requirement texts, a title and a join button.
/// </summary>
public class RecruitJoinComponent : ComponentBase
{
	[HideInInspector]
	public S3Button onBtn;

	[HideInInspector]
	public S3Button joinBtn;

	/// <summary>
	/// onBtn is item0's button; item1OnBtnS to item3OnBtnS are the same relative path in the other
	/// three slots.
	/// </summary>
	[HideInInspector]
	public S3Button item1OnBtnS;

	[HideInInspector]
	public S3Button item2OnBtnS;

	[HideInInspector]
	public S3Button item3OnBtnS;

	[HideInInspector]
	public Image item1;

	[HideInInspector]
	public Image item3;

	[HideInInspector]
	public Image bg;

	[HideInInspector]
	public Image zlbg;

	[HideInInspector]
	public Image iconframe;

	[HideInInspector]
	public Image iconhead;

	[HideInInspector]
	public Image iconDi;

	[HideInInspector]
	public Image item0;

	[HideInInspector]
	public Image pf;

	[HideInInspector]
	public Image item2;

	/// <summary>
	/// The suffix maps to a slot. An unsuffixed player field such as playerIconDiI is item1, suffix
	/// 1 is item2 and suffix 2 is item3, so playerIconDiI2 resolves to bg/item3/player/iconDi.
	/// Item0's equivalents are the plain iconDi, iconhead, iconframe, zlbg and pf fields.
	/// </summary>
	[HideInInspector]
	public Image playerIconDiI;

	[HideInInspector]
	public Image playerIconheadI;

	[HideInInspector]
	public Image playerIconframeI;

	[HideInInspector]
	public Image playerZlbgI;

	[HideInInspector]
	public Image zlbgPfI;

	[HideInInspector]
	public Image zlbgPfI1;

	[HideInInspector]
	public Image playerZlbgI1;

	[HideInInspector]
	public Image playerIconframeI1;

	[HideInInspector]
	public Image playerIconDiI1;

	[HideInInspector]
	public Image playerIconheadI1;

	[HideInInspector]
	public Image playerIconframeI2;

	[HideInInspector]
	public Image zlbgPfI2;

	[HideInInspector]
	public Image playerZlbgI2;

	[HideInInspector]
	public Image playerIconheadI2;

	[HideInInspector]
	public Image playerIconDiI2;

	[HideInInspector]
	public Text needPower;

	[HideInInspector]
	public Text needpowerBg;

	[HideInInspector]
	public Text needLevel;

	[HideInInspector]
	public Text needLevelBg;

	[HideInInspector]
	public Text zl;

	[HideInInspector]
	public Text title;

	[HideInInspector]
	public Text level;

	[HideInInspector]
	public Text name;

	[HideInInspector]
	public Text text;

	/// <summary>
	/// Texts follow the same numbering: playerLevelT is item1's level, playerLevelT1 is item2's and
	/// playerLevelT2 is item3's. Item0 uses level, name and zl directly.
	/// </summary>
	[HideInInspector]
	public Text playerLevelT;

	[HideInInspector]
	public Text playerZlT;

	[HideInInspector]
	public Text playerNameT;

	[HideInInspector]
	public Text playerLevelT1;

	[HideInInspector]
	public Text playerNameT1;

	[HideInInspector]
	public Text playerZlT1;

	[HideInInspector]
	public Text playerLevelT2;

	[HideInInspector]
	public Text playerNameT2;

	[HideInInspector]
	public Text playerZlT2;

	/// <summary>
	/// player is item0's subtree, while item1Player to item3Player are named after their slot,
	/// unlike the numbered image and text fields above.
	/// </summary>
	[HideInInspector]
	public GameObject grid;

	[HideInInspector]
	public GameObject player;

	[HideInInspector]
	public GameObject item3Player;

	[HideInInspector]
	public GameObject item1Player;

	[HideInInspector]
	public GameObject item2Player;

	/// <summary>
	/// Resolves all four slots eagerly, so the prefab must contain every item with a full player
	/// subtree; a missing slot makes Find return null and this constructor throw.
	/// </summary>
	public RecruitJoinComponent(Transform transform)
		: base(transform)
	{
		onBtn = mTransform.Find("bg/item0/onBtn").GetComponent<S3Button>();
		joinBtn = mTransform.Find("bg/JoinBtn").GetComponent<S3Button>();
		item1OnBtnS = mTransform.Find("bg/item1/onBtn").GetComponent<S3Button>();
		item2OnBtnS = mTransform.Find("bg/item2/onBtn").GetComponent<S3Button>();
		item3OnBtnS = mTransform.Find("bg/item3/onBtn").GetComponent<S3Button>();
		item1 = mTransform.Find("bg/item1").GetComponent<Image>();
		item3 = mTransform.Find("bg/item3").GetComponent<Image>();
		bg = mTransform.Find("bg").GetComponent<Image>();
		zlbg = mTransform.Find("bg/item0/player/zlbg").GetComponent<Image>();
		iconframe = mTransform.Find("bg/item0/player/iconframe").GetComponent<Image>();
		iconhead = mTransform.Find("bg/item0/player/iconhead").GetComponent<Image>();
		iconDi = mTransform.Find("bg/item0/player/iconDi").GetComponent<Image>();
		item0 = mTransform.Find("bg/item0").GetComponent<Image>();
		pf = mTransform.Find("bg/item0/player/zlbg/pf").GetComponent<Image>();
		item2 = mTransform.Find("bg/item2").GetComponent<Image>();
		playerIconDiI = mTransform.Find("bg/item1/player/iconDi").GetComponent<Image>();
		playerIconheadI = mTransform.Find("bg/item1/player/iconhead").GetComponent<Image>();
		playerIconframeI = mTransform.Find("bg/item1/player/iconframe").GetComponent<Image>();
		playerZlbgI = mTransform.Find("bg/item1/player/zlbg").GetComponent<Image>();
		zlbgPfI = mTransform.Find("bg/item1/player/zlbg/pf").GetComponent<Image>();
		zlbgPfI1 = mTransform.Find("bg/item2/player/zlbg/pf").GetComponent<Image>();
		playerZlbgI1 = mTransform.Find("bg/item2/player/zlbg").GetComponent<Image>();
		playerIconframeI1 = mTransform.Find("bg/item2/player/iconframe").GetComponent<Image>();
		playerIconDiI1 = mTransform.Find("bg/item2/player/iconDi").GetComponent<Image>();
		playerIconheadI1 = mTransform.Find("bg/item2/player/iconhead").GetComponent<Image>();
		playerIconframeI2 = mTransform.Find("bg/item3/player/iconframe").GetComponent<Image>();
		zlbgPfI2 = mTransform.Find("bg/item3/player/zlbg/pf").GetComponent<Image>();
		playerZlbgI2 = mTransform.Find("bg/item3/player/zlbg").GetComponent<Image>();
		playerIconheadI2 = mTransform.Find("bg/item3/player/iconhead").GetComponent<Image>();
		playerIconDiI2 = mTransform.Find("bg/item3/player/iconDi").GetComponent<Image>();
		// needPower and needLevel are Text children of needpowerBg and needLevelBg, which are
		// bound as Text too. Both the parent and the child need a Text component for both fields
		// to be non-null.
		needPower = mTransform.Find("bg/grid/needpowerBg/needPower").GetComponent<Text>();
		needpowerBg = mTransform.Find("bg/grid/needpowerBg").GetComponent<Text>();
		needLevel = mTransform.Find("bg/grid/needLevelBg/needLevel").GetComponent<Text>();
		needLevelBg = mTransform.Find("bg/grid/needLevelBg").GetComponent<Text>();
		zl = mTransform.Find("bg/item0/player/zl").GetComponent<Text>();
		title = mTransform.Find("bg/title").GetComponent<Text>();
		level = mTransform.Find("bg/item0/player/level").GetComponent<Text>();
		name = mTransform.Find("bg/item0/player/name").GetComponent<Text>();
		// text is the label under JoinBtn.
		text = mTransform.Find("bg/JoinBtn/Text").GetComponent<Text>();
		playerLevelT = mTransform.Find("bg/item1/player/level").GetComponent<Text>();
		playerZlT = mTransform.Find("bg/item1/player/zl").GetComponent<Text>();
		playerNameT = mTransform.Find("bg/item1/player/name").GetComponent<Text>();
		playerLevelT1 = mTransform.Find("bg/item2/player/level").GetComponent<Text>();
		playerNameT1 = mTransform.Find("bg/item2/player/name").GetComponent<Text>();
		playerZlT1 = mTransform.Find("bg/item2/player/zl").GetComponent<Text>();
		playerLevelT2 = mTransform.Find("bg/item3/player/level").GetComponent<Text>();
		playerNameT2 = mTransform.Find("bg/item3/player/name").GetComponent<Text>();
		playerZlT2 = mTransform.Find("bg/item3/player/zl").GetComponent<Text>();
		grid = mTransform.Find("bg/grid").gameObject;
		player = mTransform.Find("bg/item0/player").gameObject;
		item3Player = mTransform.Find("bg/item3/player").gameObject;
		item1Player = mTransform.Find("bg/item1/player").gameObject;
		item2Player = mTransform.Find("bg/item2/player").gameObject;
	}
}
/// <summary>
/// Binds a dialog under di with close and confirm buttons, title and des texts, and five entries
/// (t_duiwu, t_bangpai, t_shijie, t_siliao, t_xitong). Each entry is an Image whose child named
/// Text is bound to the matching field ending in TextT.
/// </summary>
public class SelChanelComponent : ComponentBase
{
	[HideInInspector]
	public S3Button closebtn;

	[HideInInspector]
	public S3Button confirmbtn;

	/// <summary>
	/// image is found at the root, without the di prefix that the other paths in this constructor
	/// carry.
	/// </summary>
	[HideInInspector]
	public Image image;

	[HideInInspector]
	public Image t_duiwu;

	[HideInInspector]
	public Image t_bangpai;

	[HideInInspector]
	public Image t_shijie;

	[HideInInspector]
	public Image t_siliao;

	[HideInInspector]
	public Image t_xitong;

	[HideInInspector]
	public Image di2;

	[HideInInspector]
	public Image di;

	[HideInInspector]
	public Text des;

	[HideInInspector]
	public Text title;

	/// <summary>
	/// text is the label under confirmbtn, not one of the entry labels.
	/// </summary>
	[HideInInspector]
	public Text text;

	[HideInInspector]
	public Text t_xitongTextT;

	[HideInInspector]
	public Text t_shijieTextT;

	[HideInInspector]
	public Text t_bangpaiTextT;

	[HideInInspector]
	public Text t_duiwuTextT;

	[HideInInspector]
	public Text t_siliaoTextT;

	/// <summary>
	/// Each of the five entries needs an Image on itself and a child named Text; one missing child
	/// makes Find return null and this constructor throw.
	/// </summary>
	public SelChanelComponent(Transform transform)
		: base(transform)
	{
		closebtn = mTransform.Find("di/closebtn").GetComponent<S3Button>();
		confirmbtn = mTransform.Find("di/confirmbtn").GetComponent<S3Button>();
		image = mTransform.Find("Image").GetComponent<Image>();
		t_duiwu = mTransform.Find("di/t_duiwu").GetComponent<Image>();
		t_bangpai = mTransform.Find("di/t_bangpai").GetComponent<Image>();
		t_shijie = mTransform.Find("di/t_shijie").GetComponent<Image>();
		t_siliao = mTransform.Find("di/t_siliao").GetComponent<Image>();
		t_xitong = mTransform.Find("di/t_xitong").GetComponent<Image>();
		di2 = mTransform.Find("di/di2").GetComponent<Image>();
		di = mTransform.Find("di").GetComponent<Image>();
		des = mTransform.Find("di/des").GetComponent<Text>();
		title = mTransform.Find("di/title").GetComponent<Text>();
		text = mTransform.Find("di/confirmbtn/Text").GetComponent<Text>();
		t_xitongTextT = mTransform.Find("di/t_xitong/Text").GetComponent<Text>();
		t_shijieTextT = mTransform.Find("di/t_shijie/Text").GetComponent<Text>();
		t_bangpaiTextT = mTransform.Find("di/t_bangpai/Text").GetComponent<Text>();
		t_duiwuTextT = mTransform.Find("di/t_duiwu/Text").GetComponent<Text>();
		t_siliaoTextT = mTransform.Find("di/t_siliao/Text").GetComponent<Text>();
	}
}
/// <summary>
/// Cell delegate for the bubble list. It puts a bubble texture, loaded through the chat face
/// window, on the cell's root Image, and shows a child overlay while the cell is selected.
/// </summary>
public class BubbleLoopItem : LoopScrollCellItemDelegate
{
	/// <summary>
	/// The Image on the cell's own root, which receives the loaded bubble texture.
	/// </summary>
	private Image image;

	/// <summary>
	/// The child named img, active only while IsSelected is true.
	/// </summary>
	private GameObject selectedImg;

	/// <summary>
	/// The window that performs texture loading for this cell; set once in Initialize.
	/// </summary>
	private Window window;

	/// <summary>
	/// Runs the base setup first, then caches the three references. SetData and OnSelectedChanged
	/// dereference them, so calling either before this one fails.
	/// </summary>
	public override void Initialize(LoopScrollCellItem item, Transform transform)
	{
		base.Initialize(item, transform);
		image = transform.GetComponent<Image>();
		selectedImg = transform.Find("img").gameObject;
		// The window is fetched once here, not on each SetData, so every later load on this cell
		// goes through the instance returned at this point.
		window = WindowManager.Ins.GetShowed<ChatFaceWindow>();
	}

	/// <summary>
	/// Expects a BubbleDB. Any other type throws InvalidCastException at the cast, and null passes
	/// the cast but fails when icon is read.
	/// </summary>
	public override void SetData(object data)
	{
		base.SetData(data);
		BubbleDB bubbleDB = (BubbleDB)data;
		// The asset path is UIAssetDefine.AtLoadBubble with the record's icon appended; an icon of
		// bubble_01 gives that prefix followed by bubble_01. The result is loaded onto the cell's
		// own Image.
		window.LoadTex2d(UIAssetDefine.AtLoadBubble + bubbleDB.icon, image, null, false);
	}

	/// <summary>
	/// Copies IsSelected onto the overlay, so the overlay matches the selection only as long as the
	/// list calls this after each change.
	/// </summary>
	public override void OnSelectedChanged()
	{
		selectedImg.SetActive(IsSelected);
	}
}
/// <summary>
/// Cell delegate with no state of its own. Both overrides only forward to the base, so SetData
/// reads nothing from its data here.
/// </summary>
public class ChatBagLoopItem : LoopScrollCellItemDelegate
{
	public override void Initialize(LoopScrollCellItem item, Transform transform)
	{
		base.Initialize(item, transform);
	}

	public override void SetData(object data)
	{
		base.SetData(data);
	}
}
