/*
 * Binds the summon draw effect screen's prefab parts to fields: a clickable curtain with a back
 * button image, a quit button with its icon and label, a background image and a Camera child
 * object. All references are found by child path in the constructor. A child missing from the
 * prefab makes construction fail, because GetComponent is then called on a null result.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class CallActorDrawEffectComponent : ComponentBase
    {
        [HideInInspector]
        public S3Button curtain_Ima;
        [HideInInspector]
        public S3Button quitBtn;
        [HideInInspector]
        public Image bg;
        [HideInInspector]
        public Image back_Btn;
        [HideInInspector]
        public Image ima;
        [HideInInspector]
        public Text quitTxt;
        [HideInInspector]
        public GameObject camera;

        public CallActorDrawEffectComponent(Transform transform) : base(transform)
        {
            // Curtain_Ima is read as an S3Button so the curtain itself can take clicks. Back_Btn
            // below is bound only as an Image nested inside it.
            curtain_Ima = mTransform.Find("Curtain_Ima").GetComponent<S3Button>();
            quitBtn = mTransform.Find("quitBtn").GetComponent<S3Button>();
            bg = mTransform.Find("bg").GetComponent<Image>();
            back_Btn = mTransform.Find("Curtain_Ima/Back_Btn").GetComponent<Image>();
            ima = mTransform.Find("quitBtn/Ima").GetComponent<Image>();
            quitTxt = mTransform.Find("quitBtn/QuitTxt").GetComponent<Text>();
            // Camera is kept as a plain GameObject, so it can be toggled as a whole.
            camera = mTransform.Find("Camera").gameObject;
        }
    }
}
