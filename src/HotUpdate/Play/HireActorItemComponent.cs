/*
 * Wraps one entry of the hire list: given the entry's root transform, the constructor looks up
 * nine children by path below that root and keeps their S3Button, Image and Text components in
 * public fields for other code to fill in.
 */
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Playables;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class HireActorItemComponent: ComponentBase
    {
        [HideInInspector]
        public Text hireTxt;
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button hireBtn;
        [HideInInspector]
        public Text starTxt;
        [HideInInspector]
        public Text quaTxt;
        [HideInInspector]
        public Text lvTxt;
        [HideInInspector]
        public Image botIma;
        [HideInInspector]
        public Image modelParent;
        [HideInInspector]
        public Image star;
        [HideInInspector]
        public Image lv;

        /// <summary>
        /// Paths such as Star/StarTxt and Lv/LvTxt go through a child, so those labels must sit
        /// under the Star and Lv images; if any path is absent, Find returns null and the chained
        /// GetComponent call throws, so construction fails.
        /// </summary>
        public HireActorItemComponent(Transform transform): base(transform)
        {
			hireBtn = mTransform.Find("HireBtn").GetComponent<S3Button>();
			botIma = mTransform.Find("BotIma").GetComponent<Image>();
			modelParent = mTransform.Find("ModelParent").GetComponent<Image>();
			star = mTransform.Find("Star").GetComponent<Image>();
			lv = mTransform.Find("Lv").GetComponent<Image>();
			quaTxt = mTransform.Find("QuaTxt").GetComponent<Text>();
			starTxt = mTransform.Find("Star/StarTxt").GetComponent<Text>();
			lvTxt = mTransform.Find("Lv/LvTxt").GetComponent<Text>();
			hireTxt = mTransform.Find("HireBtn/HireTxt").GetComponent<Text>();
            
		}
    }
}
