/*
 * Holds typed references to the chat prefab's widgets, so window code reads fields instead of
 * repeating lookups. The constructor passes the root transform to ComponentBase and then resolves
 * every field from a fixed child path under mTransform. It takes the S3Button, Image, Text or
 * ToggleGroupEX component where one is needed, and the bare GameObject otherwise. HideInInspector
 * keeps these code-filled public fields out of the Inspector. The paths mirror the prefab
 * hierarchy, so moving or renaming a node there means changing the matching path here.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play;

public class ChatComponent : ComponentBase
{
	
	/// <summary>
	/// Clickable widgets. ChatWindow assigns their OnClickEvent handlers each time the window is
	/// shown, not here.
	/// </summary>
	[HideInInspector]
	public S3Button sendBtn;
	
	/// <summary>
	/// The input's placeholder is itself a button. ChatWindow finds the same node again and uses
	/// its click to focus the input field and hide the placeholder.
	/// </summary>
	[HideInInspector]
	public S3Button placeholder;
	
	[HideInInspector]
	public S3Button emoBtn;
	
	[HideInInspector]
	public S3Button clearSiLiao;
	
	/// <summary>
	/// Jump-to-latest button. It is shown when a message arrives while the list is scrolled away
	/// from its newest end; newmsgt carries its count label.
	/// </summary>
	[HideInInspector]
	public S3Button newMSG;
	
	/// <summary>
	/// Toggles the show-only-my-messages flag. Its child img is enabled to mirror the flag's state.
	/// </summary>
	[HideInInspector]
	public S3Button onlySelf;
	
	[HideInInspector]
	public S3Button setBtn;
	
	/// <summary>
	/// Its child img shows the current channel's auto-play state. The same node is also reachable
	/// through AutoSoundBtnImgI.
	/// </summary>
	[HideInInspector]
	public S3Button autoSoundBtn;
	
	/// <summary>
	/// Join prompt. It is shown on the guild tab when the player has no guild, with its click
	/// rebound to the join action.
	/// </summary>
	[HideInInspector]
	public S3Button joinBtn;
	
	/// <summary>
	/// Back button in the group and private chat headers. The window rebinds its click depending on
	/// which header is showing.
	/// </summary>
	[HideInInspector]
	public S3Button qunLiaoBack;
	
	[HideInInspector]
	public S3Button hideBtn;
	
	/// <summary>
	/// Fields named c_ plus a channel name are the tab roots. ChatWindow also finds them by
	/// building "c_" plus the channel enum name, so these names must stay in step with that enum.
	/// </summary>
	[HideInInspector]
	public Image c_qunLiaoGroup;
	
	[HideInInspector]
	public Image chatPack;
	
	/// <summary>
	/// Sub-tab marker under the group chat tab. It is shown while a single group chat is open.
	/// </summary>
	[HideInInspector]
	public Image qlST;
	
	[HideInInspector]
	public Image c_chuanyin;
	
	[HideInInspector]
	public Image c_siliao;
	
	[HideInInspector]
	public Image c_qunliao;
	
	/// <summary>
	/// Holds the ScrollRect that ChatWindow hands to its ChatPack list.
	/// </summary>
	[HideInInspector]
	public Image pack;
	
	/// <summary>
	/// Full-area mask. Its PointEvent press closes the chat window.
	/// </summary>
	[HideInInspector]
	public Image mask;
	
	[HideInInspector]
	public Image titleIcon;
	
	[HideInInspector]
	public Image emptyLine;
	
	/// <summary>
	/// The InputField component is fetched from this same object, so the Image and the InputField
	/// share one node.
	/// </summary>
	[HideInInspector]
	public Image inputField;
	
	/// <summary>
	/// Red dot on the private chat tab. It is driven by whether any private conversation has new
	/// messages.
	/// </summary>
	[HideInInspector]
	public Image hD;
	
	[HideInInspector]
	public Image line2;
	
	[HideInInspector]
	public Image clearSiLiaoBg;
	
	/// <summary>
	/// Check mark inside the onlySelf button.
	/// </summary>
	[HideInInspector]
	public Image img;
	
	[HideInInspector]
	public Image viewport;
	
	[HideInInspector]
	public Image slST;
	
	[HideInInspector]
	public Image qunLiaoBackBg;
	
	[HideInInspector]
	public Image image;
	
	[HideInInspector]
	public Image c_siLiaoGroup;
	
	[HideInInspector]
	public Image line;
	
	[HideInInspector]
	public Image c_kuafu;
	
	[HideInInspector]
	public Image c_xitong;
	
	[HideInInspector]
	public Image c_zhaomu;
	
	[HideInInspector]
	public Image preTabList;
	
	[HideInInspector]
	public Image line1;
	
	[HideInInspector]
	public Image c_bangpai;
	
	[HideInInspector]
	public Image bg2;
	
	[HideInInspector]
	public Image c_duiwu;
	
	[HideInInspector]
	public Image c_shijie;
	
	[HideInInspector]
	public Image c_dangqian;
	
	/// <summary>
	/// Fields ending in LineI point to a child named line under a tab or button. AutoSoundBtnImgI
	/// is the img child of the auto-sound button.
	/// </summary>
	[HideInInspector]
	public Image AutoSoundBtnImgI;
	
	[HideInInspector]
	public Image c_bangpaiLineI;
	
	[HideInInspector]
	public Image c_dangqianLineI;
	
	[HideInInspector]
	public Image c_qunliaoLineI;
	
	[HideInInspector]
	public Image c_shijieLineI;
	
	[HideInInspector]
	public Image c_siliaoLineI;
	
	[HideInInspector]
	public Image c_siLiaoGroupLineI;
	
	[HideInInspector]
	public Image c_chuanyinLineI;
	
	[HideInInspector]
	public Image c_duiwuLineI;
	
	[HideInInspector]
	public Image c_zhaomuLineI;
	
	[HideInInspector]
	public Image c_kuafuLineI;
	
	[HideInInspector]
	public Image c_qunLiaoGroupLineI;
	
	/// <summary>
	/// Label inside the new-message button, filled with the unread count.
	/// </summary>
	[HideInInspector]
	public Text newmsgt;
	
	/// <summary>
	/// Label of the system tab. Its path is the same one c_xitongTextT would use.
	/// </summary>
	[HideInInspector]
	public Text text;
	
	[HideInInspector]
	public Text clearSiLiaoTxt;
	
	[HideInInspector]
	public Text qunLiaoBackTxt;
	
	/// <summary>
	/// Header text that names the open group or the private chat partner.
	/// </summary>
	[HideInInspector]
	public Text qunLiaoName;
	
	/// <summary>
	/// Fields ending in TextT are labels named Text under the node the name starts with. Each tab
	/// label is set again on every language refresh.
	/// </summary>
	[HideInInspector]
	public Text TextAreaTextT;
	
	[HideInInspector]
	public Text c_kuafuTextT;

	[HideInInspector]
	public Text SendBtnTextT;

	[HideInInspector]
	public Text EmptyTipsTextT;

	[HideInInspector]
	public Text ImageTextT;

	[HideInInspector]
	public Text AutoSoundBtnTextT;

	[HideInInspector]
	public Text c_shijieTextT;

	[HideInInspector]
	public Text c_dangqianTextT;

	[HideInInspector]
	public Text JoinBtnTextT;

	[HideInInspector]
	public Text c_qunliaoTextT;

	[HideInInspector]
	public Text c_bangpaiTextT;

	[HideInInspector]
	public Text c_siliaoTextT;
	
	[HideInInspector]
	public Text c_chuanyinTextT;
	
	[HideInInspector]
	public Text c_qunLiaoGroupTextT;
	
	[HideInInspector]
	public Text qlSTTextT;
	
	[HideInInspector]
	public Text c_duiwuTextT;
	
	[HideInInspector]
	public Text c_siLiaoGroupTextT;
	
	[HideInInspector]
	public Text slSTTextT;
	
	[HideInInspector]
	public Text OnlySelfTextT;
	
	[HideInInspector]
	public Text c_zhaomuTextT;
	
	/// <summary>
	/// Container for the header controls above the list: clear, new-message, only-self, settings,
	/// auto-sound, join, back and hide.
	/// </summary>
	[HideInInspector]
	public GameObject preSundryContainer;
	
	[HideInInspector]
	public GameObject itemTemplateXT;
	
	/// <summary>
	/// Input row, including the input field, the send button and the emoji button. It is hidden on
	/// channels where sending is not allowed.
	/// </summary>
	[HideInInspector]
	public GameObject inputLayout;
	
	/// <summary>
	/// Parent for tabs of channels that are not open yet. Tabs move between this node and
	/// showChannels each time the window is shown.
	/// </summary>
	[HideInInspector]
	public GameObject hideChannels;
	
	/// <summary>
	/// Main layout whose height shrinks for the emoji panel and whose bottom rises with the
	/// on-screen keyboard.
	/// </summary>
	[HideInInspector]
	public GameObject chatMainLayout;
	
	/// <summary>
	/// List content RectTransform. Its pivot and anchors are switched between top and bottom
	/// depending on the selected channel.
	/// </summary>
	[HideInInspector]
	public GameObject content;
	
	[HideInInspector]
	public GameObject itemTemplateSL;
	
	[HideInInspector]
	public GameObject nameHonour;
	
	[HideInInspector]
	public GameObject emoji;
	
	[HideInInspector]
	public GameObject textArea;
	
	/// <summary>
	/// Row templates sit directly under Pack beside Viewport, not inside Content. The nameHonour
	/// fields point into these templates.
	/// </summary>
	[HideInInspector]
	public GameObject itemTemplate;
	
	[HideInInspector]
	public GameObject itemTemplate1;
	
	[HideInInspector]
	public GameObject itemTemplateQL;
	
	[HideInInspector]
	public GameObject itemTemplateTS;
	
	[HideInInspector]
	public GameObject itemTemplateBroad;
	
	/// <summary>
	/// Message shown in place of the list on channels where the player cannot speak.
	/// </summary>
	[HideInInspector]
	public GameObject emptyTips;
	
	/// <summary>
	/// Parent for tabs of open channels. Child order here is the on-screen tab order.
	/// </summary>
	[HideInInspector]
	public GameObject showChannels;
	
	[HideInInspector]
	public GameObject itemTemplate1NameHonour;
	
	[HideInInspector]
	public GameObject itemTemplateBroadNameHonour;
	
	[HideInInspector]
	public GameObject itemTemplateNameHonour;
	
	/// <summary>
	/// Toggle group on the panel root that the channel tab toggles live under.
	/// </summary>
	[HideInInspector]
	public ToggleGroupEX chatPanel;
	
	/// <summary>
	/// Every lookup below is relative to mTransform, which is inherited from ComponentBase, so the
	/// base constructor runs first.
	/// </summary>
	public ChatComponent( Transform transform ) : base(transform)
	{

		// Find returns null for a path that does not exist, and calling GetComponent on that null
		// reference throws. Every path must therefore exist in the prefab, or construction fails.
		sendBtn = mTransform.Find( "ChatPanel/ChatMainLayout/InputLayout/SendBtn" ).GetComponent<S3Button>();
		placeholder = mTransform.Find( "ChatPanel/ChatMainLayout/InputLayout/InputField/TextArea/Placeholder" ).GetComponent<S3Button>();
		emoBtn = mTransform.Find( "ChatPanel/ChatMainLayout/InputLayout/EmoBtn" ).GetComponent<S3Button>();
		clearSiLiao = mTransform.Find( "ChatPanel/preSundryContainer/ClearSiLiao" ).GetComponent<S3Button>();
		newMSG = mTransform.Find( "ChatPanel/preSundryContainer/NewMSG" ).GetComponent<S3Button>();
		onlySelf = mTransform.Find( "ChatPanel/preSundryContainer/OnlySelf" ).GetComponent<S3Button>();
		setBtn = mTransform.Find( "ChatPanel/preSundryContainer/SetBtn" ).GetComponent<S3Button>();
		autoSoundBtn = mTransform.Find( "ChatPanel/preSundryContainer/AutoSoundBtn" ).GetComponent<S3Button>();
		joinBtn = mTransform.Find( "ChatPanel/preSundryContainer/JoinBtn" ).GetComponent<S3Button>();
		qunLiaoBack = mTransform.Find( "ChatPanel/preSundryContainer/QunLiaoBack" ).GetComponent<S3Button>();
		hideBtn = mTransform.Find( "ChatPanel/preSundryContainer/HideBtn" ).GetComponent<S3Button>();
		c_qunLiaoGroup = mTransform.Find( "ChatPanel/preTabList/c_qunLiaoGroup" ).GetComponent<Image>();
		chatPack = mTransform.Find( "ChatPanel/ChatMainLayout/ChatPack" ).GetComponent<Image>();
		qlST = mTransform.Find( "ChatPanel/preTabList/c_qunLiaoGroup/qlST" ).GetComponent<Image>();
		c_chuanyin = mTransform.Find( "ChatPanel/preTabList/c_chuanyin" ).GetComponent<Image>();
		c_siliao = mTransform.Find( "ChatPanel/preTabList/c_siliao" ).GetComponent<Image>();
		c_qunliao = mTransform.Find( "ChatPanel/preTabList/c_qunliao" ).GetComponent<Image>();
		pack = mTransform.Find( "ChatPanel/ChatMainLayout/ChatPack/Pack" ).GetComponent<Image>();
		mask = mTransform.Find( "Mask" ).GetComponent<Image>();
		titleIcon = mTransform.Find( "ChatPanel/ChatMainLayout/ChatPack/Pack/itemTemplateBroad/titleIcon" ).GetComponent<Image>();
		emptyLine = mTransform.Find( "ChatPanel/ChatMainLayout/EmptyTips/emptyLine" ).GetComponent<Image>();
		inputField = mTransform.Find( "ChatPanel/ChatMainLayout/InputLayout/InputField" ).GetComponent<Image>();
		hD = mTransform.Find( "ChatPanel/preTabList/c_siLiaoGroup/HD" ).GetComponent<Image>();
		line2 = mTransform.Find( "ChatPanel/ChatMainLayout/InputLayout/line2" ).GetComponent<Image>();
		clearSiLiaoBg = mTransform.Find( "ChatPanel/preSundryContainer/ClearSiLiao/ClearSiLiaoBg" ).GetComponent<Image>();
		img = mTransform.Find( "ChatPanel/preSundryContainer/OnlySelf/img" ).GetComponent<Image>();
		viewport = mTransform.Find( "ChatPanel/ChatMainLayout/ChatPack/Pack/Viewport" ).GetComponent<Image>();
		slST = mTransform.Find( "ChatPanel/preTabList/c_siLiaoGroup/slST" ).GetComponent<Image>();
		qunLiaoBackBg = mTransform.Find( "ChatPanel/preSundryContainer/QunLiaoBack/QunLiaoBackBg" ).GetComponent<Image>();
		image = mTransform.Find( "ChatPanel/preTabList/c_xitong/Image" ).GetComponent<Image>();
		c_siLiaoGroup = mTransform.Find( "ChatPanel/preTabList/c_siLiaoGroup" ).GetComponent<Image>();
		line = mTransform.Find( "ChatPanel/preTabList/c_xitong/line" ).GetComponent<Image>();
		c_kuafu = mTransform.Find( "ChatPanel/preTabList/c_kuafu" ).GetComponent<Image>();
		c_xitong = mTransform.Find( "ChatPanel/preTabList/c_xitong" ).GetComponent<Image>();
		c_zhaomu = mTransform.Find( "ChatPanel/preTabList/c_zhaomu" ).GetComponent<Image>();
		preTabList = mTransform.Find( "ChatPanel/preTabList" ).GetComponent<Image>();
		line1 = mTransform.Find( "ChatPanel/line1" ).GetComponent<Image>();
		c_bangpai = mTransform.Find( "ChatPanel/preTabList/c_bangpai" ).GetComponent<Image>();
		bg2 = mTransform.Find( "ChatPanel/bg2" ).GetComponent<Image>();
		c_duiwu = mTransform.Find( "ChatPanel/preTabList/c_duiwu" ).GetComponent<Image>();
		c_shijie = mTransform.Find( "ChatPanel/preTabList/c_shijie" ).GetComponent<Image>();
		c_dangqian = mTransform.Find( "ChatPanel/preTabList/c_dangqian" ).GetComponent<Image>();
		AutoSoundBtnImgI = mTransform.Find( "ChatPanel/preSundryContainer/AutoSoundBtn/img" ).GetComponent<Image>();
		c_bangpaiLineI = mTransform.Find( "ChatPanel/preTabList/c_bangpai/line" ).GetComponent<Image>();
		c_dangqianLineI = mTransform.Find( "ChatPanel/preTabList/c_dangqian/line" ).GetComponent<Image>();
		c_qunliaoLineI = mTransform.Find( "ChatPanel/preTabList/c_qunliao/line" ).GetComponent<Image>();
		c_shijieLineI = mTransform.Find( "ChatPanel/preTabList/c_shijie/line" ).GetComponent<Image>();
		c_siliaoLineI = mTransform.Find( "ChatPanel/preTabList/c_siliao/line" ).GetComponent<Image>();
		c_siLiaoGroupLineI = mTransform.Find( "ChatPanel/preTabList/c_siLiaoGroup/line" ).GetComponent<Image>();
		c_chuanyinLineI = mTransform.Find( "ChatPanel/preTabList/c_chuanyin/line" ).GetComponent<Image>();
		c_duiwuLineI = mTransform.Find( "ChatPanel/preTabList/c_duiwu/line" ).GetComponent<Image>();
		c_zhaomuLineI = mTransform.Find( "ChatPanel/preTabList/c_zhaomu/line" ).GetComponent<Image>();
		c_kuafuLineI = mTransform.Find( "ChatPanel/preTabList/c_kuafu/line" ).GetComponent<Image>();
		c_qunLiaoGroupLineI = mTransform.Find( "ChatPanel/preTabList/c_qunLiaoGroup/line" ).GetComponent<Image>();
		newmsgt = mTransform.Find( "ChatPanel/preSundryContainer/NewMSG/newmsgt" ).GetComponent<Text>();
		text = mTransform.Find( "ChatPanel/preTabList/c_xitong/Text" ).GetComponent<Text>();
		clearSiLiaoTxt = mTransform.Find( "ChatPanel/preSundryContainer/ClearSiLiao/ClearSiLiaoTxt" ).GetComponent<Text>();
		qunLiaoBackTxt = mTransform.Find( "ChatPanel/preSundryContainer/QunLiaoBack/QunLiaoBackTxt" ).GetComponent<Text>();
		qunLiaoName = mTransform.Find( "ChatPanel/preSundryContainer/QunLiaoName" ).GetComponent<Text>();
		TextAreaTextT = mTransform.Find( "ChatPanel/ChatMainLayout/InputLayout/InputField/TextArea/Text" ).GetComponent<Text>();
		c_kuafuTextT = mTransform.Find( "ChatPanel/preTabList/c_kuafu/Text" ).GetComponent<Text>();
		SendBtnTextT = mTransform.Find( "ChatPanel/ChatMainLayout/InputLayout/SendBtn/Text" ).GetComponent<Text>();
		EmptyTipsTextT = mTransform.Find( "ChatPanel/ChatMainLayout/EmptyTips/Text" ).GetComponent<Text>();
		ImageTextT = mTransform.Find( "ChatPanel/preTabList/c_xitong/Image/Text" ).GetComponent<Text>();
		AutoSoundBtnTextT = mTransform.Find( "ChatPanel/preSundryContainer/AutoSoundBtn/Text" ).GetComponent<Text>();
		c_shijieTextT = mTransform.Find( "ChatPanel/preTabList/c_shijie/Text" ).GetComponent<Text>();
		c_dangqianTextT = mTransform.Find( "ChatPanel/preTabList/c_dangqian/Text" ).GetComponent<Text>();
		JoinBtnTextT = mTransform.Find( "ChatPanel/preSundryContainer/JoinBtn/Text" ).GetComponent<Text>();
		c_qunliaoTextT = mTransform.Find( "ChatPanel/preTabList/c_qunliao/Text" ).GetComponent<Text>();
		c_bangpaiTextT = mTransform.Find( "ChatPanel/preTabList/c_bangpai/Text" ).GetComponent<Text>();
		c_siliaoTextT = mTransform.Find( "ChatPanel/preTabList/c_siliao/Text" ).GetComponent<Text>();
		c_chuanyinTextT = mTransform.Find( "ChatPanel/preTabList/c_chuanyin/Text" ).GetComponent<Text>();
		c_qunLiaoGroupTextT = mTransform.Find( "ChatPanel/preTabList/c_qunLiaoGroup/Text" ).GetComponent<Text>();
		qlSTTextT = mTransform.Find( "ChatPanel/preTabList/c_qunLiaoGroup/qlST/Text" ).GetComponent<Text>();
		c_duiwuTextT = mTransform.Find( "ChatPanel/preTabList/c_duiwu/Text" ).GetComponent<Text>();
		c_siLiaoGroupTextT = mTransform.Find( "ChatPanel/preTabList/c_siLiaoGroup/Text" ).GetComponent<Text>();
		slSTTextT = mTransform.Find( "ChatPanel/preTabList/c_siLiaoGroup/slST/Text" ).GetComponent<Text>();
		OnlySelfTextT = mTransform.Find( "ChatPanel/preSundryContainer/OnlySelf/Text" ).GetComponent<Text>();
		c_zhaomuTextT = mTransform.Find( "ChatPanel/preTabList/c_zhaomu/Text" ).GetComponent<Text>();
		preSundryContainer = mTransform.Find( "ChatPanel/preSundryContainer" ).gameObject;
		itemTemplateXT = mTransform.Find( "ChatPanel/ChatMainLayout/ChatPack/Pack/itemTemplateXT" ).gameObject;
		inputLayout = mTransform.Find( "ChatPanel/ChatMainLayout/InputLayout" ).gameObject;
		hideChannels = mTransform.Find( "ChatPanel/HideChannels" ).gameObject;
		chatMainLayout = mTransform.Find( "ChatPanel/ChatMainLayout" ).gameObject;
		content = mTransform.Find( "ChatPanel/ChatMainLayout/ChatPack/Pack/Viewport/Content" ).gameObject;
		itemTemplateSL = mTransform.Find( "ChatPanel/ChatMainLayout/ChatPack/Pack/itemTemplateSL" ).gameObject;
		nameHonour = mTransform.Find( "ChatPanel/ChatMainLayout/ChatPack/Pack/itemTemplateSL/nameHonour" ).gameObject;
		emoji = mTransform.Find( "ChatPanel/ChatMainLayout/ChatPack/Pack/itemTemplateSL/emoji" ).gameObject;
		textArea = mTransform.Find( "ChatPanel/ChatMainLayout/InputLayout/InputField/TextArea" ).gameObject;
		itemTemplate = mTransform.Find( "ChatPanel/ChatMainLayout/ChatPack/Pack/itemTemplate" ).gameObject;
		itemTemplate1 = mTransform.Find( "ChatPanel/ChatMainLayout/ChatPack/Pack/itemTemplate1" ).gameObject;
		itemTemplateQL = mTransform.Find( "ChatPanel/ChatMainLayout/ChatPack/Pack/itemTemplateQL" ).gameObject;
		itemTemplateTS = mTransform.Find( "ChatPanel/ChatMainLayout/ChatPack/Pack/itemTemplateTS" ).gameObject;
		itemTemplateBroad = mTransform.Find( "ChatPanel/ChatMainLayout/ChatPack/Pack/itemTemplateBroad" ).gameObject;
		emptyTips = mTransform.Find( "ChatPanel/ChatMainLayout/EmptyTips" ).gameObject;
		showChannels = mTransform.Find( "ChatPanel/ShowChannels" ).gameObject;
		itemTemplate1NameHonour = mTransform.Find( "ChatPanel/ChatMainLayout/ChatPack/Pack/itemTemplate1/nameHonour" ).gameObject;
		itemTemplateBroadNameHonour = mTransform.Find( "ChatPanel/ChatMainLayout/ChatPack/Pack/itemTemplateBroad/nameHonour" ).gameObject;
		itemTemplateNameHonour = mTransform.Find( "ChatPanel/ChatMainLayout/ChatPack/Pack/itemTemplate/nameHonour" ).gameObject;
		// The panel root is looked up last. Its ToggleGroupEX is the only component of that type
		// fetched here.
		chatPanel = mTransform.Find( "ChatPanel" ).GetComponent<ToggleGroupEX>();
	}
}
