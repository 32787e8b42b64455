/*
 * Wires up one arena prize row by finding fixed child paths under the row's transform in the
 * constructor. It caches the images, texts, the S3Button and the PrizeGroup object in public
 * fields for later filling.
 */
namespace HotUpdate.Play
{
    public class ArenaRankPrizeItemComponent : ComponentBase
    {
		[UnityEngine.HideInInspector] public HotUpdate.UIExtern.S3Button prizeItem;
		[UnityEngine.HideInInspector] public UnityEngine.UI.Image colorBg;
		[UnityEngine.HideInInspector] public UnityEngine.UI.Image di;
		[UnityEngine.HideInInspector] public UnityEngine.UI.Image diwen;
		[UnityEngine.HideInInspector] public UnityEngine.UI.Image rank;
		[UnityEngine.HideInInspector] public UnityEngine.UI.Image prizeIcon;
		[UnityEngine.HideInInspector] public UnityEngine.UI.Text rankTxt;
		[UnityEngine.HideInInspector] public UnityEngine.UI.Text rankRangeTxt;
		[UnityEngine.HideInInspector] public UnityEngine.UI.Text prizeTxt;
		[UnityEngine.HideInInspector] public UnityEngine.GameObject prizeGroup;
        /// <summary>
        /// Every lookup throws if its path is absent, because the Find result is used without a
        /// null check.
        /// </summary>
        public ArenaRankPrizeItemComponent(UnityEngine.Transform transform) : base(transform) {
			// PrizeItem, PrizeIcon and PrizeTxt all resolve under PrizeGroup/PrizeItem, so only
			// the first child with that name is bound.
			prizeItem = mTransform.Find("PrizeGroup/PrizeItem").GetComponent<HotUpdate.UIExtern.S3Button>();
			colorBg = mTransform.Find("ColorBg").GetComponent<UnityEngine.UI.Image>();
			di = mTransform.Find("Di").GetComponent<UnityEngine.UI.Image>();
			diwen = mTransform.Find("Diwen").GetComponent<UnityEngine.UI.Image>();
			rank = mTransform.Find("Rank").GetComponent<UnityEngine.UI.Image>();
			prizeIcon = mTransform.Find("PrizeGroup/PrizeItem/PrizeIcon").GetComponent<UnityEngine.UI.Image>();
			rankTxt = mTransform.Find("Rank/RankTxt").GetComponent<UnityEngine.UI.Text>();
			rankRangeTxt = mTransform.Find("RankRangeTxt").GetComponent<UnityEngine.UI.Text>();
			prizeTxt = mTransform.Find("PrizeGroup/PrizeItem/PrizeTxt").GetComponent<UnityEngine.UI.Text>();
			// PrizeGroup is kept as a GameObject rather than a component, so callers can activate
			// or deactivate the whole prize area at once.
			prizeGroup = mTransform.Find("PrizeGroup").gameObject;
        }
    }
}
