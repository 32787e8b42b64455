/*
 * Looks up and stores the widgets of a popup built around ContentPanel, which holds a title, a
 * description, a close button, a PoolPack list area and a BotContainer row with left and right
 * buttons and a quality badge. All lookups happen once in the constructor, relative to mTransform.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class CallRuneInfoPopComponent: ComponentBase
    {
	    [HideInInspector] public S3Button mark;
	    [HideInInspector] public S3Button closeBtn;
	    [HideInInspector] public S3Button leftBtn;
	    [HideInInspector] public S3Button rightBtn;
	    [HideInInspector] public Image contentPanel;
	    [HideInInspector] public Image quality;
	    [HideInInspector] public Text titleTxt;
	    [HideInInspector] public Text desText;
	    [HideInInspector] public Text botTxt;
	    [HideInInspector] public Text qualityTxt;
	    [HideInInspector] public GameObject poolPack;
	    [HideInInspector] public GameObject poolView;
	    [HideInInspector] public GameObject content;
	    [HideInInspector] public GameObject botContainer;
	    /// <summary>
	    /// A missing path makes Find return null and the chained call throw, ending construction.
	    /// </summary>
	    public CallRuneInfoPopComponent(Transform transform) : base(transform)
	    {
		    // Mark is a root-level button outside ContentPanel, separate from closeBtn inside it.
		    mark = mTransform.Find("Mark").GetComponent<S3Button>();
		    closeBtn = mTransform.Find("ContentPanel/CloseBtn").GetComponent<S3Button>();
		    leftBtn = mTransform.Find("ContentPanel/BotContainer/LeftBtn").GetComponent<S3Button>();
		    rightBtn = mTransform.Find("ContentPanel/BotContainer/RightBtn").GetComponent<S3Button>();
		    contentPanel = mTransform.Find("ContentPanel").GetComponent<Image>();
		    quality = mTransform.Find("ContentPanel/BotContainer/Quality").GetComponent<Image>();
		    titleTxt = mTransform.Find("ContentPanel/TitleTxt").GetComponent<Text>();
		    desText = mTransform.Find("ContentPanel/DesText").GetComponent<Text>();
		    botTxt = mTransform.Find("ContentPanel/BotContainer/BotTxt").GetComponent<Text>();
		    qualityTxt = mTransform.Find("ContentPanel/BotContainer/Quality/QualityTxt").GetComponent<Text>();
		    // poolPack, poolView and content form one parent-to-child chain, so content is two
		    // levels below poolPack.
		    poolPack = mTransform.Find("ContentPanel/PoolPack").gameObject;
		    poolView = mTransform.Find("ContentPanel/PoolPack/PoolView").gameObject;
		    content = mTransform.Find("ContentPanel/PoolPack/PoolView/Content").gameObject;
		    botContainer = mTransform.Find("ContentPanel/BotContainer").gameObject;
        }
    }
}
