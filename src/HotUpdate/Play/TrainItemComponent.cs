/*
 * Looks up and caches the parts of one training row in its constructor, all found by fixed paths
 * under the child "Trans": the icons, background, progress bar and light bar, full-level and lock
 * marks, and the texts for name, bonus, level, progress, lock reason and cost. The upgrade button
 * holds the cost text, and that text holds the coin image, so hiding the button also hides both.
 * TrainItem creates one of these per cell and reads and writes these fields directly.
 */
using UnityEngine;
using UnityEngine.UI;
using SuperScrollView;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class TrainItemComponent : ComponentBase
    {
        [HideInInspector] public S3Button upgradBtn;
        [HideInInspector] public Image bg;
        [HideInInspector] public Image icon;
        [HideInInspector] public Image icon_Ima;
        [HideInInspector] public Image progress;
        [HideInInspector] public Image lightBar;
        [HideInInspector] public Image fulIma;
        [HideInInspector] public Image lock_Ima;
        [HideInInspector] public Image numBg_Txt;
        [HideInInspector] public Image coin_Ima;
        [HideInInspector] public Text add_Tex;
        [HideInInspector] public Text name_Tex;
        [HideInInspector] public Text num_Txt;
        [HideInInspector] public Text lock_Txt;
        [HideInInspector] public Text coin_Txt;
        [HideInInspector] public Text btn_Tex;
        [HideInInspector] public Text lvTxt;
        [HideInInspector] public Text progressTxt;
        [HideInInspector] public Text full_Txt;
        [HideInInspector] public GameObject trans;

        public TrainItemComponent(Transform transform) : base(transform)
        {
            // upgradBtn is stored as S3Button. TrainItem casts it to S3PressButton for press
            // handling, so the prefab's button must be of that type.
            upgradBtn = mTransform.Find("Trans/UpgradBtn").GetComponent<S3Button>();
            bg = mTransform.Find("Trans/Bg").GetComponent<Image>();
            icon = mTransform.Find("Trans/Icon").GetComponent<Image>();
            icon_Ima = mTransform.Find("Trans/Icon_Ima").GetComponent<Image>();
            progress = mTransform.Find("Trans/Progress").GetComponent<Image>();
            lightBar = mTransform.Find("Trans/LightBar").GetComponent<Image>();
            fulIma = mTransform.Find("Trans/FulIma").GetComponent<Image>();
            lock_Ima = mTransform.Find("Trans/Lock_Ima").GetComponent<Image>();
            numBg_Txt = mTransform.Find("Trans/NumBg_Txt").GetComponent<Image>();
            // Transform.Find returns null for a missing path, so GetComponent on that result
            // throws. Any renamed or moved child breaks construction.
            coin_Ima = mTransform.Find("Trans/UpgradBtn/Coin_Txt/Coin_Ima").GetComponent<Image>();
            add_Tex = mTransform.Find("Trans/Add_Tex").GetComponent<Text>();
            name_Tex = mTransform.Find("Trans/Name_Tex").GetComponent<Text>();
            num_Txt = mTransform.Find("Trans/Num_Txt").GetComponent<Text>();
            lock_Txt = mTransform.Find("Trans/Lock_Txt").GetComponent<Text>();
            coin_Txt = mTransform.Find("Trans/UpgradBtn/Coin_Txt").GetComponent<Text>();
            btn_Tex = mTransform.Find("Trans/UpgradBtn/Btn_Tex").GetComponent<Text>();
            lvTxt = mTransform.Find("Trans/LvTxt").GetComponent<Text>();
            progressTxt = mTransform.Find("Trans/ProgressTxt").GetComponent<Text>();
            full_Txt = mTransform.Find("Trans/Full_Txt").GetComponent<Text>();
            trans = mTransform.Find("Trans").gameObject;
        }
    }
}
