/*
 * Caches a confirm popup's parts: a root Mask image, and under ContentPanel a name text, body
 * text, image and close button. It also caches a Btn group holding OK and Cancel buttons together
 * with their label texts.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using HotUpdate;
using HotUpdate.Play;
namespace HotUpdate.Play
{
    public class PopConfirmComponent : ComponentBase
    {
        [HideInInspector] public GameObject btn;
        [HideInInspector] public S3Button close_Btn;
        [HideInInspector] public Text text;
        [HideInInspector] public Image mask;
        [HideInInspector] public S3Button cancel_Btn;
        [HideInInspector] public Image contentPanel;
        [HideInInspector] public Image image;
        [HideInInspector] public Text name_Txt;
        [HideInInspector] public S3Button ok_Btn;
        [HideInInspector] public Text Cancel_BtnTextT;
        [HideInInspector] public Text Ok_BtnTextT;

        /// <summary>
        /// Every path is fixed relative to the root transform; if a child in the prefab is renamed,
        /// Find returns null and the constructor throws, so the paths must track the prefab.
        /// </summary>
        public PopConfirmComponent(Transform transform) : base(transform)
        {
            btn = mTransform.Find("ContentPanel/Btn").gameObject;
            close_Btn = mTransform.Find("ContentPanel/Close_Btn").GetComponent<S3Button>();
            text = mTransform.Find("ContentPanel/Text").GetComponent<Text>();
            mask = mTransform.Find("Mask").GetComponent<Image>();
            cancel_Btn = mTransform.Find("ContentPanel/Btn/Cancel_Btn").GetComponent<S3Button>();
            contentPanel = mTransform.Find("ContentPanel").GetComponent<Image>();
            image = mTransform.Find("ContentPanel/Image").GetComponent<Image>();
            name_Txt = mTransform.Find("ContentPanel/Name_Txt").GetComponent<Text>();
            ok_Btn = mTransform.Find("ContentPanel/Btn/Ok_Btn").GetComponent<S3Button>();
            Cancel_BtnTextT = mTransform.Find("ContentPanel/Btn/Cancel_Btn/Text").GetComponent<Text>();
            Ok_BtnTextT = mTransform.Find("ContentPanel/Btn/Ok_Btn/Text").GetComponent<Text>();
        }
    }
}
