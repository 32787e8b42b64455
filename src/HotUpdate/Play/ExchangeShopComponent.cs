/*
 * Caches the parts of the exchange shop screen, looked up by path under the window's transform:
 * the quit and currency buttons, the top and bottom containers that take the backgrounds, the
 * countdown texts and the two scroll areas. The window builds it once in OnInited and takes the
 * LoopScrollCellList components from shopGroup and tabGroup. Transform.Find returns null for a
 * missing path, so a moved or renamed prefab child makes the constructor throw.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;

namespace HotUpdate.Play 
{
	public class ExchangeShopComponent : ComponentBase
	{
		[HideInInspector] public S3Button quitBtn, currency;
		/// <summary>
		/// topContainer and botContainer receive the background textures named by the entry params;
		/// currencyIcon shows the selected cost item.
		/// </summary>
		[HideInInspector] public Image mainArea, topContainer, ttiltTxt, botContainer, viewport, light, light1, time, currencyIcon, TabGroupViewportI;
		/// <summary>
		/// timeTxt is rewritten every second by the window's countdown; currencyNum shows the bag
		/// count of the selected cost item.
		/// </summary>
		[HideInInspector] public Text currencyNum, timeTxt, text4, text3, text2, text1, refreshTxt ;
		/// <summary>
		/// shopGroup lists the entries of the selected currency and tabGroup lists the currency
		/// tabs; both carry a LoopScrollCellList.
		/// </summary>
		[HideInInspector] public GameObject shopGroup, content, tabGroup, ViewportContent;


		public ExchangeShopComponent(Transform transform) : base(transform)
		{
			quitBtn = mTransform.Find("MainArea/BotContainer/QuitBtn").GetComponent<S3Button>();
			currency = mTransform.Find("MainArea/TopContainer/Currency").GetComponent<S3Button>();
			mainArea = mTransform.Find("MainArea").GetComponent<Image>();
			topContainer = mTransform.Find("MainArea/TopContainer").GetComponent<Image>();
			ttiltTxt = mTransform.Find("MainArea/TopContainer/TtiltTxt").GetComponent<Image>();
			botContainer = mTransform.Find("MainArea/BotContainer").GetComponent<Image>();
			viewport = mTransform.Find("MainArea/ShopGroup/Viewport").GetComponent<Image>();
			light = mTransform.Find("MainArea/TopContainer/TtiltTxt/light").GetComponent<Image>();
			light1 = mTransform.Find("MainArea/TopContainer/TtiltTxt/light1").GetComponent<Image>();
			time = mTransform.Find("MainArea/TopContainer/Time").GetComponent<Image>();
			currencyIcon = mTransform.Find("MainArea/TopContainer/Currency/CurrencyIcon").GetComponent<Image>();
			TabGroupViewportI = mTransform.Find("MainArea/BotContainer/TabGroup/Viewport").GetComponent<Image>();
			currencyNum = mTransform.Find("MainArea/TopContainer/Currency/CurrencyNum").GetComponent<Text>();
			timeTxt = mTransform.Find("MainArea/TopContainer/Time/TimeTxt").GetComponent<Text>();
			text4 = mTransform.Find("MainArea/TopContainer/TtiltTxt/Text4").GetComponent<Text>();
			text3 = mTransform.Find("MainArea/TopContainer/TtiltTxt/Text3").GetComponent<Text>();
			text2 = mTransform.Find("MainArea/TopContainer/TtiltTxt/Text2").GetComponent<Text>();
			text1 = mTransform.Find("MainArea/TopContainer/TtiltTxt/Text1").GetComponent<Text>();
			refreshTxt = mTransform.Find("MainArea/TopContainer/Time/RefreshTxt").GetComponent<Text>();
			shopGroup = mTransform.Find("MainArea/ShopGroup").gameObject;
			content = mTransform.Find("MainArea/ShopGroup/Viewport/Content").gameObject;
			tabGroup = mTransform.Find("MainArea/BotContainer/TabGroup").gameObject;
			ViewportContent = mTransform.Find("MainArea/BotContainer/TabGroup/Viewport/Content").gameObject;
		}
	}
}
