/*
 * Caches the controls of one entry: ReplaceBtn and WithdrawBtn S3Buttons with their label texts,
 * Bg and NameBg images with a NameTxt text, and the Group GameObject. It also caches image fields
 * found under Group/Actor/AddBtn/AddIma. The constructor does all the work, resolving each path
 * once under mTransform.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
namespace HotUpdate.Play
{
    public class StrongholdManageItemComponent : ComponentBase
    {
        [HideInInspector]
        public S3Button replaceBtn;
        [HideInInspector]
        public S3Button withdrawBtn;
        [HideInInspector]
        public Image bg;
        [HideInInspector]
        public Image nameBg;
        [HideInInspector]
        public Image addIma;
        [HideInInspector]
        public Image AddBtnAddImaI;
        [HideInInspector]
        public Image AddBtnAddImaI1;
        [HideInInspector]
        public Text nameTxt;
        [HideInInspector]
        public Text replaceBtnTxt;
        [HideInInspector]
        public Text withdrawBtnTxt;
        [HideInInspector]
        public GameObject group;
        public StrongholdManageItemComponent(Transform transform) : base(transform)
        {
            replaceBtn = mTransform.Find("ReplaceBtn").GetComponent<S3Button>();
            withdrawBtn = mTransform.Find("WithdrawBtn").GetComponent<S3Button>();
            bg = mTransform.Find("Bg").GetComponent<Image>();
            nameBg = mTransform.Find("NameBg").GetComponent<Image>();
            addIma = mTransform.Find("Group/Actor/AddBtn/AddIma").GetComponent<Image>();
            AddBtnAddImaI = mTransform.Find("Group/Actor/AddBtn/AddIma").GetComponent<Image>();
            AddBtnAddImaI1 = mTransform.Find("Group/Actor/AddBtn/AddIma").GetComponent<Image>();
            nameTxt = mTransform.Find("NameBg/NameTxt").GetComponent<Text>();
            // Each button's label text is a child of the button, so the button and its label move
            // and hide together.
            replaceBtnTxt = mTransform.Find("ReplaceBtn/ReplaceBtnTxt").GetComponent<Text>();
            withdrawBtnTxt = mTransform.Find("WithdrawBtn/WithdrawBtnTxt").GetComponent<Text>();
            // Group is kept as a GameObject, so everything under it, including the Actor branch,
            // can be shown or hidden in one call.
            group = mTransform.Find("Group").gameObject;
        }
    }
}
