/*
 * Binds one guild member list row's head, title, currency and status widgets to public fields by
 * resolving fixed child paths under the inherited mTransform in its constructor.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using HotUpdate.UIExtern;
namespace HotUpdate.Play
{
    		public class GuildMemberItemComponent : ComponentBase
		{
			/// <summary>
			/// headBg is bound as an S3Button, not an Image, so the HeadBg child must carry an
			/// S3Button component. Otherwise this field ends up null.
			/// </summary>
			[HideInInspector] public S3Button headBg;
			[HideInInspector] public S3Button infoBtn;
			[HideInInspector] public Image headPhoto;
			[HideInInspector] public Image kuang;
			[HideInInspector] public Image presidentIma;
			[HideInInspector] public Image titleIcon;
			[HideInInspector] public Image currency;
			[HideInInspector] public Image currencyIcon;
			[HideInInspector] public Image line;
			[HideInInspector] public Text title_Txt;
			[HideInInspector] public Text name;
			[HideInInspector] public Text level;
			[HideInInspector] public Text state;
			[HideInInspector] public Text currencyNum;
			/// <summary>
			/// Paths start at the row root with no ContentPanel prefix, so the transform passed in
			/// must be the row object itself. A missing child makes Find return null and the
			/// chained call throw.
			/// </summary>
			public GuildMemberItemComponent(Transform transform):base(transform)
			{
				headBg = mTransform.Find("HeadBg").GetComponent<S3Button>();
				infoBtn = mTransform.Find("InfoBtn").GetComponent<S3Button>();
				headPhoto = mTransform.Find("HeadBg/HeadPhoto").GetComponent<Image>();
				kuang = mTransform.Find("HeadBg/HeadPhoto/Kuang").GetComponent<Image>();
				presidentIma = mTransform.Find("HeadBg/HeadPhoto/PresidentIma").GetComponent<Image>();
				titleIcon = mTransform.Find("HeadBg/TitleIcon").GetComponent<Image>();
				currency = mTransform.Find("Currency").GetComponent<Image>();
				currencyIcon = mTransform.Find("Currency/CurrencyIcon").GetComponent<Image>();
				line = mTransform.Find("Line").GetComponent<Image>();
				title_Txt = mTransform.Find("HeadBg/TitleIcon/Title_Txt").GetComponent<Text>();
				name = mTransform.Find("Name").GetComponent<Text>();
				level = mTransform.Find("Level").GetComponent<Text>();
				state = mTransform.Find("State").GetComponent<Text>();
				currencyNum = mTransform.Find("Currency/CurrencyNum").GetComponent<Text>();
			}
		}
}
