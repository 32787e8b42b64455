/*
 * Caches references to the widgets of one prefab hierarchy so other code can read them as plain
 * fields. The constructor hands the root transform to ComponentBase and then resolves every field
 * once, by a fixed slash-separated path below the inherited mTransform. Each lookup stores either
 * a component (S3Button, Image or Text) or the bare GameObject. The lookups do not depend on each
 * other, so the order of the assignments carries no meaning. The object must only be built once
 * the full hierarchy exists, because every path is resolved eagerly.
 */
using UnityEngine;
using UnityEngine.UI;
namespace HotUpdate.Play
{	
	public class ConquerMainComponent : ComponentBase
	{
		/// <summary>
		/// Node at MainArea/Container; going by the constructor paths, MemberGroup, BtnGroup,
		/// ImpeachTips, Bg and the inner TopContainer all sit below it.
		/// </summary>
		[HideInInspector]
		public UnityEngine.GameObject 	 container;
		/// <summary>
		/// Inner TopContainer at MainArea/Container/TopContainer. It is a different node from
		/// MainAreaTopContainer, which sits directly under MainArea and holds TopBg, Line,
		/// Group_Txt and Help_Btn.
		/// </summary>
		[HideInInspector]
		public UnityEngine.GameObject 	 topContainer;
		[HideInInspector]
		public HotUpdate.UIExtern.S3Button 	 addCount;
		[HideInInspector]
		public UnityEngine.GameObject 	 botContainer;
		[HideInInspector]
		public HotUpdate.UIExtern.S3Button 	 quiBtn;
		[HideInInspector]
		public UnityEngine.GameObject 	 impeachTips;
		[HideInInspector]
		public UnityEngine.GameObject 	 all;
		[HideInInspector]
		public UnityEngine.GameObject 	 btnGroup;
		/// <summary>
		/// Content node of the member list (MemberGroup/Viewport/Content). ViewportContent is the
		/// Content under BtnGroup instead, so the two must not be swapped.
		/// </summary>
		[HideInInspector]
		public UnityEngine.GameObject 	 content;
		/// <summary>
		/// GameObject of MemberGroup's Viewport. BtnGroupViewportI is an Image on BtnGroup's
		/// Viewport, a separate node.
		/// </summary>
		[HideInInspector]
		public UnityEngine.GameObject 	 viewport;
		[HideInInspector]
		public UnityEngine.GameObject 	 memberGroup;
		[HideInInspector]
		public UnityEngine.GameObject 	 suzerain_txt;
		[HideInInspector]
		public UnityEngine.GameObject 	 allText;
		[HideInInspector]
		public UnityEngine.GameObject 	 mainArea;
		[HideInInspector]
		public HotUpdate.UIExtern.S3Button 	 sHeadBg;
		[HideInInspector]
		public HotUpdate.UIExtern.S3Button 	 cost_icon_img;
		[HideInInspector]
		public HotUpdate.UIExtern.S3Button 	 cost_bg_img;
		[HideInInspector]
		public HotUpdate.UIExtern.S3Button 	 toBtn;
		[HideInInspector]
		public HotUpdate.UIExtern.S3Button 	 righticon;
		[HideInInspector]
		public HotUpdate.UIExtern.S3Button 	 help_Btn;
		[HideInInspector]
		public UnityEngine.UI.Image 	 gHotIcon1;
		[HideInInspector]
		public UnityEngine.UI.Image 	 line;
		[HideInInspector]
		public UnityEngine.UI.Image 	 sTitleIcon;
		[HideInInspector]
		public UnityEngine.UI.Image 	 sKuang;
		[HideInInspector]
		public UnityEngine.UI.Image 	 sHeadIcon;
		[HideInInspector]
		public UnityEngine.UI.Image 	 gHotIcon2;
		[HideInInspector]
		public UnityEngine.UI.Image 	 hastovalue;
		[HideInInspector]
		public UnityEngine.UI.Image 	 getcost1;
		[HideInInspector]
		public UnityEngine.UI.Image 	 getcost2;
		[HideInInspector]
		public UnityEngine.UI.Image 	 suzerain_bg;
		[HideInInspector]
		public UnityEngine.UI.Image 	 bot_Bg;
		[HideInInspector]
		public UnityEngine.UI.Image 	 icon;
		/// <summary>
		/// Button on suzerain_bg/All/right. AllTextRightT is an unrelated Text whose node is also
		/// called Right, under suzerain_txt/AllText.
		/// </summary>
		[HideInInspector]
		public HotUpdate.UIExtern.S3Button 	 right;
		[HideInInspector]
		public UnityEngine.UI.Image 	 titleIcon;
		[HideInInspector]
		public UnityEngine.UI.Image 	 kuang;
		[HideInInspector]
		public UnityEngine.UI.Image 	 headIcon;
		/// <summary>
		/// Icon under the inner TopContainer's Hot node. HotHotIconI reads the HotIcon under
		/// suzerain_bg/All/Hot instead.
		/// </summary>
		[HideInInspector]
		public UnityEngine.UI.Image 	 hotIcon;
		/// <summary>
		/// Hot at MainArea/Container/TopContainer/Hot. AllHotI is the separate Hot node under
		/// suzerain_bg/All.
		/// </summary>
		[HideInInspector]
		public UnityEngine.UI.Image 	 hot;
		[HideInInspector]
		public UnityEngine.GameObject 	 MainAreaTopContainer;
		[HideInInspector]
		public UnityEngine.UI.Image 	 topBg;
		[HideInInspector]
		public UnityEngine.UI.Image 	 bg;
		[HideInInspector]
		public UnityEngine.UI.Image 	 AllHotI;
		[HideInInspector]
		public UnityEngine.UI.Image 	 BtnGroupViewportI;
		[HideInInspector]
		public UnityEngine.UI.Image 	 BtnGroupBgI;
		[HideInInspector]
		public UnityEngine.GameObject 	 ViewportContent;
		[HideInInspector]
		public UnityEngine.UI.Image 	 HotHotIconI;
		[HideInInspector]
		public UnityEngine.UI.Text 	 scost_count1;
		[HideInInspector]
		public UnityEngine.UI.Text 	 scost_count2;
		[HideInInspector]
		public UnityEngine.UI.Text 	 scost_count;
		[HideInInspector]
		public UnityEngine.UI.Text 	 impeachTxt;
		[HideInInspector]
		public UnityEngine.UI.Text 	 btn_Txt;
		[HideInInspector]
		public UnityEngine.UI.Text 	 online;
		[HideInInspector]
		public UnityEngine.UI.Text 	 sName;
		[HideInInspector]
		public UnityEngine.UI.Text 	 group_Txt;
		[HideInInspector]
		public UnityEngine.UI.Text 	 hastoValue_Txt;
		[HideInInspector]
		public UnityEngine.UI.Text 	 suzerain_name;
		[HideInInspector]
		public UnityEngine.UI.Text 	 none;
		[HideInInspector]
		public UnityEngine.UI.Text 	 title_Txt;
		[HideInInspector]
		public UnityEngine.UI.Text 	 hotNum;
		[HideInInspector]
		public UnityEngine.UI.Text 	 name;
		[HideInInspector]
		public UnityEngine.UI.Text 	 sTitle_Txt;
		[HideInInspector]
		public UnityEngine.UI.Text 	 countName;
		[HideInInspector]
		public UnityEngine.UI.Text 	 count;
		[HideInInspector]
		public UnityEngine.UI.Text 	 cost_count;
		[HideInInspector]
		public UnityEngine.UI.Text 	 AllTextRightT;
		/// <summary>
		/// Each lookup chains Find and GetComponent with no null check. If a path is absent, Find
		/// returns null and the chained call throws, so construction aborts. If the node exists but
		/// lacks the requested component, GetComponent yields a value that compares equal to null,
		/// and the failure shows only when that field is first used.
		/// </summary>
		public ConquerMainComponent(Transform transform): base(transform)
		{
		       // Paths are matched node name by node name below mTransform. For example, AddCount
		       // is reached through MainArea, then Container, TopContainer and cost_bg_img.
		       // Renaming or moving any of those nodes in the prefab means editing every string
		       // that passes through them.
		       addCount = mTransform.Find("MainArea/Container/TopContainer/cost_bg_img/AddCount").GetComponent<HotUpdate.UIExtern.S3Button>();
		       quiBtn = mTransform.Find("MainArea/BotContainer/Bot_Bg/QuiBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
		       sHeadBg = mTransform.Find("MainArea/Container/TopContainer/suzerain_bg/All/SHeadBg").GetComponent<HotUpdate.UIExtern.S3Button>();
		       cost_icon_img = mTransform.Find("MainArea/Container/TopContainer/cost_bg_img/cost_icon_img").GetComponent<HotUpdate.UIExtern.S3Button>();
		       right = mTransform.Find("MainArea/Container/TopContainer/suzerain_bg/All/right").GetComponent<HotUpdate.UIExtern.S3Button>();
		       // cost_bg_img is itself a button, and it is also the parent of the addCount and
		       // cost_icon_img buttons.
		       cost_bg_img = mTransform.Find("MainArea/Container/TopContainer/cost_bg_img").GetComponent<HotUpdate.UIExtern.S3Button>();
		       toBtn = mTransform.Find("MainArea/Container/ImpeachTips/ToBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
		       righticon = mTransform.Find("MainArea/Container/TopContainer/righticon").GetComponent<HotUpdate.UIExtern.S3Button>();
		       // Goes through the outer MainArea/TopContainer, not the inner
		       // Container/TopContainer used by most other lookups.
		       help_Btn = mTransform.Find("MainArea/TopContainer/TopBg/Help_Btn").GetComponent<HotUpdate.UIExtern.S3Button>();
		       gHotIcon1 = mTransform.Find("MainArea/Container/TopContainer/suzerain_bg/All/Getcost1/GHotIcon1").GetComponent<UnityEngine.UI.Image>();
		       line = mTransform.Find("MainArea/TopContainer/TopBg/Line").GetComponent<UnityEngine.UI.Image>();
		       sTitleIcon = mTransform.Find("MainArea/Container/TopContainer/suzerain_bg/All/SHeadBg/STitleIcon").GetComponent<UnityEngine.UI.Image>();
		       sKuang = mTransform.Find("MainArea/Container/TopContainer/suzerain_bg/All/SHeadBg/SKuang").GetComponent<UnityEngine.UI.Image>();
		       sHeadIcon = mTransform.Find("MainArea/Container/TopContainer/suzerain_bg/All/SHeadBg/SHeadIcon").GetComponent<UnityEngine.UI.Image>();
		       gHotIcon2 = mTransform.Find("MainArea/Container/TopContainer/suzerain_bg/All/Getcost2/GHotIcon2").GetComponent<UnityEngine.UI.Image>();
		       hastovalue = mTransform.Find("MainArea/Container/TopContainer/suzerain_bg/All/Hastovalue").GetComponent<UnityEngine.UI.Image>();
		       getcost1 = mTransform.Find("MainArea/Container/TopContainer/suzerain_bg/All/Getcost1").GetComponent<UnityEngine.UI.Image>();
		       getcost2 = mTransform.Find("MainArea/Container/TopContainer/suzerain_bg/All/Getcost2").GetComponent<UnityEngine.UI.Image>();
		       suzerain_bg = mTransform.Find("MainArea/Container/TopContainer/suzerain_bg").GetComponent<UnityEngine.UI.Image>();
		       bot_Bg = mTransform.Find("MainArea/BotContainer/Bot_Bg").GetComponent<UnityEngine.UI.Image>();
		       icon = mTransform.Find("MainArea/BotContainer/Bot_Bg/QuiBtn/Icon").GetComponent<UnityEngine.UI.Image>();
		       titleIcon = mTransform.Find("MainArea/Container/TopContainer/HeadBg/TitleIcon").GetComponent<UnityEngine.UI.Image>();
		       kuang = mTransform.Find("MainArea/Container/TopContainer/HeadBg/Kuang").GetComponent<UnityEngine.UI.Image>();
		       headIcon = mTransform.Find("MainArea/Container/TopContainer/HeadBg/HeadIcon").GetComponent<UnityEngine.UI.Image>();
		       hotIcon = mTransform.Find("MainArea/Container/TopContainer/Hot/HotIcon").GetComponent<UnityEngine.UI.Image>();
		       hot = mTransform.Find("MainArea/Container/TopContainer/Hot").GetComponent<UnityEngine.UI.Image>();
		       topBg = mTransform.Find("MainArea/TopContainer/TopBg").GetComponent<UnityEngine.UI.Image>();
		       bg = mTransform.Find("MainArea/Container/Bg").GetComponent<UnityEngine.UI.Image>();
		       AllHotI = mTransform.Find("MainArea/Container/TopContainer/suzerain_bg/All/Hot").GetComponent<UnityEngine.UI.Image>();
		       BtnGroupViewportI = mTransform.Find("MainArea/Container/BtnGroup/Viewport").GetComponent<UnityEngine.UI.Image>();
		       BtnGroupBgI = mTransform.Find("MainArea/Container/BtnGroup/bg").GetComponent<UnityEngine.UI.Image>();
		       HotHotIconI = mTransform.Find("MainArea/Container/TopContainer/suzerain_bg/All/Hot/HotIcon").GetComponent<UnityEngine.UI.Image>();
		       // scost_count1, scost_count2, scost_count, online, SName, HastoValue_Txt and Right
		       // all share the parent suzerain_txt/AllText.
		       scost_count1 = mTransform.Find("MainArea/Container/TopContainer/suzerain_txt/AllText/scost_count1").GetComponent<UnityEngine.UI.Text>();
		       scost_count2 = mTransform.Find("MainArea/Container/TopContainer/suzerain_txt/AllText/scost_count2").GetComponent<UnityEngine.UI.Text>();
		       scost_count = mTransform.Find("MainArea/Container/TopContainer/suzerain_txt/AllText/scost_count").GetComponent<UnityEngine.UI.Text>();
		       impeachTxt = mTransform.Find("MainArea/Container/ImpeachTips/ImpeachTxt").GetComponent<UnityEngine.UI.Text>();
		       btn_Txt = mTransform.Find("MainArea/Container/ImpeachTips/ToBtn/Btn_Txt").GetComponent<UnityEngine.UI.Text>();
		       online = mTransform.Find("MainArea/Container/TopContainer/suzerain_txt/AllText/online").GetComponent<UnityEngine.UI.Text>();
		       sName = mTransform.Find("MainArea/Container/TopContainer/suzerain_txt/AllText/SName").GetComponent<UnityEngine.UI.Text>();
		       group_Txt = mTransform.Find("MainArea/TopContainer/TopBg/Group_Txt").GetComponent<UnityEngine.UI.Text>();
		       hastoValue_Txt = mTransform.Find("MainArea/Container/TopContainer/suzerain_txt/AllText/HastoValue_Txt").GetComponent<UnityEngine.UI.Text>();
		       suzerain_name = mTransform.Find("MainArea/Container/TopContainer/suzerain_txt/suzerain_name").GetComponent<UnityEngine.UI.Text>();
		       // The None Text is a sibling of the All node under suzerain_bg.
		       none = mTransform.Find("MainArea/Container/TopContainer/suzerain_bg/None").GetComponent<UnityEngine.UI.Text>();
		       title_Txt = mTransform.Find("MainArea/Container/TopContainer/HeadBg/TitleIcon/Title_Txt").GetComponent<UnityEngine.UI.Text>();
		       hotNum = mTransform.Find("MainArea/Container/TopContainer/HotNum").GetComponent<UnityEngine.UI.Text>();
		       name = mTransform.Find("MainArea/Container/TopContainer/Name").GetComponent<UnityEngine.UI.Text>();
		       sTitle_Txt = mTransform.Find("MainArea/Container/TopContainer/suzerain_bg/All/SHeadBg/STitleIcon/STitle_Txt").GetComponent<UnityEngine.UI.Text>();
		       countName = mTransform.Find("MainArea/Container/TopContainer/countName").GetComponent<UnityEngine.UI.Text>();
		       count = mTransform.Find("MainArea/Container/TopContainer/count").GetComponent<UnityEngine.UI.Text>();
		       cost_count = mTransform.Find("MainArea/Container/TopContainer/cost_count").GetComponent<UnityEngine.UI.Text>();
		       AllTextRightT = mTransform.Find("MainArea/Container/TopContainer/suzerain_txt/AllText/Right").GetComponent<UnityEngine.UI.Text>();
		       // GameObject fields take .gameObject rather than GetComponent, so they only need
		       // the node to exist. A missing path still throws here.
		       container = mTransform.Find("MainArea/Container").gameObject;
		       topContainer = mTransform.Find("MainArea/Container/TopContainer").gameObject;
		       botContainer = mTransform.Find("MainArea/BotContainer").gameObject;
		       impeachTips = mTransform.Find("MainArea/Container/ImpeachTips").gameObject;
		       all = mTransform.Find("MainArea/Container/TopContainer/suzerain_bg/All").gameObject;
		       btnGroup = mTransform.Find("MainArea/Container/BtnGroup").gameObject;
		       content = mTransform.Find("MainArea/Container/MemberGroup/Viewport/Content").gameObject;
		       viewport = mTransform.Find("MainArea/Container/MemberGroup/Viewport").gameObject;
		       memberGroup = mTransform.Find("MainArea/Container/MemberGroup").gameObject;
		       suzerain_txt = mTransform.Find("MainArea/Container/TopContainer/suzerain_txt").gameObject;
		       allText = mTransform.Find("MainArea/Container/TopContainer/suzerain_txt/AllText").gameObject;
		       mainArea = mTransform.Find("MainArea").gameObject;
		       MainAreaTopContainer = mTransform.Find("MainArea/TopContainer").gameObject;
		       // Content of the button group's viewport, distinct from the member-list content
		       // field.
		       ViewportContent = mTransform.Find("MainArea/Container/BtnGroup/Viewport/Content").gameObject;
		}
	}
}
