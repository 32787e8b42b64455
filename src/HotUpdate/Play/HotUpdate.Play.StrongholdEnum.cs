/*
 * Binds the prefab layouts of several stronghold screens to typed fields. Each class takes the
 * root Transform of one UI piece, and its constructor walks fixed child paths under mTransform. It
 * caches Image, Text, S3Button, ToggleGroupEX and GameObject references as public fields that
 * other code uses after construction. All lookups happen once, eagerly, in the constructor, so
 * every named child must exist when the object is built. When a path is missing, Transform.Find
 * returns null and the chained GetComponent or gameObject access throws.
 */
namespace HotUpdate.Play
{

/// <summary>
/// Caches the parts of one ranking row: background images, a Rank image with its RankTxt label, and
/// a HeadBg block holding the head icon, the Kuang image and a title icon with its text. It also
/// caches name and guild texts, plus two label/value pairs under DefeatTxt and ScoreTxt.
/// </summary>
public class StrongholdPersonRankItemComponent : ComponentBase
{
	/// <summary>
	/// Unity's HideInInspector keeps these public fields out of the Inspector view; code still
	/// reads and assigns them freely.
	/// </summary>
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Image di;
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Image diwen;
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Image colorBg;
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Image rank;
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Image headIcon;
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Image kuang;
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Image titleIcon;
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Text rankTxt;
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Text title_Txt;
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Text name;
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Text guildName;
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Text defeatTxt;
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Text defeatCount;
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Text scoreTxt;
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Text scoreCount;

	/// <summary>
	/// The base constructor runs before this body, and every path below is resolved relative to
	/// mTransform. A path such as HeadBg/TitleIcon/Title_Txt descends three levels: HeadBg, then
	/// its child TitleIcon, then Title_Txt.
	/// </summary>
	public StrongholdPersonRankItemComponent(UnityEngine.Transform transform) : base(transform)
	{
		this.di = this.mTransform.Find("Di").GetComponent<UnityEngine.UI.Image>();
		this.diwen = this.mTransform.Find("Diwen").GetComponent<UnityEngine.UI.Image>();
		this.colorBg = this.mTransform.Find("ColorBg").GetComponent<UnityEngine.UI.Image>();
		this.rank = this.mTransform.Find("Rank").GetComponent<UnityEngine.UI.Image>();
		this.headIcon = this.mTransform.Find("HeadBg/HeadIcon").GetComponent<UnityEngine.UI.Image>();
		this.kuang = this.mTransform.Find("HeadBg/Kuang").GetComponent<UnityEngine.UI.Image>();
		this.titleIcon = this.mTransform.Find("HeadBg/TitleIcon").GetComponent<UnityEngine.UI.Image>();
		this.rankTxt = this.mTransform.Find("Rank/RankTxt").GetComponent<UnityEngine.UI.Text>();
		this.title_Txt = this.mTransform.Find("HeadBg/TitleIcon/Title_Txt").GetComponent<UnityEngine.UI.Text>();
		this.name = this.mTransform.Find("Name").GetComponent<UnityEngine.UI.Text>();
		this.guildName = this.mTransform.Find("GuildName").GetComponent<UnityEngine.UI.Text>();
		this.defeatTxt = this.mTransform.Find("DefeatTxt").GetComponent<UnityEngine.UI.Text>();
		// DefeatCount is a child of DefeatTxt, so deactivating the DefeatTxt object also hides the
		// count. ScoreCount under ScoreTxt follows the same layout.
		this.defeatCount = this.mTransform.Find("DefeatTxt/DefeatCount").GetComponent<UnityEngine.UI.Text>();
		this.scoreTxt = this.mTransform.Find("ScoreTxt").GetComponent<UnityEngine.UI.Text>();
		this.scoreCount = this.mTransform.Find("ScoreTxt/ScoreCount").GetComponent<UnityEngine.UI.Text>();
	}
}

/// <summary>
/// Caches one prize row: rank visuals named like those of the person rank row, and a RankRangeTxt
/// label. It also caches a ScrollView whose Viewport holds a PrizeGroup containing a PrizeItem
/// button with its icon and text.
/// </summary>
public class StrongholdPrizeItemComponent : ComponentBase
{
	[UnityEngine.HideInInspector]
	public HotUpdate.UIExtern.S3Button prizeItem;
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Image colorBg;
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Image di;
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Image diwen;
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Image rank;
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Image viewport;
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Image prizeIcon;
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Text rankTxt;
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Text rankRangeTxt;
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Text prizeTxt;
	[UnityEngine.HideInInspector]
	public UnityEngine.GameObject scrollView;
	[UnityEngine.HideInInspector]
	public UnityEngine.GameObject prizeGroup;

	public StrongholdPrizeItemComponent(UnityEngine.Transform transform) : base(transform)
	{
		// Find returns the first child whose name matches each path step. Only one PrizeItem under
		// PrizeGroup is bound, so any further items in that group are not reached through these
		// fields.
		this.prizeItem = this.mTransform.Find("ScrollView/Viewport/PrizeGroup/PrizeItem").GetComponent<HotUpdate.UIExtern.S3Button>();
		this.colorBg = this.mTransform.Find("ColorBg").GetComponent<UnityEngine.UI.Image>();
		this.di = this.mTransform.Find("Di").GetComponent<UnityEngine.UI.Image>();
		this.diwen = this.mTransform.Find("Diwen").GetComponent<UnityEngine.UI.Image>();
		this.rank = this.mTransform.Find("Rank").GetComponent<UnityEngine.UI.Image>();
		this.viewport = this.mTransform.Find("ScrollView/Viewport").GetComponent<UnityEngine.UI.Image>();
		// PrizeIcon and PrizeTxt are looked up under the same PrizeItem path as the button above,
		// so all three belong to that one item.
		this.prizeIcon = this.mTransform.Find("ScrollView/Viewport/PrizeGroup/PrizeItem/PrizeIcon").GetComponent<UnityEngine.UI.Image>();
		this.rankTxt = this.mTransform.Find("Rank/RankTxt").GetComponent<UnityEngine.UI.Text>();
		this.rankRangeTxt = this.mTransform.Find("RankRangeTxt").GetComponent<UnityEngine.UI.Text>();
		this.prizeTxt = this.mTransform.Find("ScrollView/Viewport/PrizeGroup/PrizeItem/PrizeTxt").GetComponent<UnityEngine.UI.Text>();
		// scrollView and prizeGroup are kept as GameObjects rather than components, so callers
		// work with the objects themselves, for example to toggle their active state.
		this.scrollView = this.mTransform.Find("ScrollView").gameObject;
		this.prizeGroup = this.mTransform.Find("ScrollView/Viewport/PrizeGroup").gameObject;
	}
}

/// <summary>
/// Caches a popup layout: a Mask image beside a ContentPanel. The panel holds the close button, a
/// title text, a Hero block (head background, icon, name and guild name) and an ActorGroup object.
/// </summary>
public class StrongholdProfileComponent : ComponentBase
{
	[UnityEngine.HideInInspector]
	public HotUpdate.UIExtern.S3Button closeBtn;
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Image mask;
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Image contentPanel;
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Image di;
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Image headBg;
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Image headIcon;
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Text titleTxt;
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Text heroName;
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Text heroGuildName;
	[UnityEngine.HideInInspector]
	public UnityEngine.GameObject hero;
	[UnityEngine.HideInInspector]
	public UnityEngine.GameObject actorGroup;

	public StrongholdProfileComponent(UnityEngine.Transform transform) : base(transform)
	{
		// The close button lives inside ContentPanel, so hiding ContentPanel also hides the
		// button, while Mask sits beside the panel at the root.
		this.closeBtn = this.mTransform.Find("ContentPanel/CloseBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
		this.mask = this.mTransform.Find("Mask").GetComponent<UnityEngine.UI.Image>();
		this.contentPanel = this.mTransform.Find("ContentPanel").GetComponent<UnityEngine.UI.Image>();
		this.di = this.mTransform.Find("ContentPanel/Di").GetComponent<UnityEngine.UI.Image>();
		// HeroName and HeroGuildName are children of HeadBg, not direct children of Hero, so their
		// paths pass through HeadBg.
		this.headBg = this.mTransform.Find("ContentPanel/Hero/HeadBg").GetComponent<UnityEngine.UI.Image>();
		this.headIcon = this.mTransform.Find("ContentPanel/Hero/HeadBg/HeadIcon").GetComponent<UnityEngine.UI.Image>();
		this.titleTxt = this.mTransform.Find("ContentPanel/TitleTxt").GetComponent<UnityEngine.UI.Text>();
		this.heroName = this.mTransform.Find("ContentPanel/Hero/HeadBg/HeroName").GetComponent<UnityEngine.UI.Text>();
		this.heroGuildName = this.mTransform.Find("ContentPanel/Hero/HeadBg/HeroGuildName").GetComponent<UnityEngine.UI.Text>();
		this.hero = this.mTransform.Find("ContentPanel/Hero").gameObject;
		this.actorGroup = this.mTransform.Find("ContentPanel/ActorGroup").gameObject;
	}
}

/// <summary>
/// Caches a screen with a Tab strip (slider, background images, a ToggleGroupEX and its ToggleEX
/// entry) and two scrolled areas, FactionGroup and FightGroup, each with its own Viewport and
/// Content. It also caches title, name and tip texts and a quit button.
/// </summary>
public class StrongholdQueueDetailComponent : ComponentBase
{
	[UnityEngine.HideInInspector]
	public HotUpdate.UIExtern.S3Button quitBtn;
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Image slider;
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Image bg_di_Ima;
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Image bg_Ima;
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Image botIma;
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Image viewport;
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Image bg;
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Image topIma;
	/// <summary>
	/// Bound to FightGroup/Viewport, whereas viewport above is FactionGroup/Viewport; the two
	/// fields differ only in which group they come from.
	/// </summary>
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Image FightGroupViewportI;
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Text txt;
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Text name;
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Text tips;
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Text title;
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Text noListTips;
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Text tips1;
	/// <summary>
	/// ToggleEXTxtT and ToggleEXTxtT1 use the same path as txt, Tab/ToggleGroup/ToggleEX/Txt. Find
	/// returns the first matching child, so all three fields hold the same Text component, and a
	/// change through one is seen through the others.
	/// </summary>
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Text ToggleEXTxtT;
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Text ToggleEXTxtT1;
	[UnityEngine.HideInInspector]
	public UnityEngine.GameObject tab;
	[UnityEngine.HideInInspector]
	public UnityEngine.GameObject fightGroup;
	[UnityEngine.HideInInspector]
	public UnityEngine.GameObject factionGroup;
	[UnityEngine.HideInInspector]
	public UnityEngine.GameObject toggleEX;
	[UnityEngine.HideInInspector]
	public UnityEngine.GameObject content;
	/// <summary>
	/// ToggleGroupToggleEX and ToggleGroupToggleEX1 resolve the same path as toggleEX, so all three
	/// hold one GameObject.
	/// </summary>
	[UnityEngine.HideInInspector]
	public UnityEngine.GameObject ToggleGroupToggleEX;
	[UnityEngine.HideInInspector]
	public UnityEngine.GameObject ViewportContent;
	[UnityEngine.HideInInspector]
	public UnityEngine.GameObject ToggleGroupToggleEX1;
	[UnityEngine.HideInInspector]
	public HotUpdate.UIExtern.ToggleGroupEX toggleGroup;

	/// <summary>
	/// Lookups run in order and stop at the first missing child with an exception. Earlier fields
	/// are then assigned and later ones stay null, which matters only if a caller catches that
	/// exception and keeps the object.
	/// </summary>
	public StrongholdQueueDetailComponent(UnityEngine.Transform transform) : base(transform)
	{
		this.quitBtn = this.mTransform.Find("QuitBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
		this.slider = this.mTransform.Find("Tab/Slider").GetComponent<UnityEngine.UI.Image>();
		this.bg_di_Ima = this.mTransform.Find("Tab/Bg_Ima/Bg_di_Ima").GetComponent<UnityEngine.UI.Image>();
		this.bg_Ima = this.mTransform.Find("Tab/Bg_Ima").GetComponent<UnityEngine.UI.Image>();
		this.botIma = this.mTransform.Find("BotIma").GetComponent<UnityEngine.UI.Image>();
		// This is FactionGroup's viewport image; the NoListTips text and the Content object below
		// are looked up under the same Viewport.
		this.viewport = this.mTransform.Find("FactionGroup/Viewport").GetComponent<UnityEngine.UI.Image>();
		this.bg = this.mTransform.Find("Bg").GetComponent<UnityEngine.UI.Image>();
		this.topIma = this.mTransform.Find("TopIma").GetComponent<UnityEngine.UI.Image>();
		this.FightGroupViewportI = this.mTransform.Find("FightGroup/Viewport").GetComponent<UnityEngine.UI.Image>();
		this.txt = this.mTransform.Find("Tab/ToggleGroup/ToggleEX/Txt").GetComponent<UnityEngine.UI.Text>();
		this.name = this.mTransform.Find("Name").GetComponent<UnityEngine.UI.Text>();
		this.tips = this.mTransform.Find("Tips").GetComponent<UnityEngine.UI.Text>();
		this.title = this.mTransform.Find("Title").GetComponent<UnityEngine.UI.Text>();
		// NoListTips is a sibling of Content inside FactionGroup's Viewport, so it can be shown or
		// hidden independently of the list contents.
		this.noListTips = this.mTransform.Find("FactionGroup/Viewport/NoListTips").GetComponent<UnityEngine.UI.Text>();
		this.tips1 = this.mTransform.Find("Tips1").GetComponent<UnityEngine.UI.Text>();
		this.ToggleEXTxtT = this.mTransform.Find("Tab/ToggleGroup/ToggleEX/Txt").GetComponent<UnityEngine.UI.Text>();
		this.ToggleEXTxtT1 = this.mTransform.Find("Tab/ToggleGroup/ToggleEX/Txt").GetComponent<UnityEngine.UI.Text>();
		this.tab = this.mTransform.Find("Tab").gameObject;
		this.fightGroup = this.mTransform.Find("FightGroup").gameObject;
		this.factionGroup = this.mTransform.Find("FactionGroup").gameObject;
		this.toggleEX = this.mTransform.Find("Tab/ToggleGroup/ToggleEX").gameObject;
		// content is FactionGroup/Viewport/Content, while ViewportContent two lines later is
		// FightGroup/Viewport/Content. Swapping them would put entries into the other group's
		// list.
		this.content = this.mTransform.Find("FactionGroup/Viewport/Content").gameObject;
		this.ToggleGroupToggleEX = this.mTransform.Find("Tab/ToggleGroup/ToggleEX").gameObject;
		this.ViewportContent = this.mTransform.Find("FightGroup/Viewport/Content").gameObject;
		this.ToggleGroupToggleEX1 = this.mTransform.Find("Tab/ToggleGroup/ToggleEX").gameObject;
		// The ToggleGroupEX component sits on Tab/ToggleGroup, the parent of the ToggleEX object
		// bound above.
		this.toggleGroup = this.mTransform.Find("Tab/ToggleGroup").GetComponent<HotUpdate.UIExtern.ToggleGroupEX>();
	}
}

/// <summary>
/// Caches one actor tile: an icon, a Star image with its count text, quality text, a Mask image
/// with Time text inside it, and a State image with its text. It also caches an Hp image with a
/// light overlay and text, and a selection highlight image.
/// </summary>
public class StrongholdRaceActorItemComponent : ComponentBase
{
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Image icon;
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Image star;
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Image mask;
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Image state;
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Image hp;
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Image hpLight;
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Image selectedIma;
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Text starTxt;
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Text quaTxt;
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Text time;
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Text stateTxt;
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Text hpTxt;

	public StrongholdRaceActorItemComponent(UnityEngine.Transform transform) : base(transform)
	{
		this.icon = this.mTransform.Find("Icon").GetComponent<UnityEngine.UI.Image>();
		this.star = this.mTransform.Find("Star").GetComponent<UnityEngine.UI.Image>();
		this.mask = this.mTransform.Find("Mask").GetComponent<UnityEngine.UI.Image>();
		this.state = this.mTransform.Find("State").GetComponent<UnityEngine.UI.Image>();
		this.hp = this.mTransform.Find("Hp").GetComponent<UnityEngine.UI.Image>();
		// HpLight and HpTxt are children of Hp, so they follow its position and active state;
		// likewise Time under Mask and StateTxt under State.
		this.hpLight = this.mTransform.Find("Hp/HpLight").GetComponent<UnityEngine.UI.Image>();
		this.selectedIma = this.mTransform.Find("SelectedIma").GetComponent<UnityEngine.UI.Image>();
		this.starTxt = this.mTransform.Find("Star/StarTxt").GetComponent<UnityEngine.UI.Text>();
		this.quaTxt = this.mTransform.Find("QuaTxt").GetComponent<UnityEngine.UI.Text>();
		this.time = this.mTransform.Find("Mask/Time").GetComponent<UnityEngine.UI.Text>();
		this.stateTxt = this.mTransform.Find("State/StateTxt").GetComponent<UnityEngine.UI.Text>();
		this.hpTxt = this.mTransform.Find("Hp/HpTxt").GetComponent<UnityEngine.UI.Text>();
	}
}

/// <summary>
/// Caches only an Icon image and a Group object, the smallest binding in this set.
/// </summary>
public class StrongholdRaceItemComponent : ComponentBase
{
	[UnityEngine.HideInInspector]
	public UnityEngine.UI.Image icon;
	[UnityEngine.HideInInspector]
	public UnityEngine.GameObject group;

	public StrongholdRaceItemComponent(UnityEngine.Transform transform) : base(transform)
	{
		this.icon = this.mTransform.Find("Icon").GetComponent<UnityEngine.UI.Image>();
		// Group is kept as a GameObject rather than a component, so callers handle the object
		// itself, such as its children or active state.
		this.group = this.mTransform.Find("Group").gameObject;
	}
}

}
