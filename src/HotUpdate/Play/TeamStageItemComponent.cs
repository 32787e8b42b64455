/*
 * Binds the parts of one stage entry to typed fields, resolving each path relative to the entry's
 * root through the inherited mTransform. lockIma and lockTxt sit under Mask, and stageTxt sits
 * under StageBg, so deactivating either parent node also hides those children.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using HotUpdate;
using SuperScrollView;
namespace HotUpdate.Play
    {
        public class TeamStageItemComponent: ComponentBase
    {
        [HideInInspector]
        public Image icon;
        [HideInInspector]
        public Image stageBg;
        [HideInInspector]
        public Image hD;
        [HideInInspector]
        public Image mask;
        [HideInInspector]
        public Image lockIma;
        [HideInInspector]
        public Text stageTxt;
        [HideInInspector]
        public Text passLevelTxt;
        [HideInInspector]
        public Text lockTxt;
        
        /// <summary>
        /// A missing node makes Find return null, and the constructor throws at that lookup.
        /// </summary>
        public TeamStageItemComponent(Transform transform)
        : base(transform)
        {
            icon = mTransform.Find(@"Icon").GetComponent<Image>();
            stageBg = mTransform.Find(@"StageBg").GetComponent<Image>();
            hD = mTransform.Find(@"HD").GetComponent<Image>();
            mask = mTransform.Find(@"Mask").GetComponent<Image>();
            lockIma = mTransform.Find(@"Mask/LockIma").GetComponent<Image>();
            stageTxt = mTransform.Find(@"StageBg/StageTxt").GetComponent<Text>();
            passLevelTxt = mTransform.Find(@"PassLevelTxt").GetComponent<Text>();
            lockTxt = mTransform.Find(@"Mask/LockTxt").GetComponent<Text>();
        }
    }
    }
