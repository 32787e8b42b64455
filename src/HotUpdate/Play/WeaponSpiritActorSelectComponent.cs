/*
 * Looks up the child widgets of a weapon-spirit actor selection window once and keeps them in
 * public fields for other code to use. The constructor uses fixed paths under the root transform
 * to find each widget. Other code then works with these fields instead of searching the hierarchy
 * again, so the paths must match the prefab.
 */
using HotUpdate.UI;
using UnityEngine;
using UnityEngine.UI;
using S3Button = HotUpdate.UIExtern.S3Button;

namespace HotUpdate.Play
{
    ///<summary>
    /// WeaponSpiritActorSelectWindow 组件
    ///</summary>
    public class WeaponSpiritActorSelectComponent : ComponentBase
    {
        //生成的Button
        /// <summary>
        /// Mark
        /// </summary>
        [HideInInspector] public S3Button mark;
        
        /// <summary>
        /// wear_btn
        /// </summary>
        [HideInInspector] public S3Button wear_btn;
        
        /// <summary>
        /// close_btn
        /// </summary>
        [HideInInspector] public S3Button close_btn;
        
        /// <summary>
        /// close_txt
        /// </summary>
        [HideInInspector] public S3Button close_txt;
        
        //生成的Image
        /// <summary>
        /// race_img
        /// </summary>
        [HideInInspector] public Image race_img;
        
        //生成的Text
        /// <summary>
        /// wear_btn_txt
        /// </summary>
        [HideInInspector] public Text wear_btn_txt;
        
        /// <summary>
        /// title_txt
        /// </summary>
        [HideInInspector] public Text title_txt;
        
        //生成的GameObject
        /// <summary>
        /// MainArea
        /// </summary>
        [HideInInspector] public GameObject mainArea;
        
        /// <summary>
        /// ActorPack
        /// </summary>
        [HideInInspector] public GameObject actorPack;
        
        /// <summary>
        /// Every path is searched under mTransform. If a child is renamed or moved in the prefab,
        /// Transform.Find returns null and the chained GetComponent or .gameObject call throws,
        /// which stops the constructor.
        /// </summary>
        public WeaponSpiritActorSelectComponent(Transform transform): base(transform)
        {
            // Mark sits directly under the root, not inside MainArea like the other widgets.
            this.mark = this.mTransform.Find("Mark").GetComponent<S3Button>();
            this.wear_btn = this.mTransform.Find("MainArea/Container/wear_btn").GetComponent<S3Button>();
            this.close_btn = this.mTransform.Find("MainArea/Container/close_btn").GetComponent<S3Button>();
            this.close_txt = this.mTransform.Find("MainArea/Container/close_txt").GetComponent<S3Button>();
            this.race_img = this.mTransform.Find("MainArea/Container/race_img").GetComponent<Image>();
            // This Text is nested under wear_btn, so it is that button's label, not a sibling in
            // Container.
            this.wear_btn_txt = this.mTransform.Find("MainArea/Container/wear_btn/wear_btn_txt").GetComponent<Text>();
            this.title_txt = this.mTransform.Find("MainArea/Container/title_txt").GetComponent<Text>();
            // mainArea keeps the GameObject, not a component, so callers can turn the whole area
            // on or off.
            this.mainArea = this.mTransform.Find("MainArea").gameObject;
            this.actorPack = this.mTransform.Find("MainArea/Container/ActorPack").gameObject;
        }
    }
}
