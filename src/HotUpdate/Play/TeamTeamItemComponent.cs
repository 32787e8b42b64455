/*
 * Binds one team slot's widgets to typed fields from paths relative to the slot's root. btn and
 * fullIma are both S3Buttons, and their labels txt and fullTxt are their children. addIma sits
 * deeper, under Group/Cell/AddBtn, while group keeps the Group node itself.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using HotUpdate;
using SuperScrollView;
namespace HotUpdate.Play
    {
        public class TeamTeamItemComponent: ComponentBase
    {
        [HideInInspector]
        public S3Button btn;
        [HideInInspector]
        public S3Button fullIma;
        [HideInInspector]
        public Image bg;
        [HideInInspector]
        public Image addIma;
        [HideInInspector]
        public Text txt;
        [HideInInspector]
        public Text fullTxt;
        [HideInInspector]
        public GameObject group;
        
        /// <summary>
        /// Any missing node ends construction with an exception from the lookup.
        /// </summary>
        public TeamTeamItemComponent(Transform transform)
        : base(transform)
        {
            btn = mTransform.Find(@"Btn").GetComponent<S3Button>();
            fullIma = mTransform.Find(@"FullIma").GetComponent<S3Button>();
            bg = mTransform.Find(@"Bg").GetComponent<Image>();
            addIma = mTransform.Find(@"Group/Cell/AddBtn/AddIma").GetComponent<Image>();
            txt = mTransform.Find(@"Btn/Txt").GetComponent<Text>();
            fullTxt = mTransform.Find(@"FullIma/FullTxt").GetComponent<Text>();
              group = mTransform.Find(@"Group").gameObject;
        }
    }
    }
